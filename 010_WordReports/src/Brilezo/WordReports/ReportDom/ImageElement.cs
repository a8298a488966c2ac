using System;
using System.IO;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Brilezo.WordReports.ReportDom
{
	/// <summary>
	/// This class represents an in-memory image.
	/// </summary>
	public class ImageElement : DomElement
	{
		private Image _image = null;
		/// <summary>
		/// A value of -1 means "not given". GetImage treats any value of zero or less as "keep the
		/// original size or angle".
		/// </summary>
		private int _width = -1;
		private int _height = -1;
		private int _rotation = -1;
		private string _orgName = null;

		public ImageElement(string filename)
		{
			// The full path is stored, so Filename is always absolute. GDI+ keeps the file locked
			// while the loaded image is alive.
			_orgName = Path.GetFullPath(filename);
			_image = Image.FromFile(_orgName);
		}

		public ImageElement(string filename, int width, int height, int orientation)
		{
			_orgName = Path.GetFullPath(filename);
			_image = Image.FromFile(_orgName);
			_width = width;
			_height = height;
			_rotation = orientation;
		}

		public ImageElement(Image image)
		{
			// The image is cloned, so the caller may dispose its own copy afterwards.
			_image = (Image) image.Clone();
		}

		public ImageElement(byte[] data)
		{
			_image = CreateImage(data);
		}

		public ImageElement(byte[] data, int width, int height, int orientation)
		{
			_image = CreateImage(data);
			_width = width;
			_height = height;
			_rotation = orientation;
		}

		public ImageElement(Image image, int width, int height, int orientation)
		{
			_image = (Image) image.Clone();
			_width = width;
			_height = height;
			_rotation = orientation;
		}

		/// <summary>
		/// Gets the underlying <see cref="Image"/> object that represents the in-memory image.
		/// </summary>
		public Image UnderlyingImage
		{
			get { return _image; }
		}

		/// <summary>
		/// Gets a usable <see cref="Image"/> object that has the proper scaling and orientation along with the underlying image.
		/// </summary>
		/// <returns>An <see cref="Image"/> object.</returns>
		public Image GetImage()
		{
			Image img = _image;
			// A missing dimension falls back to the original one, and aspect ratio is not kept.
			// For example, a 400x300 image with width 200 and height -1 becomes 200x300.
			if (_width > 0 || _height > 0)
			{
				int width = _width > 0 ? _width : _image.Width;
				int height = _height > 0 ? _height : _image.Height;
				img = new Bitmap(img, width, height);
			}
			// When no scaling or rotation applies, the shared underlying image is returned itself.
			// Otherwise each call creates a new bitmap.
			if (_rotation > 0)
			{
				img = RotateImage(img, _rotation);
			}
			return img;
		}

		/// <summary>
		/// Gets the width of the image.
		/// </summary>
		public int Width
		{
			get { return _width; }
		}

		/// <summary>
		/// Gets the height of the image.
		/// </summary>
		public int Height
		{
			get { return _height; }
		}

		/// <summary>
		/// Gets the orientation of the image, expressed in degrees.  A value of zero indicates an unrotated image.
		/// </summary>
		public int Orientation
		{
			get { return _rotation; }
		}

		/// <summary>
		/// Gets the name of the file which was used to initially produce this image.  If no filename is found, a null
		/// reference is returned.
		/// </summary>
		public string Filename
		{
			get { return _orgName; }
		}

		private static Image CreateImage(byte[] data)
		{
			// The first two bytes are read little-endian. Data shorter than two bytes throws
			// IndexOutOfRangeException.
			int signature = (data[1] << 8) + data[0];
			if (signature != 0x1C15)
			{
				throw new Exception("Invalid OLE container signature");
			}
			// The picture is read from after a fixed 78-byte header. The stream is not disposed,
			// because GDI+ needs it for as long as the image lives.
			MemoryStream ms = new MemoryStream(data, 78, data.Length - 78);
			Image img = Image.FromStream(ms);
			return img;
		}

		private Bitmap RotateImage(Image image, float degree)
		{
			if (image == null)
			{
				throw new InvalidOperationException("Can't rotate null image");
			}

			// This computes the bounding box of the image rotated by the given angle.
			double w = image.Width; double h = image.Height;

			// get angle in radians
			double a = degree * Math.PI / 180.0;

			double ta = a;
			// Negative angles are brought into the range from zero up to 2π. Angles of 2π or more
			// are not reduced, so they fall to the last branch below.
			while (ta < 0)
			{
				ta += (Math.PI * 2);
			}

			double wp, hp, wc, hc;

			if (ta >= 0.0 && ta < (Math.PI / 2.0) || (ta >= Math.PI && ta < ((3 * Math.PI) / 2)))
			{
				wp = Math.Abs(Math.Cos(ta)) * w;
				hp = Math.Abs(Math.Sin(ta)) * w;
				wc = Math.Abs(Math.Cos(ta)) * h;
				hc = Math.Abs(Math.Sin(ta)) * h;
			}
			else
			{
				wp = Math.Abs(Math.Sin(ta)) * h;
				hp = Math.Abs(Math.Cos(ta)) * h;
				wc = Math.Abs(Math.Sin(ta)) * w;
				hc = Math.Abs(Math.Cos(ta)) * w;
			}

			// For example, a 100x50 image at 90° gives wp=50, hp≈0, wc=100 and hc≈0. The result is
			// a 50x100 box.
			double wt = wp + hc;
			double ht = wc + hp;

			int wi = (int) Math.Ceiling(wt);
			int hi = (int) Math.Ceiling(ht);

			Bitmap bmp = new Bitmap(wi, hi);

			using (Graphics g = Graphics.FromImage(bmp))
			{
				// A white fill covers the corners that the rotated image leaves empty.
				g.FillRectangle(new SolidBrush(Color.White), 0, 0, wi, hi);
				g.SmoothingMode = SmoothingMode.AntiAlias;
				Point[] pts;

				// The three points are the destinations of the upper-left, upper-right and
				// lower-left corners, as the parallelogram form of DrawImage expects. The order
				// must stay as it is.
				if (ta >= 0.0 && ta < (Math.PI / 2.0))
				{
					pts = new Point[] { new Point((int) hc, 0), new Point(wi, (int) hp), new Point(0, (int) wc) };
				}
				else if (ta >= (Math.PI / 2.0) && ta < Math.PI)
				{
					pts = new Point[] { new Point(wi, (int) hp), new Point((int) wp, hi), new Point((int) hc, 0) };
				}
				else if (ta >= Math.PI && ta < (1.5 * Math.PI))
				{
					pts = new Point[] { new Point((int) wp, hi), new Point(0, (int) wc), new Point(wi, (int) hp) };
				}
				else
				{
					pts = new Point[] { new Point(0, (int) wc), new Point((int) hc, 0), new Point((int) wp, hi) };
				}

				g.DrawImage(image, pts);
			}
			return bmp;
		}
	}
}
