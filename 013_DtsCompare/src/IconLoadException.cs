/*
 * Exception raised when an icon cannot be loaded, carrying the module name and icon index
 * alongside the usual message and inner exception, and keeping both values through serialization.
 */
using System;
using System.Runtime.Serialization;
using ZalriLio.DtsCompare.Engine;

[System.Serializable]
internal class IconLoadException : DtsCompareEngineException, System.Runtime.Serialization.ISerializable {
	private string moduleName;
	private int iconIndex;

	#region IconLoadException
	internal IconLoadException(string moduleName, int iconIndex)
		: base() {
		this.moduleName = moduleName;
		this.iconIndex = iconIndex;
	}

	internal IconLoadException(string message, string moduleName, int iconIndex)
		: base(message) {
		this.moduleName = moduleName;
		this.iconIndex = iconIndex;
	}

	internal IconLoadException(
		string message,
		System.Exception innerException,
		string moduleName,
		int iconIndex)
		: base(message, innerException) {
		this.moduleName = moduleName;
		this.iconIndex = iconIndex;
	}

	protected internal IconLoadException(System.Runtime.Serialization.SerializationInfo info
	, System.Runtime.Serialization.StreamingContext context)
		: base(info, context) {
		// The keys ModuleName and IconIndex must match those written in GetObjectData, or reading
		// them back fails.
		moduleName = info.GetString("ModuleName");
		iconIndex = info.GetInt32("IconIndex");
	}

	public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info
	, System.Runtime.Serialization.StreamingContext context) {
		info.AddValue("ModuleName", moduleName);
		info.AddValue("IconIndex", iconIndex);
		// Adds the two fields before the base data so a deserialized copy can restore them through
		// the protected constructor.
		base.GetObjectData(info, context);
	}

	internal string ModuleName {
		get {
			return moduleName;
		}
	}

	internal int IconIndex {
		get {
			return iconIndex;
		}
	}
	#endregion
}
