using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Intercept WM_SETTINGCHANGE to respond to Windows theme changes
/// </summary>
internal partial class ThemeRenderer : IDisposable
{
	/// <summary>
	/// Instance Constructor. Takes handle ptr to control to watch.
	/// </summary>
	/// <param name="hwnd">Handle to Control to be watched</param>
	public ThemeRenderer(IntPtr hwnd) {
		OpenThemeHandles(hwnd);
	}

	/// <summary>
	/// Draws a themed push button, or a classic windows button if themes are not available.
	/// </summary>
	/// <param name="hdc">HDC from device context to draw on</param>
	/// <param name="r">Rectangle of control</param>
	/// <param name="state">State of the button</param>
	public void DrawThemedButton(IntPtr hdc, Rectangle r, ButtonPartState state) {
		ThrowIfDisposed();

		NativeThemeMethods.NativeRect rct = new NativeThemeMethods.NativeRect();
		rct.Left = r.Left;
		rct.Top = r.Top;
		rct.Right = r.Right;
		rct.Bottom = r.Bottom;

		if (hButton != IntPtr.Zero) {
			try {
				// Theme part 1 is the push button. A failing HRESULT throws in CheckResult and
				// falls through to the classic drawing below.
				NativeThemeMethods.CheckResult(NativeThemeMethods.DrawThemeEdge(hButton, hdc, 1, state, ref rct, 5u, 7u, IntPtr.Zero));
				NativeThemeMethods.CheckResult(NativeThemeMethods.DrawThemeBackground(hButton, hdc, 1, state, ref rct, IntPtr.Zero));
				return;
			} catch {
			}
		}

		// Used when no theme handle is open or a themed call failed. The Graphics is disposed but
		// the caller keeps ownership of the HDC.
		Graphics g = Graphics.FromHdc(hdc);
		ControlPaint.DrawButton(g, r, GetButtonState(state));
		g.Dispose();
	}

	/// <summary>
	/// Draws a themed tree node glyph, or a classic windows button if themes are not available.
	/// </summary>
	/// <param name="hdc">HDC from device context to draw on</param>
	/// <param name="r">Rectangle of control</param>
	/// <param name="pressed">Pressed?</param>
	public void DrawButtonState(IntPtr hdc, Rectangle r, bool pressed) {
		ThrowIfDisposed();

		NativeThemeMethods.NativeRect rct = new NativeThemeMethods.NativeRect();
		rct.Left = r.Left;
		rct.Top = r.Top;
		rct.Right = r.Right;
		rct.Bottom = r.Bottom;

		if (hNodeTheme != IntPtr.Zero) {
			try {
				// Part 2 of the TreeView theme class is the expand glyph; state 2 is opened and
				// state 1 is closed.
				NativeThemeMethods.CheckResult(NativeThemeMethods.DrawThemeBackground(hNodeTheme, hdc, 2, pressed ? 2 : 1, ref rct, IntPtr.Zero));
				return;
			} catch {
			}
		}

		Graphics g = Graphics.FromHdc(hdc);
		ControlPaint.DrawButton(g, r, pressed ? ButtonState.Pushed : ButtonState.Normal);
		g.Dispose();
	}

	/// <summary>
	/// Retrieves the item height from the system metrics
	/// </summary>
	public int GetItemHeight() {
		ThrowIfDisposed();

		// 21 is SM_CYVSCROLL, the height of a scroll-bar arrow, used here as the item height.
		return NativeThemeMethods.GetSystemMetrics(21);
	}

	#region IDisposable Members

	/// <summary>
	/// Stop watching control
	/// </summary>
	public void Dispose() {
		// Handles are closed before the object is marked disposed; later draw calls throw
		// ObjectDisposedException.
		CloseThemeHandles();
		isDisposed = true;
	}

	#endregion

	/// <summary>
	/// Deal with WM_SETTINGCHANGE
	/// </summary>
	/// <param name="m">Message structre</param>
	public void HandleThemeChanged(Message m) {
		// 0x001A is WM_SETTINGCHANGE. Handles are reopened against the window that sent the
		// message, not the original hwnd.
		if (m.Msg == 0x001A) {
			CloseThemeHandles();
			OpenThemeHandles(m.HWnd);
		}
	}

	/// <summary>
	/// Watch control for changes.
	/// </summary>
	/// <param name="hwnd">Handle to control to watch</param>
	public void OpenThemeHandles(IntPtr hwnd) {
		// If OpenThemeData throws, for example when themes are unavailable, the handles not yet
		// assigned keep their previous value, usually zero, so the classic fallbacks are used.
		try {
			hButton = NativeThemeMethods.OpenThemeData(hwnd, "Button");
			hNodeTheme = NativeThemeMethods.OpenThemeData(hwnd, "TreeView");
			hTextboxTheme = NativeThemeMethods.OpenThemeData(hwnd, "ComboBox");
		} catch { }
	}

	/// <summary>
	/// Close any open handles we may have
	/// </summary>
	public void CloseThemeHandles() {
		if (hButton != IntPtr.Zero) {
			NativeThemeMethods.CloseThemeData(hButton);
			hButton = IntPtr.Zero;
		}
		if (hNodeTheme != IntPtr.Zero) {
			NativeThemeMethods.CloseThemeData(hNodeTheme);
			hNodeTheme = IntPtr.Zero;
		}
		if (hTextboxTheme != IntPtr.Zero) {
			NativeThemeMethods.CloseThemeData(hTextboxTheme);
			hTextboxTheme = IntPtr.Zero;
		}
	}

	/// <summary>
	/// Check that the object is not disposed.  Helper function.
	/// </summary>
	private void ThrowIfDisposed() {
		if (isDisposed)
			throw new ObjectDisposedException(typeof(ThemeRenderer).ToString());
	}

	// handles for button themes
	private IntPtr hButton;

	// handle for tree view buttons
	private IntPtr hNodeTheme;

	// handle for button themes for the textbox
	private IntPtr hTextboxTheme;

	// we're dead
	private bool isDisposed = false;
}
