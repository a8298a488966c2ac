using System.Windows.Forms;
using System.Drawing;

namespace ZalriLio.SQL.Grids
{
	/// <summary>
	/// Summary description for ControlGridCell.
	/// </summary>
    public class ControlGridCell : GridCell
	{

		// What style of showing the control 
		private ControlGridCellStyle m_Style;
		// The controll being shoen in the cell
		protected Control m_Control;
		// What offset to the cell to display the control at
		private Point m_Offset = Point.Empty;

		/// <summary>
		/// The control is neither created nor added to a parent here; the caller owns it.
		/// </summary>
		public ControlGridCell(object content, Control control, ControlGridCellStyle style) : base(content)
		{
			m_Style = style;
			m_Control = control;

		}

		/// <summary>
		/// Provide access to the control
		/// </summary>
		public Control Control
		{
			get {return m_Control;}
		}

		/// <summary>
		/// Show the control when selected
		/// </summary>
		public override void Selected()
		{
			m_Control.Show();
		}

		/// <summary>
		/// Hide the control when deselected
		/// </summary>
		public override void Deselected()
		{
			m_Control.Hide();
		}

		/// <summary>
		/// Adjust the controls size when the grid is resized
		/// </summary>
		/// <param name="width"></param>
		/// <param name="height"></param>
		public override void SizeChanged(int width, int height)
		{
			// The width is set only when it differs, to avoid needless layout and repaint of the
			// control.
			if (m_Control.Width != width)
			{
				m_Control.Width = width;
			}
			
			switch (m_Style)
			{
				case ControlGridCellStyle.ControlOnTop:
					break;

				case ControlGridCellStyle.ControlOneLineBelow:
					// In the one line below style the control sits one cell height under the cell,
					// using the height from the last resize.
					m_Offset.Y = height;
					break;
			}

		}

		/// <summary>
		/// Adjust the control when the grid is scrolled
		/// </summary>
		/// <param name="x"></param>
		/// <param name="y"></param>
		public override void PositionChanged(int x, int y)
		{
			// Only adjust the controls position if it is different from where it should be, otherwise it'll flicker
			if ((m_Control.Location.X != x) | (m_Control.Location.Y != y + m_Offset.Y))
			{
				m_Control.Location = new Point(x, y + m_Offset.Y);
			}
		}
	}
}
