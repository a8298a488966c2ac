using System;
using System.Drawing;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using ZalriLio.SQL.Shared;

namespace ZalriLio.SQL.Controls
{
	/// <summary>
	/// A modal dialog that runs a piece of work on a worker thread, shows the status and percentage
	/// that the work's target reports through its Status, and cancels it through ICancellable. Run
	/// returns when the work ends; a failure or a cancel is thrown from Run. The dialog can be run
	/// again and again.
	/// </summary>
	public class ProgressDialog : Form
	{
		private PictureBox picture;
		private Label messageLabel;
		private Label progressLabel;
		private ProgressBar progressBar;
		private Button cancelButton;

		private bool showErrors;
		private string startedText = "";
		private string progressText = "";
		private string cancellingText = "";
		private string canceledText = "";
		private string succeededText = null;
		private Image progressDialogIcon;

		private ICancellable cancellable;
		private ProgressDialogStart start;
		private bool pending = false;			// the work starts once the dialog is shown
		private bool finished = false;
		private bool cancelled = false;
		private Exception failure;

		/// <summary>
		/// F1 pressed while the dialog has the focus.
		/// </summary>
		public event KeyEventHandler KeyF1;

		/// <summary>
		/// With showErrors, a failure stays in the dialog until the user closes it; either way it is
		/// thrown from Run afterwards.
		/// </summary>
		public ProgressDialog(bool showErrors)
		{
			this.showErrors = showErrors;
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			picture = new PictureBox();
			messageLabel = new Label();
			progressLabel = new Label();
			progressBar = new ProgressBar();
			cancelButton = new Button();
			SuspendLayout();
			picture.Location = new Point(12, 12);
			picture.Size = new Size(32, 32);
			picture.SizeMode = PictureBoxSizeMode.Zoom;
			messageLabel.Location = new Point(56, 12);
			messageLabel.Size = new Size(336, 40);
			progressLabel.Location = new Point(56, 56);
			progressLabel.Size = new Size(336, 18);
			progressBar.Location = new Point(56, 76);
			progressBar.Size = new Size(336, 20);
			progressBar.Minimum = 0;
			progressBar.Maximum = 100;
			cancelButton.Location = new Point(317, 108);
			cancelButton.Size = new Size(75, 24);
			cancelButton.Text = "Cancel";
			cancelButton.Click += new EventHandler(OnCancelClick);
			ClientSize = new Size(404, 144);
			Controls.Add(picture);
			Controls.Add(messageLabel);
			Controls.Add(progressLabel);
			Controls.Add(progressBar);
			Controls.Add(cancelButton);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterScreen;
			KeyPreview = true;
			CancelButton = cancelButton;
			ResumeLayout(false);
		}

		#region Texts and pictures

		/// <summary>
		/// The message shown when the work starts, until the work reports its own.
		/// </summary>
		public string StartedText
		{
			get { return startedText; }
			set { startedText = value; }
		}

		/// <summary>
		/// The caption over the progress bar; the percentage follows it.
		/// </summary>
		public string ProgressText
		{
			get { return progressText; }
			set { progressText = value; }
		}

		public string CancellingText
		{
			get { return cancellingText; }
			set { cancellingText = value; }
		}

		/// <summary>
		/// Shown after a cancel and the message of the OperationCancelledException that Run throws.
		/// </summary>
		public string CanceledText
		{
			get { return canceledText; }
			set { canceledText = value; }
		}

		/// <summary>
		/// Shown when the work succeeds.
		/// </summary>
		internal string SucceededText
		{
			get { return succeededText; }
			set { succeededText = value; }
		}

		/// <summary>
		/// The window's icon.
		/// </summary>
		public Image ProgressDialogIcon
		{
			get { return progressDialogIcon; }
			set
			{
				progressDialogIcon = value;
				Bitmap bitmap = value as Bitmap;
				if (bitmap != null)
				{
					Icon = Icon.FromHandle(bitmap.GetHicon());
				}
			}
		}

		/// <summary>
		/// The picture beside the messages.
		/// </summary>
		public Image Image
		{
			get { return picture.Image; }
			set { picture.Image = value; }
		}

		internal string StatusText
		{
			get { return messageLabel.Text; }
		}

		internal int Percentage
		{
			get { return progressBar.Value; }
		}

		#endregion

		#region Running

		/// <summary>
		/// Shows the dialog and runs start on a worker thread until it ends. When target is an
		/// ICancellable its Status drives the dialog and Cancel calls its CancelOperation.
		/// </summary>
		public void Run(object target, ProgressDialogStart start)
		{
			Run(target as ICancellable, start, true);
		}

		internal void Run(ICancellable cancellable, ProgressDialogStart start, bool hookStatus)
		{
			this.cancellable = cancellable;
			this.start = start;
			finished = false;
			cancelled = false;
			failure = null;
			messageLabel.Text = startedText;
			progressLabel.Text = progressText;
			progressBar.Value = 0;
			cancelButton.Text = "Cancel";
			cancelButton.Enabled = cancellable != null;
			StatusEventHandler handler = new StatusEventHandler(Update);
			if (hookStatus && cancellable != null)
			{
				cancellable.Status += handler;
			}
			pending = true;
			try
			{
				ShowDialog();
			}
			finally
			{
				if (hookStatus && cancellable != null)
				{
					cancellable.Status -= handler;
				}
			}
			if (failure != null)
			{
				ExceptionDispatchInfo.Capture(failure).Throw();
			}
			if (cancelled)
			{
				throw new OperationCancelledException(canceledText);
			}
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			if (Visible && pending)
			{
				pending = false;
				Thread worker = new Thread(new ThreadStart(Work));
				worker.IsBackground = true;
				worker.Start();
			}
		}

		private void Work()
		{
			try
			{
				start();
			}
			catch (Exception e)
			{
				failure = e;
			}
			BeginInvoke(new MethodInvoker(Finish));
		}

		private void Finish()
		{
			finished = true;
			if (failure is OperationCancelledException)
			{
				cancelled = true;
				failure = null;
			}
			if (failure != null && showErrors)
			{
				messageLabel.Text = failure.Message;
				cancelButton.Text = "Close";
				cancelButton.Enabled = true;
				return;
			}
			if (cancelled)
			{
				messageLabel.Text = canceledText;
			}
			else if (failure == null && succeededText != null)
			{
				messageLabel.Text = succeededText;
			}
			Close();
		}

		/// <summary>
		/// Shows a status the work reports; may be called from any thread, also after the dialog
		/// was disposed.
		/// </summary>
		public void Update(object sender, StatusEventArgs e)
		{
			if (IsDisposed || !IsHandleCreated)
			{
				return;
			}
			try
			{
				BeginInvoke(new MethodInvoker(delegate
				{
					if (cancelled || finished)
					{
						return;
					}
					if (e.Message != null)
					{
						messageLabel.Text = e.Message;
					}
					int percent = Math.Max(0, Math.Min(100, e.Percentage));
					progressBar.Value = percent;
					progressLabel.Text = string.Format("{0} {1}%", progressText, percent);
				}));
			}
			catch (InvalidOperationException)
			{
				// The handle went away between the check and the call: nobody is left to show it.
			}
		}

		internal void Cancel()
		{
			if (finished)
			{
				Close();
				return;
			}
			if (cancelled || cancellable == null)
			{
				return;
			}
			cancelled = true;
			messageLabel.Text = cancellingText;
			cancelButton.Enabled = false;
			cancellable.CancelOperation();
		}

		private void OnCancelClick(object sender, EventArgs e)
		{
			Cancel();
		}

		/// <summary>
		/// Closing the window while the work runs asks for a cancel instead.
		/// </summary>
		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			if (!finished)
			{
				e.Cancel = true;
				Cancel();
			}
			base.OnFormClosing(e);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if (e.KeyCode == Keys.F1 && KeyF1 != null)
			{
				KeyF1(this, e);
			}
		}

		public void HideNow()
		{
			if (Visible)
			{
				Hide();
			}
		}

		#endregion
	}
}
