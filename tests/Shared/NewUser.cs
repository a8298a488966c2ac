using System;
using System.IO;

namespace System.Runtime.CompilerServices
{
	// The compiler's mark of a module initializer, which net48 lacks.
	[AttributeUsage(AttributeTargets.Method)]
	sealed class ModuleInitializerAttribute : Attribute
	{
	}
}

// Before any test runs, the test process gets fresh, empty application data folders (Mono reads them
// from XDG_CONFIG_HOME and XDG_DATA_HOME), as a new user on a new machine has. The licence stand-in
// records its first use there, DTS Compare its window settings and its engine its options, so the
// tests never depend on this machine's users and leave nothing behind; the trial check itself stays.
static class NewUser
{
	private static string folder;

	[System.Runtime.CompilerServices.ModuleInitializer]
	internal static void Start()
	{
		folder = Path.Combine(Path.GetTempPath(), "zalrilio-user-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(folder);
		Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(folder, "config"));
		Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(folder, "data"));
		RemoveAtExit();
	}

	/// <summary>
	/// Removes the folder when the process ends, after whatever registered before this call (the
	/// DTS engine keeps its options there when it is disposed at exit).
	/// </summary>
	internal static void RemoveAtExit()
	{
		EventHandler remove = delegate { if (Directory.Exists(folder)) Directory.Delete(folder, true); };
		AppDomain.CurrentDomain.DomainUnload += remove;
		AppDomain.CurrentDomain.ProcessExit += remove;
	}
}
