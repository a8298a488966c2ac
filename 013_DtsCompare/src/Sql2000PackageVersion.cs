using System;
using System.Runtime.Serialization;

using ZalriLio.DtsCompare.Engine;

#region Sql2000 package version
[Serializable]
internal class Sql2000PackageVersion : PackageVersionBase, ISerializable
{
#region Constructors
	/// <summary>
	/// Create a new package from server info, source and a file loader
	/// </summary>
	internal Sql2000PackageVersion(IPackageInfo info, IPackageSource source, IPackageLoadSource loader)
		: base(info, source, loader) {
	}

	/// <summary>
	/// Needed for ISerializable deserialization. Adds no fields, so the base restores all state.
	/// </summary>
	protected Sql2000PackageVersion(SerializationInfo info, StreamingContext context)
		: base(info, context) {
	}
#endregion Constructors
}
#endregion Sql2000 package version
