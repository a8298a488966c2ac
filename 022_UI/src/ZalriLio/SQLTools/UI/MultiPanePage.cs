/*
 * Page control for MultiPaneHost that carries a caller-defined UserData object and can move focus
 * to its first focusable child. Its designer adds a Remove Page verb that takes the page out of
 * its host within an undoable designer transaction.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace ZalriLio.SQLTools.UI
{
	[ToolboxItem(false), Designer(typeof(MultiPanePageDesigner))]
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class MultiPanePage : System.Windows.Forms.UserControl {
		private Object userData = null;

		public Object UserData {
			get {return this.userData;}
			set {this.userData = value;}
		}

		public void FocusChild() {
			Control oFirstChildControl = null;
			foreach (Control oChildControl in this.Controls) {
				if (oChildControl.CanFocus) {
					// Keeps the focusable child with the lowest TabIndex; on a tie, the child met
					// first in Controls wins.
					if (oFirstChildControl == null || oChildControl.TabIndex < oFirstChildControl.TabIndex) {
						oFirstChildControl = oChildControl;
					}
				}
			}

			if (oFirstChildControl != null) {
				oFirstChildControl.Focus();
			} else {
				// With no focusable child, the page itself takes focus.
				this.Focus();
			}

		}
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	public class MultiPanePageDesigner : ParentControlDesigner {
		public MultiPanePageDesigner() {}
		public override DesignerVerbCollection Verbs {
			get {
				DesignerVerbCollection verbs = new DesignerVerbCollection();
				verbs.Add(new DesignerVerb("Remove Page",new EventHandler(this.RemovePage)));
				return verbs;
			}
		}
		private void RemovePage(object sender, EventArgs e) {
			MultiPanePage page = Control as MultiPanePage;
			IDesignerHost host = (IDesignerHost) this.GetService(typeof(IDesignerHost));
			IComponentChangeService compsvc = (IComponentChangeService)GetService(typeof(IComponentChangeService));
			DesignerTransaction trans = host.CreateTransaction("Remove Page");
			// A page inside a host is removed from Pages and Controls and then destroyed through
			// the designer host; any other page is just disposed.
			if (page.Parent is MultiPaneHost) {
				MultiPaneHost pane = page.Parent as MultiPaneHost;
				compsvc.OnComponentChanging(pane, null);
				pane.Pages.Remove(page);
				pane.Controls.Remove(page);
				compsvc.OnComponentChanged(pane, null, null, null);
				host.DestroyComponent(page);
			}
			else {
				compsvc.OnComponentChanging(page, null);
				page.Dispose();
				compsvc.OnComponentChanged(page, null, null, null);
			}
			trans.Commit();
		}
	}
}
