using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.ViewInfo;
using ZalriLio.SQLTools.UI.MyComparisonProjects;

/// <summary>
/// Base class. Manages display of projects in a list box control
/// </summary>
internal class ProjectListBaseControl : UserControl
{
	/// <summary>
	/// Occurs when resizing.
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	public event MeasureItemEventHandler MeasureItem;
	/// <summary>
	/// Occurs when list is modified.
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	public event ListChangedEventHandler ListChanged;

    /// <summary>
    /// Occurs when a row needs to be drawn.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public event ListBoxDrawItemEventHandler DrawItem;

    /// <summary>
    /// Occurs when a project row is double-clicked.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public event ProjectEventHandler ProjectSelected;

    /// <summary>
    /// Occurs when a project row is right-clicked.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public event ProjectEventHandler ProjectRightClick;

    #region Generic Listbox stuff.

    DevExpress.XtraEditors.PanelControl panelControl1;
	/// <summary>
	/// The listbox that is displaying the projects. Derived classes may add their own additional listboxes.
	/// </summary>
	protected DevExpress.XtraEditors.ListBoxControl listBox;

    /// <summary>
    /// Occurs when the selection changes.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
	public event EventHandler SelectedValueChanged 
	{
		// Handlers are attached straight to the list box, so they receive the list box as sender.
		add { listBox.SelectedValueChanged += value; }
		remove { listBox.SelectedValueChanged -= value; }
	}
    /// <summary>
    /// Reflects the underlying ListBox.SelectedIndex property. Zero-based index of the currently selected item in the list.
    /// </summary>
	public int SelectedIndex 
	{
		get { return listBox.SelectedIndex; }
		set { listBox.SelectedIndex = value; }
	}
    /// <summary>
    /// Reflects the underlying ListBox.SelectedIndices property.
    /// </summary>
	protected DevExpress.XtraEditors.BaseListBoxControl.SelectedIndexCollection SelectedIndices 
	{
		get { return listBox.SelectedIndices; }
	}

    /// <summary>
    /// Reflects the underlying ListBox.SelectedValue property. The value of the member property specified by the ValueMember property.
    /// </summary>
	public object SelectedValue
	{
		get { return listBox.SelectedValue; }
		set { listBox.SelectedValue = value; }
	}

	public string PlaceholderText
	{
		get { return ""; }
		set {  }
	}

    /// <summary>
    /// Reflects the underlying ListBox.BackColor
    /// </summary>
	public Color ListBackColor
	{
		get { return listBox.BackColor; }
		set { listBox.BackColor = value; }
	}

	public string EmptyText
	{
		get { return "";}
		set {  }
	}
	#endregion

    /// <summary>
    /// Set up the list with the supplied list of projects.
    /// </summary>
    /// <param name="arrlist">The list of projects that the control will display</param>
	public virtual void Populate(IProjectCollection arrlist)
	{
		// Items are appended to whatever the list already holds. Populating twice without clearing
		// lists each project twice.
		foreach(object o in arrlist)
			listBox.Items.Add(o);

		// A preselection is made only when nothing is selected yet, so an existing selection
		// survives a later Populate.
		if (listBox.SelectedIndex == -1)
		{
			// A single project is selected as it stands; otherwise the second entry is chosen.
			if (listBox.Items.Count==1)
				listBox.SelectedIndex=0;  
			else
				listBox.SelectedIndex=1;  
				// pre-selecting the "Default" project means dbcompare will be less likely to (accidentally) overwrite the default project.
		}
	}

    /// <summary>
    /// Insert a single item at a specified position.
    /// </summary>
    /// <param name="i">The position at which to insert the object</param>
    /// <param name="o">The object to insert in the list</param>
    public virtual void Insert(int i, object o)
	{
		listBox.Items.Insert(i, o);
	}

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.Container components = null;

    /// <summary>
    /// Constructor.
    /// </summary>
	public ProjectListBaseControl()
	{
		InitializeComponent();
		// This is wired after InitializeComponent because the list box is created there.
		listBox.Items.ListChanged += new ListChangedEventHandler(OnListChanged);
	}

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
	protected override void Dispose( bool disposing )
	{
		if( disposing )
		{
			if ( components != null )
				components.Dispose();			

		}
		base.Dispose( disposing );
	}

	#region Component Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
	private void InitializeComponent()
	{
		this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
		this.listBox = new DevExpress.XtraEditors.ListBoxControl();
		((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
		this.panelControl1.SuspendLayout();
		this.SuspendLayout();
		// 
		// panelControl1
		// 
		this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
		this.panelControl1.Controls.Add(this.listBox);
		this.panelControl1.Dock = System.Windows.Forms.DockStyle.Fill;
		this.panelControl1.Location = new System.Drawing.Point(0, 0);
		this.panelControl1.Name = "panelControl1";
		this.panelControl1.Size = new System.Drawing.Size(744, 528);
		this.panelControl1.TabIndex = 0;
		this.panelControl1.Text = "panelControl1";
		// 
		// listBox
		// 
		this.listBox.Dock = System.Windows.Forms.DockStyle.Fill;
		this.listBox.ItemHeight = 16;
		this.listBox.Location = new System.Drawing.Point(0, 0);
		this.listBox.Name = "m_listbox";
		this.listBox.Size = new System.Drawing.Size(744, 528);
		this.listBox.TabIndex = 0;
		this.listBox.DoubleClick += new System.EventHandler(this.OnDoubleClick);
		this.listBox.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.OnMeasureItem);
		this.listBox.MouseUp += new System.Windows.Forms.MouseEventHandler(this.listBox_MouseUp);
		this.listBox.DrawItem += new DevExpress.XtraEditors.ListBoxDrawItemEventHandler(this.OnDrawItem);
		// 
		// ProjectListBaseControl
		// 
		this.Controls.Add(this.panelControl1);
		this.Name = "ProjectManager";
		this.Size = new System.Drawing.Size(744, 528);
		((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
		this.panelControl1.ResumeLayout(false);
		this.ResumeLayout(false);

	}
	#endregion

    private void OnMeasureItem(object sender, MeasureItemEventArgs e)
    {
        if (MeasureItem != null) MeasureItem(sender, e);
        // The height the handlers leave in the event args is copied back to the list box, so
        // GetIndexFromPoints works from the same row height that was measured.
        listBox.ItemHeight = e.ItemHeight;
    }

    private void OnDrawItem(object sender, DevExpress.XtraEditors.ListBoxDrawItemEventArgs e)
    {
        if (DrawItem != null) DrawItem(sender, e);
    }

	protected void FocusListBox()
	{
		// The user control is selected first, then the inner list box takes the focus.
		base.Select();

		listBox.Focus();
		listBox.Select();
	}

	#region MouseEventHandlers

	/// <summary>
	/// Returns the index of the item in the list at the given Y position
	/// </summary>
	private int GetIndexFromPoints(Point pos)
	{
		// Integer division turns the Y offset into a visible row number, so with ItemHeight 16 a click at
		// Y = 40 gives row 2 below the top visible item. Any row past the last item gives -1.
		int index = pos.Y / listBox.ItemHeight + listBox.TopIndex;
        if (index >= listBox.Items.Count) return -1;
        else return index;
	}
	private void OnDoubleClick(object sender, EventArgs e)
	{
		// DoubleClick carries no position, so the current cursor position is mapped into the list
		// box.
		Point pos = listBox.PointToClient(System.Windows.Forms.Control.MousePosition);
		int i =  listBox.IndexFromPoint(pos);
        // A double-click below the last item hits no row and raises nothing.
        if (i == -1) return; 
                
        // Every item must be an IProject, or this cast throws.
        if (ProjectSelected != null)
            ProjectSelected(this, new ProjectEventArgs((IProject)listBox.Items[i]));
	}
   private void listBox_MouseUp(object sender, MouseEventArgs e)
    {
        if (e.Button == MouseButtons.Right)
        {
            Point pos = listBox.PointToClient(System.Windows.Forms.Control.MousePosition);
            int i = GetIndexFromPoints(pos);             
            if (i == -1) return;                    
            if ( ProjectRightClick != null)
                ProjectRightClick(this, new ProjectEventArgs((IProject)listBox.Items[i]));
        }
    }

	#endregion

	#region EventHandling

	private void OnListChanged(object sender, ListChangedEventArgs e)
	{
		// Handlers receive this control as sender rather than the item collection.
		if (ListChanged != null) ListChanged(this, e);
	}
	#endregion
}
