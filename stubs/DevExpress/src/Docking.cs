// Stands in for the DevExpress library (XtraBars.Docking): panels docked to an edge of a form,
// with a caption and an inner edge that the mouse drags to resize them, on plain Windows Forms.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars.Docking.Helpers;

namespace DevExpress.XtraBars.Docking {
	public enum DockingStyle { Float, Top, Bottom, Left, Right, Fill }

	public class DockPanelOptions {
		public bool AllowDockFill = true, AllowDockLeft = true, AllowDockRight = true, AllowDockTop = true, AllowDockBottom = true,
			AllowFloating = true, FloatOnDblClick = true, ShowAutoHideButton = true, ShowCloseButton = true, ShowMaximizeButton = true;
	}

	/// <summary>The area of a dock panel that holds its controls.</summary>
	public class ControlContainer : Panel {
		public ControlContainer() { Dock = System.Windows.Forms.DockStyle.Fill; }
	}

	/// <summary>A panel docked to an edge of its parent, with a caption (if its layout has one) and a drag edge.</summary>
	public class DockPanel : Panel {
		private const int EdgeSize = 5;
		private DockLayout dockLayout;
		private readonly DockPanelOptions options = new DockPanelOptions();
		private int dragStart = -1, sizeAtDragStart;
		public Guid ID = Guid.NewGuid();

		public DockPanel() {
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
			dockLayout = new DockLayout(DockingStyle.Float, this);
		}
		public DockPanelOptions Options { get { return options; } }
		public DockLayout DockLayout {
			get { return dockLayout; }
			set { dockLayout = value; Dock = value.Dock; PerformLayout(); Invalidate(); }
		}
		public new DockingStyle Dock {
			get { return dockLayout.Dock; }
			set {
				dockLayout.Dock = value;
				switch (value) {
					case DockingStyle.Top: base.Dock = System.Windows.Forms.DockStyle.Top; break;
					case DockingStyle.Bottom: base.Dock = System.Windows.Forms.DockStyle.Bottom; break;
					case DockingStyle.Left: base.Dock = System.Windows.Forms.DockStyle.Left; break;
					case DockingStyle.Right: base.Dock = System.Windows.Forms.DockStyle.Right; break;
					case DockingStyle.Fill: base.Dock = System.Windows.Forms.DockStyle.Fill; break;
					default: base.Dock = System.Windows.Forms.DockStyle.None; break;
				}
			}
		}
		private int CaptionHeight { get { return dockLayout.ShowsCaption ? Font.Height + 6 : 0; } }
		/// <summary>The edge facing the rest of the form, which the mouse drags.</summary>
		private Rectangle Edge {
			get {
				Rectangle r = ClientRectangle;
				switch (Dock) {
					case DockingStyle.Bottom: return new Rectangle(0, 0, r.Width, EdgeSize);
					case DockingStyle.Top: return new Rectangle(0, r.Height - EdgeSize, r.Width, EdgeSize);
					case DockingStyle.Left: return new Rectangle(r.Width - EdgeSize, 0, EdgeSize, r.Height);
					case DockingStyle.Right: return new Rectangle(0, 0, EdgeSize, r.Height);
				}
				return Rectangle.Empty;
			}
		}
		public override Rectangle DisplayRectangle {
			get {
				Rectangle r = ClientRectangle;
				switch (Dock) {
					case DockingStyle.Bottom: r.Y += EdgeSize; r.Height -= EdgeSize; break;
					case DockingStyle.Top: r.Height -= EdgeSize; break;
					case DockingStyle.Left: r.Width -= EdgeSize; break;
					case DockingStyle.Right: r.X += EdgeSize; r.Width -= EdgeSize; break;
				}
				r.Y += CaptionHeight; r.Height -= CaptionHeight;
				return r;
			}
		}
		protected override void OnPaint(PaintEventArgs e) {
			base.OnPaint(e);
			Rectangle edge = Edge;
			if (!edge.IsEmpty) ControlPaint.DrawBorder3D(e.Graphics, edge, Border3DStyle.Raised);
			if (CaptionHeight == 0) return;
			Rectangle d = DisplayRectangle;
			Rectangle caption = new Rectangle(d.X, d.Y - CaptionHeight, d.Width, CaptionHeight);
			e.Graphics.FillRectangle(SystemBrushes.ActiveCaption, caption);
			TextRenderer.DrawText(e.Graphics, Text, Font, Rectangle.Inflate(caption, -4, 0), SystemColors.ActiveCaptionText, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
		}
		protected override void OnTextChanged(EventArgs e) { base.OnTextChanged(e); Invalidate(); }
		protected override void OnMouseDown(MouseEventArgs e) {
			base.OnMouseDown(e);
			if (!Edge.Contains(e.Location)) return;
			bool vertical = Dock == DockingStyle.Top || Dock == DockingStyle.Bottom;
			dragStart = vertical ? Control.MousePosition.Y : Control.MousePosition.X;
			sizeAtDragStart = vertical ? Height : Width;
			Capture = true;
		}
		protected override void OnMouseMove(MouseEventArgs e) {
			base.OnMouseMove(e);
			bool vertical = Dock == DockingStyle.Top || Dock == DockingStyle.Bottom;
			if (dragStart < 0) { Cursor = Edge.Contains(e.Location) ? (vertical ? Cursors.HSplit : Cursors.VSplit) : Cursors.Default; return; }
			int delta = (vertical ? Control.MousePosition.Y : Control.MousePosition.X) - dragStart;
			if (Dock == DockingStyle.Bottom || Dock == DockingStyle.Right) delta = -delta;
			int size = Math.Max(CaptionHeight + EdgeSize + 10, sizeAtDragStart + delta);
			if (vertical) Height = size; else Width = size;
		}
		protected override void OnMouseUp(MouseEventArgs e) { base.OnMouseUp(e); dragStart = -1; Capture = false; }
	}

	public class DockPanelCollection : CollectionBase {
		public DockPanel this[int index] { get { return (DockPanel)List[index]; } }
		public void AddRange(DockPanel[] panels) { foreach (DockPanel p in panels) List.Add(p); }
	}

	public class StringList : CollectionBase {
		public string this[int index] { get { return (string)List[index]; } }
		public void AddRange(string[] names) { foreach (string s in names) List.Add(s); }
	}

	/// <summary>Holds the dock panels of a form; EndInit sends the controls of the types named in TopZIndexControls to the back, so they dock at the outer edges.</summary>
	public class DockManager : Component, ISupportInitialize {
		private readonly DockPanelCollection rootPanels = new DockPanelCollection();
		private readonly StringList topZIndexControls = new StringList();
		public Control Form;
		public BarAndDockingController Controller;
		public DockManager() { }
		public DockPanelCollection RootPanels { get { return rootPanels; } }
		public StringList TopZIndexControls { get { return topZIndexControls; } }
		void ISupportInitialize.BeginInit() { }
		void ISupportInitialize.EndInit() {
			if (Form == null) return;
			foreach (Control c in new ArrayList(Form.Controls))
				foreach (string name in topZIndexControls)
					if (c.GetType().FullName == name) { c.SendToBack(); break; }
		}
	}
}

namespace DevExpress.XtraBars.Docking.Helpers {
	/// <summary>The layout of a dock panel: where it docks and whether it shows a caption.</summary>
	public class DockLayout {
		private readonly DockPanel panel;
		private DockingStyle dock;
		private Size size;
		public DockLayout(DockingStyle dock, Size size, DockPanel panel) { this.dock = dock; this.size = size; this.panel = panel; }
		public DockLayout(DockingStyle dock, DockPanel panel) : this(dock, panel == null ? Size.Empty : panel.Size, panel) { }
		public DockingStyle Dock { get { return dock; } set { dock = value; } }
		public Size Size { get { return size; } }
		public DockPanel Panel { get { return panel; } }
		protected virtual bool HasCaption { get { return true; } }
		internal bool ShowsCaption { get { return HasCaption; } }
	}
}
