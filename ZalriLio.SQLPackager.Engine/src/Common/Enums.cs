namespace ZalriLio.SQLPackager.Common
{
	/// <summary>
	/// What a package does with an object: the source database against the database the package
	/// upgrades (without one, every object is created).
	/// </summary>
	public enum DifferenceType
	{
		/// <summary>In both databases, not the same: the package alters it.</summary>
		Alter,
		/// <summary>Only in the source database: the package creates it.</summary>
		Create,
		/// <summary>Only in the database the package upgrades.</summary>
		Drop,
		/// <summary>The same in both databases.</summary>
		Equal
	}

	/// <summary>
	/// What the packager builds: a .NET executable, or a C# project holding the same program.
	/// </summary>
	public enum PackageType
	{
		DotNetExecutable,
		DotNetCSharpLibrary
	}
}
