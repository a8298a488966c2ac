using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace ZalriLio.SQL.Controls
{
	/// <summary>
	/// Shows its slides in turn, each for its Duration, fading from one picture into the next.
	/// </summary>
	public class SlideShowControl : Control
	{
		private const int FadeSteps = 10;
		private const int FadeInterval = 40;

		private List<Slide> slides = new List<Slide>();
		private int selectedSlideIndex = 0;
		private int fadeStep = 0;					// 0: no fade; n: the next slide drawn at n/FadeSteps opacity
		private FadingPictureBoxSizeMode sizeMode = FadingPictureBoxSizeMode.Normal;
		private Timer timer = new Timer();

		public SlideShowControl()
		{
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer |
				ControlStyles.ResizeRedraw, true);
			timer.Tick += new EventHandler(OnTick);
		}

		public List<Slide> Slides
		{
			get { return slides; }
		}

		public int SelectedSlideIndex
		{
			get { return selectedSlideIndex; }
			set
			{
				selectedSlideIndex = value;
				fadeStep = 0;
				Restart();
				Invalidate();
			}
		}

		public FadingPictureBoxSizeMode SizeMode
		{
			get { return sizeMode; }
			set { sizeMode = value; Invalidate(); }
		}

		private int NextIndex
		{
			get { return (selectedSlideIndex + 1) % slides.Count; }
		}

		/// <summary>
		/// Starts the wait of the current slide; one slide or none never changes.
		/// </summary>
		private void Restart()
		{
			timer.Stop();
			if (IsHandleCreated && slides.Count > 1 && selectedSlideIndex >= 0 && selectedSlideIndex < slides.Count)
			{
				timer.Interval = Math.Max(1, slides[selectedSlideIndex].Duration);
				timer.Start();
			}
		}

		private void OnTick(object sender, EventArgs e)
		{
			if (slides.Count < 2)
			{
				timer.Stop();
				return;
			}
			if (fadeStep < FadeSteps)
			{
				timer.Interval = FadeInterval;
				fadeStep++;
			}
			else
			{
				selectedSlideIndex = NextIndex;
				fadeStep = 0;
				Restart();
			}
			Invalidate();
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			Restart();
		}

		protected override void OnHandleDestroyed(EventArgs e)
		{
			timer.Stop();
			base.OnHandleDestroyed(e);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			using (SolidBrush background = new SolidBrush(BackColor))
			{
				e.Graphics.FillRectangle(background, ClientRectangle);
			}
			if (selectedSlideIndex >= 0 && selectedSlideIndex < slides.Count)
			{
				DrawSlide(e.Graphics, slides[selectedSlideIndex], 1f);
				if (fadeStep > 0)
				{
					DrawSlide(e.Graphics, slides[NextIndex], (float)fadeStep / FadeSteps);
				}
			}
			base.OnPaint(e);
		}

		private void DrawSlide(Graphics graphics, Slide slide, float opacity)
		{
			Image image = slide.Image;
			if (image == null)
			{
				return;
			}
			ColorMatrix matrix = new ColorMatrix();
			matrix.Matrix33 = opacity;
			using (ImageAttributes attributes = new ImageAttributes())
			{
				attributes.SetColorMatrix(matrix);
				graphics.DrawImage(image, new Rectangle(0, 0, image.Width, image.Height), 0, 0, image.Width, image.Height,
					GraphicsUnit.Pixel, attributes);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				timer.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
