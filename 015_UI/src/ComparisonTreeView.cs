using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using ZalriLio.DtsCompare.Comparison;
using ZalriLio.DtsCompare.UI.SqlControls;

/// <summary>
/// A comparison result as a tree. Column mode 2 shows the objects and collections of both versions
/// with their state; column mode 3 shows the properties of one object, the value on each side, and
/// the selected property's text side by side.
/// </summary>
internal class ComparisonTreeView : UserControl
{
	private Label captionLabel = new Label();
	private Label emptyLabel = new Label();
	private TreeList tree = new TreeList();
	private Splitter splitter = new Splitter();
	private CompareTextControl textView = new CompareTextControl();
	private int columnMode;
	private int captionHeight;
	private bool showCaption = true;
	private int expandLevel = 1;
	private object result;
	private Image nodeImage;
	private Image selectedNodeImage;
	private int filteredPackages1, filteredPackages2, objectsShown;

	public event EventHandler OnSelectedItemChanged;

	public ComparisonTreeView()
	{
		captionLabel.Dock = DockStyle.Top;
		captionLabel.TextAlign = ContentAlignment.MiddleLeft;
		captionLabel.Font = new Font(Font, FontStyle.Bold);
		emptyLabel.Dock = DockStyle.Fill;
		emptyLabel.TextAlign = ContentAlignment.MiddleCenter;
		emptyLabel.BackColor = SystemColors.Window;
		tree.Dock = DockStyle.Fill;
		tree.OptionsView.ShowIndicator = false;
		tree.FocusedNodeChanged += new FocusedNodeChangedEventHandler(tree_FocusedNodeChanged);
		tree.CustomDrawNodeCell += new CustomDrawNodeCellEventHandler(tree_CustomDrawNodeCell);
		textView.Dock = DockStyle.Bottom;
		textView.Height = 140;
		textView.Visible = false;
		splitter.Dock = DockStyle.Bottom;
		splitter.Visible = false;
		Controls.Add(tree);
		Controls.Add(emptyLabel);
		Controls.Add(splitter);
		Controls.Add(textView);
		Controls.Add(captionLabel);
		ColumnMode = 2;
		Rebuild();
	}

	public string Caption
	{
		get { return captionLabel.Text; }
		set { captionLabel.Text = value; }
	}

	public int CaptionHeight
	{
		get { return captionHeight; }
		set { captionHeight = value; captionLabel.Height = value; captionLabel.Visible = showCaption && value > 0; }
	}

	public bool ShowCaption
	{
		get { return showCaption; }
		set { showCaption = value; captionLabel.Visible = value && captionHeight > 0; }
	}

	public string EmptyText
	{
		get { return emptyLabel.Text; }
		set { emptyLabel.Text = value; }
	}

	public int ExpandLevel
	{
		get { return expandLevel; }
		set { expandLevel = value; }
	}

	public Image NodeImage
	{
		get { return nodeImage; }
		set { nodeImage = value; }
	}

	public Image SelectedNodeImage
	{
		get { return selectedNodeImage; }
		set { selectedNodeImage = value; }
	}

	public LineStyle TreeLineStyle
	{
		get { return tree.TreeLineStyle; }
		set { tree.TreeLineStyle = value; }
	}

	/// <summary>
	/// 2: name and state of objects; 3: property, value in the first and in the second version.
	/// </summary>
	public int ColumnMode
	{
		get { return columnMode; }
		set
		{
			columnMode = value;
			tree.Columns.Clear();
			if (columnMode == 3)
			{
				tree.Columns.AddRange(new TreeListColumn[] { NewColumn("Property", 120, 0), NewColumn("Value1", 150, 1), NewColumn("Value2", 150, 2) });
			}
			else
			{
				tree.Columns.AddRange(new TreeListColumn[] { NewColumn("Object", 220, 0), NewColumn("State", 90, 1) });
			}
			SetColumnCaptions();
		}
	}

	private static TreeListColumn NewColumn(string name, int width, int index)
	{
		TreeListColumn column = new TreeListColumn();
		column.FieldName = name;
		column.Name = name;
		column.Caption = name;
		column.Width = width;
		column.VisibleIndex = index;
		column.OptionsColumn.AllowEdit = false;
		return column;
	}

	private void SetColumnCaptions()
	{
		ComparisonProject project = ComparisonApp.GetCurrentProject();
		if (columnMode == 3 && project != null)
		{
			tree.Columns[1].Caption = project.LeftDisplayName;
			tree.Columns[2].Caption = project.RightDisplayName;
		}
	}

	/// <summary>
	/// The comparison result shown; anything else (or null) shows the empty text.
	/// </summary>
	public object Result
	{
		get { return result; }
		set { result = value; Rebuild(); }
	}

	/// <summary>
	/// The object whose members the tree lists.
	/// </summary>
	public IComparisonResult ListObject
	{
		get { return result as IComparisonResult; }
	}

	/// <summary>
	/// The result of the focused row.
	/// </summary>
	public IComparisonResult SelectedObject
	{
		get { return tree.FocusedNode == null ? null : tree.FocusedNode.Tag as IComparisonResult; }
	}

	public void PackageFilterCriteriaChanged(int filteredPackages1, int filteredPackages2, int objectsShown)
	{
		this.filteredPackages1 = filteredPackages1;
		this.filteredPackages2 = filteredPackages2;
		this.objectsShown = objectsShown;
		tree.Invalidate();
	}

	private void Rebuild()
	{
		SetColumnCaptions();
		tree.BeginUnboundLoad();
		tree.Nodes.Clear();
		IComparisonResult root = result as IComparisonResult;
		if (root != null)
		{
			if (columnMode == 3)
			{
				AddProperties(root, null);
			}
			else
			{
				AddObjects(root, null);
			}
		}
		tree.EndUnboundLoad();
		emptyLabel.Visible = tree.Nodes.Count == 0;
		tree.Visible = !emptyLabel.Visible;
		ShowText(null);
		if (tree.Nodes.Count > 0)
		{
			tree.FocusedNode = tree.Nodes.FirstNode;
		}
		else if (OnSelectedItemChanged != null)
		{
			OnSelectedItemChanged(this, EventArgs.Empty);
		}
	}

	/// <summary>
	/// Objects and collections below the result, each with its state; the levels up to ExpandLevel
	/// open.
	/// </summary>
	private void AddObjects(IComparisonResult parent, TreeListNode parentNode)
	{
		foreach (IComparisonResult child in PropertyValueFormatter.GetChildren(parent))
		{
			if (child.IsValueProperty)
			{
				continue;
			}
			string name = PropertyValueFormatter.GetDisplayName(child, child.Value1 != null);
			TreeListNode node = tree.AppendNode(new object[] { name, StateText(child) }, parentNode);
			node.Tag = child;
			AddObjects(child, node);
			if (node.Level < expandLevel + 1)
			{
				node.Expanded = true;
			}
		}
	}

	/// <summary>
	/// The result's properties with both values; a complex value gets its parts as child rows.
	/// </summary>
	private void AddProperties(IComparisonResult parent, TreeListNode parentNode)
	{
		foreach (IComparisonResult child in PropertyValueFormatter.GetChildren(parent))
		{
			if (parentNode == null && !child.IsValueProperty)
			{
				continue;
			}
			TreeListNode node = tree.AppendNode(new object[] { child.Name, FirstLine(PropertyValueFormatter.GetValueText(child, true)), FirstLine(PropertyValueFormatter.GetValueText(child, false)) }, parentNode);
			node.Tag = child;
			if (PropertyValueFormatter.IsComplexValue(child) && child.HasChildren == ZalriLio.DtsCompare.Lang.TriState.True)
			{
				AddProperties(child, node);
			}
		}
	}

	private static string FirstLine(string text)
	{
		if (text == null)
		{
			return string.Empty;
		}
		int end = text.IndexOfAny(new char[] { '\r', '\n' });
		return end < 0 ? text : text.Substring(0, end) + " ...";
	}

	private static string StateText(IComparisonResult r)
	{
		if (r.IsOnlyIn1)
		{
			return "only in 1";
		}
		if (r.IsOnlyIn2)
		{
			return "only in 2";
		}
		return r.IsIdentical ? "identical" : r.IsDifferent ? "different" : string.Empty;
	}

	/// <summary>
	/// Differences show red, a member of one side only blue.
	/// </summary>
	private void tree_CustomDrawNodeCell(object sender, CustomDrawNodeCellEventArgs e)
	{
		IComparisonResult r = e.Node.Tag as IComparisonResult;
		if (r == null || e.Focused)
		{
			return;
		}
		if (r.IsOnlyIn1 || r.IsOnlyIn2)
		{
			e.Appearance.ForeColor = Color.Blue;
		}
		else if (r.IsDifferent)
		{
			e.Appearance.ForeColor = Color.Red;
		}
	}

	private void tree_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
	{
		ShowText(columnMode == 3 ? SelectedObject : null);
		if (OnSelectedItemChanged != null)
		{
			OnSelectedItemChanged(this, EventArgs.Empty);
		}
	}

	/// <summary>
	/// A property's two values side by side, the differing lines marked.
	/// </summary>
	private void ShowText(IComparisonResult property)
	{
		bool show = property != null && property.IsValueProperty;
		if (show)
		{
			textView.Display(property.Name, PropertyText(property.Value1), property.Name, PropertyText(property.Value2));
		}
		textView.Visible = show;
		splitter.Visible = show;
	}

	private static string PropertyText(object value)
	{
		ComparisonPropertyWrapper property = value as ComparisonPropertyWrapper;
		return property == null ? null : property.ValueString;
	}
}
