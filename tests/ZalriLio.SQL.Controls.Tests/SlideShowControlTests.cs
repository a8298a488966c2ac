using System;
using System.Drawing;
using System.Windows.Forms;
using ZalriLio.SQL.Controls;
using Xunit;

public class SlideShowControlTests
{
	static Slide MakeSlide(Color colour, int duration)
	{
		Bitmap image = new Bitmap(40, 40);
		using (Graphics graphics = Graphics.FromImage(image))
			graphics.Clear(colour);
		Slide slide = new Slide();
		slide.Duration = duration;
		slide.Image = image;
		return slide;
	}

	[Fact]
	public void ShowsEachSlideForItsDurationThenStartsAgain()
	{
		using (Form form = new Form())
		{
			SlideShowControl show = new SlideShowControl();
			show.Size = new Size(60, 60);
			show.SizeMode = FadingPictureBoxSizeMode.Normal;
			show.Slides.Add(MakeSlide(Color.Red, 100));
			show.Slides.Add(MakeSlide(Color.Blue, 100));
			show.SelectedSlideIndex = 0;
			form.Controls.Add(show);
			form.Show();

			int changes = 0;
			int last = 0;
			DateTime end = DateTime.Now.AddSeconds(3);
			while (DateTime.Now < end && changes < 2)
			{
				Application.DoEvents();
				if (show.SelectedSlideIndex != last)
				{
					changes++;
					last = show.SelectedSlideIndex;
				}
				System.Threading.Thread.Sleep(5);
			}
			Assert.Equal(2, changes);
			Assert.Equal(0, show.SelectedSlideIndex);

			using (Bitmap bitmap = new Bitmap(60, 60))
			{
				show.DrawToBitmap(bitmap, new Rectangle(0, 0, 60, 60));
				Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel(20, 20).ToArgb());
			}
		}
	}
}
