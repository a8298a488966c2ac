using System;
using System.Drawing;
using System.Windows.Forms;
using ZalriLio.Licensing.Client;
using ZalriLio.SQLCompare.UI;

/// <summary>
/// The window shown while the program starts. Initialize opens the licence, which ends the program
/// when the trial is over and no licence is activated.
/// </summary>
internal class SplashForm : Form
{
	private Label titleLabel;
	private Label statusLabel;

	public SplashForm()
	{
		this.titleLabel = new Label();
		this.statusLabel = new Label();

		this.titleLabel.Font = new Font("Arial", 20, FontStyle.Bold);
		this.titleLabel.Location = new Point(20, 30);
		this.titleLabel.Size = new Size(360, 40);
		this.titleLabel.Text = ProductInfo.ProductName;
		this.statusLabel.Location = new Point(20, 100);
		this.statusLabel.Size = new Size(360, 40);
		this.statusLabel.Text = ZalriLio.SQLCompare.BuildInfo.Summary;

		this.BackColor = Color.White;
		this.ClientSize = new Size(400, 160);
		this.Controls.Add(this.titleLabel);
		this.Controls.Add(this.statusLabel);
		this.FormBorderStyle = FormBorderStyle.None;
		this.ShowInTaskbar = false;
		this.StartPosition = FormStartPosition.CenterScreen;
		this.Text = ProductInfo.ProductName;
	}

	public void Initialize()
	{
		Application.DoEvents();
		Licence licence = CompareSession.Licence;
		if (!licence.Activated && licence.TrialStatus != TrialStatus.TrialHasStarted)
		{
			this.Hide();
			MessageBox.Show(ResourceStrings.Get(RESOURCES.TRIAL_EXPIRED), ProductInfo.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
			if (!licence.DisplayUI())
			{
				Environment.Exit(1);
			}
		}
		CompareSession.GetMruList();
		CompareSession.Instance.LoadScriptOptions();
	}
}
