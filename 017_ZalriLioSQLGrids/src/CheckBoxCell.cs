using System.Drawing;

namespace ZalriLio.SQL.Grids
{
	/// <summary>
	/// Summary description for CheckBoxCell.
	/// </summary>
	public class CheckBoxCell : GridCell
	{
		// Event raised when the value of the checkbox changes
		public event System.EventHandler OnValueChanged;
        
		/// <summary>
		/// Constructor that sets the content to true
		/// </summary>
		public CheckBoxCell() : base(true)
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="check"></param>
		public CheckBoxCell(bool check) : base (check)
		{
		}

		/// <summary>
		/// Property that sets/retrieves whether the check box is checked or not
		/// </summary>
		public bool Checked
		{
			// The cast throws if the content was replaced with something that is not a bool.
			get {return (bool)this.Content;}
			set 
			{
                
				// The event is raised only when the value really changes, so setting the same
				// value is silent.
				if ((bool)this.Content != value)
				{
					this.SetContent(value);
					this.ValueChanged();
				}
			}
		}
		
		/// <summary>
		/// Raise the value changed event
		/// </summary>
		private void ValueChanged()
		{
			if (OnValueChanged != null)
			{
				OnValueChanged(this, System.EventArgs.Empty);
			}
		}
        
		/// <summary>
		/// Method called when the cell is selected. Toggle the checked status
		/// </summary>
		public override void Selected()
		{
			// Selecting the cell flips its value, which raises OnValueChanged.
			this.Checked = !(this.Checked);
		}

		/// <summary>
		/// MEthod called to paint the cell
		/// </summary>
		/// <param name="graphics"></param>
		/// <param name="rect"></param>
		public override void Paint(Graphics graphics, Rectangle rect)
		{
			// Cells narrower than 12 pixels draw nothing, since the 13 pixel box would not fit.
			if (rect.Width < 12)
			{
				return;
			}

			// Position the check box
			Rectangle checkBoxRect = new Rectangle(rect.X + (rect.Width / 2) - 6, rect.Y + 1, 13, 13);

			// Draw the check box
			graphics.DrawLine(SystemPens.ControlLightLight, checkBoxRect.Left, checkBoxRect.Bottom, checkBoxRect.Right, checkBoxRect.Bottom);
			// Light lines on the bottom and right with dark lines on the top and left give a
			// sunken look.
			graphics.DrawLine(SystemPens.ControlLightLight, checkBoxRect.Right, checkBoxRect.Bottom, checkBoxRect.Right, checkBoxRect.Top);

			graphics.DrawLine(SystemPens.ControlLight, checkBoxRect.Left, checkBoxRect.Bottom - 1, checkBoxRect.Right - 1, checkBoxRect.Bottom - 1);
			graphics.DrawLine(SystemPens.ControlLight, checkBoxRect.Right - 1, checkBoxRect.Bottom - 1, checkBoxRect.Right - 1, checkBoxRect.Top);

			graphics.DrawLine(SystemPens.ControlDark, checkBoxRect.Left, checkBoxRect.Top, checkBoxRect.Right - 1, checkBoxRect.Top);
			graphics.DrawLine(SystemPens.ControlDark, checkBoxRect.Left, checkBoxRect.Top, checkBoxRect.Left, checkBoxRect.Bottom - 1);

			graphics.DrawLine(SystemPens.ControlDarkDark, checkBoxRect.Left + 1, checkBoxRect.Top + 1, checkBoxRect.Right - 2, checkBoxRect.Top + 1);
			graphics.DrawLine(SystemPens.ControlDarkDark, checkBoxRect.Left + 1, checkBoxRect.Top + 1, checkBoxRect.Left + 1, checkBoxRect.Bottom - 2);

			if (this.Checked)
			{

				Pen pen = SystemPens.WindowText;
                
				// The tick is two strokes, each three pixels thick: a short one down from the left
				// and a longer one up to the right.
				graphics.DrawLine(pen, checkBoxRect.Left + 3, checkBoxRect.Top + 6, checkBoxRect.Left + 5, checkBoxRect.Top + 8);
				graphics.DrawLine(pen, checkBoxRect.Left + 3, checkBoxRect.Top + 7, checkBoxRect.Left + 5, checkBoxRect.Top + 9);
				graphics.DrawLine(pen, checkBoxRect.Left + 3, checkBoxRect.Top + 8, checkBoxRect.Left + 5, checkBoxRect.Top + 10);

				graphics.DrawLine(pen, checkBoxRect.Left + 5, checkBoxRect.Top + 8, checkBoxRect.Left + 9, checkBoxRect.Top + 4);
				graphics.DrawLine(pen, checkBoxRect.Left + 5, checkBoxRect.Top + 9, checkBoxRect.Left + 9, checkBoxRect.Top + 5);
				graphics.DrawLine(pen, checkBoxRect.Left + 5, checkBoxRect.Top + 10, checkBoxRect.Left + 9, checkBoxRect.Top + 6);
             
			}
		}
	}
}
