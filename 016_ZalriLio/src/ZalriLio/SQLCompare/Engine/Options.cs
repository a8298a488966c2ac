using System;

namespace ZalriLio.SQLCompare.Engine
{
	/// <summary>
	/// The comparison and scripting options. Those the engine acts on: IgnoreWhiteSpace,
	/// CaseSensitiveObjectDefinition, IgnoreComments (definitions), ForceColumnOrder, IgnoreKeys,
	/// IgnoreChecks, IgnoreConstraintNames (tables); the others name what a server with those
	/// objects would offer.
	/// </summary>
	[Flags]
	public enum Options : long
	{
		ForceColumnOrder = 0x1L,
		IgnoreFillFactor = 0x2L,
		IgnorePermissions = 0x4L,
		IgnoreWhiteSpace = 0x8L,
		IgnoreBindings = 0x10L,
		IgnoreQuotedIdentifiersAndAnsiNullSettings = 0x20L,
		CaseSensitiveObjectDefinition = 0x40L,
		IgnoreExtendedProperties = 0x80L,
		IgnoreFullTextIndexing = 0x100L,
		NoSQLPlumbing = 0x200L,
		IgnoreCollations = 0x400L,
		IgnoreComments = 0x800L,
		IgnoreIndexes = 0x1000L,
		IgnoreKeys = 0x2000L,
		IgnoreChecks = 0x4000L,
		IgnoreTriggers = 0x8000L,
		IgnoreInsteadOfTriggers = 0x10000L,
		IncludeDependencies = 0x20000L,
		IgnoreIdentitySeedAndIncrement = 0x40000L,
		IgnoreFileGroups = 0x80000L,
		IgnoreWithNocheck = 0x100000L,
		IgnoreConstraintNames = 0x200000L,
		IgnoreStatistics = 0x400000L,
		DoNotOutputCommentHeader = 0x800000L,
		/// <summary>The programs never ask the user during a run; they always set it.</summary>
		DontPrompt = 0x1000000L,
		AddWithEncryption = 0x2000000L,
		IgnoreSynonymDependencies = 0x4000000L,
		SeparateTriggers = 0x8000000L,
		IgnoreOwners = 0x10000000L,
		IgnoreQueueEventNotifications = 0x20000000L,
		UseClrUdtToStringForClrMigration = 0x40000000L,
		ConsiderNextFilegroupInPartitionSchemes = 0x80000000L,
		IgnoreCertificatesAndCryptoKeys = 0x100000000L,
		IgnoreTriggerOrder = 0x200000000L,
		IgnoreUsers = 0x400000000L,
		IgnoreUserProperties = 0x800000000L,
		IgnoreWithElementOrder = 0x1000000000L,
		DisableAndReenableDdlTriggers = 0x2000000000L,
		IgnoreIndexLockProperties = 0x4000000000L,
		/// <summary>The set the programs start from (their settings hold it as 0x50000A000A).</summary>
		Default = IgnoreFillFactor | IgnoreWhiteSpace | IncludeDependencies | IgnoreFileGroups | IgnoreWithElementOrder | IgnoreIndexLockProperties
	}
}
