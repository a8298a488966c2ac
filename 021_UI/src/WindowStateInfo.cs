using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

/// <summary>
/// The size, position and state of the main window, kept in the registry between runs.
/// Nothing recorded gives an empty size and location and the normal state.
/// </summary>
internal class WindowStateInfo
{
	private Size _size = Size.Empty;
	private Point _location = Point.Empty;
	private FormWindowState _state = FormWindowState.Normal;

	public static WindowStateInfo LoadFromRegistry(string subKey)
	{
		WindowStateInfo info = new WindowStateInfo();
		RegistryKey rk = Registry.CurrentUser.OpenSubKey(subKey);
		if (rk != null)
		{
			try
			{
				info._size = new Size(Convert.ToInt32(rk.GetValue("Width", 0)), Convert.ToInt32(rk.GetValue("Height", 0)));
				info._location = new Point(Convert.ToInt32(rk.GetValue("Left", 0)), Convert.ToInt32(rk.GetValue("Top", 0)));
				info._state = (FormWindowState)Convert.ToInt32(rk.GetValue("State", 0));
			}
			catch {}
			rk.Close();
		}
		return info;
	}

	public void SaveToRegistry(string subKey)
	{
		RegistryKey rk = Registry.CurrentUser.CreateSubKey(subKey);
		rk.SetValue("Width", _size.Width);
		rk.SetValue("Height", _size.Height);
		rk.SetValue("Left", _location.X);
		rk.SetValue("Top", _location.Y);
		rk.SetValue("State", (int)_state);
		rk.Close();
	}

	public Size GetSize()
	{
		return _size;
	}

	public void SetSize(Size size)
	{
		_size = size;
	}

	public Point GetLocation()
	{
		return _location;
	}

	public void SetLocation(Point location)
	{
		_location = location;
	}

	public FormWindowState GetState()
	{
		return _state;
	}

	public void SetState(FormWindowState state)
	{
		_state = state;
	}
}
