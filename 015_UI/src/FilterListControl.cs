/*
 * Shows a two-level tree of filterable types and their members for the current project, and lets
 * the user pick a filter action for each row through a combo of action names or a tri-state check
 * box. LoadNodes builds one FilterItem per row from the project's filterable types and properties
 * and keeps it in the node's Tag. The two edit handlers change that item and write its derived
 * values back into the row, guarded by updateDepth. Apply hands the nodes to ApplyChanges and,
 * when that succeeds, saves the project's filters. Revert and any change of current project
 * rebuild the tree from the project.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;

using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using ZalriLio.DtsCompare.Comparison.Filter;

internal partial class FilterListControl : DevExpress.XtraEditors.XtraUserControl
{
    #region Fields (15) 

    private DevExpress.XtraTreeList.Columns.TreeListColumn colFilterName; 
    private DevExpress.XtraTreeList.Columns.TreeListColumn colShow; 
    private DevExpress.XtraTreeList.Columns.TreeListColumn colAction; 
    private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repComboAction; 
    private DevExpress.XtraTreeList.TreeList treeList; 
    private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repCheckShow; 
    /// <summary>
    /// Namespace prefix that SplitTypeName strips from full type names before it takes the
    /// category.
    /// </summary>
    private static string interopPrefix = "ZalriLio.DtsCompare.Interop."; 
    private static string dtsPrefix = "Dts"; 
    /// <summary>
    /// Re-entrancy counter for the two edit handlers: while it is above zero they return at once,
    /// so edit events raised while a handler is updating the row are ignored.
    /// </summary>
    private int updateDepth = 0; 
    private DevExpress.XtraTreeList.Columns.TreeListColumn colCategory; 
    /// <summary>
    /// Shared by all instances and by the nested classes; it supplies the captions, the five action
    /// names and the unknown-action error text.
    /// </summary>
    private static ResourceManager resources = new ResourceManager(ComparisonApp.GetResourceName("FilterList_Resources"), ComparisonApp.GetAssembly()); 
    private Label lblFiltering; 
    private Button btnApply; 
    private Button btnRevert; 
    private System.ComponentModel.Container components = null; 

    #endregion Fields 

    #region Protected Methods (1) 

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null)) components.Dispose();
        base.Dispose(disposing);
    }


    #endregion Protected Methods 

    #region Public Constructors (1) 

    /// <summary>
    /// Captions are applied only after InitializeComponent has created the columns and buttons. The
    /// handler registered with ComparisonApp rebuilds the tree whenever the current project
    /// changes.
    /// </summary>
    public FilterListControl()
    {
        InitializeComponent();
        ApplyCaptions();
        ComparisonApp.AddCurrentProjectChanged(new EventHandler(this.OnCurrentProjectChanged));

        // The category column stays in the tree but is hidden, and RefreshTree still sorts by it.
        colCategory.VisibleIndex = -1;

        // Combo entries come from ActionCodeToText in the order 1, 0, 2, 3, 4, so AlwaysShow is
        // listed first; code 5, the empty text, is not offered.
        repComboAction.Items.Clear();
        repComboAction.Items.Add(ActionCodeToText(1));
        repComboAction.Items.Add(ActionCodeToText(0));
        repComboAction.Items.Add(ActionCodeToText(2));
        repComboAction.Items.Add(ActionCodeToText(3));
        repComboAction.Items.Add(ActionCodeToText(4));
    }

    #endregion Public Constructors 

    #region Methods (15) 

    /// <summary>
    /// Replaces the designer's placeholder captions with resource strings; a key missing from the
    /// resources yields null text.
    /// </summary>
    private void ApplyCaptions()
    {
        colFilterName.Caption = resources.GetString("colFilterName.Caption");
        colCategory.Caption = resources.GetString("colCategory.Caption");
        colShow.Caption = resources.GetString("colShow.Caption");
        colAction.Caption = resources.GetString("colAction.Caption");
        btnApply.Text = resources.GetString("btnApply.Caption");
        btnRevert.Text = resources.GetString("btnRevert.Caption");
        lblFiltering.Text = resources.GetString("lblFiltering.Caption");
    }


    /// <summary>
    /// Rebuilds every node from the current project, discarding unapplied edits, then sorts by
    /// category descending and name ascending and scrolls to the top.
    /// </summary>
    public void RefreshTree()
    {
        // The unbound-load calls batch the clear and all AppendNode calls into one update.
        treeList.BeginUnboundLoad();
        treeList.Nodes.Clear();
        this.LoadNodes();
        treeList.EndUnboundLoad();

        // sort
        treeList.BeginSort();
        // Clearing first leaves category and name as the only sort columns.
        treeList.ClearSorting();
        colCategory.SortOrder = System.Windows.Forms.SortOrder.Descending;
        colFilterName.SortOrder = System.Windows.Forms.SortOrder.Ascending;

        // display
        treeList.FocusedNode = treeList.Nodes.FirstNode;
        treeList.TopVisibleNodeIndex = 0;
        treeList.EndSort();
    }


    /// <summary>
    /// Gathers the public properties of a type, then recursively those of each interface it
    /// implements and each nested type. A property is added only if no property of that name is
    /// already in the list, so the first one found wins. Example: when a type and its interface
    /// both declare Count, the list holds one Count, the type's own.
    /// </summary>
    private void CollectProperties(Type type, IList properties)
    {
        PropertyInfo[] typeProperties = type.GetProperties();
        foreach (PropertyInfo property in typeProperties)
        {
            bool isNew = true;
            foreach (PropertyInfo known in properties)
            {
                if (known.Name == property.Name)
                {
                    isNew = false;
                    break;
                }
            }
            
            if (isNew)
                properties.Add(property);
        }
        {
            Type[] interfaces = type.GetInterfaces();
            foreach (Type interfaceType in interfaces)
                this.CollectProperties(interfaceType, properties);
            {
                Type[] nestedTypes = type.GetNestedTypes();
                foreach (Type nestedType in nestedTypes)
                    this.CollectProperties(nestedType, properties);
            }
        }
    }


    /// <summary>
    /// Appends one root node per filterable type that has at least one filterable property, and
    /// under it one child per property name. Each row's four values follow the column order name,
    /// category, show, action. The FilterItem in Tag is what the edit handlers and Apply read.
    /// Without a current project it does nothing, so the tree stays empty.
    /// </summary>
    private void LoadNodes()
    {
        if (ComparisonApp.GetCurrentProject() == null) return;

        // bind the nodes to the data
        TreeListNode rootParent = null;
        IList types = ComparisonApp.GetCurrentProject().GetFilterableTypes();
        foreach (Type type in types)
        {
            ZalriLio.DtsCompare.Comparison.Filter.TypeFilterableProperties properties = ComparisonApp.GetCurrentProject().GetFilterableProperties(type);
            // Types without filterable properties get no node at all.
            if (properties.Count == 0)
                continue;
            FilterItem typeItem = FilterItem.ForType(type);
            // rootParent is null, so type nodes are appended at the top level.
            TreeListNode typeNode = treeList.AppendNode(new object[] { typeItem.Name, typeItem.DisplayName, typeItem.ActionCode, typeItem.ActionText }, rootParent);
            typeNode.Tag = typeItem;
            foreach (string property in properties)
            {
                FilterItem memberItem = FilterItem.ForMember(typeItem, property);
                TreeListNode memberNode = treeList.AppendNode(new object[] { memberItem.Name, memberItem.DisplayName, memberItem.ActionCode, memberItem.ActionText }, typeNode);
                memberNode.Tag = memberItem;
            }
            // Called after all members are appended, so it sees the full child list.
            this.RefreshChildNodes(typeNode);
        }
    }


    private void OnCurrentProjectChanged(object sender, System.EventArgs e)
    {
        RefreshTree();
    }


    /// <summary>
    /// For rows whose Tag holds no FilterItem, the show column displays 1, the checked value; rows
    /// with an item keep the value stored by AppendNode or SetValue.
    /// </summary>
    private void treeList_GetNodeDisplayValue(object sender, GetNodeDisplayValueEventArgs e)
    {
        if (e.Column == colShow)
        {
            FilterItem item = (FilterItem) e.Node.Tag;
            if (item != null) return;      
            e.Value = 1;
        }
    }


    /// <summary>
    /// The tree fills the area below the label and buttons and resizes with the control. The show
    /// column edits through a tri-state check box (0 unchecked, 1 checked, 2 grayed), and the
    /// action column edits through a combo that shows the names without a text editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.treeList = new DevExpress.XtraTreeList.TreeList();
        this.colFilterName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
        this.colCategory = new DevExpress.XtraTreeList.Columns.TreeListColumn();
        this.colShow = new DevExpress.XtraTreeList.Columns.TreeListColumn();
        this.repCheckShow = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
        this.colAction = new DevExpress.XtraTreeList.Columns.TreeListColumn();
        this.repComboAction = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
        this.lblFiltering = new System.Windows.Forms.Label();
        this.btnApply = new System.Windows.Forms.Button();
        this.btnRevert = new System.Windows.Forms.Button();
        ((System.ComponentModel.ISupportInitialize)(this.treeList)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.repCheckShow)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.repComboAction)).BeginInit();
        this.SuspendLayout();
        // 
        // treeList
        // 
        this.treeList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
        this.treeList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.colFilterName,
            this.colCategory,
            this.colShow,
            this.colAction});
        this.treeList.Location = new System.Drawing.Point(0, 64);
        this.treeList.Name = "treeList";
        this.treeList.OptionsMenu.EnableColumnMenu = false;
        this.treeList.OptionsView.ShowIndicator = false;
        this.treeList.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repComboAction,
            this.repCheckShow});
        this.treeList.RowHeight = 24;
        this.treeList.ShowButtonMode = DevExpress.XtraTreeList.ShowButtonModeEnum.ShowAlways;
        this.treeList.Size = new System.Drawing.Size(360, 184);
        this.treeList.TabIndex = 0;
        this.treeList.GetNodeDisplayValue += new DevExpress.XtraTreeList.GetNodeDisplayValueEventHandler(this.treeList_GetNodeDisplayValue);
        treeList.MouseEnter += new System.EventHandler(this.treeList_MouseEnter);
        this.treeList.CustomDrawNodeCell += new DevExpress.XtraTreeList.CustomDrawNodeCellEventHandler(this.treeList_CustomDrawNodeCell);
        // 
        // colFilterName
        // 
        this.colFilterName.Caption = "colFilterName";
        this.colFilterName.FieldName = "colFilterName";
        this.colFilterName.Name = "colFilterName";
        this.colFilterName.OptionsColumn.AllowEdit = false;
        this.colFilterName.OptionsColumn.AllowMove = false;
        this.colFilterName.OptionsColumn.AllowMoveToCustomizationForm = false;
        this.colFilterName.OptionsColumn.ReadOnly = true;
        this.colFilterName.OptionsColumn.ShowInCustomizationForm = false;
        this.colFilterName.VisibleIndex = 0;
        this.colFilterName.Width = 120;
        // 
        // colCategory
        // 
        this.colCategory.Caption = "colCategory";
        this.colCategory.FieldName = "colCategory";
        this.colCategory.Name = "colCategory";
        this.colCategory.OptionsColumn.AllowEdit = false;
        this.colCategory.OptionsColumn.AllowMove = false;
        this.colCategory.OptionsColumn.AllowMoveToCustomizationForm = false;
        this.colCategory.OptionsColumn.ReadOnly = true;
        this.colCategory.OptionsColumn.ShowInCustomizationForm = false;
        this.colCategory.VisibleIndex = 1;
        this.colCategory.Width = 30;
        // 
        // colShow
        // 
        this.colShow.Caption = "colShow";
        this.colShow.ColumnEdit = this.repCheckShow;
        this.colShow.FieldName = "colShow";
        this.colShow.Name = "colShow";
        this.colShow.OptionsColumn.AllowMove = false;
        this.colShow.OptionsColumn.AllowMoveToCustomizationForm = false;
        this.colShow.OptionsColumn.ShowInCustomizationForm = false;
        this.colShow.VisibleIndex = 2;
        this.colShow.Width = 30;
        // 
        // repCheckShow
        // 
        this.repCheckShow.AllowGrayed = true;
        this.repCheckShow.AutoHeight = false;
        this.repCheckShow.Name = "repCheckShow";
        this.repCheckShow.ValueChecked = 1;
        this.repCheckShow.ValueGrayed = 2;
        this.repCheckShow.ValueUnchecked = 0;
        this.repCheckShow.EditValueChanged += new System.EventHandler(this.repCheckShow_EditValueChanged);
        // 
        // colAction
        // 
        this.colAction.Caption = "colAction";
        this.colAction.ColumnEdit = this.repComboAction;
        this.colAction.FieldName = "colAction";
        this.colAction.Name = "colAction";
        this.colAction.OptionsColumn.AllowMove = false;
        this.colAction.OptionsColumn.AllowMoveToCustomizationForm = false;
        this.colAction.OptionsColumn.ShowInCustomizationForm = false;
        this.colAction.VisibleIndex = 3;
        // 
        // repComboAction
        // 
        this.repComboAction.AutoHeight = false;
        this.repComboAction.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
        this.repComboAction.Name = "repComboAction";
        this.repComboAction.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
        this.repComboAction.EditValueChanged += new System.EventHandler(this.repComboAction_EditValueChanged);
        // 
        // lblFiltering
        // 
        this.lblFiltering.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lblFiltering.Location = new System.Drawing.Point(8, 8);
        this.lblFiltering.Name = "lblFiltering";
        this.lblFiltering.Size = new System.Drawing.Size(344, 16);
        this.lblFiltering.TabIndex = 1;
        this.lblFiltering.Text = "lblFiltering.Caption";
        // 
        // btnApply
        // 
        this.btnApply.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
        this.btnApply.FlatStyle = System.Windows.Forms.FlatStyle.System;
        this.btnApply.Location = new System.Drawing.Point(136, 32);
        this.btnApply.Name = "btnApply";
        this.btnApply.Size = new System.Drawing.Size(104, 24);
        this.btnApply.TabIndex = 2;
        this.btnApply.Text = "btnApply.Caption";
        this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
        // 
        // btnRevert
        // 
        this.btnRevert.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
        this.btnRevert.FlatStyle = System.Windows.Forms.FlatStyle.System;
        this.btnRevert.Location = new System.Drawing.Point(248, 32);
        this.btnRevert.Name = "btnRevert";
        this.btnRevert.Size = new System.Drawing.Size(104, 23);
        this.btnRevert.TabIndex = 3;
        this.btnRevert.Text = "btnRevert.Caption";
        this.btnRevert.Click += new System.EventHandler(this.btnRevert_Click);
        // 
        // FilterList
        // 
        this.Controls.Add(this.btnRevert);
        this.Controls.Add(this.btnApply);
        this.Controls.Add(this.lblFiltering);
        this.Controls.Add(this.treeList);
        this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.Name = "FilterList";
        this.Size = new System.Drawing.Size(360, 248);
        ((System.ComponentModel.ISupportInitialize)(this.treeList)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.repCheckShow)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.repComboAction)).EndInit();
        this.ResumeLayout(false);
        
    }


    /// <summary>
    /// Maps an action code to its localized name: 0 AlwaysHide, 1 AlwaysShow, 2 HideIfIdentical, 3
    /// ShowButDoNotCompare, 4 NeverLoad, and 5 the empty string. Any other code throws
    /// InvalidEnumArgumentException.
    /// </summary>
    private static string ActionCodeToText(int code)
    {
        switch (code)
        {
            case 1:
                return resources.GetString("FilterAction.AlwaysShow");
            case 0:
                return resources.GetString("FilterAction.AlwaysHide");
            case 2:
                return resources.GetString("FilterAction.HideIfIdentical");
            case 3:
                return resources.GetString("FilterAction.ShowButDoNotCompare");
            case 4:
                return resources.GetString("FilterAction.NeverLoad");
            case 5:
                return string.Empty;
            default:
                throw new InvalidEnumArgumentException(resources.GetString("Error.UnknownAction"));
        }
    }


    /// <summary>
    /// Reverse lookup by exact equality with the current resource texts, so it undoes
    /// ActionCodeToText. Empty text gives 5 and unmatched text throws ArgumentException. Example:
    /// the combo's first entry maps back to 1.
    /// </summary>
    private static int ActionTextToCode(string text)
    {
        if (text == string.Empty) return 5;
        if (text == resources.GetString("FilterAction.AlwaysShow")) return 1;
        if (text == resources.GetString("FilterAction.AlwaysHide")) return 0;
        if (text == resources.GetString("FilterAction.HideIfIdentical")) return 2;
        if (text == resources.GetString("FilterAction.ShowButDoNotCompare")) return 3;
        if (text == resources.GetString("FilterAction.NeverLoad")) return 4;
        throw new System.ArgumentException(resources.GetString("Error.UnknownAction"));
    }


    /// <summary>
    /// Stores the chosen combo text as the focused item's action, then writes the derived check
    /// state and the action text back to the row. Example: choosing the NeverLoad text sets code 4,
    /// so the show cell becomes 0 (unchecked).
    /// </summary>
    private void repComboAction_EditValueChanged(object sender, System.EventArgs e)
    {
        if ((treeList.FocusedNode == null) || (updateDepth > 0))
        {
            return;
        }
        FilterItem item = (FilterItem)treeList.FocusedNode.Tag;
        if (item == null)
        {
            return;
        }
        updateDepth += 1;
        // Reads the in-place editor's current value, which holds the text just picked.
        item.ActionText = (string)treeList.EditingValue;
        treeList.FocusedNode.SetValue(colShow, item.ActionCode);
        treeList.FocusedNode.SetValue(colAction, item.ActionText);
        UpdateButtons();
        // Runs last, so the parent is refreshed only after this row holds its new values.
        RefreshParentNode();
        updateDepth -= 1;
    }


    /// <summary>
    /// Refreshes the focused node's parent row; a focused node is required.
    /// </summary>
    public void RefreshParentNode()
    {
        RefreshChildNodes(treeList.FocusedNode.ParentNode);
    }


    /// <summary>
    /// The check box toggles between only two actions. A checked row (AlwaysShow) becomes
    /// AlwaysHide, and any other row, unchecked or grayed, becomes AlwaysShow. Example: a
    /// HideIfIdentical row shows grayed (2); one click sets code 1 and the box becomes checked.
    /// </summary>
    private void repCheckShow_EditValueChanged(object sender, System.EventArgs e)
    {
        if ((treeList.FocusedNode == null) || (updateDepth > 0)) return;
        FilterItem item = (FilterItem)treeList.FocusedNode.Tag;
        if (item == null) return;
        updateDepth += 1;
        if (item.ActionCode == 1)
            item.ActionCode = 0;
        else
            item.ActionCode = 1;
        treeList.FocusedNode.SetValue(colShow, item.ActionCode);
        treeList.FocusedNode.SetValue(colAction, item.ActionText);
        UpdateButtons();
        RefreshParentNode();
        updateDepth -= 1;
    }


    /// <summary>
    /// Applies the tree's edits through ApplyChanges. Only when that returns true does it clear the
    /// selection, recompare everything if the project is already compared and auto-recompare is on,
    /// then save filters and refresh results. The finally block restores the cursor even when a
    /// step throws.
    /// </summary>
    private void btnApply_Click(object sender, System.EventArgs e)
    {
        ComparisonApp.SetWaitCursor(true);
        try
        {
            if (ApplyChanges(treeList.Nodes))
            {
                ComparisonApp.ClearSelection();
                if (ComparisonApp.GetCurrentProject() != null)
                {
                    if (ComparisonApp.GetCurrentProject().Options.IsCompared && ComparisonApp.GetCurrentProject().Options.AutoRecompare)
                    {
                        ComparisonApp.RecompareAll();
                    }
                    ComparisonApp.GetCurrentProject().SaveFilters();
                    ComparisonApp.GetCurrentProject().RefreshResults();
                }
            }
        }
        finally
        {
            ComparisonApp.SetWaitCursor(false);
        }
    }


    /// <summary>
    /// Discards unapplied edits by rebuilding the tree from the project's stored actions.
    /// </summary>
    private void btnRevert_Click(object sender, System.EventArgs e)
    {
        RefreshTree();
    }


    /// <summary>
    /// Gives the tree input focus whenever the pointer enters it.
    /// </summary>
    private void treeList_MouseEnter(object sender, System.EventArgs e)
    {
        treeList.Focus();
    }

    #endregion Methods 

    #region Nested Classes (2) 

    private partial class FilterItem
    {
        #region Fields (4) 

        /// <summary>
        /// Type this row belongs to; member rows copy it from their parent type item.
        /// </summary>
        private System.Type itemType; 
        private string memberName; 
        /// <summary>
        /// Holds the action code (0 to 5) from which both the check column and the combo column are
        /// derived.
        /// </summary>
        private FilterListControl.FilterActionValue actionValue; 
        /// <summary>
        /// Set by either action setter and cleared by Apply.
        /// </summary>
        private bool isModified = false; 

        #endregion Fields 

        #region Private Constructors (1) 

        private FilterItem()
        {
        }

        #endregion Private Constructors 

        #region Factory Methods (2) 

        /// <summary>
        /// Type rows start at code 1 (AlwaysShow) from the default FilterActionValue, not from the
        /// project.
        /// </summary>
        public static FilterListControl.FilterItem ForType(Type type)
        {
            FilterListControl.FilterItem item = new FilterListControl.FilterItem();
            item.kind = FilterItemKind.Type;
            item.itemType = type;
            item.actionValue = new FilterListControl.FilterActionValue();
            return item;
        }


        /// <summary>
        /// Member rows take their starting action from the current project's stored action for this
        /// type and member name, so a current project is required.
        /// </summary>
        public static FilterListControl.FilterItem ForMember(FilterListControl.FilterItem parent, string memberName)
        {
            FilterListControl.FilterItem item = new FilterListControl.FilterItem();
            item.kind = FilterItemKind.Member;
            item.itemType = parent.ItemType;
            item.memberName = memberName;
            item.actionValue = new FilterListControl.FilterActionValue(ComparisonApp.GetCurrentProject().GetFilterAction(item.itemType, item.memberName));
            return item;
        }

        #endregion Factory Methods 

        #region Properties and Methods (9) 

        /// <summary>
        /// Returns only the category part of the split type name and discards the name part; it
        /// fills the hidden category column that is used for sorting.
        /// </summary>
        public string DisplayName
        {
            get
            {
                string category, name;
                SplitTypeName(itemType, out category, out name);
                return category;
            }
        }


        /// <summary>
        /// Strips the interop prefix, then splits at the first dot only. The category is the part
        /// before the dot, with a trailing 2000 removed and upper-cased when shorter than four
        /// characters; the name is the rest. Example: Abc2000.Outer.Inner gives Abc, which has
        /// three characters and so becomes ABC, plus the name Outer.Inner. A name without a dot
        /// gives an empty category and the whole name.
        /// </summary>
        private static void SplitTypeName(System.Type type, out string category, out string name)
        {
            string typeName = type.ToString();
            if (typeName.StartsWith(FilterListControl.interopPrefix))
            {
                typeName = typeName.Substring(FilterListControl.interopPrefix.Length, typeName.Length - FilterListControl.interopPrefix.Length);
            }
            string toSplit = typeName;
            char[] separators = {'.'};
            string[] parts =
            toSplit.Split(separators, 2);
            if (parts.Length > 1)
            {
                category = parts[0];
                if (category.EndsWith("2000"))
                {
                    category = category.Substring(0, category.Length - 4);
                }
                if (category.Length < 4)
                {
                    category = category.ToUpper();
                }
                name = parts[1];
            }
            else
            {
                category = string.Empty;
                name = typeName;
            }
        }


        public System.Type ItemType
        {
            get
            {
                return itemType;
            }
        }


        public FilterListControl.FilterItemKind Kind
        {
            get
            {
                return kind;
            }
        }


        public FilterListControl.FilterActionValue ActionValue
        {
            get
            {
                return actionValue;
            }
        }

        /// <summary>
        /// Folds the six action codes into the three check states: 0 and 4 give 0 (unchecked), 1
        /// gives 1 (checked), and 2, 3 and 5 give 2 (grayed).
        /// </summary>
        public int ActionCode
        {
            get
            {
                switch (actionValue.Code)
                {
                    case 0:
                        return 0;
                    case 1:
                        return 1;
                    case 2:
                        return 2;
                    case 3:
                        return 2;
                    case 4:
                        return 0;
                    case 5:
                        return 2;
                    default:
                        throw new InvalidEnumArgumentException(resources.GetString("Error.UnknownAction"));
                }
            }
            // Accepts only the three check states and stores each as the matching action code 0, 1
            // or 2. Any other value throws before isModified is set.
            set
            {
                switch (value)
                {
                    case 0:
                        actionValue.Code = 0;
                        break;

                    case 1:
                        actionValue.Code = 1;
                        break;

                    case 2:
                        actionValue.Code = 2;
                        break;

                    default:
                        throw new ArgumentException(resources.GetString("Error.UnknownAction"));
                }

                isModified = true;
            }
        }


        /// <summary>
        /// The setter goes through ActionTextToCode, so unknown text throws before isModified
        /// changes, and empty text stores code 5.
        /// </summary>
        public string ActionText
        {
            get
            {
                return FilterListControl.ActionCodeToText(actionValue.Code);
            }
            set
            {
                actionValue.Code = FilterListControl.ActionTextToCode(value);
                isModified = true;
            }
        }


        public bool IsModified
        {
            get
            {
                return isModified;
            }
        }


        /// <summary>
        /// Writes this item's action to the current project under its type and Name, then marks the
        /// item unmodified. ActionValue.Action throws for code 5, which has no FilterAction.
        /// </summary>
        public void Apply()
        {
            ComparisonApp.GetCurrentProject().SetFilterAction(ItemType, Name, ActionValue.Action);
            isModified = false;
        }

        #endregion Properties and Methods 
    }

    /// <summary>
    /// Mutable holder for an action code. Action converts between codes 0 to 4 and the FilterAction
    /// values, while Code itself is not range-checked.
    /// </summary>
    private class FilterActionValue
    {
        #region Fields (1) 

        private int code;

        #endregion Fields 

        #region Public Constructors (3) 

        /// <summary>
        /// Default code 1 is AlwaysShow.
        /// </summary>
        public FilterActionValue()
        {
            code = 1;
        }

        public FilterActionValue(ZalriLio.DtsCompare.Comparison.Filter.FilterAction action)
        {
            this.Action = action;
        }

        public FilterActionValue(int nValue)
        {
            this.Code = nValue;
        }

        #endregion Public Constructors 

        #region Properties (2) 

        public int Code
        {
            get
            {
                return code;
            }
            set
            {
                code = value;
            }
        }


        /// <summary>
        /// Each of the five FilterAction values maps one-to-one to a code from 0 to 4; reading
        /// Action with code 5 or any other code throws.
        /// </summary>
        public ZalriLio.DtsCompare.Comparison.Filter.FilterAction Action
        {
            get
            {
                switch (code)
                {
                    case 0:
                        return ZalriLio.DtsCompare.Comparison.Filter.FilterAction.AlwaysHide;
                    case 1:
                        return ZalriLio.DtsCompare.Comparison.Filter.FilterAction.AlwaysShow;
                    case 2:
                        return ZalriLio.DtsCompare.Comparison.Filter.FilterAction.HideIfIdentical;
                    case 3:
                        return ZalriLio.DtsCompare.Comparison.Filter.FilterAction.ShowButDoNotCompare;
                    case 4:
                        return ZalriLio.DtsCompare.Comparison.Filter.FilterAction.NeverLoad;
                    default:
                        throw new InvalidEnumArgumentException(resources.GetString("Error.UnknownAction"));
                }
            }
            set
            {
                switch (value)
                {
                    case ZalriLio.DtsCompare.Comparison.Filter.FilterAction.AlwaysHide:
                        code = 0;
                        break;

                    case ZalriLio.DtsCompare.Comparison.Filter.FilterAction.AlwaysShow:
                        code = 1;
                        break;

                    case ZalriLio.DtsCompare.Comparison.Filter.FilterAction.HideIfIdentical:
                        code = 2;
                        break;

                    case ZalriLio.DtsCompare.Comparison.Filter.FilterAction.ShowButDoNotCompare:
                        code = 3;
                        break;

                    case ZalriLio.DtsCompare.Comparison.Filter.FilterAction.NeverLoad:
                        code = 4;
                        break;

                    default:
                        throw new InvalidEnumArgumentException(resources.GetString("Error.UnknownAction"));
                }
            }
        }

        #endregion Properties 
    }

    #endregion Nested Classes 
}
