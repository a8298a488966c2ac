// Stand-in for the DTS 2000 type library import (namespace ZalriLio.DtsCompare.Interop.Dts2000),
// which no Linux machine has. The engine tests objects against these interfaces with `is` and reads
// every object's Properties; the interfaces carry only the members the engine calls. The objects
// behind them (PackageClass, ApplicationClass) are in Objects.cs.
using System;
using System.Collections;

namespace ZalriLio.DtsCompare.Interop.Dts2000
{
	public interface IDTSStdObject { }
	public interface Property : IDTSStdObject { string Name { get; } object Value { get; } }
	public interface Properties : IDTSStdObject, IEnumerable { int Count { get; } }
	public interface Application : IDTSStdObject
	{
		PackageSQLServer GetPackageSQLServer(string ServerName, string ServerUserName, string ServerPassword, DTSSQLServerStorageFlags Flags);
		PackageRepository GetPackageRepository(string ServerName, string DatabaseName, string UserName, string Password, DTSRepositoryStorageFlags Flags);
	}
	public interface PackageSQLServer : IDTSStdObject { PackageInfos EnumPackageInfos(string PackageName, bool ReturnLatest, string PackageID); }
	public interface PackageRepository : IDTSStdObject { PackageInfos EnumPackageInfos(string PackageName, bool ReturnLatest, string PackageID); }
	public interface PackageInfos : IDTSStdObject, IEnumerable { }
	public interface PackageInfo : IDTSStdObject
	{
		string Name { get; }
		string Description { get; }
		DateTime CreationDate { get; }
		bool IsOwner { get; }
		string Owner { get; }
		int PackageDataSize { get; }
		string PackageID { get; }
		string VersionID { get; }
		DTSPackageType PackageType { get; }
	}
	public interface SavedPackageInfos : IDTSStdObject, IEnumerable { int Count { get; } }
	public interface SavedPackageInfo : IDTSStdObject
	{
		string PackageName { get; }
		string Description { get; }
		DateTime PackageCreationDate { get; }
		bool IsVersionEncrypted { get; }
		string PackageID { get; }
		string VersionID { get; }
		DateTime VersionSaveDate { get; }
	}
	public interface Package : IDTSStdObject
	{
		Properties Properties { get; }
		DateTime CreationDate { get; }
		Steps Steps { get; }
		Tasks Tasks { get; }
		Connections Connections { get; }
		GlobalVariables GlobalVariables { get; }
		void LoadFromSQLServer(string ServerName, string ServerUserName, string ServerPassword, DTSSQLServerStorageFlags Flags, string PackagePassword, string PackageGuid, string PackageVersionGuid, string PackageName, ref object pVarPersistStgOfHost);
		void LoadFromRepository(string RepositoryServerName, string RepositoryDatabaseName, string RepositoryUserName, string RepositoryUserPassword, string PackageID, string VersionID, string PackageName, DTSRepositoryStorageFlags Flags, ref object pVarPersistStgOfHost);
		void LoadFromStorageFile(string UNCFile, string Password, string PackageID, string VersionID, string Name, ref object pVarPersistStgOfHost);
		void SaveToStorageFile(string UNCFile, string OwnerPassword, string OperatorPassword, ref object pVarPersistStgOfHost, bool bReusePasswords);
		SavedPackageInfos GetSavedPackageInfos(string UNCFile);
		void UnInitialize();
	}
	public interface Package2 : Package { }
	public interface Steps : IDTSStdObject, IEnumerable { int Count { get; } }
	public interface Tasks : IDTSStdObject, IEnumerable { int Count { get; } }
	public interface Connections : IDTSStdObject, IEnumerable { int Count { get; } }
	public interface GlobalVariables : IDTSStdObject, IEnumerable { int Count { get; } }
	public interface Step : IDTSStdObject { Properties Properties { get; } }
	public interface Step2 : Step { }
	public interface Connection : IDTSStdObject { Properties Properties { get; } }
	public interface Connection2 : Connection { }
	public interface GlobalVariable : IDTSStdObject { Properties Properties { get; } }
	public interface GlobalVariable2 : GlobalVariable { }
	public interface Task : IDTSStdObject { Properties Properties { get; } }
	public interface ActiveScriptTask : Task { }
	public interface BulkInsertTask : Task { }
	public interface CreateProcessTask : Task { }
	public interface DataDrivenQueryTask : Task { }
	public interface DataPumpTask : Task { }
	public interface ExecutePackageTask : Task { }
	public interface ExecuteSQLTask : Task { }
	public interface SendMailTask : Task { }
	public interface TransferObjectsTask : Task { }
	public interface ParallelDataPumpTask : Task { }
	public interface CreateProcessTask2 : CreateProcessTask { }
	public interface DataDrivenQueryTask2 : DataDrivenQueryTask { }
	public interface DataPumpTask2 : DataPumpTask { }
	public interface ExecuteSQLTask2 : ExecuteSQLTask { }
	public interface TransferObjectsTask2 : TransferObjectsTask { }
	public interface Column { }
	public interface Columns { }
	public interface Lookup { }
	public interface Lookups { }
	public interface OLEDBProviderInfo { }
	public interface OLEDBProviderInfos { }
	public interface OleDBProperties { }
	public interface OleDBProperty { }
	public interface OleDBProperty2 { }
	public interface PackageEvents { }
	public interface PackageEvents_Event { }
	public interface PackageLineage { }
	public interface PackageLineages { }
	public interface PackageLog { }
	public interface PackageLogRecord { }
	public interface PackageLogRecords { }
	public interface PersistPropertyBag { }
	public interface PrecedenceConstraint { }
	public interface PrecedenceConstraints { }
	public interface PropertiesProvider { }
	public interface PropertyBag { }
	public interface ScriptingLanguageInfo { }
	public interface ScriptingLanguageInfos { }
	public interface StepLineage { }
	public interface StepLineages { }
	public interface StepLogRecord { }
	public interface StepLogRecords { }
	public interface TaskInfo { }
	public interface TaskInfos { }
	public interface TaskLogRecord { }
	public interface TaskLogRecords { }
	public interface Transformation { }
	public interface Transformation2 { }
	public interface TransformationInfo { }
	public interface TransformationInfos { }
	public interface TransformationSet { }
	public interface TransformationSets { }
	public interface Transformations { }
	public enum DTSBulkInsert_DataFileType { }
	public enum DTSCustomTaskUIFlags { }
	public enum DTSDesignerSettings { }
	public enum DTSExceptionFileOptions { }
	public enum DTSFastLoadOptions { }
	public enum DTSForceMode { }
	public enum DTSIsolationLevel { }
	public enum DTSLineageOptions { }
	public enum DTSPackageError { }
	public enum DTSPackagePriorityClass { }
	public enum DTSRepositoryMetadataOptions { }
	public enum DTSSQLObjectType { }
	public enum DTSStepExecResult { }
	public enum DTSStepExecStatus { }
	public enum DTSStepPrecedenceBasis { }
	public enum DTSStepRelativePriority { }
	public enum DTSStepScriptResult { }
	public enum DTSTaskExecResult { }
	public enum DTSTransfer_CopyDataOption { }
	public enum DTSTransfer_ScriptOption { }
	public enum DTSTransfer_ScriptOptionEx { }
	public enum DTSTransformationSetOptions { }
	public enum DTSPackageType { DTSPkgType_Default = 0, DTSPkgType_DTSWizard = 1, DTSPkgType_DTSDesigner = 2, DTSPkgType_SQLReplication = 3, DTSPkgType_ActiveDirectory = 4 }
	[Flags] public enum DTSSQLServerStorageFlags { DTSSQLStgFlag_Default = 0, DTSSQLStgFlag_UseTrustedConnection = 256 }
	[Flags] public enum DTSRepositoryStorageFlags { DTSReposFlag_Default = 0, DTSReposFlag_UseTrustedConnection = 256 }
}
