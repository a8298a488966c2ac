/*
 * Two WinForms user controls for a package comparison screen. PackageContentsView stacks a main
 * comparison tree above a bottom-docked details tree; choosing a node in the main tree makes it
 * the details tree's Result and re-captions that tree. It follows ComparisonApp events to rebind,
 * clear or refresh the main tree. PackageHeaderControl2 lays out and paints a header with an
 * owner-drawn combo box of PackageVersionItem entries. It keeps that combo in step with
 * ComparisonApp's left or right version and sends user picks back, using counters so that changes
 * made in code do not loop back.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ZalriLio.DtsCompare.Comparison;
using ZalriLio.DtsCompare.Engine;

internal class PackageContentsView : System.Windows.Forms.UserControl
{
	private System.ComponentModel.IContainer components;
	private DevExpress.XtraBars.Docking.DockManager dockManager;
	private DevExpress.XtraBars.BarAndDockingController barDockingController;
	private CaptionedDockPanel dockDetails;
	private DevExpress.XtraBars.Docking.ControlContainer cntDetails;
    private ComparisonTreeView detailsTree;
    private ComparisonTreeView mainTree;
    /// <summary>
    /// Every caption and empty-text string in this view is read from the "PackageList_Resources"
    /// bundle.
    /// </summary>
    private System.Resources.ResourceManager resources;

	public PackageContentsView()
	{
        // Created before SetCaptions and the string lookups below, which all read from it.
        resources = new System.Resources.ResourceManager(ComparisonApp.GetResourceName("PackageList_Resources"), ComparisonApp.GetAssembly());

		// This call is required by the Windows.Forms Designer.
        InitializeComponent();

		// Must follow InitializeComponent, because dockDetails does not exist until then.
		SetCaptions();

        // These lines override the designer values set in InitializeComponent; for example,
        // mainTree's ColumnMode goes from 0 to 2 and detailsTree's CaptionHeight from 0 to 35.
        mainTree.ColumnMode = 2;
        detailsTree.ColumnMode = 3;
        mainTree.ShowCaption = false;
        detailsTree.CaptionHeight = 35;
        detailsTree.Caption = resources.GetString("PackageContents.detailsTree.DefaultCaption");
        mainTree.EmptyText = resources.GetString("PackageContents.mainTree.EmptyText");
        detailsTree.EmptyText = resources.GetString("PackageContents.detailsTree.EmptyText");
        // Reset rebinds the main tree, a state change may clear it, and completion reapplies the
        // stored filter counts.
        ComparisonApp.AddComparisonReset(new EventHandler(this.OnReconnect));
        ComparisonApp.AddComparisonStateChanged(new ComparisonApp.ComparisonStateHandler(this.OnDisconnect));
        ComparisonApp.AddComparisonCompleted(new EventHandler(this.OnComparisonCompleted));
        // A selection in the main tree is the only thing that feeds the details tree.
        mainTree.OnSelectedItemChanged += new EventHandler(this.OnSelectedItemChanged);
        mainTree.NodeImage = ComparisonApp.GetThemeResources().TreeNodeImage;
        mainTree.SelectedNodeImage = ComparisonApp.GetThemeResources().SelectedTreeNodeImage;
	}

    /// <summary>
    /// Builds one bottom-docked root panel, dockDetails, whose options lock it in place with no
    /// floating, other dock sides or caption buttons. The panel holds detailsTree, and mainTree is
    /// dock-filled in the control.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        this.dockManager = new DevExpress.XtraBars.Docking.DockManager();
        this.barDockingController = new DevExpress.XtraBars.BarAndDockingController(this.components);
        this.dockDetails = new CaptionedDockPanel();
        this.cntDetails = new DevExpress.XtraBars.Docking.ControlContainer();
        this.detailsTree = new ComparisonTreeView();
        this.mainTree = new ComparisonTreeView();
        ((System.ComponentModel.ISupportInitialize)(this.dockManager)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.barDockingController)).BeginInit();
        this.dockDetails.SuspendLayout();
        this.cntDetails.SuspendLayout();
        this.SuspendLayout();
        // 
        // dockManager
        // 
        this.dockManager.Controller = this.barDockingController;
        this.dockManager.Form = this;
        this.dockManager.RootPanels.AddRange(new DevExpress.XtraBars.Docking.DockPanel[] {
            this.dockDetails});
        this.dockManager.TopZIndexControls.AddRange(new string[] {
            "DevExpress.XtraBars.BarDockControl",
            "System.Windows.Forms.StatusBar"});
        // 
        // barDockingController
        // 
        this.barDockingController.LookAndFeel.UseDefaultLookAndFeel = false;
        this.barDockingController.PaintStyleName = "WindowsXP";
        // 
        // dockDetails
        // 
        this.dockDetails.Controls.Add(this.cntDetails);
        this.dockDetails.Dock = DevExpress.XtraBars.Docking.DockingStyle.Bottom;
        this.dockDetails.ID = new System.Guid("268051d0-6a44-4360-abfa-8ef8731f7f9f");
        this.dockDetails.Location = new System.Drawing.Point(0, 178);
        this.dockDetails.Name = "dockDetails";
        this.dockDetails.Options.AllowDockFill = false;
        this.dockDetails.Options.AllowDockLeft = false;
        this.dockDetails.Options.AllowDockRight = false;
        this.dockDetails.Options.AllowDockTop = false;
        this.dockDetails.Options.AllowFloating = false;
        this.dockDetails.Options.FloatOnDblClick = false;
        this.dockDetails.Options.ShowAutoHideButton = false;
        this.dockDetails.Options.ShowCloseButton = false;
        this.dockDetails.Options.ShowMaximizeButton = false;
        this.dockDetails.SetShowCaption(false);
        this.dockDetails.Size = new System.Drawing.Size(496, 294);
        this.dockDetails.Text = "dockDetails";
        // 
        // cntDetails
        // 
        this.cntDetails.Controls.Add(this.detailsTree);
        this.cntDetails.Location = new System.Drawing.Point(3, 3);
        this.cntDetails.Name = "cntDetails";
        this.cntDetails.Size = new System.Drawing.Size(490, 288);
        this.cntDetails.TabIndex = 0;
        // 
        // detailsTree
        // 
        this.detailsTree.Caption = "";
        this.detailsTree.CaptionHeight = 0;
        this.detailsTree.ColumnMode = 3;
        this.detailsTree.NodeImage = null;
        this.detailsTree.SelectedNodeImage = null;
        this.detailsTree.Dock = System.Windows.Forms.DockStyle.Fill;
        this.detailsTree.EmptyText = "";
        this.detailsTree.ExpandLevel = 1;
        this.detailsTree.Location = new System.Drawing.Point(0, 0);
        this.detailsTree.Name = "detailsTree";
        this.detailsTree.Result = null;
        this.detailsTree.ShowCaption = true;
        this.detailsTree.Size = new System.Drawing.Size(490, 288);
        this.detailsTree.TabIndex = 0;
        this.detailsTree.TreeLineStyle = DevExpress.XtraTreeList.LineStyle.Percent50;
        // 
        // mainTree
        // 
        this.mainTree.Caption = "";
        this.mainTree.CaptionHeight = 0;
        this.mainTree.ColumnMode = 0;
        this.mainTree.NodeImage = null;
        this.mainTree.SelectedNodeImage = null;
        this.mainTree.Dock = System.Windows.Forms.DockStyle.Fill;
        this.mainTree.EmptyText = "";
        this.mainTree.ExpandLevel = 1;
        this.mainTree.Location = new System.Drawing.Point(0, 0);
        this.mainTree.Name = "mainTree";
        this.mainTree.Result = null;
        this.mainTree.ShowCaption = true;
        this.mainTree.Size = new System.Drawing.Size(496, 178);
        this.mainTree.TabIndex = 1;
        this.mainTree.TreeLineStyle = (DevExpress.XtraTreeList.LineStyle)12;
        // 
        // PackageContents
        // 
        this.Controls.Add(this.mainTree);
        this.Controls.Add(this.dockDetails);
        this.Name = "PackageContents";
        this.Size = new System.Drawing.Size(496, 472);
        ((System.ComponentModel.ISupportInitialize)(this.dockManager)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.barDockingController)).EndInit();
        this.dockDetails.ResumeLayout(false);
        this.cntDetails.ResumeLayout(false);
        this.ResumeLayout(false);
    }

    /// <summary>
    /// Reads or writes the bottom panel's height directly; mainTree is dock-filled, so it takes up
    /// any change.
    /// </summary>
    internal int PanelHeight
    {
        get { return dockDetails.Height; }
        set { dockDetails.Height = value; }
    }

    private void SetCaptions()
    {
        dockDetails.Text = resources.GetString("PackageContents.dockDetails.Text");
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
    /// On a comparison reset the main tree is rebound to whatever result ComparisonApp has
    /// selected.
    /// </summary>
    private void OnReconnect(object sender, EventArgs e)
    {
        mainTree.Result = ComparisonApp.GetSelectedResult();
    }

    /// <summary>
    /// The event flags are ignored; the tree is cleared only when both left and right versions are
    /// null, so it keeps its result while either side is still loaded.
    /// </summary>
    private void OnDisconnect(object sender, BoolPairEventArgs e)
    {
        if(ComparisonApp.GetLeftVersion() == null &&
            ComparisonApp.GetRightVersion() == null)
        {
            mainTree.Result = null;
        }
    }

    private void OnSelectedItemChanged(object sender, EventArgs e)
    {
        // The caption is chosen from detailsTree.ListObject after Result is assigned, not from the
        // selected object itself; a null ListObject falls back to the default caption.
        detailsTree.Result = mainTree.SelectedObject;
        if (detailsTree.ListObject == null)
        {
            detailsTree.Caption = resources.GetString("PackageContents.detailsTree.DefaultCaption");
        }
        else
        {
            detailsTree.Caption = String.Format(
                resources.GetString("PackageContents.detailsTree.Caption"), 
                detailsTree.ListObject.Name);
        }
    }

    /// <summary>
    /// The last filter counts are remembered so OnComparisonCompleted can push them again; they
    /// stay 0 until ApplyViewState is first called.
    /// </summary>
    private int numFilteredPackages1 = 0;
    private int numFilteredPackages2 = 0;
    private int numObjects = 0;
   /// <summary>
   /// Stores the counts, then forwards the same three values to both trees.
   /// </summary>
   public void ApplyViewState(int numFilteredPackages1New, int numFilteredPackages2New, int numObjectsNew)
   {
       numFilteredPackages1 = numFilteredPackages1New;
       numFilteredPackages2 = numFilteredPackages2New;
       numObjects = numObjectsNew;
       mainTree.PackageFilterCriteriaChanged(numFilteredPackages1New, numFilteredPackages2New, numObjectsNew);
       detailsTree.PackageFilterCriteriaChanged(numFilteredPackages1New, numFilteredPackages2New, numObjectsNew);
   }

    private void OnComparisonCompleted(object sender, EventArgs e)
    {
        // Toggles rather than sets the caption flag; the constructor leaves it false, so the first
        // completion shows the caption, the second hides it, and so on.
        mainTree.ShowCaption = !mainTree.ShowCaption;
        ApplyViewState(numFilteredPackages1, numFilteredPackages2, numObjects);
        // Invalidate followed by Update repaints the tree at once instead of waiting for the
        // message loop.
        mainTree.Invalidate();
        mainTree.Update();
    }
}

internal partial class PackageHeaderControl2 : DevExpress.XtraEditors.XtraUserControl
{
    private System.ComponentModel.Container components = null;

    private System.Windows.Forms.ComboBox comboBox;
    private System.Resources.ResourceManager resources;

    /// <summary>
    /// When true, the image sits on the right, the combo starts at x 32, and this control drives
    /// and follows ComparisonApp's left version and the first event flag; when false it uses the
    /// right version and the second flag.
    /// </summary>
    private bool rightHandSide = true;

    private Rectangle imageRectangle;
    private Color colorStart;
    private Color colorEnd;
    /// <summary>
    /// The combo entry whose version matches the current ComparisonApp version, or null when no
    /// entry matches.
    /// </summary>
    private PackageVersionItem selectedHeaderFakeItem = null;
    private LinkTextBox subtitleComponent;
    /// <summary>
    /// Raised around every selection change made in code; comboBox_SelectedIndexChanged returns
    /// early while it is above zero, so those changes are not pushed back into ComparisonApp.
    /// </summary>
    private int itemChangingCalls = 0;
    public int RaisingDepth = 0;

    /// <summary>
    /// Backing delegate for the ContentChanged accessors, so BroadcastItemChangingEvent can test it
    /// for null and invoke it.
    /// </summary>
    private EventHandler contentChanged;
    public event EventHandler ContentChanged
    {
        add { contentChanged += value; }
        remove { contentChanged -= value; }
    }

    // Basic constructor.
    public PackageHeaderControl2()
    {
        resources = new System.Resources.ResourceManager(ComparisonApp.GetResourceName("PackageHeaderControl_Resources"), ComparisonApp.GetAssembly());
        imageRectangle = new Rectangle();

        // This call is required by the Windows.Forms Designer.
        InitializeComponent();

        subtitleComponent.Font = ComparisonApp.GetThemeResources().NormalMenuFont;
        subtitleComponent.AddLinkClicked(new EventHandler(PackageHeaderControl__UrlClicked));
        // The combo starts hidden and disabled; the 35-pixel item height matches
        // comboBox_MeasureItem.
        comboBox.ItemHeight = 35;
        comboBox.Enabled = false;
        comboBox.Visible = false;

        // With UserPaint and AllPaintingInWmPaint, the control paints itself in its Paint handler
        // and skips a separate background erase.
        SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
        ComparisonApp.AddComparisonStateChanged(new ComparisonApp.ComparisonStateHandler(ComparisonProject_OnPackage1Changed));
        ComparisonApp.AddPackageStateChanged(new ComparisonApp.ComparisonStateHandler(ComparisonProject_OnPackage2Changed));
        ComparisonApp.AddComparisonReset(new EventHandler(OnComparisonReset));

        // Work out what graphics we will show, and make the rectangle the correct size.
        try
        {
            // The box is as wide and as tall as the larger of the two header images; if reading
            // either image throws, it falls back to 0 by 0, and the layout then reserves no image
            // space.
            imageRectangle.Width = Math.Max(ComparisonApp.GetThemeResources().LeftHeaderImage.Width, ComparisonApp.GetThemeResources().RightHeaderImage.Width);
            imageRectangle.Height = Math.Max(ComparisonApp.GetThemeResources().LeftHeaderImage.Height, ComparisonApp.GetThemeResources().RightHeaderImage.Height);
        }
        catch
        {
            imageRectangle.Width = 0;
            imageRectangle.Height = 0;
        }

        UpdateSubtitle();
    }

    private void InitializeComponent()
    {
        this.comboBox = new System.Windows.Forms.ComboBox();
        this.subtitleComponent = new LinkTextBox();
        this.SuspendLayout();
        // 
        // comboBox
        // 
        this.comboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
        this.comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.comboBox.ItemHeight = 13;
        this.comboBox.Location = new System.Drawing.Point(48, 16);
        this.comboBox.MaxDropDownItems = 5;
        this.comboBox.Name = "comboBox";
        this.comboBox.Size = new System.Drawing.Size(232, 19);
        this.comboBox.TabIndex = 2;
        this.comboBox.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);
        this.comboBox.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.comboBox_MeasureItem);
        this.comboBox.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.comboBox_DrawItem);
        // 
        // lnkSubtitle
        // 
        this.subtitleComponent.Cursor = System.Windows.Forms.Cursors.Arrow;
        this.subtitleComponent.Location = new System.Drawing.Point(48, 56);
        this.subtitleComponent.Name = "lnkSubtitle";
        this.subtitleComponent.ReadOnly = true;
        this.subtitleComponent.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
        this.subtitleComponent.Size = new System.Drawing.Size(192, 32);
        this.subtitleComponent.TabIndex = 3;
        this.subtitleComponent.Text = "Subtitle";
        // 
        // PackageHeaderControl
        // 
        this.Appearance.BackColor = System.Drawing.SystemColors.Control;
        this.Appearance.Options.UseBackColor = true;
        this.Controls.Add(this.comboBox);
        this.Controls.Add(this.subtitleComponent);
        this.Name = "PackageHeaderControl";
        this.Size = new System.Drawing.Size(368, 104);
        this.SizeChanged += new System.EventHandler(this.PackageHeaderControl_SizeChanged);
        this.Paint += new System.Windows.Forms.PaintEventHandler(this.PackageHeaderControl_Paint);
        this.ResumeLayout(false);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Worked example with Width 368 and image width 48: on the right, image X = 368-32-48 = 288
    /// and the combo spans 32..256 (width 224). On the left, the image is at 32..80 and the combo
    /// starts at 112, ends at 336, and leaves 32 pixels to the edge.
    /// </summary>
    private void PackageHeaderControl_SizeChanged(object sender, System.EventArgs e)
    {
        if (rightHandSide == true)
        {
            // Draw on RHS.
            imageRectangle.X = this.Width - 32 - imageRectangle.Width;
            comboBox.Width = this.Width - 32 - 32 - 32 - imageRectangle.Width;
            comboBox.Left = 32;
        }
        else
        {
            // Draw on LHS.
            imageRectangle.X = 32;
            comboBox.Width = this.Width - 32 - 32 - 32 - imageRectangle.Width;
            comboBox.Left = imageRectangle.Right + 32;
        }

        subtitleComponent.Left = comboBox.Left;
        subtitleComponent.Width = comboBox.Width;
        comboBox.Top = 12;
        // Centres the image vertically; with Height 104 and image height 48, Y = 56/2 = 28.
        // Math.Max keeps the numerator at least 1, so Y is never negative.
        imageRectangle.Y = Math.Max(1, this.Height - imageRectangle.Height) / 2;

        // The subtitle sits 5 pixels under the combo and stretches down to 12 pixels above the
        // control's bottom edge.
        subtitleComponent.Top = comboBox.Bottom + 5;
        subtitleComponent.Height = this.Height - 12 - subtitleComponent.Top;

        // Listeners hear about every resize once the layout is done.
        BroadcastItemChangingEvent();
    }

    [Category("Appearance")]
    public bool IconOnRight
    {
        get { return rightHandSide; }
        set
        {
            // Setting the side repaints and refreshes the subtitle.
            rightHandSide = value;
            // Repaint.
            ColourSetupChanged();
        }
    }

    /// <summary>
    /// RaisingDepth is above zero while listeners run, so a handler that resizes this control and
    /// so fires SizeChanged again returns here at once instead of recursing.
    /// </summary>
    private void BroadcastItemChangingEvent()
    {
        // Do nothing while the raising count is non-zero to avoid loops.
        if (RaisingDepth > 0) return;
        if (contentChanged == null) return;

        RaisingDepth++;
        contentChanged(this, new EventArgs());
        RaisingDepth--;
    }

    /// <summary>
    /// Draws the item in the comboBox.
    /// </summary>
    private void comboBox_DrawItem(object sender, DrawItemEventArgs e)
    {
        bool showSelected = false;

        // Selected shading applies only to a focused row in the drop-down list; the edit portion
        // also carries ComboBoxEdit, so it fails this test.
        if ((e.State & (DrawItemState.Focus | DrawItemState.ComboBoxEdit)) == DrawItemState.Focus)
            showSelected = true;

        bool onlyShowText = false;

        // Drop-down rows (no ComboBoxEdit flag) get the short caption and image; the edit portion
        // gets the uppercase text and version name.
        if ((e.State & DrawItemState.ComboBoxEdit) != DrawItemState.ComboBoxEdit)
            onlyShowText = true;

        // Find out what item we are worried about.
        PackageVersionItem item;
        if (e.Index >= 0)
            item = (PackageVersionItem)comboBox.Items[e.Index];
        else
            item = null;

        // Work out colours to use.
        Brush backBrush;
        // The gradient runs from colorStart at x 0 to colorEnd at Width+10; a zero-width item
        // falls back to the shared theme brush.
        if (e.Bounds.Width > 0)
            backBrush = new System.Drawing.Drawing2D.LinearGradientBrush(new Point(0, 0), new Point(e.Bounds.Width + 10, 0), this.colorStart, this.colorEnd);
        else
            backBrush = ComparisonApp.GetThemeResources().TransparentBrush;

        // Fill background.
        e.Graphics.FillRectangle(backBrush, e.Bounds);

        // Draw over the white "hilight" area if selected.
        if (showSelected == true)
        {
            SolidBrush transparentBrush = ComparisonApp.GetThemeResources().TransparentWhiteBrush;
            e.Graphics.FillRectangle(transparentBrush, e.Bounds);
        }

        // Dispose the gradient brush.
        if (backBrush is System.Drawing.Drawing2D.LinearGradientBrush)
            backBrush.Dispose();

        // Display the string(s) and graphics.
        ShowItem(item, e.Graphics, e.Bounds, showSelected, onlyShowText);
    }

    private void ShowItem(PackageVersionItem item, Graphics g, Rectangle itemRectangle, bool selected, bool justShowText)
    {
        // Return if no styles are set.
        if (ComparisonApp.GetThemeResources() == null)
            return;

        // Skip empty rectangles.
        if (itemRectangle.Right <= itemRectangle.Left || itemRectangle.Bottom <= itemRectangle.Top)
            return;

        // Work out brush to use for drawing the text.
        Brush textBrush = ComparisonApp.GetThemeResources().UnselectedPackageTitleColorText;
        if (selected == true) textBrush = ComparisonApp.GetThemeResources().SelectedColorText;

        // Edit portion: "TEXT\nversion name". List row: the formatted short name, then a newline
        // and the version number. A null item shows the no-package-selected text.
        string caption = "";
        if (item != null)
        {
            if (!justShowText)
            {
                caption = item.text.ToUpper() + "\n";
                caption += item.version.Name;
            }
            if (justShowText)
            {
                caption += String.Format(resources.GetString("DropDown.ShortVersionX"), item.name);
                caption += "\n" + item.package.GetVersionNumber(item.version).ToString();
            }
        }
        else
        {
            caption = resources.GetString("Caption.Details.NoPackageSelected");
        }

        StringFormat textFormat;
        if (rightHandSide == false)
            textFormat = ComparisonApp.GetThemeResources().LeftDrawFormat;
        else
            textFormat = ComparisonApp.GetThemeResources().RightDrawFormat;

        g.DrawString(caption, ComparisonApp.GetThemeResources().TextBoldMenuFont, textBrush, itemRectangle, textFormat);

        Image indexingImage;
        if (justShowText == true)
            indexingImage = GetIndexingGraphic(item);
        else
            indexingImage = null;

        // Draw the graphic if there is one.
        if (indexingImage != null)
        {
            // The image is scaled to fit a square 10 pixels shorter than the row; a 35-pixel row
            // gives a 25 by 25 box inset by 5, on the side opposite the header image.
            Size imageSize = ImageHelper.GetScaledSize(
                indexingImage, new Size(itemRectangle.Height - 10, itemRectangle.Height - 10));

            // Calc position to draw at.
            Rectangle imageRectangle;
            if (rightHandSide == true)
                imageRectangle = new Rectangle(itemRectangle.Left + 5, itemRectangle.Top + 5, 
                    imageSize.Width, imageSize.Height);
            else
                imageRectangle = new Rectangle(itemRectangle.Left + itemRectangle.Width - imageSize.Width - 5,
                    itemRectangle.Top + 5,
                    imageSize.Width, imageSize.Height);

            // Draw the image.
            g.DrawImage(indexingImage, imageRectangle);
        }
    }

    private void comboBox_MeasureItem(object sender, MeasureItemEventArgs e)
    {
        // A fixed 35 pixels per row, matching the ItemHeight set in the constructor.
        e.ItemHeight = 35;
    }

    /// <summary>
    /// A right-hand control reacts only when the first flag is set and a left-hand control only on
    /// the second flag; either then calls the parameterless overload.
    /// </summary>
    private void ComparisonProject_OnPackage1Changed(object sender, BoolPairEventArgs e)
    {
        if (rightHandSide && !e.GetFirstFlag())
            return;
        if (!rightHandSide && !e.GetSecondFlag())
            return;
        SetSelectedHeaderFakeItem();
    }

    private void ComparisonProject_OnPackage2Changed(object sender, BoolPairEventArgs e)
    {
        // Returns after handling the first flag, so a right-hand control never looks at the second
        // flag.
        if (rightHandSide && e.GetFirstFlag())
        {
            SetSelectedHeaderFakeItem(ComparisonApp.GetLeftVersion());
            return;
        }


        if (!rightHandSide && e.GetSecondFlag())
        {
            SetSelectedHeaderFakeItem(ComparisonApp.GetRightVersion());
        }
    }

    /// <summary>
    /// Linear search by reference; the first matching entry wins. When the version is null or not
    /// found, the selection is cleared to -1. The counter is raised around each SelectedIndex
    /// change so comboBox_SelectedIndexChanged ignores it.
    /// </summary>
    private void SetSelectedHeaderFakeItem(IPackageVersion packageVersion)
    {
        if (packageVersion != null)
        {
            int count = 0;
            foreach (PackageVersionItem item in comboBox.Items)
            {
                if (item.version == packageVersion)
                {
                    itemChangingCalls++;
                    selectedHeaderFakeItem = item;
                    comboBox.SelectedIndex = count;
                    itemChangingCalls--;
                    UpdateSubtitle();
                    return;
                }
                count++;
            }
        }
        selectedHeaderFakeItem = null;
        itemChangingCalls++;
        comboBox.SelectedIndex = -1;
        itemChangingCalls--;
        UpdateSubtitle();
    }

    /// <summary>
    /// Handles a user pick: index -1 gives a null version. The state is saved before the version
    /// changes so a ComparisonLoadException can roll everything back. The counter stays raised
    /// throughout, so ComparisonApp events that reselect the combo meanwhile are ignored.
    /// </summary>
    private void comboBox_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Ignore changes made while the selection is being set in code.
        if (itemChangingCalls > 0)
            return;

        IPackageVersion packageVersion = null;
        if (comboBox.SelectedIndex >= 0)
        {
            packageVersion = ((PackageVersionItem)comboBox.Items[comboBox.SelectedIndex]).version;
        }

        itemChangingCalls++;
        ComparisonApp.SelectionState selectionState = ComparisonApp.SaveSelectionState();
        
        if (rightHandSide)
        {
            ComparisonApp.SetLeftVersion(packageVersion);
        }
        else
        {
            ComparisonApp.SetRightVersion(packageVersion);
        }
        
        try
        {
            ComparisonApp.ResetLeftSelection();
            ComparisonApp.EndSelectionChange(selectionState);
        }
        catch (ComparisonLoadException)
        {
            ComparisonApp.RestoreSelectionState(selectionState);
        }
        itemChangingCalls--;
    }

    private void OnComparisonReset(object sender, EventArgs e)
    {
        ColourSetupChanged();
    }

    /// <summary>
    /// Repaints synchronously, then refreshes the subtitle text.
    /// </summary>
    private void ColourSetupChanged()
    {
        Invalidate();
        Update();
        UpdateSubtitle();
    }

    [Browsable(false)]
    public int PreferredHeight
    {
        get
        {
            int newHeight = subtitleComponent.Top;
            // Estimates characters per line. Example: Width 368 and font height 13 give 245 / 8 =
            // 30; 70 characters then need (70+29)/30 = 3 lines, plus 1 if the text has a newline,
            // capped at 8. The height is subtitle top + lines*13 + 12.
            int cpl = (Width * 2 / 3) / ((int)subtitleComponent.Font.GetHeight() * 2 / 3);
            int numLines = (subtitleComponent.Text.Length + Math.Max(1, cpl) - 1) / Math.Max(1, cpl);
            if (subtitleComponent.Text.IndexOf('\n') >= 0)
                numLines++;
            numLines = Math.Min(8, numLines);
            newHeight += numLines * (int)subtitleComponent.Font.GetHeight() + 12;
            return newHeight;
        }
    }
}
