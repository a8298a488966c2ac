using System;
using System.Drawing;
using System.Windows.Forms;
using ZalriLio.SQLCompare.UI;

/// <summary>
/// A notice that closes itself after AutoCloseTimeout seconds and offers "do not show again".
/// </summary>
internal class MessageDialog : Form
{
	private Label messageLabel;
	private CheckBox doNotShowAgainBox;
	private Button okButton;
	private Timer closeTimer;
	private int autoCloseTimeout;

	public MessageDialog()
	{
		this.messageLabel = new Label();
		this.doNotShowAgainBox = new CheckBox();
		this.okButton = new Button();
		this.closeTimer = new Timer();

		this.messageLabel.Location = new Point(12, 12);
		this.messageLabel.Size = new Size(376, 60);
		this.doNotShowAgainBox.Location = new Point(12, 80);
		this.doNotShowAgainBox.Size = new Size(260, 24);
		this.doNotShowAgainBox.Text = "Do not show this message again";
		this.okButton.Location = new Point(313, 80);
		this.okButton.Size = new Size(75, 24);
		this.okButton.Text = "OK";
		this.okButton.DialogResult = DialogResult.OK;
		this.closeTimer.Tick += new EventHandler(this.closeTimer_Tick);

		this.AcceptButton = this.okButton;
		this.CancelButton = this.okButton;
		this.ClientSize = new Size(400, 116);
		this.Controls.Add(this.messageLabel);
		this.Controls.Add(this.doNotShowAgainBox);
		this.Controls.Add(this.okButton);
		this.FormBorderStyle = FormBorderStyle.FixedDialog;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.ShowInTaskbar = false;
		this.StartPosition = FormStartPosition.CenterParent;
		this.Text = ProductInfo.ProductName;
	}

	public string MessageToDisplay
	{
		get { return this.messageLabel.Text; }
		set { this.messageLabel.Text = value; }
	}

	/// <summary>
	/// Seconds until the dialog closes by itself; 0 keeps it open.
	/// </summary>
	public int AutoCloseTimeout
	{
		get { return this.autoCloseTimeout; }
		set { this.autoCloseTimeout = value; }
	}

	public bool DoNotShowAgain
	{
		get { return this.doNotShowAgainBox.Checked; }
		set { this.doNotShowAgainBox.Checked = value; }
	}

	protected override void OnShown(EventArgs e)
	{
		base.OnShown(e);
		if (this.autoCloseTimeout > 0)
		{
			this.closeTimer.Interval = this.autoCloseTimeout * 1000;
			this.closeTimer.Start();
		}
	}

	private void closeTimer_Tick(object sender, EventArgs e)
	{
		this.closeTimer.Stop();
		this.DialogResult = DialogResult.OK;
		this.Close();
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing)
		{
			this.closeTimer.Dispose();
		}
		base.Dispose(disposing);
	}
}
