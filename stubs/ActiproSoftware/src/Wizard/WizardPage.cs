// Stand-in for the third-party wizard control (ActiproSoftware.Wizard), which no registry here
// serves: a page of the wizard, with its header texts, its button states and the events raised
// when its buttons are pressed.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ActiproSoftware.Wizard
{
	public class WizardPage : Panel
	{
		private string pageCaption = string.Empty;
		private string pageDescription = string.Empty;
		private string pageTitleBarText = string.Empty;
		private bool backButtonVisible = true;
		private bool finishButtonVisible = true;
		private bool helpButtonVisible = true;
		private WizardButtonEnabledDefault nextButtonEnabled;
		private WizardButtonEnabledDefault finishButtonEnabled;
		private WizardButtonEnabledDefault helpButtonEnabled;
		internal bool Loaded;

		public event EventHandler Load;
		public event WizardPageCancelEventHandler NextButtonClick;
		public event WizardPageCancelEventHandler BackButtonClick;
		public event EventHandler FinishButtonClick;

		// Interior pages sit under the wizard's header; exterior ones (welcome pages) fill it.
		public virtual bool IsInteriorPage
		{
			get { return true; }
			set { }
		}

		public string PageCaption
		{
			get { return pageCaption; }
			set { pageCaption = value ?? string.Empty; Changed(); }
		}

		public string PageDescription
		{
			get { return pageDescription; }
			set { pageDescription = value ?? string.Empty; Changed(); }
		}

		public string PageTitleBarText
		{
			get { return pageTitleBarText; }
			set { pageTitleBarText = value ?? string.Empty; Changed(); }
		}

		public bool BackButtonVisible
		{
			get { return backButtonVisible; }
			set { backButtonVisible = value; Changed(); }
		}

		public bool FinishButtonVisible
		{
			get { return finishButtonVisible; }
			set { finishButtonVisible = value; Changed(); }
		}

		public bool HelpButtonVisible
		{
			get { return helpButtonVisible; }
			set { helpButtonVisible = value; Changed(); }
		}

		public WizardButtonEnabledDefault NextButtonEnabled
		{
			get { return nextButtonEnabled; }
			set { nextButtonEnabled = value; Changed(); }
		}

		public WizardButtonEnabledDefault FinishButtonEnabled
		{
			get { return finishButtonEnabled; }
			set { finishButtonEnabled = value; Changed(); }
		}

		public WizardButtonEnabledDefault HelpButtonEnabled
		{
			get { return helpButtonEnabled; }
			set { helpButtonEnabled = value; Changed(); }
		}

		// The wizard that shows this page, once the page is among its controls.
		protected Wizard Wizard
		{
			get { return Parent as Wizard; }
		}

		private void Changed()
		{
			if (Wizard != null && Wizard.SelectedPage == this)
				Wizard.UpdateState();
		}

		internal void RaiseLoad()
		{
			Loaded = true;
			if (Load != null)
				Load(this, EventArgs.Empty);
		}

		internal void RaiseNext(WizardPageCancelEventArgs e)
		{
			if (NextButtonClick != null)
				NextButtonClick(this, e);
		}

		internal void RaiseBack(WizardPageCancelEventArgs e)
		{
			if (BackButtonClick != null)
				BackButtonClick(this, e);
		}

		internal void RaiseFinish()
		{
			if (FinishButtonClick != null)
				FinishButtonClick(this, EventArgs.Empty);
		}
	}

	// An exterior page: no header; a watermark strip down its left side and its caption and
	// description in large type beside it.
	public class WizardWelcomePage : WizardPage
	{
		private bool isInteriorPage;
		private Image watermarkBackgroundImage;
		private int watermarkWidth = 164;

		public WizardWelcomePage()
		{
			BackColor = SystemColors.Window;
		}

		public override bool IsInteriorPage
		{
			get { return isInteriorPage; }
			set { isInteriorPage = value; if (Wizard != null) Wizard.PerformLayout(); Invalidate(); }
		}

		public Image WatermarkBackgroundImage
		{
			get { return watermarkBackgroundImage; }
			set { watermarkBackgroundImage = value; Invalidate(); }
		}

		// Where a watermark image would sit in the strip; no caller sets one.
		public Point WatermarkImageLocation { get; set; }

		public int WatermarkWidth
		{
			get { return watermarkWidth; }
			set { watermarkWidth = value; Invalidate(); }
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (IsInteriorPage)
				return;
			Rectangle strip = new Rectangle(0, 0, watermarkWidth, Height);
			if (watermarkBackgroundImage != null)
				e.Graphics.DrawImage(watermarkBackgroundImage, strip);
			else
				e.Graphics.FillRectangle(SystemBrushes.ActiveCaption, strip);
			using (Font captionFont = new Font(Font.FontFamily, 14f, FontStyle.Bold))
			{
				int x = watermarkWidth + 12;
				SizeF size = e.Graphics.MeasureString(PageCaption, captionFont, Math.Max(1, Width - x - 12));
				e.Graphics.DrawString(PageCaption, captionFont, SystemBrushes.WindowText,
					new RectangleF(x, 12, Width - x - 12, size.Height));
				e.Graphics.DrawString(PageDescription, Font, SystemBrushes.WindowText,
					new RectangleF(x, 20 + size.Height, Width - x - 12, Height));
			}
		}
	}
}
