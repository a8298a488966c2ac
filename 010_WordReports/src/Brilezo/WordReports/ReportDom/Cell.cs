using System;
using System.Drawing;

namespace Brilezo.WordReports.ReportDom
{
	/// <summary>
	/// A table cell.
	/// </summary>
	public class Cell
	{
		private Color _BackLineColor = Color.Empty;
		private Color _BackColor = Color.Empty;

		private BorderType    _BorderType  = BorderType.None;
		private BorderStyle   _BorderStyle = BorderStyle.Single;

		/// <summary>
		/// -1 marks the border size and shading as not set.
		/// </summary>
		private int _SingleBorderSize = -1;
		private int _Shading = -1;
		private Color _BorderColor = Color.Empty;

		private DomElements _Content = null;

		/// <summary>
		/// Creates a table <see cref="Cell"/> instance for use with the <see cref="Row.AddCell"/> method.
		/// </summary>
		/// <param name="parentRow">Owner row.</param>
		public Cell(Row parentRow)
		{
			// The content collection records the parent row's table as its parent element. A null
			// parentRow throws here.
			_Content = new DomElements(null, parentRow.ParentTable);
		}

		/// <summary>
		/// Cell content.
		/// </summary>
		public DomElements Content
		{
			get
			{
				return _Content;
			}
		}
		/// <summary>
		/// Cell background color.
		/// </summary>
		public Color BackColor
		{
			set
			{
				_BackColor = value;
			}
			get
			{
				return _BackColor;
			}
		}
		/// <summary>
		/// Background color of hatched cells (i.e. <see cref="Shading"/> values other than 'Clear').
		/// </summary>
		public Color BackLineColor
		{
			set
			{
				_BackLineColor = value;
			}
			get
			{
				return _BackLineColor;
			}
		}
		/// <summary>
		/// Cell border types <see cref="BorderType"/> flags - any combination of Left, Right, Top and Bottom.
		/// </summary>
		public BorderType Type
		{
			set
			{
				_BorderType = value;
			}
			get
			{
				return _BorderType;
			}
		}
        /// <summary>
        /// Cell border style.
        /// </summary>
        public BorderStyle Style
        {
            set
            {
                _BorderStyle = value;
            }
            get
            {
                return _BorderStyle;
            }
        }
		/// <summary>
		/// Cell background 'hatching' type - <see cref="Shading">Shading</see> values range from 1% (<see cref="Shading">Shading.Percent1</see>) to 90% (<see cref="Shading">Shading.Percent90</see>) and all hatching types defined within the <see cref="Shading">Shading</see> collection table.
		/// </summary>
		public int Shading
		{
			set
			{
				_Shading = value;
			}
			get
			{
				return _Shading;
			}
		}
		/// <summary>
		/// Border size in 8/1440 of inch.
		/// </summary>
		public int BorderSize
		{
			set
			{
                // The unit is 8/1440 inch. For example, 20 means 160/1440 inch.
                _SingleBorderSize = value;
			}
			get
			{
                return _SingleBorderSize;
			}
		}
		/// <summary>
		/// Border color.
		/// </summary>
		public Color BorderColor
		{
			set
			{
				_BorderColor = value;
			}
			get
			{
				return _BorderColor;
			}
		}
	}
}
