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

// Before any test runs, the test process gets a fresh, empty application data folder (Mono reads it
// from XDG_CONFIG_HOME), as a new user on a new machine has. The licence stand-in records its first
// use there, so the tests never depend on how long this machine's users have used the program, and
// they leave no trial behind; the trial check itself stays as it is.
static class NewUser
{
	[System.Runtime.CompilerServices.ModuleInitializer]
	internal static void Start()
	{
		string folder = Path.Combine(Path.GetTempPath(), "zalrilio-user-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(folder);
		Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", folder);
		EventHandler remove = delegate { if (Directory.Exists(folder)) Directory.Delete(folder, true); };
		AppDomain.CurrentDomain.DomainUnload += remove;
		AppDomain.CurrentDomain.ProcessExit += remove;
	}
}
