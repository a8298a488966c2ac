/*
 * Hosts a stack of MultiPanePage controls and shows only one at a time, while PageCollection keeps
 * the page list and the host's child controls in step. Adding a page through the collection makes
 * it the active page. Removing the active page moves the selection to a neighbour. Both go through
 * SelectedIndex, SelectPage and SetActivePage. SetActivePage hides the old page, then docks, shows
 * and focuses the new one. MultiPaneHostDesigner lets the forms designer add pages and step
 * between them, with each addition made inside an undoable designer transaction.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using DevExpress.XtraEditors;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using ZalriLio.SQLTools.UI;


[ToolboxItem(true), Designer(typeof(MultiPaneHostDesigner))]
internal class MultiPaneHost : DevExpress.XtraEditors.XtraUserControl
{
	/// <summary> 
	/// Required designer variable.
	/// </summary>
	private System.ComponentModel.Container components = null;

	/// <summary>
	/// Page list owned by this host; its insert and remove callbacks change which page this host
	/// shows.
	/// </summary>
	private PageCollection pages;

	/// <summary>
	/// Page currently shown, or null when none is active; SelectedIndex is worked out from its
	/// position in pages.
	/// </summary>
	private ZalriLio.SQLTools.UI.MultiPanePage selectedPage = null;


	public MultiPaneHost()
	{
		//
		// Required for Windows Form Designer support
		//
		this.pages = new PageCollection(this);
		this.InitializeComponent();
	}

	#region Overrides
	protected override void OnInvalidated(InvalidateEventArgs e) {
		base.OnInvalidated (e);
		// Repaints the active page and its children whenever the host itself is invalidated.
		if (selectedPage != null) selectedPage.Invalidate(true);
	}

	protected override void Dispose( bool disposing ) {
		if( disposing ) {
			if(components != null) {
				components.Dispose();
			}
		}
		base.Dispose( disposing );
	}
	#endregion

	/// <summary>
	/// Required method for Designer support - do not modify 
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent() {
		this.Name = "MultiPane";
		this.Load += new EventHandler(this.MultiPane_Load);
	}

	private void MultiPane_Load(object sender, System.EventArgs e) {
		// SelectedIndex is -1 when no page is active, so an active page at index 0 also falls
		// through to the else branch, which selects index 0 again when pages exist; an empty host
		// ends with no active page.
		if (SelectedIndex > 0) {
			this.SelectPage(this.SelectedIndex);
		}
		else {
			if (this.Pages.Count > 0) {
				this.SelectPage(0);
			}
			else {
				this.SelectPage(-1);
			}
		}
	}

	#region Properties
	public PageCollection Pages {
		get {return this.pages;}
	}

	internal int SelectedIndex {
		// IndexOf on a null selection yields -1, so "no page" reads back as -1.
		get {return this.pages.IndexOf(this.selectedPage);}
		set {
			// On an empty host the value is ignored and the active page is just cleared.
			if (this.Pages.Count == 0) {
				this.SelectPage(-1);
				return;
			}
			// The check lets -1 through, and SelectPage turns -1 into "no active page".
			if ((value < -1) || (value >= this.Pages.Count)) {
				throw new ArgumentOutOfRangeException("SelectedIndex",value,"The SelectedIndex must be between 0 and " + Convert.ToString(this.Pages.Count - 1));
			}
			this.SelectPage(value);
		}
	}

	public MultiPanePage ActivePage {get {return this.selectedPage;}}
	#endregion

	#region Methods
	protected internal void SelectPage(int index) {
		// Any out-of-range index, including -1, leaves no page active rather than throwing.
		if ((index < 0) || (index >= this.pages.Count)) {
			this.SetActivePage(null);
			return;
		}
		MultiPanePage selectMe = this.pages[index];
		this.SetActivePage(selectMe);
	}

	protected internal void SetActivePage(MultiPanePage page) {
		// The old page is hidden first so that only the new one remains visible.
		if (selectedPage != null) {
			selectedPage.Visible = false;
		}
		selectedPage = page;
		if (selectedPage != null) {
			// Setting Parent puts the page into this host's Controls, which is why
			// PageCollection.Add checks Contains before adding it again.
			selectedPage.Parent = this;
			if (!Contains(this.selectedPage)) {
				this.Container.Add(this.selectedPage);
			}
			// Fill docking plus BringToFront keeps the active page on top of the hidden pages that
			// share the same area.
			this.selectedPage.Dock = DockStyle.Fill;
			this.selectedPage.Visible = true;
			this.selectedPage.BringToFront();
			selectedPage.FocusChild();
		}
		// With no active page, the host itself is repainted instead.
		if (this.selectedPage != null) {
			this.selectedPage.Invalidate();
		}
		else {
			this.Invalidate();
		}

	}
	#endregion

}

/// <summary>
/// Design-time designer that accepts only MultiPanePage children and offers verbs to add pages and
/// move between them.
/// </summary>
internal class MultiPaneHostDesigner : ParentControlDesigner {
	public MultiPaneHostDesigner() {}

	public override bool CanParent(System.Windows.Forms.Control control) {
		if (control is MultiPanePage) return true;
		return false;
	}
	public override bool CanParent(ControlDesigner controlDesigner) {
		if (controlDesigner is ZalriLio.SQLTools.UI.MultiPanePageDesigner) return true;
		return false;
	}

	/// <summary>
	/// Returning false means design-time mouse clicks on the host go to the designer and are not
	/// passed to the control.
	/// </summary>
	protected override bool GetHitTest(Point point) {
		return false;
	}


	public override DesignerVerbCollection Verbs {
		get {
			DesignerVerbCollection verbs = new DesignerVerbCollection();
			verbs.Add(new DesignerVerb("Add Page",new EventHandler(this.AddPage)));
			verbs.Add(new DesignerVerb("Next Page",new EventHandler(this.gotoNextPage)));
			verbs.Add(new DesignerVerb("Previous Page",new EventHandler(this.gotoPrevPage)));
			return verbs;
		}
	}
	private void AddPage(object sender, EventArgs e) {
		MultiPaneHost pane = Control as MultiPaneHost;
		IDesignerHost host = (IDesignerHost) this.GetService(typeof(IDesignerHost));
		IComponentChangeService compsvc = (IComponentChangeService)GetService(typeof(IComponentChangeService));
		// The transaction groups creating the page and changing the host into one undoable step,
		// and the change notifications let the designer record the new Pages content.
		DesignerTransaction trans = host.CreateTransaction("Add Page");
		MultiPanePage page = (MultiPanePage)host.CreateComponent(typeof(MultiPanePage));
		compsvc.OnComponentChanging(pane, null);
		pane.Pages.Add(page);
		compsvc.OnComponentChanged(pane, null, null, null);
		trans.Commit();

	}

	private void gotoNextPage(object sender, EventArgs e) {
		MultiPaneHost pane = Control as MultiPaneHost;
		// The bound check keeps the new index inside 0..Count-1, so the SelectedIndex setter never
		// throws here.
		if (pane.SelectedIndex < pane.Pages.Count - 1) pane.SelectedIndex++;
	}

	private void gotoPrevPage(object sender, EventArgs e) {
		MultiPaneHost pane = Control as MultiPaneHost;
		if (pane.SelectedIndex > 0) pane.SelectedIndex--;
	}

}


/// <summary>
/// Keeps pages in order and mirrors additions and removals into the owner's Controls.
/// </summary>
internal class PageCollection : CollectionBase {
	MultiPaneHost parent;

	public PageCollection(MultiPaneHost parent) {
		this.parent = parent;
	}

	internal MultiPaneHost GetOwner() {
		return this.parent;
	}

	public ZalriLio.SQLTools.UI.MultiPanePage this[int index] {
		get {return (ZalriLio.SQLTools.UI.MultiPanePage) this.List[index];}
		set {this.List[index] = value;}
	}

	public int Add(ZalriLio.SQLTools.UI.MultiPanePage page) {
		// List.Add raises OnInsertComplete, which already selects the page and so parents it to
		// the host; the Contains check then stops it being added to Controls twice.
		int index = this.List.Add(page);
		if (!parent.Controls.Contains(page)) {
			this.parent.Controls.Add(page);
		}
		return index;
	}

	public void AddRange(ZalriLio.SQLTools.UI.MultiPanePage[] pages) {
		foreach (ZalriLio.SQLTools.UI.MultiPanePage page in pages) {
			this.Add(page);
		}
	}

	public int IndexOf(ZalriLio.SQLTools.UI.MultiPanePage page) {
		return this.List.IndexOf(page);
	}

	public void Insert(int index, ZalriLio.SQLTools.UI.MultiPanePage page) {
		// Also raises OnInsertComplete, so the inserted page becomes active.
		this.List.Insert(index,page);
	}

	public void Remove(ZalriLio.SQLTools.UI.MultiPanePage page) {
		this.List.Remove(page);
		if (parent.Controls.Contains(page)) {
			this.parent.Controls.Remove(page);
		}
	}

	public bool Contains(ZalriLio.SQLTools.UI.MultiPanePage page) {
		return this.List.Contains(page);
	}

	protected override void OnInsertComplete(int index,object value) {
		base.OnInsertComplete (index, value);
		// Every insert makes the new page the active one.
		this.parent.SelectedIndex = index;
	}

	protected override void OnRemoveComplete(int index,object value) {
		base.OnRemoveComplete (index, value);
		// Only losing the active page needs a new selection. Example: pages A, B and C with B
		// active at index 1. Removing B leaves 2 pages, and 1 < 2, so C becomes active. Removing C
		// at index 2 instead selects index 1. Removing the last page sets -1, and the setter turns
		// that into no active page because Count is 0.
		if ((object)parent.ActivePage == value) {
			if (index < this.InnerList.Count) {
				parent.SelectedIndex = index;
			}
			else {
				parent.SelectedIndex = this.InnerList.Count - 1;
			}
		}
	}
}
