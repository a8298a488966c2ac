/*
 * Lists options in a grid grouped two levels deep by MainType and then SubType, with a check box
 * bound to Selected and a read-only Title column. LoadOptions wraps each IOption in an
 * OptionListEntry, sorts the entries and binds the list. Group rows are drawn as plain bold text,
 * groups cannot be collapsed, and focusing a data row copies its Title and Description into the
 * help panel below the grid.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Base.ViewInfo;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using ZalriLio.SQLTools.UI.MyComparisonProjects;

internal class ProjectOptionsPage : UserOptionsPage {
	private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
	private DevExpress.XtraGrid.Columns.GridColumn columnCheck;
	private DevExpress.XtraGrid.Columns.GridColumn columnGroup2;
	private DevExpress.XtraGrid.Columns.GridColumn columnGroup1;
	private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;
	private System.Windows.Forms.ImageList imageList1;	
	private DevExpress.XtraGrid.GridControl gridControl1;
	private DevExpress.XtraEditors.PanelControl panelControl4;
	private System.Windows.Forms.Label m_descLabel;
	private System.Windows.Forms.Label m_lblHelpTitle;
	private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
	private System.ComponentModel.IContainer components = null;

	public ProjectOptionsPage() : base() {
		this.InitializeComponent();
		// These handlers are attached after InitializeComponent because gridView1 only exists once
		// that has run.
		gridView1.CustomDrawGroupRow +=new RowObjectCustomDrawEventHandler(gridView1_CustomDrawGroupRow);
		gridView1.FocusedRowChanged += new FocusedRowChangedEventHandler(gridView1_FocusedRowChanged);
		gridView1.GroupRowCollapsing +=new DevExpress.XtraGrid.Views.Base.RowAllowEventHandler(gridView1_GroupRowCollapsing);
	}

	protected override void Dispose(bool disposing) {
		if (disposing == true && this.components != null) {
			this.components.Dispose();
		}
		base.Dispose(disposing);
	}

	internal void LoadOptions(IOptions replicationOptions) {
		ArrayList optionsArray = new ArrayList();

		foreach (IOption current in replicationOptions) {
			optionsArray.Add( new OptionListEntry(current));
		}

		// The list is ordered by OptionListEntryComparer before binding, and the view then sorts
		// and groups it by MainType and SubType as set in InitializeComponent.
		optionsArray.Sort(new OptionListEntryComparer());
		gridControl1.DataSource = optionsArray;
		// Collapsing is refused in gridView1_GroupRowCollapsing, so every group is opened here
		// once after each bind.
		gridView1.ExpandAllGroups();
	}

	/// <summary>
	/// Draws only the group's display text, in black, starting at the X of the expand button.
	/// Setting Handled stops the default drawing, so no expand button is painted.
	/// </summary>
	private void gridView1_CustomDrawGroupRow(object sender, RowObjectCustomDrawEventArgs e) {
		GridView view = sender as GridView;
		GridGroupRowInfo info = e.Info as GridGroupRowInfo;
		string text = view.GetGroupRowDisplayText(e.RowHandle);
		Rectangle r = e.Bounds;
		r.X = info.ButtonBounds.X;
		Brush b = Brushes.Black;
		e.Appearance.DrawString(e.Cache, text, r, b);
		e.Handled = true;
	}

	private void gridView1_GroupRowCollapsing(object sender, DevExpress.XtraGrid.Views.Base.RowAllowEventArgs e) {
		// Refusing every collapse keeps all option rows visible at all times.
		e.Allow = false;
	}

	private void gridView1_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e) {
		// Group rows and invalid handles give a negative index, and the labels then keep the text
		// of the last focused data row.
		int dataRow = gridView1.GetDataSourceRowIndex(e.FocusedRowHandle);
		if (dataRow < 0) {
			return;
		}
		// The data source is the ArrayList bound in LoadOptions, so the data-source index maps
		// straight into it.
		OptionListEntry option = (OptionListEntry)((IList)gridView1.DataSource)[dataRow];
		m_descLabel.Text = option.Description;
		m_lblHelpTitle.Text = option.Title;
	}

	private void InitializeComponent() {
		this.components = new System.ComponentModel.Container();
		System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ProjectOptionsPage));
		this.gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
		this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
		this.columnCheck = new DevExpress.XtraGrid.Columns.GridColumn();
		this.gridControl1 = new DevExpress.XtraGrid.GridControl();
		this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
		this.columnGroup1 = new DevExpress.XtraGrid.Columns.GridColumn();
		this.panelControl4 = new DevExpress.XtraEditors.PanelControl();
		this.m_lblHelpTitle = new System.Windows.Forms.Label();
		this.m_descLabel = new System.Windows.Forms.Label();
		this.columnGroup2 = new DevExpress.XtraGrid.Columns.GridColumn();
		this.imageList1 = new System.Windows.Forms.ImageList(this.components);
		((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.panelControl4)).BeginInit();
		this.panelControl4.SuspendLayout();
		this.SuspendLayout();
		// 
		// gridColumn2
		// 
		this.gridColumn2.Caption = "Title";
		this.gridColumn2.FieldName = "Title";
		this.gridColumn2.Name = "Title";
		this.gridColumn2.OptionsColumn.AllowEdit = false;
		this.gridColumn2.OptionsColumn.AllowFocus = false;
		this.gridColumn2.UnboundType = DevExpress.Data.UnboundColumnType.String;
		this.gridColumn2.Visible = true;
		this.gridColumn2.VisibleIndex = 1;
		this.gridColumn2.Width = 350;
		// 
		// repositoryItemCheckEdit1
		// 
		this.repositoryItemCheckEdit1.AutoHeight = false;
		this.repositoryItemCheckEdit1.DisplayFormat.FormatString = "{0}";
		this.repositoryItemCheckEdit1.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
		this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
		// 
		// columnCheck
		// 
		this.columnCheck.Caption = "Check Edit Col";
		this.columnCheck.ColumnEdit = this.repositoryItemCheckEdit1;
		this.columnCheck.FieldName = "Selected";
		this.columnCheck.Name = "Checked";
		this.columnCheck.UnboundType = DevExpress.Data.UnboundColumnType.Boolean;
		this.columnCheck.Visible = true;
		this.columnCheck.VisibleIndex = 0;
		this.columnCheck.Width = 54;
		// 
		// gridControl1
		// 
		this.gridControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
        | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
		this.gridControl1.EmbeddedNavigator.Name = "";
		this.gridControl1.Location = new System.Drawing.Point(0, 32);
		this.gridControl1.MainView = this.gridView1;
		this.gridControl1.Name = "gridControl1";
		this.gridControl1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
        this.repositoryItemCheckEdit1});
		this.gridControl1.Size = new System.Drawing.Size(504, 366);
		this.gridControl1.TabIndex = 3;
		this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
        this.gridView1});
		// 
		// gridView1
		// 
		this.gridView1.Appearance.GroupPanel.BackColor = System.Drawing.Color.Transparent;
		this.gridView1.Appearance.GroupPanel.Options.UseBackColor = true;
		this.gridView1.Appearance.GroupRow.BackColor = System.Drawing.Color.Transparent;
		this.gridView1.Appearance.GroupRow.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.gridView1.Appearance.GroupRow.Options.UseBackColor = true;
		this.gridView1.Appearance.GroupRow.Options.UseFont = true;
		this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
        this.columnGroup1,
        this.columnGroup2,
        this.columnCheck,
        this.gridColumn2});
		this.gridView1.GridControl = this.gridControl1;
		this.gridView1.GroupCount = 2;
		this.gridView1.GroupFormat = "{1}";
		this.gridView1.Name = "gridView1";
		this.gridView1.OptionsBehavior.AutoExpandAllGroups = true;
		this.gridView1.OptionsCustomization.AllowGroup = false;
		this.gridView1.OptionsCustomization.AllowSort = false;
		this.gridView1.OptionsMenu.EnableColumnMenu = false;
		this.gridView1.OptionsSelection.EnableAppearanceFocusedCell = false;
		this.gridView1.OptionsSelection.EnableAppearanceFocusedRow = false;
		this.gridView1.OptionsView.ColumnAutoWidth = false;
		this.gridView1.OptionsView.ShowColumnHeaders = false;
		this.gridView1.OptionsView.ShowGroupPanel = false;
		this.gridView1.OptionsView.ShowHorzLines = false;
		this.gridView1.OptionsView.ShowIndicator = false;
		this.gridView1.OptionsView.ShowVertLines = false;
		this.gridView1.RowHeight = 20;
		this.gridView1.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
        new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.columnGroup1, DevExpress.Data.ColumnSortOrder.Ascending),
        new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.columnGroup2, DevExpress.Data.ColumnSortOrder.Ascending)});
		// 
		// columnGroup1
		// 
		this.columnGroup1.Caption = "gridColumn1";
		this.columnGroup1.FieldName = "MainType";
		this.columnGroup1.Name = "groupingCol1";
		this.columnGroup1.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
		this.columnGroup1.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
		this.columnGroup1.UnboundType = DevExpress.Data.UnboundColumnType.String;
		// 
		// panelControl4
		// 
		this.panelControl4.Controls.Add(this.m_lblHelpTitle);
		this.panelControl4.Controls.Add(this.m_descLabel);
		this.panelControl4.Dock = System.Windows.Forms.DockStyle.Bottom;
		this.panelControl4.DockPadding.All = 2;
		this.panelControl4.Location = new System.Drawing.Point(0, 400);
		this.panelControl4.Name = "panelControl4";
		this.panelControl4.Size = new System.Drawing.Size(504, 72);
		this.panelControl4.TabIndex = 2;
		this.panelControl4.Text = "panelControl4";
		// 
		// m_lblHelpTitle
		// 
		this.m_lblHelpTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
		this.m_lblHelpTitle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.m_lblHelpTitle.Location = new System.Drawing.Point(6, 6);
		this.m_lblHelpTitle.Name = "m_lblHelpTitle";
		this.m_lblHelpTitle.Size = new System.Drawing.Size(492, 18);
		this.m_lblHelpTitle.TabIndex = 1;
		// 
		// m_descLabel
		// 
		this.m_descLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
		this.m_descLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.m_descLabel.Location = new System.Drawing.Point(6, 32);
		this.m_descLabel.Name = "m_descLabel";
		this.m_descLabel.Size = new System.Drawing.Size(490, 32);
		this.m_descLabel.TabIndex = 0;
		// 
		// columnGroup2
		// 
		this.columnGroup2.Caption = "groupingCol2";
		this.columnGroup2.FieldName = "SubType";
		this.columnGroup2.Name = "groupingCol2";
		this.columnGroup2.UnboundType = DevExpress.Data.UnboundColumnType.String;
		// 
		// imageList1
		// 
		this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
		this.imageList1.ImageSize = new System.Drawing.Size(32, 32);
		this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
		this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
		// 
		// ProjectOptionsPage
		// 
		this.BackColor = System.Drawing.SystemColors.Control;
		this.Controls.Add(this.gridControl1);
		this.Controls.Add(this.panelControl4);
		this.Name = "ProjectOptionsPage";
		this.Size = new System.Drawing.Size(504, 472);
		this.Controls.SetChildIndex(this.panelControl4, 0);
		this.Controls.SetChildIndex(this.gridControl1, 0);
		((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.panelControl4)).EndInit();
		this.panelControl4.ResumeLayout(false);
		this.ResumeLayout(false);

	}
}
