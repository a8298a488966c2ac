/*
 * An About dialog whose designer layout takes nearly every control property from the form's
 * localized resources. The constructor then replaces the version and license label text with
 * values computed at run time. button1 is the form's cancel button, and F1 is caught here to open
 * help.
 */
using System.Drawing;
using System.Windows.Forms;
using ZalriLio.SQLPackager;
using ZalriLio.SQLPackager.UI;

internal class AboutForm : System.Windows.Forms.Form
{
	private ZalriLio.SQL.Controls.SlideShowControl m_SlideShowControl;
	private ZalriLio.SQL.Controls.Slide slide1;
	private System.Windows.Forms.Button button1;
	private System.Windows.Forms.Label m_CopyRightLabel;
	private System.Windows.Forms.Label m_LicenseIdLabel;
	private System.Windows.Forms.Label m_VersionLabel;
	private ZalriLio.SQL.Controls.Slide slide3;
	/// <summary>
	/// Required designer variable.
	/// </summary>
	private System.ComponentModel.Container components = null;

	public AboutForm()
	{
		//
		// Required for Windows Form Designer support
		//
		InitializeComponent();

		// This must run after InitializeComponent, or the resource text loaded there would
		// overwrite these values.
		m_VersionLabel.Text = BuildInfo.Summary;
		m_LicenseIdLabel.Text = Localizer.GetString(RESOURCES.SERIAL_NUMBER, CurrentProject.GetSerialNumber());
	}

	/// <summary>
	/// Clean up any resources being used.
	/// </summary>
	protected override void Dispose( bool disposing )
	{
		if( disposing )
		{
			if (components != null) 
			{
				components.Dispose();
			}
		}
		base.Dispose( disposing );
	}

	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
		System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(AboutForm));
		this.m_SlideShowControl = new ZalriLio.SQL.Controls.SlideShowControl();
		this.slide1 = new ZalriLio.SQL.Controls.Slide();
		this.slide3 = new ZalriLio.SQL.Controls.Slide();
		this.button1 = new System.Windows.Forms.Button();
		this.m_CopyRightLabel = new System.Windows.Forms.Label();
		this.m_LicenseIdLabel = new System.Windows.Forms.Label();
		this.m_VersionLabel = new System.Windows.Forms.Label();
		this.SuspendLayout();
		// 
		// m_SlideShowControl
		// 
		this.m_SlideShowControl.AccessibleDescription = resources.GetString("m_SlideShowControl.AccessibleDescription");
		this.m_SlideShowControl.AccessibleName = resources.GetString("m_SlideShowControl.AccessibleName");
		this.m_SlideShowControl.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_SlideShowControl.Anchor")));
		this.m_SlideShowControl.BackColor = System.Drawing.Color.White;
		this.m_SlideShowControl.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_SlideShowControl.BackgroundImage")));
		this.m_SlideShowControl.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_SlideShowControl.Dock")));
		this.m_SlideShowControl.Enabled = ((bool)(resources.GetObject("m_SlideShowControl.Enabled")));
		this.m_SlideShowControl.Font = ((System.Drawing.Font)(resources.GetObject("m_SlideShowControl.Font")));
		this.m_SlideShowControl.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_SlideShowControl.ImeMode")));
		this.m_SlideShowControl.Location = ((System.Drawing.Point)(resources.GetObject("m_SlideShowControl.Location")));
		this.m_SlideShowControl.Name = "m_SlideShowControl";
		this.m_SlideShowControl.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_SlideShowControl.RightToLeft")));
		this.m_SlideShowControl.SelectedSlideIndex = 0;
		this.m_SlideShowControl.Size = ((System.Drawing.Size)(resources.GetObject("m_SlideShowControl.Size")));
		this.m_SlideShowControl.SizeMode = ZalriLio.SQL.Controls.FadingPictureBoxSizeMode.Normal;
		this.m_SlideShowControl.Slides.Add(this.slide1);
		this.m_SlideShowControl.Slides.Add(this.slide3);
		this.m_SlideShowControl.TabIndex = ((int)(resources.GetObject("m_SlideShowControl.TabIndex")));
		this.m_SlideShowControl.Text = resources.GetString("m_SlideShowControl.Text");
		this.m_SlideShowControl.Visible = ((bool)(resources.GetObject("m_SlideShowControl.Visible")));
		// 
		// slide1
		// 
		this.slide1.Duration = 15000;
		this.slide1.Image = ((System.Drawing.Image)(resources.GetObject("slide1.Image")));
		// 
		// slide3
		// 
		this.slide3.Duration = 10000;
		this.slide3.Image = ((System.Drawing.Image)(resources.GetObject("slide3.Image")));
		// 
		// button1
		// 
		this.button1.AccessibleDescription = resources.GetString("button1.AccessibleDescription");
		this.button1.AccessibleName = resources.GetString("button1.AccessibleName");
		this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("button1.Anchor")));
		this.button1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("button1.BackgroundImage")));
		this.button1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.button1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("button1.Dock")));
		this.button1.Enabled = ((bool)(resources.GetObject("button1.Enabled")));
		this.button1.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("button1.FlatStyle")));
		this.button1.Font = ((System.Drawing.Font)(resources.GetObject("button1.Font")));
		this.button1.Image = ((System.Drawing.Image)(resources.GetObject("button1.Image")));
		this.button1.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("button1.ImageAlign")));
		this.button1.ImageIndex = ((int)(resources.GetObject("button1.ImageIndex")));
		this.button1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("button1.ImeMode")));
		this.button1.Location = ((System.Drawing.Point)(resources.GetObject("button1.Location")));
		this.button1.Name = "button1";
		this.button1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("button1.RightToLeft")));
		this.button1.Size = ((System.Drawing.Size)(resources.GetObject("button1.Size")));
		this.button1.TabIndex = ((int)(resources.GetObject("button1.TabIndex")));
		this.button1.Text = resources.GetString("button1.Text");
		this.button1.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("button1.TextAlign")));
		this.button1.Visible = ((bool)(resources.GetObject("button1.Visible")));
		// 
		// m_CopyRightLabel
		// 
		this.m_CopyRightLabel.AccessibleDescription = resources.GetString("m_CopyRightLabel.AccessibleDescription");
		this.m_CopyRightLabel.AccessibleName = resources.GetString("m_CopyRightLabel.AccessibleName");
		this.m_CopyRightLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_CopyRightLabel.Anchor")));
		this.m_CopyRightLabel.AutoSize = ((bool)(resources.GetObject("m_CopyRightLabel.AutoSize")));
		this.m_CopyRightLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_CopyRightLabel.Dock")));
		this.m_CopyRightLabel.Enabled = ((bool)(resources.GetObject("m_CopyRightLabel.Enabled")));
		this.m_CopyRightLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
		this.m_CopyRightLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_CopyRightLabel.Font")));
		this.m_CopyRightLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_CopyRightLabel.Image")));
		this.m_CopyRightLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_CopyRightLabel.ImageAlign")));
		this.m_CopyRightLabel.ImageIndex = ((int)(resources.GetObject("m_CopyRightLabel.ImageIndex")));
		this.m_CopyRightLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_CopyRightLabel.ImeMode")));
		this.m_CopyRightLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_CopyRightLabel.Location")));
		this.m_CopyRightLabel.Name = "m_CopyRightLabel";
		this.m_CopyRightLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_CopyRightLabel.RightToLeft")));
		this.m_CopyRightLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_CopyRightLabel.Size")));
		this.m_CopyRightLabel.TabIndex = ((int)(resources.GetObject("m_CopyRightLabel.TabIndex")));
		this.m_CopyRightLabel.Text = resources.GetString("m_CopyRightLabel.Text");
		this.m_CopyRightLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_CopyRightLabel.TextAlign")));
		this.m_CopyRightLabel.Visible = ((bool)(resources.GetObject("m_CopyRightLabel.Visible")));
		// 
		// m_LicenseIdLabel
		// 
		this.m_LicenseIdLabel.AccessibleDescription = resources.GetString("m_LicenseIdLabel.AccessibleDescription");
		this.m_LicenseIdLabel.AccessibleName = resources.GetString("m_LicenseIdLabel.AccessibleName");
		this.m_LicenseIdLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_LicenseIdLabel.Anchor")));
		this.m_LicenseIdLabel.AutoSize = ((bool)(resources.GetObject("m_LicenseIdLabel.AutoSize")));
		this.m_LicenseIdLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_LicenseIdLabel.Dock")));
		this.m_LicenseIdLabel.Enabled = ((bool)(resources.GetObject("m_LicenseIdLabel.Enabled")));
		this.m_LicenseIdLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
		this.m_LicenseIdLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_LicenseIdLabel.Font")));
		this.m_LicenseIdLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_LicenseIdLabel.Image")));
		this.m_LicenseIdLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_LicenseIdLabel.ImageAlign")));
		this.m_LicenseIdLabel.ImageIndex = ((int)(resources.GetObject("m_LicenseIdLabel.ImageIndex")));
		this.m_LicenseIdLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_LicenseIdLabel.ImeMode")));
		this.m_LicenseIdLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_LicenseIdLabel.Location")));
		this.m_LicenseIdLabel.Name = "m_LicenseIdLabel";
		this.m_LicenseIdLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_LicenseIdLabel.RightToLeft")));
		this.m_LicenseIdLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_LicenseIdLabel.Size")));
		this.m_LicenseIdLabel.TabIndex = ((int)(resources.GetObject("m_LicenseIdLabel.TabIndex")));
		this.m_LicenseIdLabel.Text = resources.GetString("m_LicenseIdLabel.Text");
		this.m_LicenseIdLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_LicenseIdLabel.TextAlign")));
		this.m_LicenseIdLabel.Visible = ((bool)(resources.GetObject("m_LicenseIdLabel.Visible")));
		// 
		// m_VersionLabel
		// 
		this.m_VersionLabel.AccessibleDescription = resources.GetString("m_VersionLabel.AccessibleDescription");
		this.m_VersionLabel.AccessibleName = resources.GetString("m_VersionLabel.AccessibleName");
		this.m_VersionLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_VersionLabel.Anchor")));
		this.m_VersionLabel.AutoSize = ((bool)(resources.GetObject("m_VersionLabel.AutoSize")));
		this.m_VersionLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_VersionLabel.Dock")));
		this.m_VersionLabel.Enabled = ((bool)(resources.GetObject("m_VersionLabel.Enabled")));
		this.m_VersionLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_VersionLabel.Font")));
		this.m_VersionLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_VersionLabel.Image")));
		this.m_VersionLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_VersionLabel.ImageAlign")));
		this.m_VersionLabel.ImageIndex = ((int)(resources.GetObject("m_VersionLabel.ImageIndex")));
		this.m_VersionLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_VersionLabel.ImeMode")));
		this.m_VersionLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_VersionLabel.Location")));
		this.m_VersionLabel.Name = "m_VersionLabel";
		this.m_VersionLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_VersionLabel.RightToLeft")));
		this.m_VersionLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_VersionLabel.Size")));
		this.m_VersionLabel.TabIndex = ((int)(resources.GetObject("m_VersionLabel.TabIndex")));
		this.m_VersionLabel.Text = resources.GetString("m_VersionLabel.Text");
		this.m_VersionLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_VersionLabel.TextAlign")));
		this.m_VersionLabel.Visible = ((bool)(resources.GetObject("m_VersionLabel.Visible")));
		// 
		// AboutForm
		// 
		this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
		this.AccessibleName = resources.GetString("$this.AccessibleName");
		this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
		this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
		this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
		this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
		this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
		this.CancelButton = this.button1;
		this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
		this.Controls.Add(this.m_VersionLabel);
		this.Controls.Add(this.m_LicenseIdLabel);
		this.Controls.Add(this.m_CopyRightLabel);
		this.Controls.Add(this.button1);
		this.Controls.Add(this.m_SlideShowControl);
		this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
		this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
		this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
		this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
		this.MaximizeBox = false;
		this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
		this.MinimizeBox = false;
		this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
		this.Name = "AboutForm";
		this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
		this.ShowInTaskbar = false;
		this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
		this.Text = resources.GetString("$this.Text");
		this.ResumeLayout(false);

	}

	protected override bool ProcessDialogKey( Keys keyData )
	{
		// Returning true marks F1 as handled. Every other key goes to the base dialog handling.
		if( keyData == Keys.F1 )
		{
			HelpUtilities.ShowHelp();
			return true;
		}

		return base.ProcessDialogKey( keyData );
	}
}
