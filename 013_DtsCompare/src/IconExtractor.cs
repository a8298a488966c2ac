/*
 * Loads one icon from a module file through the Shell32 ExtractIconEx call, in both its large and
 * small sizes. GetIconHandles asks for a single icon of each size and throws IconLoadException
 * when the call reports zero icons extracted; ExtractIcons turns each non-zero handle into an
 * Icon, leaving null where a size is missing, and throws only when both are missing.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Resources;

internal class IconExtractor {
	#region DLL Interop
	[System.Runtime.InteropServices.DllImport("Shell32.dll", EntryPoint="ExtractIconEx")]
	private static extern uint ExtractIconEx(
		string fileName,
		int iconIndex,
		IntPtr[] largeIcons,
		IntPtr[] smallIcons,
		uint iconCount);
	#endregion

	#region Private IconExtractor
	private IconExtractor() {
	}
	#endregion

	#region Internal Static Methods
	public static IntPtr[] GetIconHandles(string moduleName, int iconIndex) {
		IntPtr[] largeIcons = new IntPtr[] { IntPtr.Zero };
		IntPtr[] smallIcons = new IntPtr[] { IntPtr.Zero };
		const uint iconCount = 1;
		if (0u == ExtractIconEx(moduleName, iconIndex, largeIcons, smallIcons, iconCount)) {
			throw new IconLoadException(
				string.Format(resources.GetString("ERR_ICONNOTFOUND"), iconIndex, moduleName),
				moduleName, iconIndex);
		}
		// Element 0 is the large icon and element 1 the small one; ExtractIcons relies on this
		// order.
		return new IntPtr[] { largeIcons[0], smallIcons[0] };
	}

	public static System.Drawing.Icon[] ExtractIcons(string moduleName, int iconIndex) {
		System.Drawing.Icon[] icons = new System.Drawing.Icon[] { null, null };
		IntPtr[] handles = GetIconHandles(moduleName, iconIndex);
		int found = 0;

		for (int index = 0, count = icons.Length; index < count; ++index) {
			if (IntPtr.Zero != handles[index]) {
				icons[index] = System.Drawing.Icon.FromHandle(handles[index]);
				++found;
			}
		}

		if (0 == found) {
			throw new IconLoadException(
				string.Format(resources.GetString("ERR_ICONNOTFOUND"), iconIndex, moduleName),
				moduleName, iconIndex);
		}

		return (icons);
	}
	#endregion

	private static readonly
		System.Resources.ResourceManager resources
		= new ResourceManager(typeof(IconExtractor));
}
