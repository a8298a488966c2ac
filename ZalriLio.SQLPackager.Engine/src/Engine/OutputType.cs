namespace ZalriLio.SQLPackager.Engine
{
	/// <summary>
	/// What PackagerEngine.Package writes: a C# project folder, or the compiled executable.
	/// </summary>
	public enum OutputType
	{
		CsProject,
		Executable
	}
}
