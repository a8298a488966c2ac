/*
 * Main window of a Windows Forms app that edits and stores project files, built from DevExpress
 * bars whose item clicks all reach ProcessMenuItem, which acts on each item's Tag string. Project
 * data, the recent-file list, the saved window layout and settings storage all live on the static
 * CurrentProject. New, Open, recent-file opens and closing the window each first run
 * SaveChangesIfProjectDirty, whose Cancel flag can stop the action. Opening or creating then shows
 * the modal wizard, and AfterEditorClosed refreshes the title and recent list once it closes. Load
 * restores the stored window layout, and Closed writes the settings back.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraBars;

using ZalriLio.SQLPackager.Common;
using ZalriLio.SQLPackager.UI;

/// <summary>
/// The application's main window, which provides all of the facilities to create,
/// save and open bundles.
/// </summary>
internal class MainForm : System.Windows.Forms.Form
{

#region Designer-maintained fields

    /// <summary>
    /// Container that owns the two ImageLists, so Dispose releases them through it.
    /// </summary>
    private System.ComponentModel.IContainer components;
    private DevExpress.XtraBars.BarButtonItem barEditUsers;
    /// <summary>
    /// Holds both bars and all menu items; its ItemClick is wired to ProcessMenuItem, so every item
    /// click ends up there.
    /// </summary>
    private DevExpress.XtraBars.BarManager barManager1;
    private DevExpress.XtraBars.Bar barMenu;
    private DevExpress.XtraBars.Bar barMain;

    private System.Windows.Forms.Panel backgroundPanel;
    private System.Windows.Forms.Panel mainPanel;

    //Embedded resources
    private System.Windows.Forms.ImageList imageList1;
    private System.Windows.Forms.ImageList imageList2;

    /// <summary>
    /// Each item's Tag is the string ProcessMenuItem matches on; an item whose Tag matches no case
    /// does nothing when clicked.
    /// </summary>
    private BarLargeButtonItem barLargeButtonItemNew;
    private BarLargeButtonItem barLargeButtonItemOpen;
    private BarLargeButtonItem barLargeButtonItemSave;
    private BarLargeButtonItem barLargeButtonItemHelp;
    private BarLargeButtonItem barLargeButtonItemEdit;
    private BarSubItem barSubItemFile;
    private BarSubItem barSubItemHelp;
    private BarButtonItem barButtonItemSaveAs;
    /// <summary>
    /// Its Strings are refilled by UpdatePackagesMenu, and a clicked string's index is used to
    /// index MyRecentFileList, so the two must stay in the same order.
    /// </summary>
    private BarListItem barListItemRecentFiles;
    private BarButtonItem barButtonItemExit;
    private BarButtonItem barButtonItemUpdates;
    private BarButtonItem barButtonItemAbout;
    private BarSubItem barSubItemPackager;
    private BarButtonItem barButtonItemOptions;
    private DevExpress.XtraBars.BarDockControl barDockControlTop;
    private DevExpress.XtraBars.BarDockControl barDockControlBottom;
    private DevExpress.XtraBars.BarDockControl barDockControlLeft;
    private DevExpress.XtraBars.BarDockControl barDockControlRight;

#endregion


    /// <summary>
    /// Hosted inside mainPanel; the constructor calls LoadPage once the controls exist.
    /// </summary>
    private StartPageForm startPageForm;        
    /// <summary>
    /// Product name set by InitializeRuntime and used as the prefix of every title UpdateTitle
    /// writes.
    /// </summary>
    private string versionName;


    /// <summary>
    /// Constructs a new MainForm, fills the recent files list, restores the saved
    /// window state and loads the start page.
    /// </summary>
    public MainForm()
    {
        //
        // Required for Windows Form Designer support
        //
        this.InitializeComponent();
        // Must follow InitializeComponent, which sets Text from resources; this later assignment
        // replaces it with the product name.
        this.InitializeRuntime();

        // Fills the recent-files submenu before the window is first shown.
        UpdatePackagesMenu();

        this.startPageForm.LoadPage();

    }


    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
        // True when called through Dispose(), so owned components may be released; false from the
        // finalizer, where only the base class runs.
        if (disposing)
        {
            if (components != null) 
            {
                components.Dispose();
            }
        }
        base.Dispose( disposing );
    }


    #region Window Form Designer generated code

    /// <summary>
    /// Creates the controls, reads captions, glyphs and layout from the form's resources, and wires
    /// ItemClick and the form's Closing, Load and Closed events; BeginInit/EndInit and
    /// Suspend/ResumeLayout bracket the setup so layout is applied once at the end.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MainForm));
        this.barEditUsers = new DevExpress.XtraBars.BarButtonItem();
        this.barManager1 = new DevExpress.XtraBars.BarManager();
        this.barMenu = new DevExpress.XtraBars.Bar();
        this.barSubItemFile = new DevExpress.XtraBars.BarSubItem();
        this.barLargeButtonItemNew = new DevExpress.XtraBars.BarLargeButtonItem();
        this.barLargeButtonItemEdit = new DevExpress.XtraBars.BarLargeButtonItem();
        this.barLargeButtonItemOpen = new DevExpress.XtraBars.BarLargeButtonItem();
        this.barLargeButtonItemSave = new DevExpress.XtraBars.BarLargeButtonItem();
        this.barButtonItemSaveAs = new DevExpress.XtraBars.BarButtonItem();
        this.barListItemRecentFiles = new DevExpress.XtraBars.BarListItem();
        this.barButtonItemExit = new DevExpress.XtraBars.BarButtonItem();
        this.barSubItemPackager = new DevExpress.XtraBars.BarSubItem();
        this.barButtonItemOptions = new DevExpress.XtraBars.BarButtonItem();
        this.barSubItemHelp = new DevExpress.XtraBars.BarSubItem();
        this.barLargeButtonItemHelp = new DevExpress.XtraBars.BarLargeButtonItem();
        this.barButtonItemUpdates = new DevExpress.XtraBars.BarButtonItem();
        this.barButtonItemAbout = new DevExpress.XtraBars.BarButtonItem();
        this.barMain = new DevExpress.XtraBars.Bar();
        this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
        this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
        this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
        this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
        this.imageList1 = new System.Windows.Forms.ImageList(this.components);
        this.imageList2 = new System.Windows.Forms.ImageList(this.components);
        this.startPageForm = new ZalriLio.SQLPackager.UI.StartPageForm();
        this.backgroundPanel = new System.Windows.Forms.Panel();
        this.mainPanel = new System.Windows.Forms.Panel();
        ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
        this.backgroundPanel.SuspendLayout();
        this.mainPanel.SuspendLayout();
        this.SuspendLayout();
        // 
        // barEditUsers
        // 
        this.barEditUsers.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
        this.barEditUsers.Caption = resources.GetString("barEditUsers.Caption");
        this.barEditUsers.CloseSubMenuOnClick = false;
        this.barEditUsers.Description = resources.GetString("barEditUsers.Description");
        this.barEditUsers.Down = true;
        this.barEditUsers.Hint = resources.GetString("barEditUsers.Hint");
        this.barEditUsers.Id = 38;
        this.barEditUsers.ImageIndex = 5;
        this.barEditUsers.Name = "barEditUsers";
        this.barEditUsers.Tag = "User";
        // 
        // barManager1
        // 
        this.barManager1.AllowCustomization = false;
        this.barManager1.AllowMoveBarOnToolbar = false;
        this.barManager1.AllowShowToolbarsPopup = false;
        this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
                                                                         this.barMenu,
                                                                         this.barMain});
        this.barManager1.DockControls.Add(this.barDockControlTop);
        this.barManager1.DockControls.Add(this.barDockControlBottom);
        this.barManager1.DockControls.Add(this.barDockControlLeft);
        this.barManager1.DockControls.Add(this.barDockControlRight);
        this.barManager1.Form = this;
        this.barManager1.Images = this.imageList1;
        this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
                                                                              this.barLargeButtonItemNew,
                                                                              this.barLargeButtonItemEdit,
                                                                              this.barLargeButtonItemOpen,
                                                                              this.barLargeButtonItemSave,
                                                                              this.barLargeButtonItemHelp,
                                                                              this.barSubItemFile,
                                                                              this.barSubItemHelp,
                                                                              this.barButtonItemSaveAs,
                                                                              this.barListItemRecentFiles,
                                                                              this.barButtonItemExit,
                                                                              this.barButtonItemUpdates,
                                                                              this.barButtonItemAbout,
                                                                              this.barSubItemPackager,
                                                                              this.barButtonItemOptions});
        this.barManager1.LargeImages = this.imageList2;
        this.barManager1.MaxItemId = 89;
        this.barManager1.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ProcessMenuItem);
        // 
        // barMenu
        // 
        this.barMenu.BarName = "Custom 1";
        this.barMenu.DockCol = 0;
        this.barMenu.DockRow = 0;
        this.barMenu.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
        this.barMenu.FloatLocation = new System.Drawing.Point(114, 158);
        this.barMenu.FloatSize = new System.Drawing.Size(29, 23);
        this.barMenu.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
                                                                           new LinkPersistInfo(this.barSubItemFile),
                                                                           new LinkPersistInfo(this.barSubItemPackager),
                                                                           new LinkPersistInfo(this.barSubItemHelp)});
        this.barMenu.Options = ((DevExpress.XtraBars.BarOptionFlags)((((DevExpress.XtraBars.BarOptionFlags.Move | DevExpress.XtraBars.BarOptionFlags.Size) 
            | DevExpress.XtraBars.BarOptionFlags.Dockable) 
            | DevExpress.XtraBars.BarOptionFlags.MultiLine) 
            | DevExpress.XtraBars.BarOptionFlags.StartsNewLine));
        this.barMenu.Text = resources.GetString("bar1.Text");
        // 
        // barSubItemFile
        // 
        this.barSubItemFile.Caption = resources.GetString("BarSubItemFile.Caption");
        this.barSubItemFile.Description = resources.GetString("BarSubItemFile.Description");
        this.barSubItemFile.Hint = resources.GetString("BarSubItemFile.Hint");
        this.barSubItemFile.Id = 77;
        this.barSubItemFile.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
                                                                                new LinkPersistInfo(this.barLargeButtonItemNew),
                                                                                new LinkPersistInfo(this.barLargeButtonItemEdit),
                                                                                new LinkPersistInfo(this.barLargeButtonItemOpen),
                                                                                new LinkPersistInfo(this.barLargeButtonItemSave, true),
                                                                                new LinkPersistInfo(this.barButtonItemSaveAs),
                                                                                new LinkPersistInfo(this.barListItemRecentFiles, true),
                                                                                new LinkPersistInfo(this.barButtonItemExit, true)});
        this.barSubItemFile.Name = "BarSubItemFile";
        // 
        // barLargeButtonItemNew
        // 
        this.barLargeButtonItemNew.Caption = resources.GetString("BarLargeButtonItemNew.Caption");
        this.barLargeButtonItemNew.Description = resources.GetString("BarLargeButtonItemNew.Description");
        this.barLargeButtonItemNew.Glyph = ((System.Drawing.Bitmap)(resources.GetObject("BarLargeButtonItemNew.Glyph")));
        this.barLargeButtonItemNew.Hint = resources.GetString("BarLargeButtonItemNew.Hint");
        this.barLargeButtonItemNew.Id = 71;
        this.barLargeButtonItemNew.ImageIndex = 0;
        this.barLargeButtonItemNew.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys)(System.Windows.Forms.Keys.Control 
            | System.Windows.Forms.Keys.N));
        this.barLargeButtonItemNew.LargeGlyph = ((System.Drawing.Bitmap)(resources.GetObject("BarLargeButtonItemNew.LargeGlyph")));
        this.barLargeButtonItemNew.LargeImageIndex = 0;
        this.barLargeButtonItemNew.Name = "BarLargeButtonItemNew";
        this.barLargeButtonItemNew.ShowCaptionOnBar = false;
        this.barLargeButtonItemNew.Tag = "New";
        // 
        // barLargeButtonItemEdit
        // 
        this.barLargeButtonItemEdit.Caption = resources.GetString("BarLargeButtonItemEdit.Caption");
        this.barLargeButtonItemEdit.Description = resources.GetString("BarLargeButtonItemEdit.Description");
        this.barLargeButtonItemEdit.Glyph = ((System.Drawing.Bitmap)(resources.GetObject("BarLargeButtonItemEdit.Glyph")));
        this.barLargeButtonItemEdit.Hint = resources.GetString("BarLargeButtonItemEdit.Hint");
        this.barLargeButtonItemEdit.Id = 72;
        this.barLargeButtonItemEdit.ImageIndex = 1;
        this.barLargeButtonItemEdit.LargeGlyph = ((System.Drawing.Bitmap)(resources.GetObject("BarLargeButtonItemEdit.LargeGlyph")));
        this.barLargeButtonItemEdit.LargeImageIndex = 1;
        this.barLargeButtonItemEdit.Name = "BarLargeButtonItemEdit";
        this.barLargeButtonItemEdit.ShowCaptionOnBar = false;
        this.barLargeButtonItemEdit.Tag = "Edit";
        // 
        // barLargeButtonItemOpen
        // 
        this.barLargeButtonItemOpen.Caption = resources.GetString("BarLargeButtonItemOpen.Caption");
        this.barLargeButtonItemOpen.Description = resources.GetString("BarLargeButtonItemOpen.Description");
        this.barLargeButtonItemOpen.Glyph = ((System.Drawing.Bitmap)(resources.GetObject("BarLargeButtonItemOpen.Glyph")));
        this.barLargeButtonItemOpen.Hint = resources.GetString("BarLargeButtonItemOpen.Hint");
        this.barLargeButtonItemOpen.Id = 73;
        this.barLargeButtonItemOpen.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys)(System.Windows.Forms.Keys.Control 
            | System.Windows.Forms.Keys.O));
        this.barLargeButtonItemOpen.LargeGlyph = ((System.Drawing.Bitmap)(resources.GetObject("BarLargeButtonItemOpen.LargeGlyph")));
        this.barLargeButtonItemOpen.Name = "BarLargeButtonItemOpen";
        this.barLargeButtonItemOpen.ShowCaptionOnBar = false;
        this.barLargeButtonItemOpen.Tag = "Open";
        // 
        // barLargeButtonItemSave
        // 
        this.barLargeButtonItemSave.Caption = resources.GetString("BarLargeButtonItemSave.Caption");
        this.barLargeButtonItemSave.Description = resources.GetString("BarLargeButtonItemSave.Description");
        this.barLargeButtonItemSave.Hint = resources.GetString("BarLargeButtonItemSave.Hint");
        this.barLargeButtonItemSave.Id = 74;
        this.barLargeButtonItemSave.ImageIndex = 3;
        this.barLargeButtonItemSave.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys)(System.Windows.Forms.Keys.Control 
            | System.Windows.Forms.Keys.S));
        this.barLargeButtonItemSave.LargeImageIndex = 3;
        this.barLargeButtonItemSave.Name = "BarLargeButtonItemSave";
        this.barLargeButtonItemSave.ShowCaptionOnBar = false;
        this.barLargeButtonItemSave.Tag = "Save";

        // 
        // barButtonItemSaveAs
        // 
        this.barButtonItemSaveAs.Caption = resources.GetString("BarButtonItemSaveProjectAs.Caption");
        this.barButtonItemSaveAs.Description = resources.GetString("BarButtonItemSaveProjectAs.Description");
        this.barButtonItemSaveAs.Hint = resources.GetString("BarButtonItemSaveProjectAs.Hint");
        this.barButtonItemSaveAs.Id = 79;
        this.barButtonItemSaveAs.Name = "BarButtonItemSaveProjectAs";
        this.barButtonItemSaveAs.Tag = "SaveAs";
        // 
        // barListItemRecentFiles
        // 
        this.barListItemRecentFiles.Caption = resources.GetString("BarListItemRecentFiles.Caption");
        this.barListItemRecentFiles.Description = resources.GetString("BarListItemRecentFiles.Description");
        this.barListItemRecentFiles.Hint = resources.GetString("BarListItemRecentFiles.Hint");
        this.barListItemRecentFiles.Id = 81;
        this.barListItemRecentFiles.Name = "BarListItemRecentFiles";
        this.barListItemRecentFiles.Tag = "RecentFiles";
        // 
        // barButtonItemExit
        // 
        this.barButtonItemExit.Caption = resources.GetString("BarButtonItemExit.Caption");
        this.barButtonItemExit.Description = resources.GetString("BarButtonItemExit.Description");
        this.barButtonItemExit.Hint = resources.GetString("BarButtonItemExit.Hint");
        this.barButtonItemExit.Id = 82;
        this.barButtonItemExit.Name = "BarButtonItemExit";
        this.barButtonItemExit.Tag = "Exit";
        // 
        // barSubItemPackager
        // 
        this.barSubItemPackager.Caption = resources.GetString("BarSubItemPackager.Caption");
        this.barSubItemPackager.Description = resources.GetString("BarSubItemPackager.Description");
        this.barSubItemPackager.Hint = resources.GetString("BarSubItemPackager.Hint");
        this.barSubItemPackager.Id = 85;
        this.barSubItemPackager.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
                                                                                    new LinkPersistInfo(this.barButtonItemOptions)});
        this.barSubItemPackager.Name = "BarSubItemPackager";
        // 
        // barButtonItemOptions
        // 
        this.barButtonItemOptions.Caption = resources.GetString("BarButtonItemOptions.Caption");
        this.barButtonItemOptions.Description = resources.GetString("BarButtonItemOptions.Description");
        this.barButtonItemOptions.Hint = resources.GetString("BarButtonItemOptions.Hint");
        this.barButtonItemOptions.Id = 86;
        this.barButtonItemOptions.ImageIndex = 6;
        this.barButtonItemOptions.Name = "BarButtonItemOptions";
        this.barButtonItemOptions.Tag = "PackagerOptions";
        // 
        // barSubItemHelp
        // 
        this.barSubItemHelp.Caption = resources.GetString("BarSubItemHelp.Caption");
        this.barSubItemHelp.Description = resources.GetString("BarSubItemHelp.Description");
        this.barSubItemHelp.Hint = resources.GetString("BarSubItemHelp.Hint");
        this.barSubItemHelp.Id = 78;
        this.barSubItemHelp.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
                                                                                new LinkPersistInfo(this.barLargeButtonItemHelp),
                                                                                new LinkPersistInfo(this.barButtonItemUpdates),
                                                                                new LinkPersistInfo(this.barButtonItemAbout)});
        this.barSubItemHelp.Name = "BarSubItemHelp";
        // 
        // barLargeButtonItemHelp
        // 
        this.barLargeButtonItemHelp.Caption = resources.GetString("BarLargeButtonItemHelp.Caption");
        this.barLargeButtonItemHelp.Description = resources.GetString("BarLargeButtonItemHelp.Description");
        this.barLargeButtonItemHelp.Glyph = ((System.Drawing.Bitmap)(resources.GetObject("BarLargeButtonItemHelp.Glyph")));
        this.barLargeButtonItemHelp.Hint = resources.GetString("BarLargeButtonItemHelp.Hint");
        this.barLargeButtonItemHelp.Id = 76;
        this.barLargeButtonItemHelp.ImageIndex = 5;
        this.barLargeButtonItemHelp.ItemShortcut = new DevExpress.XtraBars.BarShortcut(System.Windows.Forms.Keys.F1);
        this.barLargeButtonItemHelp.LargeGlyph = ((System.Drawing.Bitmap)(resources.GetObject("BarLargeButtonItemHelp.LargeGlyph")));
        this.barLargeButtonItemHelp.LargeImageIndex = 5;
        this.barLargeButtonItemHelp.Name = "BarLargeButtonItemHelp";
        this.barLargeButtonItemHelp.ShowCaptionOnBar = false;
        this.barLargeButtonItemHelp.Tag = "Help";
        // 
        // barButtonItemUpdates
        // 
        this.barButtonItemUpdates.Caption = resources.GetString("BarButtonItemUpdates.Caption");
        this.barButtonItemUpdates.Description = resources.GetString("BarButtonItemUpdates.Description");
        this.barButtonItemUpdates.Hint = resources.GetString("BarButtonItemUpdates.Hint");
        this.barButtonItemUpdates.Id = 83;
        this.barButtonItemUpdates.Name = "BarButtonItemUpdates";
        this.barButtonItemUpdates.Tag = "CheckForUpdates";
        // 
        // barButtonItemAbout
        // 
        this.barButtonItemAbout.Caption = resources.GetString("BarButtonItemAbout.Caption");
        this.barButtonItemAbout.Description = resources.GetString("BarButtonItemAbout.Description");
        this.barButtonItemAbout.Hint = resources.GetString("BarButtonItemAbout.Hint");
        this.barButtonItemAbout.Id = 84;
        this.barButtonItemAbout.Name = "BarButtonItemAbout";
        this.barButtonItemAbout.Tag = "About";
        // 
        // barMain
        // 
        this.barMain.BarName = "MainMenu";
        this.barMain.DockCol = 0;
        this.barMain.DockRow = 1;
        this.barMain.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
        this.barMain.FloatLocation = new System.Drawing.Point(119, 170);
        this.barMain.FloatSize = new System.Drawing.Size(29, 23);
        this.barMain.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
                                                                         new LinkPersistInfo(this.barLargeButtonItemNew),
                                                                         new LinkPersistInfo(this.barLargeButtonItemEdit),
                                                                         new LinkPersistInfo(this.barLargeButtonItemOpen),
                                                                         new LinkPersistInfo(this.barLargeButtonItemSave),
                                                                         new LinkPersistInfo(this.barLargeButtonItemHelp)});
        this.barMain.Options = ((DevExpress.XtraBars.BarOptionFlags)(((DevExpress.XtraBars.BarOptionFlags.Size | DevExpress.XtraBars.BarOptionFlags.Dockable) 
            | DevExpress.XtraBars.BarOptionFlags.MultiLine) 
            | DevExpress.XtraBars.BarOptionFlags.StartsNewLine));
        this.barMain.Text = resources.GetString("mainMenu.Text");
        // 
        // barDockControlTop
        // 
        this.barDockControlTop.AccessibleDescription = resources.GetString("barDockControl1.AccessibleDescription");
        this.barDockControlTop.AccessibleName = resources.GetString("barDockControl1.AccessibleName");
        this.barDockControlTop.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("barDockControl1.Anchor")));
        this.barDockControlTop.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("barDockControl1.BackgroundImage")));
        this.barDockControlTop.Enabled = ((bool)(resources.GetObject("barDockControl1.Enabled")));
        this.barDockControlTop.Font = ((System.Drawing.Font)(resources.GetObject("barDockControl1.Font")));
        this.barDockControlTop.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("barDockControl1.ImeMode")));
        this.barDockControlTop.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("barDockControl1.RightToLeft")));
        this.barDockControlTop.Text = resources.GetString("barDockControl1.Text");
        this.barDockControlTop.Visible = ((bool)(resources.GetObject("barDockControl1.Visible")));
        // 
        // barDockControlBottom
        // 
        this.barDockControlBottom.AccessibleDescription = resources.GetString("barDockControl2.AccessibleDescription");
        this.barDockControlBottom.AccessibleName = resources.GetString("barDockControl2.AccessibleName");
        this.barDockControlBottom.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("barDockControl2.Anchor")));
        this.barDockControlBottom.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("barDockControl2.BackgroundImage")));
        this.barDockControlBottom.Enabled = ((bool)(resources.GetObject("barDockControl2.Enabled")));
        this.barDockControlBottom.Font = ((System.Drawing.Font)(resources.GetObject("barDockControl2.Font")));
        this.barDockControlBottom.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("barDockControl2.ImeMode")));
        this.barDockControlBottom.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("barDockControl2.RightToLeft")));
        this.barDockControlBottom.Text = resources.GetString("barDockControl2.Text");
        this.barDockControlBottom.Visible = ((bool)(resources.GetObject("barDockControl2.Visible")));
        // 
        // barDockControlLeft
        // 
        this.barDockControlLeft.AccessibleDescription = resources.GetString("barDockControl3.AccessibleDescription");
        this.barDockControlLeft.AccessibleName = resources.GetString("barDockControl3.AccessibleName");
        this.barDockControlLeft.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("barDockControl3.Anchor")));
        this.barDockControlLeft.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("barDockControl3.BackgroundImage")));
        this.barDockControlLeft.Enabled = ((bool)(resources.GetObject("barDockControl3.Enabled")));
        this.barDockControlLeft.Font = ((System.Drawing.Font)(resources.GetObject("barDockControl3.Font")));
        this.barDockControlLeft.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("barDockControl3.ImeMode")));
        this.barDockControlLeft.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("barDockControl3.RightToLeft")));
        this.barDockControlLeft.Text = resources.GetString("barDockControl3.Text");
        this.barDockControlLeft.Visible = ((bool)(resources.GetObject("barDockControl3.Visible")));
        // 
        // barDockControlRight
        // 
        this.barDockControlRight.AccessibleDescription = resources.GetString("barDockControl4.AccessibleDescription");
        this.barDockControlRight.AccessibleName = resources.GetString("barDockControl4.AccessibleName");
        this.barDockControlRight.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("barDockControl4.Anchor")));
        this.barDockControlRight.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("barDockControl4.BackgroundImage")));
        this.barDockControlRight.Enabled = ((bool)(resources.GetObject("barDockControl4.Enabled")));
        this.barDockControlRight.Font = ((System.Drawing.Font)(resources.GetObject("barDockControl4.Font")));
        this.barDockControlRight.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("barDockControl4.ImeMode")));
        this.barDockControlRight.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("barDockControl4.RightToLeft")));
        this.barDockControlRight.Text = resources.GetString("barDockControl4.Text");
        this.barDockControlRight.Visible = ((bool)(resources.GetObject("barDockControl4.Visible")));
        // 
        // imageList1
        // 
        this.imageList1.ImageSize = ((System.Drawing.Size)(resources.GetObject("imageList3.ImageSize")));
        this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList3.ImageStream")));
        this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
        // 
        // imageList2
        // 
        this.imageList2.ImageSize = ((System.Drawing.Size)(resources.GetObject("imageList4.ImageSize")));
        this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList4.ImageStream")));
        this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
        // 
        // backgroundPanel
        // 
        this.backgroundPanel.AccessibleDescription = resources.GetString("backgroundPanel.AccessibleDescription");
        this.backgroundPanel.AccessibleName = resources.GetString("backgroundPanel.AccessibleName");
        this.backgroundPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("backgroundPanel.Anchor")));
        this.backgroundPanel.AutoScroll = ((bool)(resources.GetObject("backgroundPanel.AutoScroll")));
        this.backgroundPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("backgroundPanel.AutoScrollMargin")));
        this.backgroundPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("backgroundPanel.AutoScrollMinSize")));
        this.backgroundPanel.BackColor = System.Drawing.SystemColors.AppWorkspace;
        this.backgroundPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("backgroundPanel.BackgroundImage")));
        this.backgroundPanel.Controls.Add(this.mainPanel);
        this.backgroundPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("backgroundPanel.Dock")));
        this.backgroundPanel.Enabled = ((bool)(resources.GetObject("backgroundPanel.Enabled")));
        this.backgroundPanel.Font = ((System.Drawing.Font)(resources.GetObject("backgroundPanel.Font")));
        this.backgroundPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("backgroundPanel.ImeMode")));
        this.backgroundPanel.Location = ((System.Drawing.Point)(resources.GetObject("backgroundPanel.Location")));
        this.backgroundPanel.Name = "backgroundPanel";
        this.backgroundPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("backgroundPanel.RightToLeft")));
        this.backgroundPanel.Size = ((System.Drawing.Size)(resources.GetObject("backgroundPanel.Size")));
        this.backgroundPanel.TabIndex = ((int)(resources.GetObject("backgroundPanel.TabIndex")));
        this.backgroundPanel.Text = resources.GetString("backgroundPanel.Text");
        this.backgroundPanel.Visible = ((bool)(resources.GetObject("backgroundPanel.Visible")));
        // 
        // mainPanel
        // 
        this.mainPanel.AccessibleDescription = resources.GetString("mainPanel.AccessibleDescription");
        this.mainPanel.AccessibleName = resources.GetString("mainPanel.AccessibleName");
        this.mainPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("mainPanel.Anchor")));
        this.mainPanel.AutoScroll = ((bool)(resources.GetObject("mainPanel.AutoScroll")));
        this.mainPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("mainPanel.AutoScrollMargin")));
        this.mainPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("mainPanel.AutoScrollMinSize")));
        this.mainPanel.BackColor = System.Drawing.SystemColors.Control;
        this.mainPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("mainPanel.BackgroundImage")));
        this.mainPanel.Controls.Add(this.startPageForm);
        this.mainPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("mainPanel.Dock")));
        this.mainPanel.Enabled = ((bool)(resources.GetObject("mainPanel.Enabled")));
        this.mainPanel.Font = ((System.Drawing.Font)(resources.GetObject("mainPanel.Font")));
        this.mainPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("mainPanel.ImeMode")));
        this.mainPanel.Location = ((System.Drawing.Point)(resources.GetObject("mainPanel.Location")));
        this.mainPanel.Name = "mainPanel";
        this.mainPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("mainPanel.RightToLeft")));
        this.mainPanel.Size = ((System.Drawing.Size)(resources.GetObject("mainPanel.Size")));
        this.mainPanel.TabIndex = ((int)(resources.GetObject("mainPanel.TabIndex")));
        this.mainPanel.Text = resources.GetString("mainPanel.Text");
        this.mainPanel.Visible = ((bool)(resources.GetObject("mainPanel.Visible")));
        // 
        // startPageForm
        // 
        this.startPageForm.AccessibleDescription = resources.GetString("startPageForm.AccessibleDescription");
        this.startPageForm.AccessibleName = resources.GetString("startPageForm.AccessibleName");
        this.startPageForm.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("startPageForm.Anchor")));
        this.startPageForm.AutoScroll = ((bool)(resources.GetObject("startPageForm.AutoScroll")));
        this.startPageForm.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("startPageForm.AutoScrollMargin")));
        this.startPageForm.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("startPageForm.AutoScrollMinSize")));
        this.startPageForm.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("startPageForm.BackgroundImage")));
        this.startPageForm.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("startPageForm.Dock")));
        this.startPageForm.Enabled = ((bool)(resources.GetObject("startPageForm.Enabled")));
        this.startPageForm.Font = ((System.Drawing.Font)(resources.GetObject("startPageForm.Font")));
        this.startPageForm.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("startPageForm.ImeMode")));
        this.startPageForm.Location = ((System.Drawing.Point)(resources.GetObject("startPageForm.Location")));
        this.startPageForm.Name = "startPageForm";
        this.startPageForm.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("startPageForm.RightToLeft")));
        this.startPageForm.Size = ((System.Drawing.Size)(resources.GetObject("startPageForm.Size")));
        this.startPageForm.TabIndex = ((int)(resources.GetObject("startPageForm.TabIndex")));
        this.startPageForm.Visible = ((bool)(resources.GetObject("startPageForm.Visible")));
        // 
        // MainForm
        // 
        this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
        this.AccessibleName = resources.GetString("$this.AccessibleName");
        this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
        this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
        this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
        this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
        this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
        this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
        this.Controls.Add(this.backgroundPanel);
        this.Controls.Add(this.barDockControlLeft);
        this.Controls.Add(this.barDockControlRight);
        this.Controls.Add(this.barDockControlBottom);
        this.Controls.Add(this.barDockControlTop);
        this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
        this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
        this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
        this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
        this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
        this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
        this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
        this.Name = "MainForm";
        this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
        this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
        this.Text = resources.GetString("$this.Text");
        this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
        this.Closing += new System.ComponentModel.CancelEventHandler(this.MainForm_Closing);
        this.Load += new System.EventHandler(this.MainForm_Load);
        this.Closed += new System.EventHandler(this.MainForm_Closed);
        ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
        this.backgroundPanel.ResumeLayout(false);
        this.mainPanel.ResumeLayout(false);
        this.ResumeLayout(false);

    }
    #endregion


    /// <summary>
    /// Sets the title bar to the plain product name until a project name is known.
    /// </summary>
    private void InitializeRuntime()
    {
        //set up the version name: a string which appears in the title
        //bar.
        this.versionName = AppInfo.ProductName;

        //Set the main form titles	
        this.Text = versionName;
    }


    /// <summary>
    /// Shows the package wizard as a modal dialog and disposes of it afterwards.
    /// </summary>
    public void ShowEditor(bool test)
    {
        // Starts null so the finally block can tell whether the wizard was ever constructed.
        PackageWizardForm newOpenForm = null;

        try
        {
            // The flag is passed straight to the wizard: NewProject passes true, EditProject
            // false.
            newOpenForm = new PackageWizardForm(test);

            // Blocks until the wizard closes.
            newOpenForm.ShowDialog(this);
        }
        catch (Exception exc)
        {
            // Failures in building or running the wizard are shown to the user instead of
            // propagating to the menu handler.
            HelpUtilities.ShowError(exc);
        }
        finally
        {
            //Clean-up resources
            if (newOpenForm != null)
            {
                // A form shown with ShowDialog is hidden rather than disposed when it closes, so
                // it is disposed here.
                newOpenForm.Dispose();
            }
            //Go back to this window
            AfterEditorClosed();
        }
    }


    /// <summary>
    /// Called once the package wizard has been closed.
    /// </summary>
    public void AfterEditorClosed()
    {
        // The wizard may have changed the project and opened or saved files.
        UpdateTitle();
        // The wizard may have opened or saved files, changing the recent list.
        UpdatePackagesMenu();
    }


    /// <summary>
    /// Gets a WindowStateInfo for the window's current size, position and state.
    /// </summary>
    public WindowStateInfo CaptureWindowState()
    {
        // Records size, location and window state together so RestoreWindowState can apply them at
        // a later start.
        WindowStateInfo result = new WindowStateInfo();                       

        result.SetSize(this.Size);
        result.SetLocation(this.Location);
        result.SetState(this.WindowState);

        return result;
    }

    /// <summary>
    /// Sets the window's position, size and state to match the given WindowStateInfo.
    /// </summary>
    public void RestoreWindowState(WindowStateInfo state)
    {
        // A null state, or one stored as minimized, is skipped entirely, leaving the Maximized
        // state set in InitializeComponent so the window never starts minimized.
        if ((state != null) && (state.GetState() != FormWindowState.Minimized))
        {
            // An empty size or location means none was recorded; e.g. a stored Size of 0×0 keeps
            // the designer size.
            if (state.GetSize() != System.Drawing.Size.Empty)
            {
                this.Size = state.GetSize();
            }
            if (state.GetLocation() != System.Drawing.Point.Empty)
            {
                this.Location = state.GetLocation();
            }

            // The stored state is applied even when size or location were skipped.
            this.WindowState = state.GetState();
        }
    }

    /// <summary>
    /// Fills the recent files list with the recently used projects.
    /// </summary>
    private void UpdatePackagesMenu()
    {
        // Display names come in the same order as the indexer ProcessMenuItem uses on
        // MyRecentFileList.
        string[] recentProjects = CurrentProject.MyRecentFileList.DisplayNames;
        // Cleared first so repeated calls replace the entries instead of appending duplicates.
        barListItemRecentFiles.Strings.Clear();
        barListItemRecentFiles.Strings.AddRange(recentProjects);
    }


    /// <summary>
    /// Entry point for editing the current bundle from the menu.
    /// </summary>
    public void EditProject()
    {
        // Opens the wizard on whatever project CurrentProject currently holds.
        this.ShowEditor(false);
    }
    

    /// <summary>
    /// Entry point for creating new bundles from the menu.
    /// </summary>
    public void NewProject()
    {
        // Cancel starts false; only the dirty check below can set it.
        System.ComponentModel.CancelEventArgs args = new System.ComponentModel.CancelEventArgs(false);

        this.SaveChangesIfProjectDirty(args);

        if (args.Cancel)
        {
            return;
        }

        // Reached only when the project was clean, saved, or the user chose to discard changes.
        ShowEditor(true);
        return;
    }


    /// <summary>
    /// Asks the user whether to save the current project if it has unsaved changes.
    /// Sets Cancel on the given arguments if the user cancels.
    /// </summary>
    private void SaveChangesIfProjectDirty(System.ComponentModel.CancelEventArgs args)
    {
        // A clean project returns without touching args, so the caller carries on.
        if (!CurrentProject.Project.Dirty)
        {
            return;
        }

        string message = Localizer.GetString(RESOURCES.SAVE_CHANGES, CurrentProject.Project.Name);
        DialogResult result = MessageBox.Show(message, AppInfo.ProductName,
            MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);

        // No discards changes and leaves Cancel false; Yes saves, and SaveProject sets Cancel if
        // the user aborts its dialog or the project stays dirty; Cancel sets it directly.
        switch (result)
        {
            case DialogResult.No:
                break;

            case DialogResult.Yes:
                this.SaveProject(args);
                break;

            case DialogResult.Cancel:
                args.Cancel = true;
                break;
        }
    }


    /// <summary>
    /// Shows the Save File dialog for saving bundles with a new file name.
    /// </summary>
    private void DoSaveAsDialog()
    {
        // The using block disposes the dialog whether or not the user confirms.
        using (SaveFileDialog dlgSave = new SaveFileDialog())
        {
            dlgSave.Filter = Localizer.GetString(RESOURCES.PACKAGER_FILESPEC);

            string oldPath = CurrentProject.Project.FileName;

            // A never-saved project suggests its name without extension, e.g. Name "Sales.pkg"
            // suggests "Sales"; otherwise the current path is offered.
            if (string.IsNullOrEmpty(oldPath))
            {
                dlgSave.FileName = System.IO.Path.GetFileNameWithoutExtension(
                    CurrentProject.Project.Name);
            }
            else
            {
                dlgSave.FileName = oldPath;
            }

            // Cancelling the dialog saves nothing and leaves the project as it was.
            if (dlgSave.ShowDialog() == DialogResult.OK)
            {
                SaveProjectToFile(dlgSave.FileName);
            }
        }
    }


    /// <summary>
    /// Saves the current project to it's existing file name, prompts
    /// the user to supply one, if neccessary.
    /// </summary>
    public void SaveProject(System.ComponentModel.CancelEventArgs args)
    {            
        string filename = CurrentProject.Project.FileName;

        // No file name yet, so the user must pick one before anything is written.
        if (string.IsNullOrEmpty(filename))
        {
            using (SaveFileDialog dlgSave = new SaveFileDialog())
            {
                dlgSave.Filter = Localizer.GetString(RESOURCES.PACKAGER_FILESPEC);
                dlgSave.FileName = System.IO.Path.GetFileNameWithoutExtension(
                    CurrentProject.Project.Name);

                if (dlgSave.ShowDialog() == DialogResult.OK)
                {
                    filename = dlgSave.FileName;
                }
            }

            // Still empty only if the dialog was cancelled; Cancel then stops a pending new, open
            // or close.
            if (string.IsNullOrEmpty(filename))
            {
                args.Cancel = true;
                return;
            }
        }            

        SaveProjectToFile(filename);

        // SaveProjectToFile catches its own errors and clears Dirty only after SaveToDisk
        // succeeds, so a project still dirty here means the write failed.
        if (CurrentProject.Project.Dirty)
        {
            args.Cancel = true;
        }
    }


    /// <summary>
    /// Loads an existing project from disk. If the project cannot be opened,
    /// an error dialog will be displayed. The main form is updated with the project's
    /// title.
    /// </summary>
    public void OpenProjectFile(string fileName)
    {
        try
        {               
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

            // If loading throws, CurrentProject.Project keeps the previously loaded project.
            CurrentProject.Project = Project.LoadFromDisk(fileName);
            // A freshly loaded project starts with no unsaved changes.
            CurrentProject.Project.Dirty = false;

            //Project has loaded - let's update our information
            this.UpdateTitle();
            CurrentProject.MyRecentFileList.AddRecent(fileName);
        } 
        catch (System.IO.FileNotFoundException)
        {
            // A missing file is dropped from the recent list so it is no longer offered.
            CurrentProject.MyRecentFileList.Remove(fileName);

            string message = Localizer.GetString(RESOURCES.PATH_NOT_FOUND, fileName);
            MessageBox.Show(message, Localizer.GetString(RESOURCES.PROJECT_NOT_FOUND), MessageBoxButtons.OK,
                MessageBoxIcon.Warning);
        }            
        catch (Exception exc)
        {
            // Any other load failure also removes the entry before the error is shown.
            CurrentProject.MyRecentFileList.Remove(fileName);
            HelpUtilities.ShowError(exc, Localizer.GetString(RESOURCES.OPEN_FAILED, System.IO.Path.GetFileName(fileName)));
        }
        finally
        {
            System.Windows.Forms.Cursor.Current = Cursors.Default;
            // Runs on success and failure, so the menu reflects any entry added or removed above.
            UpdatePackagesMenu();
        }
    }


    /// <summary>
    /// Writes the current project to the given file name.
    /// </summary>
    private void SaveProjectToFile(string fileName)
    {
        try
        {                
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
           
            CurrentProject.Project.FileName = fileName;
            CurrentProject.Project.SaveToDisk();
            // Cleared only after SaveToDisk returns; a thrown exception skips this line and leaves
            // Dirty set.
            CurrentProject.Project.Dirty = false;

            //Saved - let's update the title and the recent files
            this.UpdateTitle();
            CurrentProject.MyRecentFileList.AddRecent(fileName);
            UpdatePackagesMenu();
        } 
        catch (Exception exc)
        {     
            HelpUtilities.ShowError(exc, Localizer.GetString(RESOURCES.SAVE_FAILED, System.IO.Path.GetFileName(fileName)));
        }
        finally
        {
            System.Windows.Forms.Cursor.Current = Cursors.Default;
        }
    }

    /// <summary>
    /// Attempts to save the current project before opening another file from the
    /// recently used list, then shows it in the editor.
    /// </summary>
    private void OpenNewFileFromMenu(string fileName)
    {
        // Same dirty check as NewProject and OpenProject; cancelling it leaves the current project
        // open.
        CancelEventArgs cancelEvent = new CancelEventArgs(false);
        SaveChangesIfProjectDirty(cancelEvent);
        
        if (cancelEvent.Cancel) 
        {
            return;
        }

        // Load errors are reported inside OpenProjectFile and are not rethrown.
        OpenProjectFile(fileName);
        // The wizard opens on CurrentProject.Project after the load attempt.
        EditProject();
    }

    /// <summary>
    /// Entry point for opening bundles from the menu.
    /// </summary>
    public void OpenProject()
    {
        CancelEventArgs args = new CancelEventArgs(false);
        SaveChangesIfProjectDirty(args);            
       
        if (args.Cancel)
        {
            return;
        }

        using (OpenFileDialog dlgOpen = new OpenFileDialog())
        {                
            dlgOpen.Filter = Localizer.GetString(RESOURCES.PACKAGER_FILESPEC);
            // Cancelling the file dialog loads nothing, though any save chosen above has already
            // happened.
            if (dlgOpen.ShowDialog() == DialogResult.OK)
            {
                this.OpenProjectFile(dlgOpen.FileName);
                this.EditProject();
            }
        }
    }

    
    /// <summary>
    /// Updates the title bar with the name of the current project, marking
    /// unsaved changes with an asterisk.
    /// </summary>
    public void UpdateTitle() 
    {
        // With an empty project name the title is left as it is, e.g. just the product name.
        if (CurrentProject.Project.Name.Length == 0)
        {
            return;
        }
        string dirty = string.Empty;

        if (CurrentProject.Project.Dirty)
        {
            dirty = "*";
        }
        // E.g. product name "P", project "Sales" with unsaved changes gives "P - Sales*".
        this.Text = string.Format("{0} - {1}{2}",
            versionName, CurrentProject.Project.Name, dirty);
    }
       
    private void ShowAboutForm() {

        // Modal; the using block disposes the About form when it closes.
        using (AboutForm frmAbout = new AboutForm()) {
            frmAbout.ShowDialog(this);
        }
        return;
    }

    private void DoUpdateCheck()
    {
        try 
        {

            ZalriLio.Update.Client update = new ZalriLio.Update.Client();

            // Any failure of the check is caught below and shown as a warning wrapping the
            // original exception.
            update.CheckForUpdates("SQL Bundle", AppInfo.ProductName);
        }
        catch (Exception exc)
        {
            HelpUtilities.ShowError(
                new ZalriLio.SQLPackager.Common.PackagerExceptionWarning(
                Localizer.GetString(RESOURCES.UPDATE_PROBLEM, exc.Message), exc),
                Localizer.GetString(RESOURCES.UPDATE_SERVICE));
        }
    }

    private void ProcessMenuItem(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
        // Items with no Tag, such as the File, Packager and Help submenus, are ignored.
        if (e.Item.Tag == null) return;

        string actionTag = ((object)e.Item.Tag).ToString();


        switch (actionTag)
        {
            case "Edit":
                this.EditProject();
                break;

            case "New":
                this.NewProject();
                break;
            
            case "Open":
                this.OpenProject();
                break;
            
            case "Save":
                //Save (this is called with the current project file name)
                this.SaveProject(new CancelEventArgs(false));
                break;

            case "SaveAs":
                //SaveAs(this is called with a new project file name)
                this.DoSaveAsDialog();
                break;

            case "Exit":
                // Close raises Closing, where the dirty prompt can still cancel the exit.
                Close();
                break;

            case "RecentFiles":
                // For the recent-files list, ItemIndex is the position of the string that was
                // clicked.
                BarListItem item = (BarListItem)e.Item;
                
                //This was an item from the recent files list, so open it.
                string newProject = CurrentProject.MyRecentFileList[item.ItemIndex];
                OpenNewFileFromMenu(newProject);
                break;

            case "About":
                ShowAboutForm();
                break;

            case "Help":
                HelpUtilities.ShowHelpTopic(HelpTopic.ProjectPage);
                break;         

            case "CheckForUpdates":
                DoUpdateCheck();
                break;


            case "PackagerOptions":
                ShowSettings();
                break;
        }                        
    }

    /// <summary>
    /// Passing the form's own event args lets a Cancel answer, or a failed save, stop the window
    /// from closing.
    /// </summary>
    private void MainForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
    {
        SaveChangesIfProjectDirty(e);
    }

    private void MainForm_Closed(object sender, System.EventArgs e)
    {
        try 
        {
            // Closed fires only when Closing was not cancelled; a failure to store settings is
            // reported but does not stop the exit.
            CurrentProject.SaveSettings();
        }
        catch (Exception exc)
        {
            HelpUtilities.ShowError(exc, Localizer.GetString(RESOURCES.REGISTRY_PROBLEM));
        }
    }

    private void MainForm_Load(object sender, EventArgs e)
    {
        // This runs after InitializeComponent has set Maximized, so a stored state replaces that
        // default. It runs at Load, after the form has scaled itself to its font: a stored size set
        // before that would be scaled again on every start where the font's width differs.
        RestoreWindowState(CurrentProject.AppLayout);

        // Sets the title and recent list for any project already loaded.
        AfterEditorClosed();
    }

   
    /// <summary>
    /// Displays the Options sheet for the application
    /// </summary>
    public void ShowSettings()
    {
        // Created outside the try so finally can always dispose it; an exception from this
        // constructor is not caught here.
        SettingsForm frm = new SettingsForm();
        try
        {
            //Display the form
            DialogResult result = frm.ShowDialog(this);

            if (result == DialogResult.OK)
            {
                // The dialog's OK has applied the values chosen already (SettingsForm.buttonOk_Click).
            }
        }
        //Handle errors
        catch (Exception exc)
        {
            HelpUtilities.ShowError(exc);
        }
        finally
        {
            // Shown with ShowDialog, so it is disposed here whether it closed normally or threw.
            frm.Dispose();
            //Replace the cursor
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }          
    }
}
