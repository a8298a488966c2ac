/*
 * A user control that shows one compared table's records in tabbed grids: identical, different,
 * present only on one side and present only on the other, plus two SQL text boxes.
 * ApplySessionTabs rebuilds the tab strip from the SessionSettings bit flags. ShowTableDifferences
 * then builds or reuses one grid per enabled tab, caching them in an ExecutionTracker per table,
 * and refreshes selection, SQL boxes and script. Cell clicks feed the ValueEditor popup, and in
 * the different-records grid they also drive red or blue colouring of unequal paired columns.
 * Context menus and two buttons copy grid or cell text and set every selection checkbox.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using ActiproSoftware.TabStripPanel;
using ZalriLio.SQL.Shared;
using ZalriLio.SQL.Controls;
using ZalriLio.SQLDataCompare.Engine;
using ZalriLio.SQL.Grids;
using ZalriLio.SQLDataCompare.UI;

partial class DetailView : UserControl
{
	private ImageList imageList1;
	private Label m_Title;
	private System.ComponentModel.IContainer components;
	private GridControl gridControl2;
	private GridControl gridControl3;
	private GridControl gridControl4;
	private LargeTextBox largeSQLTextBox;
	private LargeTextBox largeSQLTextBox1;
	private GridControl gridControl1;
	private FitTabStripPanel fitTabStripPanel1;
	private Panel IdenticalPanel;
	private Panel DifferentPanel;
	private Panel RunPanel;
	private Panel CreatePanel;
	private Panel DropPanel;
	private Panel SQLPanel;
	private Panel RightPanel;
	/// <summary>
	/// Name of the table being shown; it is the key into DifferenceTypes and the prefix of every
	/// popup title.
	/// </summary>
	private string m_SelectedTable;
	/// <summary>
	/// ApplySessionTabs adds entries 0 to 3 according to the session flags and always adds entries
	/// 4 and 5.
	/// </summary>
	private TabStripPanelItem[] Tabs;
	/// <summary>
	/// Maps a table name to its ExecutionTracker, which holds the cached grid state per block;
	/// filled lazily by CurrentTracker and emptied by ApplySessionTabs.
	/// </summary>
	private Hashtable DifferenceTypes;
	/// <summary>
	/// While false, TabChanged returns at once, so tab selection events raised while the strip is
	/// rebuilt do no refresh work.
	/// </summary>
	private bool finishedLoading;
	private System.Windows.Forms.ToolTip toolTip1;
	private SqlProvider m_sqlProvider;
	private ContextMenu _detailContext;
	private MenuItem CopyTable;
	private MenuItem CopyData;
	private ContextMenu _sqlContext;
	private MenuItem _copyAll;
	private MenuItem _copySelected;
	private Button m_DeleteDetailButton;
	private Button m_AddDetailButton;
	private ValueEditor m_SQLPopup;
	private bool m_Expanded;
	private int m_HiddenHeight;

	/// <summary>
	/// The selection handlers read and write this editor without a null check, so it has to be
	/// assigned before any cell is clicked.
	/// </summary>
	public ValueEditor ValuePopup
	{
		get { return m_SQLPopup; }
		set { m_SQLPopup = value; }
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
	/// Every property value comes from the resource file. All four grids share _detailContext,
	/// OnCellSelected and GridControl_Enter, and both text boxes share _sqlContext.
	/// m_DeleteDetailButton calls CopyAllViewChecked, which ticks every checkbox, and
	/// m_AddDetailButton calls CopySelectedViewChecked, which clears them.
	/// </summary>
	private void InitializeComponent()
	{
		this.components = new System.ComponentModel.Container();
		System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DetailView));
		this.imageList1 = new System.Windows.Forms.ImageList(this.components);
		this.m_Title = new System.Windows.Forms.Label();
		this.gridControl1 = new ZalriLio.SQL.Grids.GridControl();
		this._detailContext = new System.Windows.Forms.ContextMenu();
		this.CopyTable = new System.Windows.Forms.MenuItem();
		this.CopyData = new System.Windows.Forms.MenuItem();
		this.gridControl2 = new ZalriLio.SQL.Grids.GridControl();
		this.gridControl3 = new ZalriLio.SQL.Grids.GridControl();
		this.gridControl4 = new ZalriLio.SQL.Grids.GridControl();
		this.largeSQLTextBox = new ZalriLio.SQL.Controls.LargeTextBox();
		this._sqlContext = new System.Windows.Forms.ContextMenu();
		this._copySelected = new System.Windows.Forms.MenuItem();
		this._copyAll = new System.Windows.Forms.MenuItem();
		this.largeSQLTextBox1 = new ZalriLio.SQL.Controls.LargeTextBox();
		this.fitTabStripPanel1 = new ActiproSoftware.TabStripPanel.FitTabStripPanel();
		this.IdenticalPanel = new System.Windows.Forms.Panel();
		this.DifferentPanel = new System.Windows.Forms.Panel();
		this.CreatePanel = new System.Windows.Forms.Panel();
		this.DropPanel = new System.Windows.Forms.Panel();
		this.SQLPanel = new System.Windows.Forms.Panel();
		this.RightPanel = new System.Windows.Forms.Panel();
		this.RunPanel = new System.Windows.Forms.Panel();
		this.m_DeleteDetailButton = new System.Windows.Forms.Button();
		this.m_AddDetailButton = new System.Windows.Forms.Button();
		this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
		this.IdenticalPanel.SuspendLayout();
		this.DifferentPanel.SuspendLayout();
		this.CreatePanel.SuspendLayout();
		this.DropPanel.SuspendLayout();
		this.SQLPanel.SuspendLayout();
		this.RightPanel.SuspendLayout();
		this.RunPanel.SuspendLayout();
		this.SuspendLayout();
		// 
		// imageList1
		// 
		this.imageList1.ImageSize = ((System.Drawing.Size)(resources.GetObject("imageList1.ImageSize")));
		this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
		this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
		// 
		// m_Title
		// 
		this.m_Title.AccessibleDescription = resources.GetString("m_Title.AccessibleDescription");
		this.m_Title.AccessibleName = resources.GetString("m_Title.AccessibleName");
		this.m_Title.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_Title.Anchor")));
		this.m_Title.AutoSize = ((bool)(resources.GetObject("m_Title.AutoSize")));
		this.m_Title.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
		this.m_Title.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_Title.Dock")));
		this.m_Title.Enabled = ((bool)(resources.GetObject("m_Title.Enabled")));
		this.m_Title.Font = ((System.Drawing.Font)(resources.GetObject("m_Title.Font")));
		this.m_Title.Image = ((System.Drawing.Image)(resources.GetObject("m_Title.Image")));
		this.m_Title.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_Title.ImageAlign")));
		this.m_Title.ImageIndex = ((int)(resources.GetObject("m_Title.ImageIndex")));
		this.m_Title.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_Title.ImeMode")));
		this.m_Title.Location = ((System.Drawing.Point)(resources.GetObject("m_Title.Location")));
		this.m_Title.Name = "m_Title";
		this.m_Title.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_Title.RightToLeft")));
		this.m_Title.Size = ((System.Drawing.Size)(resources.GetObject("m_Title.Size")));
		this.m_Title.TabIndex = ((int)(resources.GetObject("m_Title.TabIndex")));
		this.m_Title.Text = resources.GetString("m_Title.Text");
		this.m_Title.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_Title.TextAlign")));
		this.toolTip1.SetToolTip(this.m_Title, resources.GetString("m_Title.ToolTip"));
		this.m_Title.Visible = ((bool)(resources.GetObject("m_Title.Visible")));
		// 
		// gridControl1
		// 
		this.gridControl1.AccessibleDescription = resources.GetString("gridControl1.AccessibleDescription");
		this.gridControl1.AccessibleName = resources.GetString("gridControl1.AccessibleName");
		this.gridControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("gridControl1.Anchor")));
		this.gridControl1.AutoScroll = ((bool)(resources.GetObject("gridControl1.AutoScroll")));
		this.gridControl1.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("gridControl1.AutoScrollMargin")));
		this.gridControl1.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("gridControl1.AutoScrollMinSize")));
		this.gridControl1.BackColor = System.Drawing.SystemColors.AppWorkspace;
		this.gridControl1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("gridControl1.BackgroundImage")));
		this.gridControl1.ColumnHeaderHeight = 20;
		this.gridControl1.ContextMenu = this._detailContext;
		this.gridControl1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("gridControl1.Dock")));
		this.gridControl1.Enabled = ((bool)(resources.GetObject("gridControl1.Enabled")));
		this.gridControl1.Font = ((System.Drawing.Font)(resources.GetObject("gridControl1.Font")));
		this.gridControl1.HorizontalScrollBarValue = 0;
		this.gridControl1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("gridControl1.ImeMode")));
		this.gridControl1.Location = ((System.Drawing.Point)(resources.GetObject("gridControl1.Location")));
		this.gridControl1.Name = "gridControl1";
		this.gridControl1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("gridControl1.RightToLeft")));
		this.gridControl1.RowHeight = 20;
		this.gridControl1.Size = ((System.Drawing.Size)(resources.GetObject("gridControl1.Size")));
		this.gridControl1.TabIndex = ((int)(resources.GetObject("gridControl1.TabIndex")));
		this.toolTip1.SetToolTip(this.gridControl1, resources.GetString("gridControl1.ToolTip"));
		this.gridControl1.VerticalScrollBarValue = 0;
		this.gridControl1.Visible = ((bool)(resources.GetObject("gridControl1.Visible")));
		this.gridControl1.GridCellSelected += new System.EventHandler(this.OnCellSelected);
		this.gridControl1.Enter += new System.EventHandler(this.GridControl_Enter);
		// 
		// _detailContext
		// 
		this._detailContext.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
			this.CopyTable,
			this.CopyData});
		this._detailContext.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("contextMenu1.RightToLeft")));
		// 
		// CopyTable
		// 
		this.CopyTable.Enabled = ((bool)(resources.GetObject("menuItem1.Enabled")));
		this.CopyTable.Index = 0;
		this.CopyTable.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem1.Shortcut")));
		this.CopyTable.ShowShortcut = ((bool)(resources.GetObject("menuItem1.ShowShortcut")));
		this.CopyTable.Text = resources.GetString("menuItem1.Text");
		this.CopyTable.Visible = ((bool)(resources.GetObject("menuItem1.Visible")));
		this.CopyTable.Click += new System.EventHandler(this.OnCopyClicked);
		// 
		// CopyData
		// 
		this.CopyData.Enabled = ((bool)(resources.GetObject("menuItem2.Enabled")));
		this.CopyData.Index = 1;
		this.CopyData.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem2.Shortcut")));
		this.CopyData.ShowShortcut = ((bool)(resources.GetObject("menuItem2.ShowShortcut")));
		this.CopyData.Text = resources.GetString("menuItem2.Text");
		this.CopyData.Visible = ((bool)(resources.GetObject("menuItem2.Visible")));
		this.CopyData.Click += new System.EventHandler(this.copyDataMenu_Click);
		// 
		// gridControl2
		// 
		this.gridControl2.AccessibleDescription = resources.GetString("gridControl2.AccessibleDescription");
		this.gridControl2.AccessibleName = resources.GetString("gridControl2.AccessibleName");
		this.gridControl2.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("gridControl2.Anchor")));
		this.gridControl2.AutoScroll = ((bool)(resources.GetObject("gridControl2.AutoScroll")));
		this.gridControl2.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("gridControl2.AutoScrollMargin")));
		this.gridControl2.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("gridControl2.AutoScrollMinSize")));
		this.gridControl2.BackColor = System.Drawing.SystemColors.AppWorkspace;
		this.gridControl2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("gridControl2.BackgroundImage")));
		this.gridControl2.ColumnHeaderHeight = 20;
		this.gridControl2.ContextMenu = this._detailContext;
		this.gridControl2.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("gridControl2.Dock")));
		this.gridControl2.Enabled = ((bool)(resources.GetObject("gridControl2.Enabled")));
		this.gridControl2.Font = ((System.Drawing.Font)(resources.GetObject("gridControl2.Font")));
		this.gridControl2.HorizontalScrollBarValue = 0;
		this.gridControl2.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("gridControl2.ImeMode")));
		this.gridControl2.Location = ((System.Drawing.Point)(resources.GetObject("gridControl2.Location")));
		this.gridControl2.Name = "gridControl2";
		this.gridControl2.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("gridControl2.RightToLeft")));
		this.gridControl2.RowHeight = 20;
		this.gridControl2.Size = ((System.Drawing.Size)(resources.GetObject("gridControl2.Size")));
		this.gridControl2.TabIndex = ((int)(resources.GetObject("gridControl2.TabIndex")));
		this.toolTip1.SetToolTip(this.gridControl2, resources.GetString("gridControl2.ToolTip"));
		this.gridControl2.VerticalScrollBarValue = 0;
		this.gridControl2.Visible = ((bool)(resources.GetObject("gridControl2.Visible")));
		this.gridControl2.GridCellSelected += new System.EventHandler(this.OnCellSelected);
		this.gridControl2.Enter += new System.EventHandler(this.GridControl_Enter);
		// 
		// gridControl3
		// 
		this.gridControl3.AccessibleDescription = resources.GetString("gridControl3.AccessibleDescription");
		this.gridControl3.AccessibleName = resources.GetString("gridControl3.AccessibleName");
		this.gridControl3.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("gridControl3.Anchor")));
		this.gridControl3.AutoScroll = ((bool)(resources.GetObject("gridControl3.AutoScroll")));
		this.gridControl3.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("gridControl3.AutoScrollMargin")));
		this.gridControl3.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("gridControl3.AutoScrollMinSize")));
		this.gridControl3.BackColor = System.Drawing.SystemColors.AppWorkspace;
		this.gridControl3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("gridControl3.BackgroundImage")));
		this.gridControl3.ColumnHeaderHeight = 20;
		this.gridControl3.ContextMenu = this._detailContext;
		this.gridControl3.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("gridControl3.Dock")));
		this.gridControl3.Enabled = ((bool)(resources.GetObject("gridControl3.Enabled")));
		this.gridControl3.Font = ((System.Drawing.Font)(resources.GetObject("gridControl3.Font")));
		this.gridControl3.HorizontalScrollBarValue = 0;
		this.gridControl3.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("gridControl3.ImeMode")));
		this.gridControl3.Location = ((System.Drawing.Point)(resources.GetObject("gridControl3.Location")));
		this.gridControl3.Name = "gridControl3";
		this.gridControl3.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("gridControl3.RightToLeft")));
		this.gridControl3.RowHeight = 20;
		this.gridControl3.Size = ((System.Drawing.Size)(resources.GetObject("gridControl3.Size")));
		this.gridControl3.TabIndex = ((int)(resources.GetObject("gridControl3.TabIndex")));
		this.toolTip1.SetToolTip(this.gridControl3, resources.GetString("gridControl3.ToolTip"));
		this.gridControl3.VerticalScrollBarValue = 0;
		this.gridControl3.Visible = ((bool)(resources.GetObject("gridControl3.Visible")));
		this.gridControl3.GridCellSelected += new System.EventHandler(this.OnCellSelected);
		this.gridControl3.Enter += new System.EventHandler(this.GridControl_Enter);
		// 
		// gridControl4
		// 
		this.gridControl4.AccessibleDescription = resources.GetString("gridControl4.AccessibleDescription");
		this.gridControl4.AccessibleName = resources.GetString("gridControl4.AccessibleName");
		this.gridControl4.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("gridControl4.Anchor")));
		this.gridControl4.AutoScroll = ((bool)(resources.GetObject("gridControl4.AutoScroll")));
		this.gridControl4.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("gridControl4.AutoScrollMargin")));
		this.gridControl4.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("gridControl4.AutoScrollMinSize")));
		this.gridControl4.BackColor = System.Drawing.SystemColors.AppWorkspace;
		this.gridControl4.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("gridControl4.BackgroundImage")));
		this.gridControl4.ColumnHeaderHeight = 20;
		this.gridControl4.ContextMenu = this._detailContext;
		this.gridControl4.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("gridControl4.Dock")));
		this.gridControl4.Enabled = ((bool)(resources.GetObject("gridControl4.Enabled")));
		this.gridControl4.Font = ((System.Drawing.Font)(resources.GetObject("gridControl4.Font")));
		this.gridControl4.HorizontalScrollBarValue = 0;
		this.gridControl4.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("gridControl4.ImeMode")));
		this.gridControl4.Location = ((System.Drawing.Point)(resources.GetObject("gridControl4.Location")));
		this.gridControl4.Name = "gridControl4";
		this.gridControl4.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("gridControl4.RightToLeft")));
		this.gridControl4.RowHeight = 20;
		this.gridControl4.Size = ((System.Drawing.Size)(resources.GetObject("gridControl4.Size")));
		this.gridControl4.TabIndex = ((int)(resources.GetObject("gridControl4.TabIndex")));
		this.toolTip1.SetToolTip(this.gridControl4, resources.GetString("gridControl4.ToolTip"));
		this.gridControl4.VerticalScrollBarValue = 0;
		this.gridControl4.Visible = ((bool)(resources.GetObject("gridControl4.Visible")));
		this.gridControl4.GridCellSelected += new System.EventHandler(this.OnCellSelected);
		this.gridControl4.Enter += new System.EventHandler(this.GridControl_Enter);
		// 
		// largeSQLTextBox
		// 
		this.largeSQLTextBox.AccessibleDescription = resources.GetString("largeTextBox1.AccessibleDescription");
		this.largeSQLTextBox.AccessibleName = resources.GetString("largeTextBox1.AccessibleName");
		this.largeSQLTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("largeTextBox1.Anchor")));
		this.largeSQLTextBox.AutoScroll = ((bool)(resources.GetObject("largeTextBox1.AutoScroll")));
		this.largeSQLTextBox.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("largeTextBox1.AutoScrollMargin")));
		this.largeSQLTextBox.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("largeTextBox1.AutoScrollMinSize")));
		this.largeSQLTextBox.BackColor = System.Drawing.SystemColors.Window;
		this.largeSQLTextBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("largeTextBox1.BackgroundImage")));
		this.largeSQLTextBox.ContextMenu = this._sqlContext;
		this.largeSQLTextBox.Cursor = System.Windows.Forms.Cursors.IBeam;
		this.largeSQLTextBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("largeTextBox1.Dock")));
		this.largeSQLTextBox.Enabled = ((bool)(resources.GetObject("largeTextBox1.Enabled")));
		this.largeSQLTextBox.ExecutionBlock = null;
		this.largeSQLTextBox.Font = ((System.Drawing.Font)(resources.GetObject("largeTextBox1.Font")));
		this.largeSQLTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("largeTextBox1.ImeMode")));
		this.largeSQLTextBox.Location = ((System.Drawing.Point)(resources.GetObject("largeTextBox1.Location")));
		this.largeSQLTextBox.Name = "largeTextBox1";
		this.largeSQLTextBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("largeTextBox1.RightToLeft")));
		this.largeSQLTextBox.Size = ((System.Drawing.Size)(resources.GetObject("largeTextBox1.Size")));
		this.largeSQLTextBox.TabIndex = ((int)(resources.GetObject("largeTextBox1.TabIndex")));
		this.largeSQLTextBox.TabWidth = 4;
		this.toolTip1.SetToolTip(this.largeSQLTextBox, resources.GetString("largeTextBox1.ToolTip"));
		this.largeSQLTextBox.TopLeftCharacterPosition = new System.Drawing.Point(0, 0);
		this.largeSQLTextBox.Visible = ((bool)(resources.GetObject("largeTextBox1.Visible")));
		// 
		// _sqlContext
		// 
		this._sqlContext.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
			this._copySelected,
			this._copyAll});
		this._sqlContext.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("contextMenu2.RightToLeft")));
		// 
		// _copySelected
		// 
		this._copySelected.Enabled = ((bool)(resources.GetObject("menuItem4.Enabled")));
		this._copySelected.Index = 0;
		this._copySelected.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem4.Shortcut")));
		this._copySelected.ShowShortcut = ((bool)(resources.GetObject("menuItem4.ShowShortcut")));
		this._copySelected.Text = resources.GetString("menuItem4.Text");
		this._copySelected.Visible = ((bool)(resources.GetObject("menuItem4.Visible")));
		this._copySelected.Click += new System.EventHandler(this.OnCopySelectedSql);
		// 
		// _copyAll
		// 
		this._copyAll.Enabled = ((bool)(resources.GetObject("menuItem3.Enabled")));
		this._copyAll.Index = 1;
		this._copyAll.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem3.Shortcut")));
		this._copyAll.ShowShortcut = ((bool)(resources.GetObject("menuItem3.ShowShortcut")));
		this._copyAll.Text = resources.GetString("menuItem3.Text");
		this._copyAll.Visible = ((bool)(resources.GetObject("menuItem3.Visible")));
		this._copyAll.Click += new System.EventHandler(this.OnCopyAllSql);
		// 
		// largeSQLTextBox1
		// 
		this.largeSQLTextBox1.AccessibleDescription = resources.GetString("largeTextBox2.AccessibleDescription");
		this.largeSQLTextBox1.AccessibleName = resources.GetString("largeTextBox2.AccessibleName");
		this.largeSQLTextBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("largeTextBox2.Anchor")));
		this.largeSQLTextBox1.AutoScroll = ((bool)(resources.GetObject("largeTextBox2.AutoScroll")));
		this.largeSQLTextBox1.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("largeTextBox2.AutoScrollMargin")));
		this.largeSQLTextBox1.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("largeTextBox2.AutoScrollMinSize")));
		this.largeSQLTextBox1.BackColor = System.Drawing.SystemColors.Window;
		this.largeSQLTextBox1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("largeTextBox2.BackgroundImage")));
		this.largeSQLTextBox1.ContextMenu = this._sqlContext;
		this.largeSQLTextBox1.Cursor = System.Windows.Forms.Cursors.IBeam;
		this.largeSQLTextBox1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("largeTextBox2.Dock")));
		this.largeSQLTextBox1.Enabled = ((bool)(resources.GetObject("largeTextBox2.Enabled")));
		this.largeSQLTextBox1.ExecutionBlock = null;
		this.largeSQLTextBox1.Font = ((System.Drawing.Font)(resources.GetObject("largeTextBox2.Font")));
		this.largeSQLTextBox1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("largeTextBox2.ImeMode")));
		this.largeSQLTextBox1.Location = ((System.Drawing.Point)(resources.GetObject("largeTextBox2.Location")));
		this.largeSQLTextBox1.Name = "largeTextBox2";
		this.largeSQLTextBox1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("largeTextBox2.RightToLeft")));
		this.largeSQLTextBox1.Size = ((System.Drawing.Size)(resources.GetObject("largeTextBox2.Size")));
		this.largeSQLTextBox1.TabIndex = ((int)(resources.GetObject("largeTextBox2.TabIndex")));
		this.largeSQLTextBox1.TabWidth = 4;
		this.toolTip1.SetToolTip(this.largeSQLTextBox1, resources.GetString("largeTextBox2.ToolTip"));
		this.largeSQLTextBox1.TopLeftCharacterPosition = new System.Drawing.Point(0, 0);
		this.largeSQLTextBox1.Visible = ((bool)(resources.GetObject("largeTextBox2.Visible")));
		// 
		// fitTabStripPanel1
		// 
		this.fitTabStripPanel1.AccessibleDescription = resources.GetString("fitTabStripPanel1.AccessibleDescription");
		this.fitTabStripPanel1.AccessibleName = resources.GetString("fitTabStripPanel1.AccessibleName");
		this.fitTabStripPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("fitTabStripPanel1.Anchor")));
		this.fitTabStripPanel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("fitTabStripPanel1.BackgroundImage")));
		this.fitTabStripPanel1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("fitTabStripPanel1.Dock")));
		this.fitTabStripPanel1.Enabled = ((bool)(resources.GetObject("fitTabStripPanel1.Enabled")));
		this.fitTabStripPanel1.Font = ((System.Drawing.Font)(resources.GetObject("fitTabStripPanel1.Font")));
		this.fitTabStripPanel1.ImageList = this.imageList1;
		this.fitTabStripPanel1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("fitTabStripPanel1.ImeMode")));
		this.fitTabStripPanel1.Items.AddRange(new ActiproSoftware.TabStripPanel.TabStripPanelItem[] {
			new ActiproSoftware.TabStripPanel.TabStripPanelItem("Identical records", 0, null, this.IdenticalPanel),
			new ActiproSoftware.TabStripPanel.TabStripPanelItem("Different records", 1, null, this.DifferentPanel),
			new ActiproSoftware.TabStripPanel.TabStripPanelItem("Missing records", 2, null, this.CreatePanel),
			new ActiproSoftware.TabStripPanel.TabStripPanelItem("Additional records", 3, null, this.DropPanel),
			new ActiproSoftware.TabStripPanel.TabStripPanelItem("SQL", 2, null, this.SQLPanel),
			new ActiproSoftware.TabStripPanel.TabStripPanelItem("SQL", 3, null, this.RightPanel)});
		this.fitTabStripPanel1.Location = ((System.Drawing.Point)(resources.GetObject("fitTabStripPanel1.Location")));
		this.fitTabStripPanel1.Name = "fitTabStripPanel1";
		this.fitTabStripPanel1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("fitTabStripPanel1.RightToLeft")));
		this.fitTabStripPanel1.SeparatorColor = System.Drawing.SystemColors.ControlDark;
		this.fitTabStripPanel1.Size = ((System.Drawing.Size)(resources.GetObject("fitTabStripPanel1.Size")));
		this.fitTabStripPanel1.TabBorderDarkColor = System.Drawing.SystemColors.ControlText;
		this.fitTabStripPanel1.TabIndex = ((int)(resources.GetObject("fitTabStripPanel1.TabIndex")));
		this.fitTabStripPanel1.TextColor = System.Drawing.SystemColors.ControlDark;
		this.toolTip1.SetToolTip(this.fitTabStripPanel1, resources.GetString("fitTabStripPanel1.ToolTip"));
		this.fitTabStripPanel1.Visible = ((bool)(resources.GetObject("fitTabStripPanel1.Visible")));
		this.fitTabStripPanel1.AfterSelect += new System.EventHandler(this.TabChanged);
		this.fitTabStripPanel1.BeforeSelect += new System.EventHandler(this.tabs_Selected);
		this.fitTabStripPanel1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.tabs_MouseMove);
		// 
		// IdenticalPanel
		// 
		this.IdenticalPanel.AccessibleDescription = resources.GetString("panel1.AccessibleDescription");
		this.IdenticalPanel.AccessibleName = resources.GetString("panel1.AccessibleName");
		this.IdenticalPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panel1.Anchor")));
		this.IdenticalPanel.AutoScroll = ((bool)(resources.GetObject("panel1.AutoScroll")));
		this.IdenticalPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panel1.AutoScrollMargin")));
		this.IdenticalPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panel1.AutoScrollMinSize")));
		this.IdenticalPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel1.BackgroundImage")));
		this.IdenticalPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
		this.IdenticalPanel.Controls.Add(this.gridControl1);
		this.IdenticalPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panel1.Dock")));
		this.IdenticalPanel.Enabled = ((bool)(resources.GetObject("panel1.Enabled")));
		this.IdenticalPanel.Font = ((System.Drawing.Font)(resources.GetObject("panel1.Font")));
		this.IdenticalPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panel1.ImeMode")));
		this.IdenticalPanel.Location = ((System.Drawing.Point)(resources.GetObject("panel1.Location")));
		this.IdenticalPanel.Name = "panel1";
		this.IdenticalPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panel1.RightToLeft")));
		this.IdenticalPanel.Size = ((System.Drawing.Size)(resources.GetObject("panel1.Size")));
		this.IdenticalPanel.TabIndex = ((int)(resources.GetObject("panel1.TabIndex")));
		this.IdenticalPanel.Text = resources.GetString("panel1.Text");
		this.toolTip1.SetToolTip(this.IdenticalPanel, resources.GetString("panel1.ToolTip"));
		this.IdenticalPanel.Visible = ((bool)(resources.GetObject("panel1.Visible")));
		// 
		// DifferentPanel
		// 
		this.DifferentPanel.AccessibleDescription = resources.GetString("panel2.AccessibleDescription");
		this.DifferentPanel.AccessibleName = resources.GetString("panel2.AccessibleName");
		this.DifferentPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panel2.Anchor")));
		this.DifferentPanel.AutoScroll = ((bool)(resources.GetObject("panel2.AutoScroll")));
		this.DifferentPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panel2.AutoScrollMargin")));
		this.DifferentPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panel2.AutoScrollMinSize")));
		this.DifferentPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel2.BackgroundImage")));
		this.DifferentPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
		this.DifferentPanel.Controls.Add(this.gridControl2);
		this.DifferentPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panel2.Dock")));
		this.DifferentPanel.Enabled = ((bool)(resources.GetObject("panel2.Enabled")));
		this.DifferentPanel.Font = ((System.Drawing.Font)(resources.GetObject("panel2.Font")));
		this.DifferentPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panel2.ImeMode")));
		this.DifferentPanel.Location = ((System.Drawing.Point)(resources.GetObject("panel2.Location")));
		this.DifferentPanel.Name = "panel2";
		this.DifferentPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panel2.RightToLeft")));
		this.DifferentPanel.Size = ((System.Drawing.Size)(resources.GetObject("panel2.Size")));
		this.DifferentPanel.TabIndex = ((int)(resources.GetObject("panel2.TabIndex")));
		this.DifferentPanel.Text = resources.GetString("panel2.Text");
		this.toolTip1.SetToolTip(this.DifferentPanel, resources.GetString("panel2.ToolTip"));
		this.DifferentPanel.Visible = ((bool)(resources.GetObject("panel2.Visible")));
		// 
		// CreatePanel
		// 
		this.CreatePanel.AccessibleDescription = resources.GetString("panel4.AccessibleDescription");
		this.CreatePanel.AccessibleName = resources.GetString("panel4.AccessibleName");
		this.CreatePanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panel4.Anchor")));
		this.CreatePanel.AutoScroll = ((bool)(resources.GetObject("panel4.AutoScroll")));
		this.CreatePanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panel4.AutoScrollMargin")));
		this.CreatePanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panel4.AutoScrollMinSize")));
		this.CreatePanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel4.BackgroundImage")));
		this.CreatePanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
		this.CreatePanel.Controls.Add(this.gridControl3);
		this.CreatePanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panel4.Dock")));
		this.CreatePanel.Enabled = ((bool)(resources.GetObject("panel4.Enabled")));
		this.CreatePanel.Font = ((System.Drawing.Font)(resources.GetObject("panel4.Font")));
		this.CreatePanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panel4.ImeMode")));
		this.CreatePanel.Location = ((System.Drawing.Point)(resources.GetObject("panel4.Location")));
		this.CreatePanel.Name = "panel4";
		this.CreatePanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panel4.RightToLeft")));
		this.CreatePanel.Size = ((System.Drawing.Size)(resources.GetObject("panel4.Size")));
		this.CreatePanel.TabIndex = ((int)(resources.GetObject("panel4.TabIndex")));
		this.CreatePanel.Text = resources.GetString("panel4.Text");
		this.toolTip1.SetToolTip(this.CreatePanel, resources.GetString("panel4.ToolTip"));
		this.CreatePanel.Visible = ((bool)(resources.GetObject("panel4.Visible")));
		// 
		// DropPanel
		// 
		this.DropPanel.AccessibleDescription = resources.GetString("panel5.AccessibleDescription");
		this.DropPanel.AccessibleName = resources.GetString("panel5.AccessibleName");
		this.DropPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panel5.Anchor")));
		this.DropPanel.AutoScroll = ((bool)(resources.GetObject("panel5.AutoScroll")));
		this.DropPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panel5.AutoScrollMargin")));
		this.DropPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panel5.AutoScrollMinSize")));
		this.DropPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel5.BackgroundImage")));
		this.DropPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
		this.DropPanel.Controls.Add(this.gridControl4);
		this.DropPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panel5.Dock")));
		this.DropPanel.Enabled = ((bool)(resources.GetObject("panel5.Enabled")));
		this.DropPanel.Font = ((System.Drawing.Font)(resources.GetObject("panel5.Font")));
		this.DropPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panel5.ImeMode")));
		this.DropPanel.Location = ((System.Drawing.Point)(resources.GetObject("panel5.Location")));
		this.DropPanel.Name = "panel5";
		this.DropPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panel5.RightToLeft")));
		this.DropPanel.Size = ((System.Drawing.Size)(resources.GetObject("panel5.Size")));
		this.DropPanel.TabIndex = ((int)(resources.GetObject("panel5.TabIndex")));
		this.DropPanel.Text = resources.GetString("panel5.Text");
		this.toolTip1.SetToolTip(this.DropPanel, resources.GetString("panel5.ToolTip"));
		this.DropPanel.Visible = ((bool)(resources.GetObject("panel5.Visible")));
		// 
		// SQLPanel
		// 
		this.SQLPanel.AccessibleDescription = resources.GetString("panel6.AccessibleDescription");
		this.SQLPanel.AccessibleName = resources.GetString("panel6.AccessibleName");
		this.SQLPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panel6.Anchor")));
		this.SQLPanel.AutoScroll = ((bool)(resources.GetObject("panel6.AutoScroll")));
		this.SQLPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panel6.AutoScrollMargin")));
		this.SQLPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panel6.AutoScrollMinSize")));
		this.SQLPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel6.BackgroundImage")));
		this.SQLPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
		this.SQLPanel.Controls.Add(this.largeSQLTextBox);
		this.SQLPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panel6.Dock")));
		this.SQLPanel.Enabled = ((bool)(resources.GetObject("panel6.Enabled")));
		this.SQLPanel.Font = ((System.Drawing.Font)(resources.GetObject("panel6.Font")));
		this.SQLPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panel6.ImeMode")));
		this.SQLPanel.Location = ((System.Drawing.Point)(resources.GetObject("panel6.Location")));
		this.SQLPanel.Name = "panel6";
		this.SQLPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panel6.RightToLeft")));
		this.SQLPanel.Size = ((System.Drawing.Size)(resources.GetObject("panel6.Size")));
		this.SQLPanel.TabIndex = ((int)(resources.GetObject("panel6.TabIndex")));
		this.SQLPanel.Text = resources.GetString("panel6.Text");
		this.toolTip1.SetToolTip(this.SQLPanel, resources.GetString("panel6.ToolTip"));
		this.SQLPanel.Visible = ((bool)(resources.GetObject("panel6.Visible")));
		// 
		// RightPanel
		// 
		this.RightPanel.AccessibleDescription = resources.GetString("panel7.AccessibleDescription");
		this.RightPanel.AccessibleName = resources.GetString("panel7.AccessibleName");
		this.RightPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panel7.Anchor")));
		this.RightPanel.AutoScroll = ((bool)(resources.GetObject("panel7.AutoScroll")));
		this.RightPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panel7.AutoScrollMargin")));
		this.RightPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panel7.AutoScrollMinSize")));
		this.RightPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel7.BackgroundImage")));
		this.RightPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
		this.RightPanel.Controls.Add(this.largeSQLTextBox1);
		this.RightPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panel7.Dock")));
		this.RightPanel.Enabled = ((bool)(resources.GetObject("panel7.Enabled")));
		this.RightPanel.Font = ((System.Drawing.Font)(resources.GetObject("panel7.Font")));
		this.RightPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panel7.ImeMode")));
		this.RightPanel.Location = ((System.Drawing.Point)(resources.GetObject("panel7.Location")));
		this.RightPanel.Name = "panel7";
		this.RightPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panel7.RightToLeft")));
		this.RightPanel.Size = ((System.Drawing.Size)(resources.GetObject("panel7.Size")));
		this.RightPanel.TabIndex = ((int)(resources.GetObject("panel7.TabIndex")));
		this.RightPanel.Text = resources.GetString("panel7.Text");
		this.toolTip1.SetToolTip(this.RightPanel, resources.GetString("panel7.ToolTip"));
		this.RightPanel.Visible = ((bool)(resources.GetObject("panel7.Visible")));
		// 
		// RunPanel
		// 
		this.RunPanel.AccessibleDescription = resources.GetString("panel3.AccessibleDescription");
		this.RunPanel.AccessibleName = resources.GetString("panel3.AccessibleName");
		this.RunPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panel3.Anchor")));
		this.RunPanel.AutoScroll = ((bool)(resources.GetObject("panel3.AutoScroll")));
		this.RunPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panel3.AutoScrollMargin")));
		this.RunPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panel3.AutoScrollMinSize")));
		this.RunPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel3.BackgroundImage")));
		this.RunPanel.Controls.Add(this.m_DeleteDetailButton);
		this.RunPanel.Controls.Add(this.m_Title);
		this.RunPanel.Controls.Add(this.m_AddDetailButton);
		this.RunPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panel3.Dock")));
		this.RunPanel.Enabled = ((bool)(resources.GetObject("panel3.Enabled")));
		this.RunPanel.Font = ((System.Drawing.Font)(resources.GetObject("panel3.Font")));
		this.RunPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panel3.ImeMode")));
		this.RunPanel.Location = ((System.Drawing.Point)(resources.GetObject("panel3.Location")));
		this.RunPanel.Name = "panel3";
		this.RunPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panel3.RightToLeft")));
		this.RunPanel.Size = ((System.Drawing.Size)(resources.GetObject("panel3.Size")));
		this.RunPanel.TabIndex = ((int)(resources.GetObject("panel3.TabIndex")));
		this.RunPanel.Text = resources.GetString("panel3.Text");
		this.toolTip1.SetToolTip(this.RunPanel, resources.GetString("panel3.ToolTip"));
		this.RunPanel.Visible = ((bool)(resources.GetObject("panel3.Visible")));
		// 
		// m_DeleteDetailButton
		// 
		this.m_DeleteDetailButton.AccessibleDescription = resources.GetString("button2.AccessibleDescription");
		this.m_DeleteDetailButton.AccessibleName = resources.GetString("button2.AccessibleName");
		this.m_DeleteDetailButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("button2.Anchor")));
		this.m_DeleteDetailButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("button2.BackgroundImage")));
		this.m_DeleteDetailButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("button2.Dock")));
		this.m_DeleteDetailButton.Enabled = ((bool)(resources.GetObject("button2.Enabled")));
		this.m_DeleteDetailButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("button2.FlatStyle")));
		this.m_DeleteDetailButton.Font = ((System.Drawing.Font)(resources.GetObject("button2.Font")));
		this.m_DeleteDetailButton.ForeColor = System.Drawing.SystemColors.Control;
		this.m_DeleteDetailButton.Image = ((System.Drawing.Image)(resources.GetObject("button2.Image")));
		this.m_DeleteDetailButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("button2.ImageAlign")));
		this.m_DeleteDetailButton.ImageIndex = ((int)(resources.GetObject("button2.ImageIndex")));
		this.m_DeleteDetailButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("button2.ImeMode")));
		this.m_DeleteDetailButton.Location = ((System.Drawing.Point)(resources.GetObject("button2.Location")));
		this.m_DeleteDetailButton.Name = "button2";
		this.m_DeleteDetailButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("button2.RightToLeft")));
		this.m_DeleteDetailButton.Size = ((System.Drawing.Size)(resources.GetObject("button2.Size")));
		this.m_DeleteDetailButton.TabIndex = ((int)(resources.GetObject("button2.TabIndex")));
		this.m_DeleteDetailButton.Text = resources.GetString("button2.Text");
		this.m_DeleteDetailButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("button2.TextAlign")));
		this.toolTip1.SetToolTip(this.m_DeleteDetailButton, resources.GetString("button2.ToolTip"));
		this.m_DeleteDetailButton.Visible = ((bool)(resources.GetObject("button2.Visible")));
		this.m_DeleteDetailButton.Click += new System.EventHandler(this.CopyAllViewChecked);
		// 
		// m_AddDetailButton
		// 
		this.m_AddDetailButton.AccessibleDescription = resources.GetString("button1.AccessibleDescription");
		this.m_AddDetailButton.AccessibleName = resources.GetString("button1.AccessibleName");
		this.m_AddDetailButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("button1.Anchor")));
		this.m_AddDetailButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("button1.BackgroundImage")));
		this.m_AddDetailButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("button1.Dock")));
		this.m_AddDetailButton.Enabled = ((bool)(resources.GetObject("button1.Enabled")));
		this.m_AddDetailButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("button1.FlatStyle")));
		this.m_AddDetailButton.Font = ((System.Drawing.Font)(resources.GetObject("button1.Font")));
		this.m_AddDetailButton.ForeColor = System.Drawing.SystemColors.Control;
		this.m_AddDetailButton.Image = ((System.Drawing.Image)(resources.GetObject("button1.Image")));
		this.m_AddDetailButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("button1.ImageAlign")));
		this.m_AddDetailButton.ImageIndex = ((int)(resources.GetObject("button1.ImageIndex")));
		this.m_AddDetailButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("button1.ImeMode")));
		this.m_AddDetailButton.Location = ((System.Drawing.Point)(resources.GetObject("button1.Location")));
		this.m_AddDetailButton.Name = "button1";
		this.m_AddDetailButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("button1.RightToLeft")));
		this.m_AddDetailButton.Size = ((System.Drawing.Size)(resources.GetObject("button1.Size")));
		this.m_AddDetailButton.TabIndex = ((int)(resources.GetObject("button1.TabIndex")));
		this.m_AddDetailButton.Text = resources.GetString("button1.Text");
		this.m_AddDetailButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("button1.TextAlign")));
		this.toolTip1.SetToolTip(this.m_AddDetailButton, resources.GetString("button1.ToolTip"));
		this.m_AddDetailButton.Visible = ((bool)(resources.GetObject("button1.Visible")));
		this.m_AddDetailButton.Click += new System.EventHandler(this.CopySelectedViewChecked);
		// 
		// DetailView
		// 
		this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
		this.AccessibleName = resources.GetString("$this.AccessibleName");
		this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
		this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
		this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
		this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
		this.Controls.Add(this.RightPanel);
		this.Controls.Add(this.SQLPanel);
		this.Controls.Add(this.DropPanel);
		this.Controls.Add(this.DifferentPanel);
		this.Controls.Add(this.IdenticalPanel);
		this.Controls.Add(this.CreatePanel);
		this.Controls.Add(this.fitTabStripPanel1);
		this.Controls.Add(this.RunPanel);
		this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
		this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
		this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
		this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
		this.Name = "DetailView";
		this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
		this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
		this.toolTip1.SetToolTip(this, resources.GetString("$this.ToolTip"));
		this.Load += new System.EventHandler(this.DetailView_Load);
		this.IdenticalPanel.ResumeLayout(false);
		this.DifferentPanel.ResumeLayout(false);
		this.CreatePanel.ResumeLayout(false);
		this.DropPanel.ResumeLayout(false);
		this.SQLPanel.ResumeLayout(false);
		this.RightPanel.ResumeLayout(false);
		this.RunPanel.ResumeLayout(false);
		this.ResumeLayout(false);
	}
	
	/// <summary>
	/// Each flag bit enables one record tab; for example settings of 5 (bits 1 and 4) give Tabs[0],
	/// Tabs[2], then the two SQL tabs, four tabs in all.
	/// </summary>
	public void ApplySessionTabs()
	{
		finishedLoading = false;

		ResetTextBoxBlocks();

		// Dropping every tracker discards the cached grids of all tables, so the next
		// ShowTableDifferences call builds them again under the new settings.
		this.DifferenceTypes.Clear();

		fitTabStripPanel1.Items.Clear();
		if (((int)ComparisonContext.Instance.SessionSettings & 1) != 0)
		{
			fitTabStripPanel1.Items.Add(Tabs[0]);
		}
		if (((int)ComparisonContext.Instance.SessionSettings & 2) != 0)
		{
			fitTabStripPanel1.Items.Add(Tabs[1]);
		}
		if (((int)ComparisonContext.Instance.SessionSettings & 4) != 0)
		{
			fitTabStripPanel1.Items.Add(Tabs[2]);
		}
		if (((int)ComparisonContext.Instance.SessionSettings & 8) != 0)
		{
			fitTabStripPanel1.Items.Add(Tabs[3]);
		}
		fitTabStripPanel1.Items.Add(Tabs[4]);
		fitTabStripPanel1.Items.Add(Tabs[5]);

		finishedLoading = true;
	}

	public void HideValueEditor()
	{
		this.m_SQLPopup.Hide();
	}

	public void ResetTextBoxBlocks()
	{
		largeSQLTextBox.ExecutionBlock = null;
		largeSQLTextBox1.ExecutionBlock = null;
	}

	/// <summary>
	/// For each enabled tab the grid is reused only if its state is Initialised. A state is marked
	/// Initialised only when UpdateSelectedCell resizes that grid, so grids for tabs not yet shown
	/// are built again on each call. Block keys 2, 3, 4 and 5 map to the identical, different,
	/// first-only and second-only grids.
	/// </summary>
	public void ShowTableDifferences(string table, BlockKey block)
	{
		m_SelectedTable = table;
		ComparisonSession session = ComparisonContext.Instance.ComparisonSession;
		TableDifference difference = session.TableDifferences[table];

		Grid results;

		ExecutionTracker details = CurrentTracker;
		if (((int)ComparisonContext.Instance.SessionSettings & 1) != 0)
		{
			GridState attributes = details.GetGridState(2);
			if (attributes.Initialised)
				gridControl1.Grid = attributes.Grid;
			else
			{
				// In the identical grid every column gets the same image.
				results = new ResultsGrid(difference.IdenticalRecords);
				for (int i = 0; i < results.ColumnCount; i++)
				{
					results.Columns[i].Image = imageList1.Images[6];
				}
				gridControl1.Grid = results;
				attributes.Grid = results;
			}
		}
		
		if (((int)ComparisonContext.Instance.SessionSettings & 2) != 0)
		{
			GridState attributes = details.GetGridState(3);
			if (attributes.Initialised)
				gridControl2.Grid = attributes.Grid;
			else
			{
					// The different-records grid gets per-column images from AddFormatting, and
					// OnFormatCell colours its unequal values.
					results = new ResultsGrid(difference.DifferentRecords, ComparisonContext.Instance.SessionResultsStoreProvider(table).DifferentSelection);
					AddFormatting(results);
					results.FormatCell += new FormatCellEventHandler(this.OnFormatCell);
					gridControl2.Grid = results;
					attributes.Grid = results;
			}
		}

		if (((int)ComparisonContext.Instance.SessionSettings & 4) != 0)
		{
			GridState attributes = details.GetGridState(4);
			if (attributes.Initialised)
				gridControl3.Grid = attributes.Grid;
			else
			{
					// Column 0 takes image 7 and each remaining column takes image 4; the
					// second-only grid below uses image 5 instead.
					results = new ResultsGrid(difference.In1Records, ComparisonContext.Instance.SessionResultsStoreProvider(table).LeftOnlySelection);
					results.Columns[0].Image = imageList1.Images[7];
					for (int i = 1; i < results.ColumnCount; i++)
					{
						results.Columns[i].Image = imageList1.Images[4];
					}
					gridControl3.Grid = results;
					attributes.Grid = results;
			}
		}
		if (((int)ComparisonContext.Instance.SessionSettings & 8) != 0)
		{
			GridState attributes = details.GetGridState(5);
			if (attributes.Initialised)
				gridControl4.Grid = attributes.Grid;
			else
			{
					results = new ResultsGrid(difference.In2Records, ComparisonContext.Instance.SessionResultsStoreProvider(table).RightOnlySelection);
					results.Columns[0].Image = imageList1.Images[7];
					for (int i = 1; i < results.ColumnCount; i++)
					{
						results.Columns[i].Image = imageList1.Images[5];
					}
					gridControl4.Grid = results;
					attributes.Grid = results;
			}
		}

		// Data is prepared before the first-show column resize, and the saved cell is restored
		// only after the resize, before the SQL boxes and script are refreshed for the selected
		// tab.
		PrepareData();
		UpdateSelectedCell(block);
		RestoreSelectedCell(block);
		UpdateSQLTextBoxes();
		UpdateScript(SelectedTabProductType);
	}

	/// <summary>
	/// A missing key makes Hashtable return null, so a tracker is created and stored on first use;
	/// m_SelectedTable must not be null, as Hashtable rejects null keys.
	/// </summary>
	private ExecutionTracker CurrentTracker
	{
		get
		{
			object tracker = DifferenceTypes[m_SelectedTable];
			if (tracker == null)
			{
				tracker = new ExecutionTracker(m_SelectedTable);
				DifferenceTypes[m_SelectedTable] = tracker;
			}
			return (ExecutionTracker)tracker;
		}
	}

	private void UpdateTableDisplaySettings(GridControl control, ResultsStore results)
	{
		control.Grid = new ResultsGrid(results);
	}

	/// <summary>
	/// Only the different, first-only and second-only record types map to grids, through blocks 3,
	/// 4 and 5. Any other type returns true without moving. Otherwise the result is whatever Move
	/// returns for the record's bookmark.
	/// </summary>
	private bool UpdateTableDisplaySettings(SynchronizationRecord record)
	{
		ResultsStoreType recordType = record.ResultsStoreType;
		GridControl control = null;
		switch (recordType)
		{
			case ResultsStoreType.DifferentRecords:
				control = GetGridControl(3);
				break;
			case ResultsStoreType.In1Records:
				control = GetGridControl(4);
				break;
			case ResultsStoreType.In2Records:
				control = GetGridControl(5);
				break;
		}
		if (control == null)
			return true;
		ResultsGrid results = control.Grid as ResultsGrid;
		return results.Results.Move((int)record.Bookmark);
	}

	private void ChangeExpansionState(bool expanded)
	{
		m_Expanded = expanded;
		ComparisonSession session = ComparisonContext.Instance.ComparisonSession;
		TableDifference difference = session.TableDifferences[m_SelectedTable];

		// Example: 600 + 300 + 200 = 1100 is over 1000, so RefreshFix runs under a cancellable
		// progress dialog that takes status from m_sqlProvider; at exactly 1000 it runs directly.
		int count = difference.In1Count + difference.In2Count + difference.DifferentCount;
		if (count > 1000)
		{
			ProgressDialogWrapper background = new ProgressDialogWrapper();
			background.Product = Product.SQLDataCompare;
			EventLogger.Attach(background);
			background.Text = ResourceStrings.GetText(RESOURCES.CREATING_SCRIPT);
			background.TargetMethod = new ProgressDialogStart(this.RefreshFix);
			background.ICancellable = m_sqlProvider;
			background.ProgressTitle = ResourceStrings.GetText(RESOURCES.PERCENTAGE_CREATED);
			background.CancellingMessage = ResourceStrings.GetText(RESOURCES.CANCELLING_SCRIPT);
			background.CanceledMessage = ResourceStrings.GetText(RESOURCES.SCRIPT_CANCELLED);
			background.SucceededMessage = ResourceStrings.GetText(RESOURCES.SCRIPT_CREATED);
			m_sqlProvider.Status += new StatusEventHandler(background.Update);
			DialogResult result = background.Run();
			if (result == DialogResult.Cancel)
			{
				CancelScriptGeneration();
				return;
			}
		}
		else
		{
			RefreshFix();
		}
	}

	private GridControl GetCurrentlyDisplayedGridControl()
	{
		return GetGridControl(SelectedTabProductType);
	}

	/// <summary>
	/// The return inside try still restores the cursor through finally but skips UpdateScript, so
	/// the script is refreshed only once loading has finished.
	/// </summary>
	private void TabChanged(object sender, System.EventArgs e)
	{
		try
		{
			Cursor = Cursors.WaitCursor;
			if (finishedLoading == false)
				return;
			if (fitTabStripPanel1.Items.Count > 0)
			{
				UpdateSelectedCell(SelectedTabProductType);
				PrepareData();
				UpdateSQLTextBoxes();
			}
		}
		finally
		{
			Cursor = Cursors.Default;
		}
		UpdateScript(SelectedTabProductType);
	}

	/// <summary>
	/// On the first display of a block's grid, its columns are resized and the state is marked
	/// Initialised; ShowTableDifferences relies on that flag to reuse the grid.
	/// </summary>
	private void UpdateSelectedCell(BlockKey block)
	{
		GridState attributes = CurrentTracker.GetGridState(block);
		
		GridControl control = GetGridControl(block);
		if (attributes != null && attributes.Initialised == false)
		{
			control.ResizeColumns();
			attributes.Initialised = true;
		}
	}

	private Control GetCurrentlyDisplayedControl()
	{
		return fitTabStripPanel1.Items[fitTabStripPanel1.SelectedIndex].BoundControl;
	}

	private void tabs_Selected(object sender, System.EventArgs e)
	{
	}

	/// <summary>
	/// Grid column 0 is the selection column, so field i is drawn in column i+1. For example, a
	/// field with both ordinals equal to 2 gets image 6; field 3 with ordinal1 = 3 and ordinal2 = 7
	/// gets image 4.
	/// </summary>
	private void AddFormatting(Grid results)
	{
		ResultsGrid resultsView = (ResultsGrid)results;
		
		results.Columns[0].Image = imageList1.Images[7];
		for (int i = 0; i < resultsView.Results.Fields.Count; i++)
		{
			Field field = resultsView.Results.Fields[i].OriginalField;
			int ordinal1 = field.OrdinalInResults1;
			int ordinal2 = field.OrdinalInResults2;
			if (ordinal1 == ordinal2)
				results.Columns[i+1].Image = imageList1.Images[6];
			else if (i == ordinal1)
				results.Columns[i+1].Image = imageList1.Images[4];
			else if (i == ordinal2)
				results.Columns[i+1].Image = imageList1.Images[5];
		}
	}

	/// <summary>
	/// Columns 0 and 1 are skipped. A cell in a column that pairs with a second-side column is
	/// compared with that partner in the same row and turns blue if unequal. A cell in the
	/// second-side column itself turns red and is compared with its first-side partner. Fields with
	/// no second-side ordinal are left alone.
	/// </summary>
	private void OnFormatCell(object sender, FormatCellEventArgs e)
	{
		if (e.Column < 2)
			return;

		ResultsGrid results = (ResultsGrid)gridControl2.Grid;
		Field field = results.Results.Fields[e.Column - 1].OriginalField;
		if (e.Column > 0)
		{
			Color different = Color.Blue;
			int ordinal2 = field.OrdinalInResults2;
			if (ordinal2 < 0) 
			{
				return;
			}

			if (e.Column - 1 == ordinal2)
			{
				different = Color.Red;
				ordinal2 = field.OrdinalInResults1;
			}
			GridCell cell1 = e.GridCell;
			GridCell cell2 = results[ordinal2 + 1, e.Row];

			if (ResultsStore.IdenticalValues(cell1.Content, cell2.Content, field) == false)
			{
				cell1.TextColor = different;
			}

		}
	}

	/// <summary>
	/// Shows both sides of the clicked field, but only for link cells or when the popup is already
	/// open; it stops if either ordinal is -1.
	/// </summary>
	private void OnColumnSelected(object sender, System.EventArgs e)
	{
		ResultsGrid results = (ResultsGrid)gridControl2.Grid;
		GridCellSelectedEventArgs c = (GridCellSelectedEventArgs)e;
		int column = c.Column-1;
		if (column == -1)
		{
			return;
		}
		
		SqlField sqlField = results.Results.Fields[column].OriginalField as SqlField;
		m_SQLPopup.Text = string.Format("{0}.[{1}]", m_SelectedTable, results.Results.Fields[column].Name);
		if (c.GridCell is ZalriLio.SQL.Grids.LinkCell || m_SQLPopup.Visible)
		{
			int row = sqlField.OrdinalInResults1;
			int row1 = sqlField.OrdinalInResults2;

			if (row == -1 || row1 == -1)
			{
				return;
			}
			
			GridCell c1 = results[row + 1, c.Row];
			GridCell c2 = results[row1 + 1, c.Row];
			ChangeSQLView(c1, c2, sqlField);
		}
	}

	/// <summary>
	/// When exactly one side is NText, both values have CRLF replaced by LF before comparison. When
	/// both or neither are NText, the values pass through unchanged.
	/// </summary>
	private void ChangeSQLView(GridCell c1, GridCell c2, SqlField field)
	{
		if (field.BaseType == FieldType.image)
			m_SQLPopup.SetBinaryContents(c1.Content, c2.Content);
		else
		{
			object o1 = c1.Content;
			object o2 = c2.Content;
			if (field.SqlType == SqlType.NText && field.SqlType2 != SqlType.NText)
			{
				if (o1 != null) o1 = o1.ToString().Replace("\r\n", "\n");
				if (o2 != null) o2 = o2.ToString().Replace("\r\n", "\n");
			}
			else if (field.SqlType != SqlType.NText && field.SqlType2 == SqlType.NText)
			{
				if (o1 != null) o1 = o1.ToString().Replace("\r\n", "\n");
				if (o2 != null) o2 = o2.ToString().Replace("\r\n", "\n");
			}
			m_SQLPopup.SetContents(o1, o2);
		}
	}

	/// <summary>
	/// The different-records grid shows both sides through OnColumnSelected; other grids show the
	/// single cell. Their column index drops by one when the grid has a checkbox Selection column.
	/// </summary>
	private void OnCellSelected(object sender, System.EventArgs e)
	{
		GridCellSelectedEventArgs args = (GridCellSelectedEventArgs)e;
		if (GetCurrentlyDisplayedGridControl() == gridControl2)
		{
			OnColumnSelected(sender, e);
		}
		else if (args.GridCell is ZalriLio.SQL.Grids.LinkCell || m_SQLPopup.Visible)
		{
			ResultsGrid results = (ResultsGrid)GetCurrentlyDisplayedGridControl().Grid;
			int column = args.Column;
			if (results.Selection != null)
				column--;
			if (column >= 0)
			{
				FieldType type = results.Results.Fields[column].Type;
				m_SQLPopup.Text = string.Format("{0}.[{1}]", m_SelectedTable, results.Results.Fields[column].Name);
				if (type == FieldType.image)
				{
					m_SQLPopup.SetBinaryContents(args.GridCell.Content);
				}
				else
				{
					m_SQLPopup.SetContents(args.GridCell.Content);
				}
			}
		}
		// A checkbox click changes the selection, so the tracker's current and next blocks are
		// cleared.
		if (args.GridCell is CheckBoxCell)
		{
			CurrentTracker.CurrentBlock = null;
			CurrentTracker.NextBlock = null;
		}
	}

	private void DetailView_Load(object sender, System.EventArgs e)
	{
	}
	
	private void tabs_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
	{
		Point mousePos = new Point(e.X, e.Y);
		int hitTest = fitTabStripPanel1.HitTest(mousePos);
		UpdateToolTip(hitTest);
	}

	private void GridControl_Enter(object sender, System.EventArgs e)
	{
		
	}

	private void OnCopyClicked(object sender, System.EventArgs e)
	{
		BlockKey block = SelectedTabProductType;
		GetGridControl(block);
		// The copied text is the title, a CRLF, and then the CSV of the grid on the selected tab.
		string textToCopy = m_Title.Text + "\r\n" + GetGridControl(block).Grid.ToCsvString();
		Clipboard.SetDataObject(textToCopy, true);
	}

	private void copyDataMenu_Click(object sender, System.EventArgs e)
	{
		GridControl control = GetGridControl(SelectedTabProductType);
		SelectedCell cell = control.SelectedCell;
		// A column or row of -1 means nothing is selected, so nothing is copied; a null cell is
		// copied as the text <NULL>.
		if (cell.Column == -1 | cell.Row == -1)
			return;
		GridCell gridCell = control.Grid[cell.Column, cell.Row];
		Object o = gridCell.Content;
		if (o == null)
			o = "<NULL>";
		Clipboard.SetDataObject(o.ToString(), true);
	}

	private void CopyAllViewChecked(object sender, System.EventArgs e)
	{
		SetAllViewCheckboxes(true);
	}

	private void CopySelectedViewChecked(object sender, System.EventArgs e)
	{
		SetAllViewCheckboxes(false);
	}

	/// <summary>
	/// Acts only on grids that have a checkbox Selection. It sets every box to state, clears the
	/// tracker's blocks as a checkbox click does, and repaints the grid.
	/// </summary>
	private void SetAllViewCheckboxes(bool state)
	{
		Grid grid = GetCurrentlyDisplayedGridControl().Grid;
		if (grid != null)
		{
			ResultsGrid results = grid as ResultsGrid;
			if (results.Selection != null)
			{
				results.Selection.ResetSelection(state);
				CurrentTracker.CurrentBlock = null;
				CurrentTracker.NextBlock = null;
				GetCurrentlyDisplayedGridControl().Invalidate();
			}
		}
	}
}
