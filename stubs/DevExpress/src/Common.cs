// Stands in for the DevExpress library (Data, Utils, LookAndFeel): the few shared types the window
// programs use, on plain Windows Forms.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace DevExpress.Data {
	public enum UnboundColumnType { Bound, Integer, Decimal, DateTime, String, Boolean, Object }
	public enum ColumnSortOrder { None, Ascending, Descending }
}

namespace DevExpress.Utils {
	public enum DefaultBoolean { True, False, Default }
	public enum FormatType { None, Numeric, DateTime, Custom }

	public class FormatInfo {
		public string FormatString = "";
		public FormatType FormatType = FormatType.None;
		public string GetDisplayText(object value) {
			if (value == null) return "";
			if (FormatType == FormatType.None || FormatString.Length == 0) return value.ToString();
			return FormatString.IndexOf('{') >= 0 ? string.Format(FormatString, value) : string.Format("{0:" + FormatString + "}", value);
		}
	}

	/// <summary>Shows the tool tips of the controls that name it, through a Windows Forms ToolTip.</summary>
	public class ToolTipController : Component {
		private readonly ToolTip toolTip = new ToolTip();
		public ToolTipController() { }
		public ToolTipController(IContainer container) : this() { if (container != null) container.Add(this); }
		internal void SetToolTip(Control control, string text) { toolTip.SetToolTip(control, text); }
		protected override void Dispose(bool disposing) { if (disposing) toolTip.Dispose(); base.Dispose(disposing); }
	}

	public class AppearanceOptions {
		public bool UseBackColor;
		public bool UseForeColor;
		public bool UseFont;
	}

	/// <summary>Colours and font of one element; the drawing code reads them.</summary>
	public class AppearanceObject {
		private Color backColor = Color.Empty, backColor2 = Color.Empty, foreColor = Color.Empty;
		private Font font;
		private readonly AppearanceOptions options = new AppearanceOptions();
		public event EventHandler Changed;
		public Color BackColor { get { return backColor; } set { backColor = value; options.UseBackColor = true; OnChanged(); } }
		public Color BackColor2 { get { return backColor2; } set { backColor2 = value; OnChanged(); } }
		public Color ForeColor { get { return foreColor; } set { foreColor = value; options.UseForeColor = true; OnChanged(); } }
		public Font Font { get { return font; } set { font = value; options.UseFont = true; OnChanged(); } }
		public LinearGradientMode GradientMode = LinearGradientMode.Horizontal;
		public AppearanceOptions Options { get { return options; } }
		private void OnChanged() { if (Changed != null) Changed(this, EventArgs.Empty); }

		internal Font GetFont(Font fallback) { return options.UseFont && font != null ? font : fallback; }
		internal Color GetForeColor(Color fallback) { return options.UseForeColor && !foreColor.IsEmpty ? foreColor : fallback; }

		internal void FillBackground(Graphics g, Rectangle r, Color fallback) {
			Color c = options.UseBackColor && !backColor.IsEmpty ? backColor : fallback;
			if (r.Width <= 0 || r.Height <= 0 || c.A == 0) return;
			if (!backColor2.IsEmpty && backColor2 != c) {
				using (Brush b = new LinearGradientBrush(r, c, backColor2, GradientMode)) g.FillRectangle(b, r);
			} else {
				using (Brush b = new SolidBrush(c)) g.FillRectangle(b, r);
			}
		}

		public void DrawString(GraphicsCache cache, string text, Rectangle bounds, Brush foreBrush) {
			using (StringFormat f = new StringFormat()) {
				f.LineAlignment = StringAlignment.Center;
				f.Trimming = StringTrimming.EllipsisCharacter;
				f.FormatFlags = StringFormatFlags.NoWrap;
				cache.Graphics.DrawString(text, GetFont(Control.DefaultFont), foreBrush, bounds, f);
			}
		}
	}

	/// <summary>The graphics a custom-draw handler paints on.</summary>
	public class GraphicsCache {
		private readonly Graphics graphics;
		public GraphicsCache(Graphics graphics) { this.graphics = graphics; }
		public Graphics Graphics { get { return graphics; } }
	}
}

namespace DevExpress.LookAndFeel {
	/// <summary>Look-and-feel switches; the stand-in always draws in plain Windows Forms style.</summary>
	public class UserLookAndFeel {
		public bool UseDefaultLookAndFeel = true;
		public bool UseWindowsXPTheme;
	}
}
