using System.Drawing;

namespace ZalriLio.SQL.Controls
{
	/// <summary>
	/// One picture of a SlideShowControl and how long it stays, in milliseconds.
	/// </summary>
	public class Slide
	{
		private int duration = 5000;
		private Image image;

		public int Duration
		{
			get { return duration; }
			set { duration = value; }
		}

		public Image Image
		{
			get { return image; }
			set { image = value; }
		}
	}

	/// <summary>
	/// How a slide's picture is placed: Normal draws it at its own size in the top left corner.
	/// </summary>
	public enum FadingPictureBoxSizeMode
	{
		Normal
	}
}
