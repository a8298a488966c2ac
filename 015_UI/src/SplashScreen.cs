using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;

internal partial class SplashScreen : Form
{
	private System.Windows.Forms.PictureBox pictureBox1;

	/// <summary>
	/// Required designer variable.
	/// </summary>
	private System.ComponentModel.Container components = null;

	private System.Windows.Forms.Label copyrightLabel;
	private System.Windows.Forms.Label versionLabel;
	private System.Windows.Forms.Label statusLabel;

	private ResourceManager m_resMan;
	private int m_postponedHideTime;
	private bool m_enabled;

	#region Constructor
	public SplashScreen() {
		m_resMan = new ResourceManager(ComparisonApp.GetResourceName("SplashScreen_Resources"), ComparisonApp.GetAssembly());

		m_postponedHideTime = 0;
		m_enabled = false;

		//
		// Required for Windows Form Designer support
		//
		this.InitializeComponent();

		this.InitializeLabels();
	}
	#endregion

	#region Labels for copyright etc

	private void InitializeLabels() {
		InitializeLabelContent();
	}

	private void InitializeLabelContent() {
		// Version and build text appear only when details are enabled; otherwise the labels are
		// blanked.
		versionLabel.Text = (m_enabled ? ComparisonApp.GetVersionText() : string.Empty);
		statusLabel.Text = string.Empty;
		copyrightLabel.Text = (m_enabled ? ComparisonApp.GetCopyright() : string.Empty);
	}

	/// <summary>
	/// Gets a value indicating whether the version and copyright details are shown.
	/// </summary>
	public bool GetShowDetails() {
		return m_enabled;
	}

	/// <summary>
	/// Sets a value indicating whether the version and copyright details are shown.
	/// </summary>
	public void SetShowDetails(bool value) {
		m_enabled = value;
		this.InitializeLabelContent();
	}

	#endregion

	#region Postponed hiding stuff

	/// <summary>
	/// Call at the start of the program - the splash screen will appear while the program starts up.
	/// </summary>
	public void ShowSplash() {
		// Records when the splash appeared; DoEvents lets it paint before startup work blocks the
		// thread.
		m_postponedHideTime = System.Environment.TickCount;
		this.Show();
		System.Windows.Forms.Application.DoEvents();
	}

	/// <summary>
	/// Call to wait for the postponed amount of time (two seconds from the start) before hiding the form.
	/// </summary>
	public void HideSplash() {
		//Retain the display for two seconds even if the config file was initially fine.
		this.UpdateStatus(0);

		// Waits until at least 2000 ms after ShowSplash. The second condition ends the wait if
		// TickCount wraps past int.MaxValue after about 24.9 days of uptime, so the loop cannot
		// run forever.
		while ((System.Environment.TickCount - m_postponedHideTime) < 2000 &&
			   m_postponedHideTime < System.Environment.TickCount) {
			System.Windows.Forms.Application.DoEvents();
			// Sleeps in 100 ms steps with DoEvents between them, so the splash keeps repainting
			// while it waits.
			System.Threading.Thread.Sleep(100);
		}
		this.Hide();
	}

	#endregion

	#region Component Designer generated code

	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent() {
		System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SplashScreen));
		this.pictureBox1 = new System.Windows.Forms.PictureBox();
		this.copyrightLabel = new System.Windows.Forms.Label();
		this.versionLabel = new System.Windows.Forms.Label();
		this.statusLabel = new System.Windows.Forms.Label();
		this.SuspendLayout();
		// 
		// pictureBox1
		// 
		this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
		this.pictureBox1.Location = new System.Drawing.Point(0, 0);
		this.pictureBox1.Name = "pictureBox2";
		this.pictureBox1.Size = new System.Drawing.Size(496, 376);
		this.pictureBox1.TabIndex = 1;
		this.pictureBox1.TabStop = false;
		// 
		// lvlCopyright
		// 
		this.copyrightLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
		this.copyrightLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
		this.copyrightLabel.ForeColor = System.Drawing.Color.DarkGray;
		this.copyrightLabel.Location = new System.Drawing.Point(136, 264);
		this.copyrightLabel.Name = "lvlCopyright";
		this.copyrightLabel.Size = new System.Drawing.Size(344, 16);
		this.copyrightLabel.TabIndex = 3;
		this.copyrightLabel.Text = "Copyright";
		this.copyrightLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		// 
		// lblVersion
		// 
		this.versionLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
		this.versionLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
		this.versionLabel.ForeColor = System.Drawing.Color.DarkGray;
		this.versionLabel.Location = new System.Drawing.Point(136, 232);
		this.versionLabel.Name = "lblVersion";
		this.versionLabel.Size = new System.Drawing.Size(344, 16);
		this.versionLabel.TabIndex = 4;
		this.versionLabel.Text = "Version x.y.z";
		this.versionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		// 
		// lblStatus
		// 
		this.statusLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
		this.statusLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
		this.statusLabel.ForeColor = System.Drawing.Color.DarkGray;
		this.statusLabel.Location = new System.Drawing.Point(136, 248);
		this.statusLabel.Name = "lblStatus";
		this.statusLabel.Size = new System.Drawing.Size(344, 16);
		this.statusLabel.TabIndex = 5;
		this.statusLabel.Text = "This space intentionally left blank.";
		this.statusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		// 
		// SplashScreen
		// 
		this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
		this.BackColor = System.Drawing.Color.White;
		this.ClientSize = new System.Drawing.Size(494, 376);
		this.ControlBox = false;
		this.Controls.Add(this.statusLabel);
		this.Controls.Add(this.versionLabel);
		this.Controls.Add(this.copyrightLabel);
		this.Controls.Add(this.pictureBox1);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
		this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
		this.Name = "SplashScreen";
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		this.ResumeLayout(false);
	}
	#endregion

	#region Extra Functions

	/// <summary>
	/// Clean up any resources being used.
	/// </summary>
	protected override void Dispose(bool disposing) {
		if (disposing) {
			if (components != null) {
				components.Dispose();
			}
		}
		base.Dispose(disposing);
	}

	#endregion

}
