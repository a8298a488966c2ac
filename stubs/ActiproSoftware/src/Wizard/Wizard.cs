// Stand-in for the third-party wizard control (ActiproSoftware.Wizard), which no registry here
// serves: the wizard itself. It shows one page at a time under a header (caption, description,
// header image), with Help, Back, Next, Finish and Cancel buttons below. Next and Back move through
// Pages in order unless the page's handler cancels; Finish and Cancel raise their events.
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;

namespace ActiproSoftware.Wizard
{
	public class Wizard : Control
	{
		private const int HeaderHeight = 58;
		private readonly WizardPageCollection pages;
		private readonly Button helpButton = new Button();
		private readonly Button backButton = new Button();
		private readonly Button nextButton = new Button();
		private readonly Button finishButton = new Button();
		private readonly Button cancelButton = new Button();
		private WizardPage selectedPage;
		private int buttonAreaHeight = 46;
		private int pageCaptionOffset = 12;
		private int pageDescriptionOffset = 24;
		private Image headerImage;
		private Font pageDescriptionFont;
		private WizardAcceptButtonDefault formAcceptButton;
		private WizardCancelButtonDefault formCancelButton = WizardCancelButtonDefault.Cancel;

		public event EventHandler AfterPageSelect;
		public event EventHandler CancelButtonClick;
		public event EventHandler FinishButtonClick;

		public Wizard()
		{
			pages = new WizardPageCollection(this);
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
			helpButton.Text = "&Help";
			backButton.Text = "< &Back";
			nextButton.Text = "&Next >";
			finishButton.Text = "&Finish";
			cancelButton.Text = "Cancel";
			helpButton.Click += delegate { OnHelpRequested(new HelpEventArgs(MousePosition)); };
			backButton.Click += delegate { Move(-1); };
			nextButton.Click += delegate { Move(1); };
			finishButton.Click += delegate { Finish(); };
			cancelButton.Click += delegate { Cancel(); };
			Controls.AddRange(new Control[] { helpButton, backButton, nextButton, finishButton, cancelButton });
			FinishButtonDistinct = true;
		}

		public WizardPageCollection Pages
		{
			get { return pages; }
		}

		public WizardPage SelectedPage
		{
			get { return selectedPage; }
			set
			{
				if (value == selectedPage)
					return;
				selectedPage = value;
				if (selectedPage != null && !selectedPage.Loaded && IsHandleCreated)
					selectedPage.RaiseLoad();
				UpdateState();
				Invalidate();
				if (AfterPageSelect != null)
					AfterPageSelect(this, EventArgs.Empty);
			}
		}

		public bool NextButtonEnabled
		{
			get { return nextButton.Enabled; }
			set { nextButton.Enabled = value; }
		}

		public bool FinishButtonEnabled
		{
			get { return finishButton.Enabled; }
			set { finishButton.Enabled = value; }
		}

		// Finish always has a button of its own here.
		public bool FinishButtonDistinct { get; set; }

		public string BackButtonText { get { return backButton.Text; } set { backButton.Text = value; } }
		public string NextButtonText { get { return nextButton.Text; } set { nextButton.Text = value; } }
		public string FinishButtonText { get { return finishButton.Text; } set { finishButton.Text = value; } }
		public string CancelButtonText { get { return cancelButton.Text; } set { cancelButton.Text = value; } }

		public int BackButtonTabIndex { get { return backButton.TabIndex; } set { backButton.TabIndex = value; } }
		public int NextButtonTabIndex { get { return nextButton.TabIndex; } set { nextButton.TabIndex = value; } }
		public int FinishButtonTabIndex { get { return finishButton.TabIndex; } set { finishButton.TabIndex = value; } }
		public int CancelButtonTabIndex { get { return cancelButton.TabIndex; } set { cancelButton.TabIndex = value; } }

		public int ButtonAreaHeight
		{
			get { return buttonAreaHeight; }
			set { buttonAreaHeight = value; PerformLayout(); Invalidate(); }
		}

		// Left indents of the page caption and of the page description in the header.
		public int PageCaptionOffset
		{
			get { return pageCaptionOffset; }
			set { pageCaptionOffset = value; Invalidate(); }
		}

		public int PageDescriptionOffset
		{
			get { return pageDescriptionOffset; }
			set { pageDescriptionOffset = value; Invalidate(); }
		}

		public Image HeaderImage
		{
			get { return headerImage; }
			set { headerImage = value; Invalidate(); }
		}

		public Font PageDescriptionFont
		{
			get { return pageDescriptionFont ?? Font; }
			set { pageDescriptionFont = value; Invalidate(); }
		}

		public WizardAcceptButtonDefault FormAcceptButton
		{
			get { return formAcceptButton; }
			set { formAcceptButton = value; ApplyFormButtons(); }
		}

		public WizardCancelButtonDefault FormCancelButton
		{
			get { return formCancelButton; }
			set { formCancelButton = value; ApplyFormButtons(); }
		}

		// Sets the buttons from the selected page's states and its place in the page order.
		internal void UpdateState()
		{
			int index = selectedPage == null ? -1 : pages.IndexOf(selectedPage);
			bool last = index == pages.Count - 1;
			backButton.Visible = selectedPage == null || selectedPage.BackButtonVisible;
			backButton.Enabled = index > 0;
			nextButton.Enabled = selectedPage != null && Resolve(selectedPage.NextButtonEnabled, !last);
			finishButton.Visible = selectedPage == null || selectedPage.FinishButtonVisible;
			finishButton.Enabled = selectedPage != null && Resolve(selectedPage.FinishButtonEnabled, last);
			helpButton.Visible = selectedPage != null && selectedPage.HelpButtonVisible;
			helpButton.Enabled = selectedPage != null && Resolve(selectedPage.HelpButtonEnabled, true);
			foreach (Control control in Controls)
			{
				if (control is WizardPage)
					control.Visible = control == selectedPage;
			}
			PerformLayout();
			Form form = FindForm();
			if (form is WizardDialogForm)
				((WizardDialogForm)form).UpdateTitle();
		}

		internal void PageRemoved(WizardPage page, int index)
		{
			if (page == selectedPage)
				SelectedPage = pages.Count == 0 ? null : pages[Math.Min(index, pages.Count - 1)];
			else
				UpdateState();
		}

		internal void PageAdded()
		{
			if (selectedPage == null)
				SelectedPage = pages[0];
			else
				UpdateState();
		}

		private static bool Resolve(WizardButtonEnabledDefault state, bool byDefault)
		{
			return state == WizardButtonEnabledDefault.Default ? byDefault : state == WizardButtonEnabledDefault.True;
		}

		private void Move(int step)
		{
			WizardPage page = selectedPage;
			if (page == null)
				return;
			WizardPageCancelEventArgs e = new WizardPageCancelEventArgs();
			if (step > 0)
				page.RaiseNext(e);
			else
				page.RaiseBack(e);
			// A handler may cancel, or go to another page itself.
			int index = pages.IndexOf(page) + step;
			if (!e.Cancel && selectedPage == page && index >= 0 && index < pages.Count)
				SelectedPage = pages[index];
		}

		private void Finish()
		{
			if (selectedPage != null)
				selectedPage.RaiseFinish();
			if (FinishButtonClick != null)
				FinishButtonClick(this, EventArgs.Empty);
		}

		private void Cancel()
		{
			if (CancelButtonClick != null)
				CancelButtonClick(this, EventArgs.Empty);
			Form form = FindForm();
			if (formCancelButton == WizardCancelButtonDefault.Cancel && form != null && !form.IsDisposed)
			{
				form.DialogResult = DialogResult.Cancel;
				if (!form.Modal)
					form.Close();
			}
		}

		private void ApplyFormButtons()
		{
			Form form = FindForm();
			if (form == null)
				return;
			form.AcceptButton = formAcceptButton == WizardAcceptButtonDefault.Finish ? finishButton : null;
			form.CancelButton = formCancelButton == WizardCancelButtonDefault.Cancel ? cancelButton : null;
		}

		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged(e);
			ApplyFormButtons();
		}

		protected override void OnCreateControl()
		{
			base.OnCreateControl();
			ApplyFormButtons();
			UpdateState();
			if (selectedPage != null && !selectedPage.Loaded)
				selectedPage.RaiseLoad();
		}

		protected override void OnLayout(LayoutEventArgs levent)
		{
			base.OnLayout(levent);
			int top = Height - buttonAreaHeight;
			int y = top + (buttonAreaHeight - 23) / 2;
			int x = Width - 8;
			foreach (Button button in new Button[] { cancelButton, finishButton, nextButton, backButton })
			{
				if (selectedPage != null && (button == finishButton && !selectedPage.FinishButtonVisible
					|| button == backButton && !selectedPage.BackButtonVisible))
					continue;
				x -= 75;
				button.SetBounds(x, y, 75, 23);
				x -= button == nextButton ? 0 : 6;
			}
			helpButton.SetBounds(8, y, 75, 23);
			foreach (Control control in Controls)
			{
				WizardPage page = control as WizardPage;
				if (page == null)
					continue;
				if (page.Dock != DockStyle.None)
					page.Dock = DockStyle.None;
				int pageTop = page.IsInteriorPage ? HeaderHeight + 1 : 0;
				page.SetBounds(0, pageTop, Width, Math.Max(0, top - 1 - pageTop));
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Graphics g = e.Graphics;
			int top = Height - buttonAreaHeight;
			g.DrawLine(SystemPens.ControlDark, 0, top - 1, Width, top - 1);
			if (selectedPage == null || !selectedPage.IsInteriorPage)
				return;
			g.FillRectangle(SystemBrushes.Window, 0, 0, Width, HeaderHeight);
			g.DrawLine(SystemPens.ControlDark, 0, HeaderHeight, Width, HeaderHeight);
			int imageWidth = 0;
			if (headerImage != null)
			{
				imageWidth = Math.Min(headerImage.Width, HeaderHeight - 8) + 8;
				g.DrawImage(headerImage, Width - imageWidth, 4, imageWidth - 8, HeaderHeight - 8);
			}
			using (Font captionFont = new Font(Font, FontStyle.Bold))
			{
				g.DrawString(selectedPage.PageCaption, captionFont, SystemBrushes.WindowText, pageCaptionOffset, 10);
				g.DrawString(selectedPage.PageDescription, PageDescriptionFont, SystemBrushes.WindowText,
					new RectangleF(pageDescriptionOffset, 12 + captionFont.Height, Width - pageDescriptionOffset - imageWidth - 4, HeaderHeight - 14 - captionFont.Height));
			}
		}
	}

	// The wizard's pages in order; adding the first page selects it.
	public class WizardPageCollection : Collection<WizardPage>
	{
		private readonly Wizard owner;

		internal WizardPageCollection(Wizard owner)
		{
			this.owner = owner;
		}

		public void AddRange(WizardPage[] pages)
		{
			foreach (WizardPage page in pages)
				Add(page);
		}

		protected override void InsertItem(int index, WizardPage item)
		{
			base.InsertItem(index, item);
			if (item.Parent != owner)
				owner.Controls.Add(item);
			owner.PageAdded();
		}

		protected override void RemoveItem(int index)
		{
			WizardPage page = this[index];
			base.RemoveItem(index);
			owner.PageRemoved(page, index);
		}
	}
}
