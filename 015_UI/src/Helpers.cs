using System;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Resources;
using System.Runtime.InteropServices;

/// <summary>
/// Texts and images the password dialog and the printouts share.
/// </summary>
internal class Strings
{
	private static ResourceManager resources = ComparisonApp.CreateResourceManager("Strings");

	public static Assembly ResourceAssemblyName()
	{
		return ComparisonApp.GetAssembly();
	}

	public static string GetString(string name)
	{
		return resources.GetString(name);
	}

	public static string SourcePackageId() { return GetString("SourcePackageId"); }
	public static string TargetPackageId() { return GetString("TargetPackageId"); }
	public static string SourceIdUpper() { return GetString("SourcePackageId").ToUpper(); }
	public static string TargetIdUpper() { return GetString("TargetPackageId").ToUpper(); }
	public static Image PublishedPackage { get { return ComparisonApp.GetThemeResources().PackageOneImage; } }
	public static Image SavedPackageNoOverlay { get { return ComparisonApp.GetThemeResources().PackageTwoImage; } }
}

/// <summary>
/// The dialogs' fonts.
/// </summary>
internal class Size6Fonts
{
	public static Font GetHeadingFont() { return ComparisonApp.GetThemeResources().GetBoldFont(); }
	public static Font GetNormalFont() { return ComparisonApp.GetThemeResources().GetRegularFont(); }
}

/// <summary>
/// Calls to the window system, and opening a file with the program the desktop gives it. Where
/// there is no Windows user32 (Mono on Linux) the window calls find no window.
/// </summary>
internal class NativeMethods
{
	[DllImport("user32.dll", EntryPoint = "GetWindow")]
	private static extern IntPtr GetWindowNative(IntPtr hWnd, uint uCmd);

	[DllImport("user32.dll", EntryPoint = "SendMessage")]
	private static extern IntPtr SendMessageNative(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);

	public static IntPtr GetWindow(IntPtr hWnd, uint uCmd)
	{
		try
		{
			return GetWindowNative(hWnd, uCmd);
		}
		catch (DllNotFoundException)
		{
			return IntPtr.Zero;
		}
		catch (EntryPointNotFoundException)
		{
			return IntPtr.Zero;
		}
	}

	public static IntPtr SendMessage(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam)
	{
		return SendMessageNative(hWnd, msg, wParam, lParam);
	}

	/// <summary>
	/// A failure to launch the file's program is ignored (under Mono starting a document or web
	/// address fails).
	/// </summary>
	public static void Execute(string file)
	{
		try
		{
			Process.Start(file);
		}
		catch (System.ComponentModel.Win32Exception)
		{
		}
	}
}
