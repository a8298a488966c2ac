using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// The divider between the two sides of the project configuration: an etched line down its middle.
/// </summary>
internal class VerticalLinesControl : Control {
	public VerticalLinesControl() {
		SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
	}

	protected override void OnPaint(PaintEventArgs e) {
		int x = Width / 2;
		e.Graphics.DrawLine(SystemPens.ControlDark, x, 0, x, Height);
		e.Graphics.DrawLine(SystemPens.ControlLightLight, x + 1, 0, x + 1, Height);
		base.OnPaint(e);
	}
}
