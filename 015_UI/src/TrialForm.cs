/*
 * Shows a fixed trial-licence dialog that fills its captions from resource strings, shows the days
 * left or an expired notice, and labels the bottom button Continue or Exit. Setting ActiveLicence
 * calls UpdateTrialStatus, which rewrites the day text and the button caption. HasTrialExpired is
 * the one test used by the captions, the Continue/Exit click and the closing handler. Buy and
 * website links open URLs only when the resource string is non-empty.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using ZalriLio.Licensing.Client;

internal class TrialForm : Form
{
    private PanelControl m_PanelControl1;
    private PanelControl m_LeftPanel;
    private Label m_DescriptionLabel;
    private Label m_ThankyouLabel;
    private LinkLabel m_WebsiteLink;
    private ToolTipController m_ToolTipController;
    private TrialDaysLabel m_TrialDaysLeft;
    private SimpleButton m_BuyNow;
    private SimpleButton m_Activate;
    private IContainer m_Components;
    private SimpleButton m_ContinueButton;

    /// <summary>
    /// Every caption, tooltip and URL below is looked up through this manager, which is created for
    /// the "TrialForm" resources.
    /// </summary>
    private readonly ResourceManager m_ResourceManager = ComparisonApp.CreateResourceManager("TrialForm");

    private Licence m_Licence;
    private string m_AdditionalMessage;
    private string m_BasicMessage;

    public TrialForm()
    {
        InitializeComponent();
        InitializeCaptions();
    }

    /// <summary>
    /// Must run after InitializeComponent, because it overwrites the designer's placeholder text on
    /// controls that must already exist.
    /// </summary>
    private void InitializeCaptions()
    {
        Text = string.Format(m_ResourceManager.GetString("Form.Caption"),
            ComparisonApp.GetApplicationName());
        m_ThankyouLabel.Text = string.Format(m_ResourceManager.GetString("Caption"),
            ComparisonApp.GetApplicationName());
        m_DescriptionLabel.Text = m_ResourceManager.GetString("Slogan");
        string findOutMoreText = m_ResourceManager.GetString("FindOutMore");
        string findOutMoreLink = m_ResourceManager.GetString("ZalriLioWebsite");
        // The link starts where "{0}" sits in the template and spans the URL's length, so after
        // formatting it covers just the URL. For example, "More at {0}." with a 20-character URL
        // gives LinkArea(8, 20).
        m_WebsiteLink.LinkArea = new LinkArea(findOutMoreText.IndexOf("{0}"),
            findOutMoreLink.Length);
        m_WebsiteLink.Text = string.Format(findOutMoreText, findOutMoreLink);
        m_BuyNow.Text = m_ResourceManager.GetString("BuyNow");
        m_BuyNow.ToolTip = m_ResourceManager.GetString("BuyNow.Tip");
        m_Activate.Text = m_ResourceManager.GetString("Activate");
        m_Activate.ToolTip = m_ResourceManager.GetString("Activate.Tip");
        // No licence is set yet, so HasTrialExpired is true and the button starts as Exit.
        UpdateCaptionForContinueButton();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && m_Components != null)
        {
            m_Components.Dispose();
        }

        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.m_Components = new System.ComponentModel.Container();
        this.m_ContinueButton = new DevExpress.XtraEditors.SimpleButton();
        this.m_ToolTipController = new DevExpress.Utils.ToolTipController(this.m_Components);
        this.m_PanelControl1 = new DevExpress.XtraEditors.PanelControl();
        this.m_LeftPanel = new DevExpress.XtraEditors.PanelControl();
        this.m_Activate = new DevExpress.XtraEditors.SimpleButton();
        this.m_BuyNow = new DevExpress.XtraEditors.SimpleButton();
        this.m_WebsiteLink = new System.Windows.Forms.LinkLabel();
        this.m_DescriptionLabel = new System.Windows.Forms.Label();
        this.m_ThankyouLabel = new System.Windows.Forms.Label();
        this.m_TrialDaysLeft = new TrialDaysLabel();
        ((System.ComponentModel.ISupportInitialize)(this.m_PanelControl1)).BeginInit();
        this.m_PanelControl1.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.m_LeftPanel)).BeginInit();
        this.m_LeftPanel.SuspendLayout();
        this.SuspendLayout();
        // 
        // m_ContinueButton
        // 
        this.m_ContinueButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.m_ContinueButton.Location = new System.Drawing.Point(456, 224);
        this.m_ContinueButton.Name = "m_ContinueButton";
        this.m_ContinueButton.TabIndex = 2;
        this.m_ContinueButton.Text = "m_ContinueButton.Caption";
        this.m_ContinueButton.ToolTip = "m_ContinueButton.Tooltip";
        this.m_ContinueButton.ToolTipController = this.m_ToolTipController;
        this.m_ContinueButton.Click += new System.EventHandler(this.m_ContinueButton_Click);
        // 
        // m_PanelControl1
        // 
        this.m_PanelControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                    | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.m_PanelControl1.Appearance.BackColor = System.Drawing.Color.White;
        this.m_PanelControl1.Appearance.Options.UseBackColor = true;
        this.m_PanelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
        this.m_PanelControl1.Controls.Add(this.m_LeftPanel);
        this.m_PanelControl1.Controls.Add(this.m_TrialDaysLeft);
        this.m_PanelControl1.Location = new System.Drawing.Point(8, 8);
        this.m_PanelControl1.Name = "panelControl1";
        this.m_PanelControl1.Size = new System.Drawing.Size(520, 208);
        this.m_PanelControl1.TabIndex = 2;
        this.m_PanelControl1.Text = "panelControl1";
        // 
        // m_LeftPanel
        // 
        this.m_LeftPanel.Appearance.BackColor = System.Drawing.Color.White;
        this.m_LeftPanel.Appearance.Options.UseBackColor = true;
        this.m_LeftPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
        this.m_LeftPanel.Controls.Add(this.m_Activate);
        this.m_LeftPanel.Controls.Add(this.m_BuyNow);
        this.m_LeftPanel.Controls.Add(this.m_WebsiteLink);
        this.m_LeftPanel.Controls.Add(this.m_DescriptionLabel);
        this.m_LeftPanel.Controls.Add(this.m_ThankyouLabel);
        this.m_LeftPanel.Dock = System.Windows.Forms.DockStyle.Fill;
        this.m_LeftPanel.DockPadding.All = 12;
        this.m_LeftPanel.Location = new System.Drawing.Point(1, 1);
        this.m_LeftPanel.Name = "m_LeftPanel";
        this.m_LeftPanel.Size = new System.Drawing.Size(358, 206);
        this.m_LeftPanel.TabIndex = 1;
        this.m_LeftPanel.Text = "panelControl3";
        // 
        // m_Activate
        // 
        this.m_Activate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this.m_Activate.Location = new System.Drawing.Point(136, 168);
        this.m_Activate.Name = "m_Activate";
        this.m_Activate.Size = new System.Drawing.Size(104, 23);
        this.m_Activate.TabIndex = 1;
        this.m_Activate.Text = "m_Activate.Caption";
        this.m_Activate.ToolTip = "m_Activate.Tooltip";
        this.m_Activate.ToolTipController = this.m_ToolTipController;
        this.m_Activate.Click += new System.EventHandler(this.m_Activate_Click);
        // 
        // m_BuyNow
        // 
        this.m_BuyNow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this.m_BuyNow.Location = new System.Drawing.Point(16, 168);
        this.m_BuyNow.Name = "m_BuyNow";
        this.m_BuyNow.Size = new System.Drawing.Size(112, 23);
        this.m_BuyNow.TabIndex = 0;
        this.m_BuyNow.Text = "m_BuyNow.Caption";
        this.m_BuyNow.ToolTip = "m_BuyNow.Tooltip";
        this.m_BuyNow.ToolTipController = this.m_ToolTipController;
        this.m_BuyNow.Click += new System.EventHandler(this.BuyNow_Click);
        // 
        // m_WebsiteLink
        // 
        this.m_WebsiteLink.BackColor = System.Drawing.Color.White;
        this.m_WebsiteLink.Dock = System.Windows.Forms.DockStyle.Top;
        this.m_WebsiteLink.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.m_WebsiteLink.LinkArea = new System.Windows.Forms.LinkArea(1, 10);
        this.m_WebsiteLink.Location = new System.Drawing.Point(12, 96);
        this.m_WebsiteLink.Name = "m_WebsiteLink";
        this.m_WebsiteLink.Size = new System.Drawing.Size(334, 40);
        this.m_WebsiteLink.TabIndex = 0;
        this.m_WebsiteLink.TabStop = true;
        this.m_WebsiteLink.Text = "m_WebsiteLink.Caption";
        this.m_WebsiteLink.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.m_WebsiteLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.m_WebsiteLink_LinkClicked);
        // 
        // m_DescriptionLabel
        // 
        this.m_DescriptionLabel.Dock = System.Windows.Forms.DockStyle.Top;
        this.m_DescriptionLabel.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.m_DescriptionLabel.Location = new System.Drawing.Point(12, 48);
        this.m_DescriptionLabel.Name = "m_DescriptionLabel";
        this.m_DescriptionLabel.Size = new System.Drawing.Size(334, 48);
        this.m_DescriptionLabel.TabIndex = 1;
        this.m_DescriptionLabel.Text = "m_DescriptionLabel.Caption";
        this.m_DescriptionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // m_ThankyouLabel
        // 
        this.m_ThankyouLabel.Dock = System.Windows.Forms.DockStyle.Top;
        this.m_ThankyouLabel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.m_ThankyouLabel.Location = new System.Drawing.Point(12, 12);
        this.m_ThankyouLabel.Name = "m_ThankyouLabel";
        this.m_ThankyouLabel.Size = new System.Drawing.Size(334, 36);
        this.m_ThankyouLabel.TabIndex = 0;
        this.m_ThankyouLabel.Text = "m_ThankyouLabel.Caption";
        this.m_ThankyouLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // m_TrialDaysLeft
        // 
        this.m_TrialDaysLeft.BackColor = System.Drawing.Color.White;
        this.m_TrialDaysLeft.Dock = System.Windows.Forms.DockStyle.Right;
        this.m_TrialDaysLeft.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.m_TrialDaysLeft.Location = new System.Drawing.Point(359, 1);
        this.m_TrialDaysLeft.Name = "m_TrialDaysLeft";
        this.m_TrialDaysLeft.NumberOfDays = 0;
        this.m_TrialDaysLeft.Size = new System.Drawing.Size(160, 206);
        this.m_TrialDaysLeft.TabIndex = 2;
        this.m_TrialDaysLeft.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
        // 
        // TrialForm
        // 
        this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
        this.ClientSize = new System.Drawing.Size(538, 258);
        this.Controls.Add(this.m_PanelControl1);
        this.Controls.Add(this.m_ContinueButton);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.MinimumSize = new System.Drawing.Size(450, 290);
        this.Name = "TrialForm";
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = "Form.Caption";
        this.Closing += new System.ComponentModel.CancelEventHandler(this.TrialForm_Closing);
        ((System.ComponentModel.ISupportInitialize)(this.m_PanelControl1)).EndInit();
        this.m_PanelControl1.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.m_LeftPanel)).EndInit();
        this.m_LeftPanel.ResumeLayout(false);
        this.ResumeLayout(false);
    }

    public Licence ActiveLicence
    {
        get
        {
            return m_Licence;
        }
        set
        {
            m_Licence = value;
            // Assigning the licence is what refreshes the day count and the button caption.
            UpdateTrialStatus();
        }
    }

    public string ThankYouText
    {
        get
        {
            return m_BasicMessage;
        }
        set
        {
            m_BasicMessage = value;
            // Overrides the resource caption set in InitializeCaptions.
            m_ThankyouLabel.Text = m_BasicMessage;
        }
    }

    public string DescriptionText
    {
        get
        {
            return m_AdditionalMessage;
        }
        set
        {
            m_AdditionalMessage = value;
            m_DescriptionLabel.Text = m_AdditionalMessage;
        }
    }

    /// <summary>
    /// A null licence counts as expired. An activated licence is never expired, whatever its trial
    /// status.
    /// </summary>
    private bool HasTrialExpired()
    {
        if (m_Licence == null)
        {
            return true;
        }

        if (m_Licence.Activated)
        {
            return false;
        }

        return (m_Licence.TrialStatus == TrialStatus.TrialExpired ||
            m_Licence.TrialStatus == TrialStatus.TrialLocked);
    }

    private void UpdateTrialStatus()
    {
        // This branch returns early because m_Licence may be null here, and the code below
        // dereferences it.
        if (HasTrialExpired())
        {
            m_TrialDaysLeft.Text = m_ResourceManager.GetString("Trial.Expired");
            UpdateCaptionForContinueButton();
            return;
        }

        // Exactly 1 day uses the singular resource string. Any other count, including 0, uses
        // "Trial.EndSoon".
        if (m_Licence.DaysLeftInTrial == 1)
        {
            m_TrialDaysLeft.Text = string.Format(m_ResourceManager.GetString("Trial.EndOne"),
                m_Licence.DaysLeftInTrial);
        }
        else
        {
            m_TrialDaysLeft.Text = string.Format(m_ResourceManager.GetString("Trial.EndSoon"),
                m_Licence.DaysLeftInTrial);
        }
        UpdateCaptionForContinueButton();
    }

    private void UpdateCaptionForContinueButton()
    {
        if (HasTrialExpired())
        {
            m_ContinueButton.Text = m_ResourceManager.GetString("Exit");
            m_ContinueButton.ToolTip = string.Empty;
        }
        else
        {
            m_ContinueButton.Text = m_ResourceManager.GetString("Continue");
            m_ContinueButton.ToolTip = string.Format(m_ResourceManager.GetString("Continue.Tip"),
                ComparisonApp.GetApplicationName());
        }
    }

    private void BuyNow_Click(object sender, EventArgs e)
    {
        string buyNowUrl = m_ResourceManager.GetString("BuyNowUrl");
        // A missing or empty URL resource makes the click do nothing.
        if (buyNowUrl != null && buyNowUrl.Length > 0)
        {
            NativeMethods.Execute(buyNowUrl);
        }
    }

    private void m_Activate_Click(object sender, EventArgs e)
    {
        // OK is set only when the licence UI reports success. The Closing handler then sets the
        // result again from HasTrialExpired.
        if (m_Licence.DisplayUI())
        {
            DialogResult = DialogResult.OK;
            Close();
        }
    }

    private void m_WebsiteLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        string learnMoreUrl = m_ResourceManager.GetString("FindOutMoreUrl");
        if (learnMoreUrl != null && learnMoreUrl.Length > 0)
        {
            NativeMethods.Execute(learnMoreUrl);
        }
    }

    private void m_ContinueButton_Click(object sender, EventArgs e)
    {
        // On a modal form, setting DialogResult closes it, so each branch ends the dialog.
        if (HasTrialExpired())
        {
            DialogResult = DialogResult.Cancel;
            return;
        }

        DialogResult = DialogResult.OK;
    }

    /// <summary>
    /// Any close, including the title-bar close, recomputes the result: Cancel when the trial has
    /// expired, OK otherwise. This overrides whatever a click handler set.
    /// </summary>
    private void TrialForm_Closing(object sender, CancelEventArgs e)
    {
        if (HasTrialExpired())
        {
            DialogResult = DialogResult.Cancel;
            return;
        }

        DialogResult = DialogResult.OK;
    }
}
