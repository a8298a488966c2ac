using System;
using System.Drawing;
using System.Reflection;

/// <summary>
/// Marks a theme field that takes its colour from the named SystemColors property.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
internal class SystemColorAttribute : Attribute
{
	private string name;

	public SystemColorAttribute(string name)
	{
		this.name = name;
	}

	public string Name { get { return name; } }

	public Color GetColor()
	{
		return (Color)typeof(SystemColors).GetProperty(name, BindingFlags.Public | BindingFlags.Static).GetValue(null, null);
	}
}

/// <summary>
/// The width of a themed pen.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
internal class PenWidthAttribute : Attribute
{
	private float width;

	public PenWidthAttribute(float width)
	{
		this.width = width;
	}

	public float Width { get { return width; } }
}

/// <summary>
/// Says that a theme field is meant for one control when that control's property has the value.
/// </summary>
[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
internal class ConditionalBindingAttribute : Attribute
{
	public readonly Type ControlType;
	public readonly string ControlName;
	public readonly string PropertyName;
	public readonly bool Value;

	public ConditionalBindingAttribute(Type controlType, string controlName, string propertyName, bool value)
	{
		ControlType = controlType;
		ControlName = controlName;
		PropertyName = propertyName;
		Value = value;
	}
}

/// <summary>
/// Base of the program's theme: fills every field marked SystemColor (a Color, SolidBrush or Pen,
/// the pen PenWidth wide) from the system colours, and disposes the brushes, pens, fonts and images
/// of its fields.
/// </summary>
internal abstract class ThemeBase : IDisposable
{
	protected ThemeBase()
	{
		foreach (FieldInfo field in GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			SystemColorAttribute color = (SystemColorAttribute)Attribute.GetCustomAttribute(field, typeof(SystemColorAttribute));
			if (color == null)
			{
				continue;
			}
			if (field.FieldType == typeof(Color))
			{
				field.SetValue(this, color.GetColor());
			}
			else if (field.FieldType == typeof(SolidBrush))
			{
				field.SetValue(this, new SolidBrush(color.GetColor()));
			}
			else if (field.FieldType == typeof(Pen))
			{
				PenWidthAttribute width = (PenWidthAttribute)Attribute.GetCustomAttribute(field, typeof(PenWidthAttribute));
				field.SetValue(this, new Pen(color.GetColor(), width == null ? 1f : width.Width));
			}
		}
	}

	public virtual void Dispose()
	{
		foreach (FieldInfo field in GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if (typeof(Brush).IsAssignableFrom(field.FieldType) || typeof(Pen).IsAssignableFrom(field.FieldType) || typeof(Image).IsAssignableFrom(field.FieldType))
			{
				IDisposable d = field.GetValue(this) as IDisposable;
				if (d != null)
				{
					d.Dispose();
				}
				field.SetValue(this, null);
			}
		}
	}
}

/// <summary>
/// Image sizes.
/// </summary>
internal class ImageHelper
{
	/// <summary>
	/// A 16x16 copy of the image.
	/// </summary>
	public static Image GetSmallImage(string name, Image image)
	{
		Bitmap small = new Bitmap(16, 16);
		using (Graphics g = Graphics.FromImage(small))
		{
			g.DrawImage(image, new Rectangle(0, 0, 16, 16));
		}
		return small;
	}

	/// <summary>
	/// The image's size scaled, keeping its proportions, to fit the box.
	/// </summary>
	public static Size GetScaledSize(Image image, Size box)
	{
		if (image.Width == 0 || image.Height == 0)
		{
			return Size.Empty;
		}
		double scale = Math.Min((double)box.Width / image.Width, (double)box.Height / image.Height);
		return new Size((int)(image.Width * scale), (int)(image.Height * scale));
	}

	/// <summary>
	/// As GetScaledSize, but an image that already fits keeps its size.
	/// </summary>
	public static Size GetProportionallyShrunkSize(Image image, Size box)
	{
		if (image.Width <= box.Width && image.Height <= box.Height)
		{
			return image.Size;
		}
		return GetScaledSize(image, box);
	}
}

/// <summary>
/// The program's window icon.
/// </summary>
internal class Icons
{
	private Icon application;

	public Icon GetApplicationIcon()
	{
		if (application == null)
		{
			application = Icon.FromHandle(new Bitmap(ComparisonApp.GetThemeResources().LogoImage, 32, 32).GetHicon());
		}
		return application;
	}
}

/// <summary>
/// The expand/collapse box of a group row.
/// </summary>
internal class MinusButton
{
	public void Draw(IntPtr hdc, Rectangle r, bool expanded)
	{
		using (Graphics g = Graphics.FromHdc(hdc))
		{
			Rectangle box = new Rectangle(r.Left + (r.Width - 9) / 2, r.Top + (r.Height - 9) / 2, 8, 8);
			g.FillRectangle(SystemBrushes.Window, box);
			g.DrawRectangle(SystemPens.ControlDark, box);
			g.DrawLine(SystemPens.ControlText, box.Left + 2, box.Top + 4, box.Right - 2, box.Top + 4);
			if (!expanded)
			{
				g.DrawLine(SystemPens.ControlText, box.Left + 4, box.Top + 2, box.Left + 4, box.Bottom - 2);
			}
		}
	}
}
