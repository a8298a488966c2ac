/*
 * Runs a packaging wizard dialog. The constructor builds the controls, localizes tab and button
 * text and checks the licence. An unactivated licence gets the trial title and a status line, and
 * Next on the welcome page is turned off once the trial isn't running. An activated one has the
 * welcome page removed. The constructor then marks the two end pages, places the bottom buttons,
 * fills the controls and sets fonts. Dispose passes null to the setters for the databases, the
 * comparison session and the execution blocks, and F1 opens a help topic chosen by the current
 * page.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using ActiproSoftware.TabStripPanel;
using ActiproSoftware.Wizard;
using ZalriLio.Licensing.Client;
using ZalriLio.SQL.Shared;
using ZalriLio.SQLCompare.Engine;
using ZalriLio.SQLDataCompare.Engine;
using ZalriLio.SQL.Grids;
using ZalriLio.SQLPackager.Common;
using ZalriLio.SQLPackager.Engine;
using ZalriLio.SQL.Controls;
using ZalriLio.SQLPackager.UI;
using RESOURCES=ZalriLio.SQLPackager.UI.RESOURCES;
using Project = ZalriLio.SQLPackager.Common.Project;

internal partial class PackageWizardForm : WizardDialogForm
{
    #region Member Variables

    private WizardPage firstPage;
    private WizardWelcomePage welcomeIntroPage;
    private Label trialWarningLabel;
    private Button actionButton;
    private LinkLabel helpLink;
    private Label descriptionLabel;
    private Label trialStatusLabel;
    private Label captionLabel;
    private Label noteLabel;
    private WizardPage objectsPage;
    private GridControl objectsGrid;
    private GroupBox includeGroup;
    private GroupBox excludeGroup;
    private CheckBox includeCheckBox;
    private Button bottomButtonLeft;
    private Button bottomButtonMiddle;
    private Button bottomButtonRight;
    private WizardPage comparePage;
    private GridControl dataGrid;
    private ZalriLio.Licensing.Client.Licence licence;
    /// <summary>
    /// Holds the trial text. CheckLicence writes it to the title bar for an unactivated licence,
    /// replacing the localized wizard title that the constructor set just before.
    /// </summary>
    private readonly string defaultTitle = AppInfo.TrialText;
    private WizardSettings settings;
    private Project packageProject = null;
    /// <summary>
    /// Dispose releases the databases, the data comparison session and both execution blocks by
    /// passing null to their Set methods. It doesn't touch comparisonResult.
    /// </summary>
    private Database sourceDatabase;
    private Database targetDatabase;
    private Differences comparisonResult;
    private ComparisonSession dataComparisonSession;
    private ToolTip toolTip;
    private WizardPage scriptPage;
    private System.Windows.Forms.ImageList imageList;
    private GroupBox scriptGroup;
    private FitTabStripPanel tabPanel;
    private LargeTextBox previewTextBox;
    private LargeTextBox outputTextBox;
    private RichTextBox messageBox;
    private WizardPage outputTypePage;
    private RadioButton csharpProjectRadio;
    private RadioButton dotNetExeRadio;
    private WizardPage connectionPage;
    private Label nameLabel;
    private Label pathLabel;
    private Button browseButton;
    private TextBox dotNetExeNameTextBox;
    private CheckBox overwriteCheckBox;
    private ComboBox dotNetExeLocationComboBox;
    private WizardPage csharpProjectPage;
    private Button addButton;
    private Button removeButton;
    private CheckBox openProjectCheckBox;
    private Button refreshButton;
    private ComboBox csharpProjectLocationComboBox;
    private Label serverLabel;
    private Label databaseLabel;
    private bool canProceed = true;
    private DatabaseObjects originalDatabaseObjects = null;
    private System.Windows.Forms.TextBox csharpProjectNameTextBox;
    private System.Windows.Forms.ContextMenu contextMenu;
    private System.Windows.Forms.MenuItem firstMenuItem;
    private System.Windows.Forms.MenuItem secondMenuItem;
    private System.Windows.Forms.Button bottomButtonLower;
    private ExecutionBlock sourceExecution = null;
    private ExecutionBlock targetExecution = null;
    private System.Windows.Forms.Label statusLabel;
    private ConnectionPanel sourceConnectionPanel;
    private ConnectionPanel targetConnectionPanel;
    private string pendingPath = string.Empty;
    private System.Windows.Forms.Label sourceLabel;
    private System.Windows.Forms.Label targetLabel;
    private System.Windows.Forms.CheckBox compressionExeCheckBox;
    private System.Windows.Forms.CheckBox compressionCheckBox;
    private bool isNewProject = false;
    private IContainer components;

    #endregion

    /// <summary>
    /// InitializeComponent has to run first, because every control used below is created there. The
    /// tab captions assume tabPanel holds at least three items, so indexes 0 to 2 must exist.
    /// </summary>
    public PackageWizardForm(bool isProjectNew)
    {
        InitializeComponent();

        tabPanel.Items[0].Text = Localizer.GetString(RESOURCES.TAB_SCHEMA);
        tabPanel.Items[1].Text = Localizer.GetString(RESOURCES.TAB_DATA);
        tabPanel.Items[2].Text = Localizer.GetString(RESOURCES.TAB_SUMMARY);

        TitleBarText = Localizer.GetString(RESOURCES.PACKAGE_WIZARD);
        Wizard.CancelButtonText = Localizer.GetString(RESOURCES.WIZARD_CANCEL);
        // The new-project flag is kept for the rest of the wizard. The existing comment on the end
        // pages ties Finish to it.
        isNewProject = isProjectNew;
        settings = new WizardSettings();

        // This runs after the title bar text is set, so for an unactivated licence the trial title
        // replaces the wizard title.
        CheckLicence();      
        // The executable's and the C# project's pages are the last of their paths: Next is off
        // there, so that Finish (which a new project gets only where Next is off) builds the package.
        connectionPage.NextButtonEnabled = WizardButtonEnabledDefault.False;
        csharpProjectPage.NextButtonEnabled = WizardButtonEnabledDefault.False;
        LayoutBottomButtons();

        PopulateControls();

        // Both connection panels get the same product name.
        sourceConnectionPanel.SQLProductName = AppInfo.ProductName;
        targetConnectionPanel.SQLProductName = AppInfo.ProductName;

        // The output and preview boxes both use the project's default font.
        outputTextBox.Font = CurrentProject.DefaultFont;
        previewTextBox.Font = CurrentProject.DefaultFont;
    }

    #region Interface

    // Interface: Initialization
    private void LayoutBottomButtons()
    {
        // Anchoring to the bottom and left keeps each button a fixed distance from those edges
        // when the form resizes.
        bottomButtonRight.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
        bottomButtonMiddle.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
        bottomButtonLeft.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
        bottomButtonLower.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;

        // Only the vertical position changes, and each button keeps its X. The three upper buttons
        // share y 334, and bottomButtonLower sits 10 pixels lower at 344.
        bottomButtonRight.Location = new Point(bottomButtonRight.Location.X, 334);
        bottomButtonMiddle.Location = new Point(bottomButtonMiddle.Location.X, 334);
        bottomButtonLeft.Location = new Point(bottomButtonLeft.Location.X, 334);
        bottomButtonLower.Location = new Point(bottomButtonLower.Location.X, 344);
    }


    private void CheckLicence()
    {
        // The numeric arguments are passed as they stand. Every later check reads the licence
        // object returned here.
        licence = Licence.GetLicence(9, AppInfo.ProductName, 4, 0);

        // is the license valid
        CurrentProject.SetSerialNumber(licence.SerialNumber);
        if (!licence.Activated)
        {
            TitleBarText = defaultTitle;
            welcomeIntroPage.PageTitleBarText = AppInfo.TrialText;
            // A running trial shows the days left; any other state (expired, or a first-use record
            // that can't be trusted) shows the expired text, hides the warning label and disables
            // Next on the welcome page, so that only activation leads on.
            if (licence.TrialStatus != TrialStatus.TrialHasStarted)
            {
                trialStatusLabel.Text = Localizer.GetString(RESOURCES.TRIAL_EXPIRED);
                welcomeIntroPage.NextButtonEnabled = WizardButtonEnabledDefault.False;
                trialWarningLabel.Visible = false;
            }
            else
            {
                // Reached only when the trial has started, so ShowTrialDaysLeft can rely on the
                // days count.
                ShowTrialDaysLeft();
            }
        }
        else
        {
            // With an activated licence the welcome page is taken out of the page list, and
            // firstPage no longer shows a Back button.
            firstPage.BackButtonVisible = false;
            Wizard.Pages.Remove(welcomeIntroPage);
        }
    }

    /// <summary>
    /// Picks one of three messages by the days left. For example, 0 shows the no-days text and 1
    /// shows the one-day text. Any other value, such as 12, goes into the some-days text as a
    /// format argument.
    /// </summary>
    private void ShowTrialDaysLeft()
    {
        var licenceDaysRemaining = licence.DaysLeftInTrial;
        if (licenceDaysRemaining == 0)
        {
            trialStatusLabel.Text = Localizer.GetString(RESOURCES.TRIAL_NO_DAYS);
            return;
        }
        if (licenceDaysRemaining == 1)
        {
            trialStatusLabel.Text = Localizer.GetString(RESOURCES.TRIAL_ONE_DAY);
            return;
        }
        trialStatusLabel.Text = Localizer.GetString(RESOURCES.TRIAL_SOME_DAYS, licenceDaysRemaining);

    }

    // 'dispose' clean up comparison items after wizard form is closed
    protected override void Dispose(bool disposing)
    {
        // disposing is true only on an explicit Dispose call. Only then are the comparison objects
        // and the components container released, and both steps are skipped when a finalizer
        // calls.
        if (disposing)
        {
            // The casts pick the Database overloads of these setters for a null argument.
            SetSourceDatabase((Database) null);
            SetTargetDatabase((Database) null);
            SetDataComparisonSession(null);
            SetSourceExecution(null);
            SetTargetExecution(null);
            
            // components may be null if no container was created, so it is checked before
            // disposal.
            if (components != null)
            {
                components.Dispose();
            }
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Handles F1 here so that help opens on any page, whichever control has focus.
    /// </summary>
    protected override bool ProcessDialogKey(Keys keyData)
    {
        if (keyData == Keys.F1)
        {
            // Each listed page has its own topic. Pages not listed, such as the connection and
            // welcome pages, fall through to the general wizard topic.
            if (Wizard.SelectedPage == firstPage)
                HelpUtilities.ShowHelpTopic(HELPIDS.WELCOMEPAGE);
            else if (Wizard.SelectedPage == objectsPage)
                HelpUtilities.ShowHelpTopic(HELPIDS.OBJECTSPAGE);
            else if (Wizard.SelectedPage == comparePage)
                HelpUtilities.ShowHelpTopic(HELPIDS.COMPAREPAGE);
            else if (Wizard.SelectedPage == scriptPage)
                HelpUtilities.ShowHelpTopic(HELPIDS.SCRIPTPAGE);
            else if (Wizard.SelectedPage == outputTypePage)
                HelpUtilities.ShowHelpTopic(HELPIDS.OUTPUTTYPEPAGE);
            else if (Wizard.SelectedPage == csharpProjectPage)
                HelpUtilities.ShowHelpTopic(HELPIDS.CSHARPPROJECTPAGE);
            else
                HelpUtilities.ShowHelpTopic(HELPIDS.PACKAGEWIZARDTOPENTRY_TOPIC);
            // Returning true marks F1 as handled, so the base form never sees it.
            return true;
        }

        // Every key other than F1 goes to the base dialog's normal processing.
        return base.ProcessDialogKey(keyData);
    }
    #endregion
}
