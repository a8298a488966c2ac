/*
 * Reads the property values and child objects of DTS and ADO interop COM objects into dictionaries
 * keyed by property name. ResolveComType maps an object to the first interop type in a fixed list
 * that the object is an instance of. GetProperties uses that type to reach the DTS Properties
 * collection and copy each item's value. AddCollections walks the type's property list and turns
 * each getter result into a model object through the supplied factory, writing into a dictionary
 * the caller passes. Both skip the names "Properties" and "Parent", skip any name the
 * FilterManager marks NeverLoad for that type, and store a per-property failure as the exception
 * object in place of the value.
 */
using System;
using System.Collections;
using System.Reflection;
using ZalriLio.DtsCompare.Comparison.Filter;
using ZalriLio.DtsCompare.Interop.Ado2000;
using ZalriLio.DtsCompare.Interop.Dts2000;
using ZalriLio.DtsCompare.ObjectModel;

internal sealed class ObjectPropertyReader : ITypeHelper
{
	/// <summary>
	/// Supplies the per-type filters that both GetProperties and AddCollections consult; it is set
	/// only in the constructor.
	/// </summary>
	private FilterManager filterManager;

	internal ObjectPropertyReader(FilterManager filters)
	{
		filterManager = filters;
	}

	/// <summary>
	/// Looks for a public instance property named "Properties" on t, whatever i holds. Failing
	/// that, it searches each interface t implements in turn and returns the first match, or null
	/// when none declares it. Type.GetProperty on an interface type does not return members
	/// declared on its base interfaces, so without this recursion a Properties property declared on
	/// an inherited interface would not be found.
	/// </summary>
	private PropertyInfo getpropfromtypehierarchy(Type t, string i)
	{
		PropertyInfo result = t.GetProperty("Properties", BindingFlags.Public | BindingFlags.Instance);
		if (result == null)
		{
			Type[] array = t.GetInterfaces() as Type[];
			if (array == null)
			{
				return null;
			}
			Type[] array2 = array;
			foreach (Type t2 in array2)
			{
				if ((result = getpropfromtypehierarchy(t2, i)) != null)
				{
					return result;
				}
			}
			return null;
		}
		return result;
	}

	/// <summary>
	/// Returns null, not an empty table, in three cases: source is not a recognised interop type,
	/// no readable Properties property is found, or its value is not a DTS Properties collection.
	/// An empty Hashtable results when the collection is empty or every item is filtered out.
	/// </summary>
	public IDictionary GetProperties(IObjectFactory factory, object source)
	{
		Hashtable hashtable = new Hashtable();
		// ResolveComType is used rather than GetRuntimeCallableWrapper, so an object outside the
		// interop list yields null here instead of falling back to its own runtime type.
		Type type = ResolveComType(source);
		if ((object)type == null)
		{
			return null;
		}
		PropertyInfo pi = getpropfromtypehierarchy(type, "Properties");
		if (pi == null || !pi.CanRead)
		{
			return null;
		}
		MethodInfo getMethod = pi.GetGetMethod();
		// The getter is invoked outside the try below, so an exception from reading the collection
		// itself leaves this method (wrapped by Invoke in TargetInvocationException) instead of
		// being stored.
		ZalriLio.DtsCompare.Interop.Dts2000.Properties properties = getMethod.Invoke(source, new object[0]) as ZalriLio.DtsCompare.Interop.Dts2000.Properties;
		if (properties == null)
		{
			return null;
		}
		// The filter is chosen by the resolved interop type. For example, an object matching both
		// Step2 and Step gets the Step2 filter.
		TypePropertyFilter filterForType = filterManager.GetFilterForType(type);
		string text;
		foreach (ZalriLio.DtsCompare.Interop.Dts2000.Property item in properties)
		{
			text = item.Name;
			// These two names are never stored, whatever the filter says. Any filter action other
			// than NeverLoad lets the value be read.
			if ("Properties" != text && "Parent" != text && filterForType.GetFilterAction(text) != FilterAction.NeverLoad)
			{
				try
				{
					// The indexer assignment overwrites, so if a name repeats in the collection,
					// the last value read is kept.
					hashtable[text] = item.Value;
				}
				catch (OutOfMemoryException)
				{
					throw;
				}
				catch (StackOverflowException)
				{
					throw;
				}
				catch (ExecutionEngineException)
				{
					throw;
				}
				catch (NullReferenceException)
				{
					throw;
				}
				catch (Exception ex2)
				{
					hashtable[text] = ex2;
				}
			}
		}
		return hashtable;
	}

	/// <summary>
	/// Adds one entry per readable property that is not filtered out, each built by
	/// factory.CreateObject from the getter's result. It writes into the caller's dictionary and
	/// overwrites any existing entry with the same name.
	/// </summary>
	public void AddCollections(IObjectFactory factory, object source, IDictionary properties)
	{
		// A null source matches no check in ResolveComType, so the fallback source.GetType()
		// throws NullReferenceException. For any other source a type is always returned, so the
		// null test below does not return early.
		Type type = GetRuntimeCallableWrapper(source);
		if ((object)type == null)
		{
			return;
		}
		// InteropRules.GetPropertyList decides which properties are visited. The foreach casts
		// each element to PropertyInfo, so an element of another type throws InvalidCastException.
		IList propertylist = InteropRules.GetPropertyList(type);
		string text;
		TypePropertyFilter filterForType = filterManager.GetFilterForType(type);
		foreach (PropertyInfo item in propertylist)
		{
			// Write-only properties are skipped because they have no getter to invoke.
			if (!item.CanRead)
			{
				continue;
			}
			MethodInfo getMethod = item.GetGetMethod();
			text = item.Name;
			if (!("Properties" == text) && !("Parent" == text) && filterForType.GetFilterAction(text) != FilterAction.NeverLoad)
			{
				try
				{
					// Invoke wraps any exception thrown by the getter in
					// TargetInvocationException. Even a NullReferenceException raised inside a
					// getter therefore reaches catch (Exception) and is stored. The four rethrow
					// clauses only see exceptions raised by Invoke itself or by CreateObject.
					properties[text] = factory.CreateObject(getMethod.Invoke(source, new object[0]));
				}
				catch (OutOfMemoryException)
				{
					throw;
				}
				catch (StackOverflowException)
				{
					throw;
				}
				catch (ExecutionEngineException)
				{
					throw;
				}
				catch (NullReferenceException)
				{
					throw;
				}
				catch (Exception ex2)
				{
					properties[text] = ex2;
				}
			}
		}
	}

	/// <summary>
	/// Prefers the interop type from ResolveComType and otherwise returns the object's runtime
	/// type. For a non-null source the result is never null.
	/// </summary>
	public Type GetRuntimeCallableWrapper(object source)
	{
		Type type = ResolveComType(source);
		if ((object)type != null)
		{
			return type;
		}
		return source.GetType();
	}

	/// <summary>
	/// Tests s against each interop type in a fixed order and returns the first type s is an
	/// instance of, or null when s is null or matches none. A COM object can satisfy several of
	/// these checks, so the order decides the result. Moving a check changes which filter and which
	/// property list the readers use for that object.
	/// </summary>
	public Type ResolveComType(object s)
	{
		if (s is StepLineages)
		{
			return typeof(StepLineages);
		}
		if (s is ParallelDataPumpTask)
		{
			return typeof(ParallelDataPumpTask);
		}
		if (s is Steps)
		{
			return typeof(Steps);
		}
		// Enum types are tested the same way and match a boxed enum value. GetProperties then
		// finds no Properties property on an enum type and returns null.
		if (s is GetRowsOptionEnum)
		{
			return typeof(GetRowsOptionEnum);
		}
		if (s is PackageEvents)
		{
			return typeof(PackageEvents);
		}
		if (s is PropertyAttributesEnum)
		{
			return typeof(PropertyAttributesEnum);
		}
		if (s is TaskLogRecords)
		{
			return typeof(TaskLogRecords);
		}
		if (s is Lookup)
		{
			return typeof(Lookup);
		}
		if (s is ZalriLio.DtsCompare.Interop.Ado2000.Stream)
		{
			return typeof(ZalriLio.DtsCompare.Interop.Ado2000.Stream);
		}
		if (s is DTSRepositoryStorageFlags)
		{
			return typeof(DTSRepositoryStorageFlags);
		}
		if (s is BookmarkEnum)
		{
			return typeof(BookmarkEnum);
		}
		if (s is SeekEnum)
		{
			return typeof(SeekEnum);
		}
		if (s is SavedPackageInfo)
		{
			return typeof(SavedPackageInfo);
		}
		if (s is ParameterDirectionEnum)
		{
			return typeof(ParameterDirectionEnum);
		}
		// Command is tested before Command25 and Command15, so an object matching all three
		// resolves to Command.
		if (s is ZalriLio.DtsCompare.Interop.Ado2000.Command)
		{
			return typeof(ZalriLio.DtsCompare.Interop.Ado2000.Command);
		}
		if (s is ZalriLio.DtsCompare.Interop.Ado2000.Command25)
		{
			return typeof(ZalriLio.DtsCompare.Interop.Ado2000.Command25);
		}
		if (s is ZalriLio.DtsCompare.Interop.Ado2000.Command15)
		{
			return typeof(ZalriLio.DtsCompare.Interop.Ado2000.Command15);
		}
		if (s is DataPumpTask2)
		{
			return typeof(DataPumpTask2);
		}
		if (s is DataPumpTask)
		{
			return typeof(DataPumpTask);
		}
		// Step2 precedes Step, so an object answering to both resolves to Step2. DataPumpTask2 and
		// DataPumpTask above follow the same pattern.
		if (s is Step2)
		{
			return typeof(Step2);
		}
		if (s is ZalriLio.DtsCompare.Interop.Dts2000.Step)
		{
			return typeof(ZalriLio.DtsCompare.Interop.Dts2000.Step);
		}
		if (s is ExecutePackageTask)
		{
			return typeof(ExecutePackageTask);
		}
		if (s is Tasks)
		{
			return typeof(Tasks);
		}
		if (s is ResyncEnum)
		{
			return typeof(ResyncEnum);
		}
		if (s is ADCPROP_AUTORECALC_ENUM)
		{
			return typeof(ADCPROP_AUTORECALC_ENUM);
		}
		if (s is ADOCommandConstruction)
		{
			return typeof(ADOCommandConstruction);
		}
		if (s is EventReasonEnum)
		{
			return typeof(EventReasonEnum);
		}
		if (s is CursorOptionEnum)
		{
			return typeof(CursorOptionEnum);
		}
		if (s is PropertyBag)
		{
			return typeof(PropertyBag);
		}
		if (s is DTSTransfer_ScriptOptionEx)
		{
			return typeof(DTSTransfer_ScriptOptionEx);
		}
		if (s is SearchDirectionEnum)
		{
			return typeof(SearchDirectionEnum);
		}
		if (s is CopyRecordOptionsEnum)
		{
			return typeof(CopyRecordOptionsEnum);
		}
		if (s is Errors)
		{
			return typeof(Errors);
		}
		if (s is PackageLogRecords)
		{
			return typeof(PackageLogRecords);
		}
		if (s is Transformations)
		{
			return typeof(Transformations);
		}
		// Package2 is tested before Package, so an object matching both resolves to Package2.
		if (s is Package2)
		{
			return typeof(Package2);
		}
		if (s is ZalriLio.DtsCompare.Interop.Dts2000.Package)
		{
			return typeof(ZalriLio.DtsCompare.Interop.Dts2000.Package);
		}
		if (s is PackageEvents_Event)
		{
			return typeof(PackageEvents_Event);
		}
		if (s is DTSStepExecStatus)
		{
			return typeof(DTSStepExecStatus);
		}
		if (s is ConnectOptionEnum)
		{
			return typeof(ConnectOptionEnum);
		}
		if (s is TaskInfos)
		{
			return typeof(TaskInfos);
		}
		if (s is DTSFastLoadOptions)
		{
			return typeof(DTSFastLoadOptions);
		}
		if (s is StringFormatEnum)
		{
			return typeof(StringFormatEnum);
		}
		if (s is StreamOpenOptionsEnum)
		{
			return typeof(StreamOpenOptionsEnum);
		}
		if (s is Connections)
		{
			return typeof(Connections);
		}
		if (s is ZalriLio.DtsCompare.Interop.Ado2000.Parameters)
		{
			return typeof(ZalriLio.DtsCompare.Interop.Ado2000.Parameters);
		}
		if (s is DTSTaskExecResult)
		{
			return typeof(DTSTaskExecResult);
		}
		if (s is DataTypeEnum)
		{
			return typeof(DataTypeEnum);
		}
		if (s is PackageLineage)
		{
			return typeof(PackageLineage);
		}
		if (s is DTSExceptionFileOptions)
		{
			return typeof(DTSExceptionFileOptions);
		}
		if (s is RecordCreateOptionsEnum)
		{
			return typeof(RecordCreateOptionsEnum);
		}
		if (s is FieldEnum)
		{
			return typeof(FieldEnum);
		}
		// The Recordset types are tested in the order Recordset, Recordset21, Recordset20,
		// Recordset15. A later one is reached only by an object matching none of the earlier ones.
		if (s is ZalriLio.DtsCompare.Interop.Ado2000.Recordset)
		{
			return typeof(ZalriLio.DtsCompare.Interop.Ado2000.Recordset);
		}
		if (s is ZalriLio.DtsCompare.Interop.Ado2000.Recordset21)
		{
			return typeof(ZalriLio.DtsCompare.Interop.Ado2000.Recordset21);
		}
		if (s is ZalriLio.DtsCompare.Interop.Ado2000.Recordset20)
		{
			return typeof(ZalriLio.DtsCompare.Interop.Ado2000.Recordset20);
		}
		if (s is ZalriLio.DtsCompare.Interop.Ado2000.Recordset15)
		{
			return typeof(ZalriLio.DtsCompare.Interop.Ado2000.Recordset15);
		}
		if (s is DataDrivenQueryTask2)
		{
			return typeof(DataDrivenQueryTask2);
		}
		if (s is DataDrivenQueryTask)
		{
			return typeof(DataDrivenQueryTask);
		}
		if (s is TransformationInfo)
		{
			return typeof(TransformationInfo);
		}
		if (s is DTSPackagePriorityClass)
		{
			return typeof(DTSPackagePriorityClass);
		}
		if (s is PersistPropertyBag)
		{
			return typeof(PersistPropertyBag);
		}
		if (s is RecordStatusEnum)
		{
			return typeof(RecordStatusEnum);
		}
		if (s is Lookups)
		{
			return typeof(Lookups);
		}
		if (s is XactAttributeEnum)
		{
			return typeof(XactAttributeEnum);
		}
		if (s is RecordsetEvents)
		{
			return typeof(RecordsetEvents);
		}
		if (s is ZalriLio.DtsCompare.Interop.Ado2000.Connection)
		{
			return typeof(ZalriLio.DtsCompare.Interop.Ado2000.Connection);
		}
		if (s is ZalriLio.DtsCompare.Interop.Ado2000.Connection15)
		{
			return typeof(ZalriLio.DtsCompare.Interop.Ado2000.Connection15);
		}
		if (s is ScriptingLanguageInfo)
		{
			return typeof(ScriptingLanguageInfo);
		}
		if (s is SavedPackageInfos)
		{
			return typeof(SavedPackageInfos);
		}
		if (s is TransferObjectsTask2)
		{
			return typeof(TransferObjectsTask2);
		}
		if (s is TransferObjectsTask)
		{
			return typeof(TransferObjectsTask);
		}
		if (s is DTSCustomTaskUIFlags)
		{
			return typeof(DTSCustomTaskUIFlags);
		}
		if (s is PositionEnum_Param)
		{
			return typeof(PositionEnum_Param);
		}
		// Where the DTS and ADO libraries share a short name, such as Property, Properties,
		// Connection, Parameter or Field, the fully qualified name ties each check to one
		// library's type.
		if (s is ZalriLio.DtsCompare.Interop.Dts2000.Property)
		{
			return typeof(ZalriLio.DtsCompare.Interop.Dts2000.Property);
		}
		if (s is FieldStatusEnum)
		{
			return typeof(FieldStatusEnum);
		}
		if (s is RecordsetEvents_Event)
		{
			return typeof(RecordsetEvents_Event);
		}
		if (s is ParameterAttributesEnum)
		{
			return typeof(ParameterAttributesEnum);
		}
		if (s is ZalriLio.DtsCompare.Interop.Ado2000.Field)
		{
			return typeof(ZalriLio.DtsCompare.Interop.Ado2000.Field);
		}
		if (s is ZalriLio.DtsCompare.Interop.Ado2000.Field20)
		{
			return typeof(ZalriLio.DtsCompare.Interop.Ado2000.Field20);
		}
		if (s is TransformationSet)
		{
			return typeof(TransformationSet);
		}
		if (s is PrecedenceConstraint)
		{
			return typeof(PrecedenceConstraint);
		}
		if (s is OLEDBProviderInfos)
		{
			return typeof(OLEDBProviderInfos);
		}
		if (s is ZalriLio.DtsCompare.Interop.Ado2000.Parameter)
		{
			return typeof(ZalriLio.DtsCompare.Interop.Ado2000.Parameter);
		}
		if (s is DTSRepositoryMetadataOptions)
		{
			return typeof(DTSRepositoryMetadataOptions);
		}
		if (s is AffectEnum)
		{
			return typeof(AffectEnum);
		}
		if (s is ADCPROP_ASYNCTHREADPRIORITY_ENUM)
		{
			return typeof(ADCPROP_ASYNCTHREADPRIORITY_ENUM);
		}
		if (s is PackageInfos)
		{
			return typeof(PackageInfos);
		}
		if (s is BulkInsertTask)
		{
			return typeof(BulkInsertTask);
		}
		if (s is EventStatusEnum)
		{
			return typeof(EventStatusEnum);
		}
		if (s is CursorTypeEnum)
		{
			return typeof(CursorTypeEnum);
		}
		if (s is ConnectionEvents)
		{
			return typeof(ConnectionEvents);
		}
		if (s is ZalriLio.DtsCompare.Interop.Dts2000.DTSTransfer_ScriptOption)
		{
			return typeof(ZalriLio.DtsCompare.Interop.Dts2000.DTSTransfer_ScriptOption);
		}
		if (s is Error)
		{
			return typeof(Error);
		}
		if (s is PackageSQLServer)
		{
			return typeof(PackageSQLServer);
		}
		if (s is ActiveScriptTask)
		{
			return typeof(ActiveScriptTask);
		}
		if (s is ZalriLio.DtsCompare.Interop.Ado2000.Property)
		{
			return typeof(ZalriLio.DtsCompare.Interop.Ado2000.Property);
		}
		if (s is CreateProcessTask2)
		{
			return typeof(CreateProcessTask2);
		}
		if (s is CreateProcessTask)
		{
			return typeof(CreateProcessTask);
		}
		if (s is OleDBProperty2)
		{
			return typeof(OleDBProperty2);
		}
		if (s is OleDBProperty)
		{
			return typeof(OleDBProperty);
		}
		if (s is DTSPackageError)
		{
			return typeof(DTSPackageError);
		}
		if (s is ExecuteOptionEnum)
		{
			return typeof(ExecuteOptionEnum);
		}
		if (s is TaskInfo)
		{
			return typeof(TaskInfo);
		}
		if (s is PropertiesProvider)
		{
			return typeof(PropertiesProvider);
		}
		if (s is DTSLineageOptions)
		{
			return typeof(DTSLineageOptions);
		}
		if (s is PersistFormatEnum)
		{
			return typeof(PersistFormatEnum);
		}
		if (s is LineSeparatorEnum)
		{
			return typeof(LineSeparatorEnum);
		}
		if (s is DTSTransfer_CopyDataOption)
		{
			return typeof(DTSTransfer_CopyDataOption);
		}
		if (s is ADOStreamConstruction)
		{
			return typeof(ADOStreamConstruction);
		}
		if (s is PackageLineages)
		{
			return typeof(PackageLineages);
		}
		if (s is RecordsetEventsVt)
		{
			return typeof(RecordsetEventsVt);
		}
		if (s is DTSStepScriptResult)
		{
			return typeof(DTSStepScriptResult);
		}
		if (s is CursorLocationEnum)
		{
			return typeof(CursorLocationEnum);
		}
		if (s is DTSPackageType)
		{
			return typeof(DTSPackageType);
		}
		if (s is ConnectionEvents_Event)
		{
			return typeof(ConnectionEvents_Event);
		}
		// Field15 is tested far below Field and Field20, so it is reached only by an object
		// matching neither of them nor any type in between.
		if (s is ZalriLio.DtsCompare.Interop.Ado2000.Field15)
		{
			return typeof(ZalriLio.DtsCompare.Interop.Ado2000.Field15);
		}
		if (s is ZalriLio.DtsCompare.Interop.Dts2000.Connection2)
		{
			return typeof(ZalriLio.DtsCompare.Interop.Dts2000.Connection2);
		}
		if (s is SaveOptionsEnum)
		{
			return typeof(SaveOptionsEnum);
		}
		if (s is TransformationInfos)
		{
			return typeof(TransformationInfos);
		}
		if (s is ZalriLio.DtsCompare.Interop.Dts2000.Column)
		{
			return typeof(ZalriLio.DtsCompare.Interop.Dts2000.Column);
		}
		if (s is DTSStepRelativePriority)
		{
			return typeof(DTSStepRelativePriority);
		}
		if (s is EditModeEnum)
		{
			return typeof(EditModeEnum);
		}
		if (s is LockTypeEnum)
		{
			return typeof(LockTypeEnum);
		}
		if (s is PackageInfo)
		{
			return typeof(PackageInfo);
		}
		if (s is ScriptingLanguageInfos)
		{
			return typeof(ScriptingLanguageInfos);
		}
		if (s is GlobalVariables)
		{
			return typeof(GlobalVariables);
		}
		if (s is Application)
		{
			return typeof(Application);
		}
		if (s is RecordTypeEnum)
		{
			return typeof(RecordTypeEnum);
		}
		// The DTS Properties collection resolves to its own type here; GetProperties then looks
		// for a "Properties" member on that type and its interfaces.
		if (s is ZalriLio.DtsCompare.Interop.Dts2000.Properties)
		{
			return typeof(ZalriLio.DtsCompare.Interop.Dts2000.Properties);
		}
		if (s is DTSForceMode)
		{
			return typeof(DTSForceMode);
		}
		if (s is PositionEnum)
		{
			return typeof(PositionEnum);
		}
		if (s is StepLineage)
		{
			return typeof(StepLineage);
		}
		if (s is TransformationSets)
		{
			return typeof(TransformationSets);
		}
		if (s is PrecedenceConstraints)
		{
			return typeof(PrecedenceConstraints);
		}
		if (s is ZalriLio.DtsCompare.Interop.Dts2000.Connection)
		{
			return typeof(ZalriLio.DtsCompare.Interop.Dts2000.Connection);
		}
		if (s is GlobalVariable2)
		{
			return typeof(GlobalVariable2);
		}
		if (s is GlobalVariable)
		{
			return typeof(GlobalVariable);
		}
		if (s is Transformation2)
		{
			return typeof(Transformation2);
		}
		if (s is ZalriLio.DtsCompare.Interop.Dts2000.Transformation)
		{
			return typeof(ZalriLio.DtsCompare.Interop.Dts2000.Transformation);
		}
		if (s is ErrorValueEnum)
		{
			return typeof(ErrorValueEnum);
		}
		if (s is PackageLog)
		{
			return typeof(PackageLog);
		}
		if (s is FilterGroupEnum)
		{
			return typeof(FilterGroupEnum);
		}
		if (s is ADORecordConstruction)
		{
			return typeof(ADORecordConstruction);
		}
		if (s is TaskLogRecord)
		{
			return typeof(TaskLogRecord);
		}
		if (s is SendMailTask)
		{
			return typeof(SendMailTask);
		}
		if (s is DTSSQLServerStorageFlags)
		{
			return typeof(DTSSQLServerStorageFlags);
		}
		if (s is MarshalOptionsEnum)
		{
			return typeof(MarshalOptionsEnum);
		}
		if (s is ADCPROP_UPDATECRITERIA_ENUM)
		{
			return typeof(ADCPROP_UPDATECRITERIA_ENUM);
		}
		if (s is CommandTypeEnum)
		{
			return typeof(CommandTypeEnum);
		}
		if (s is ConnectModeEnum)
		{
			return typeof(ConnectModeEnum);
		}
		if (s is OLEDBProviderInfo)
		{
			return typeof(OLEDBProviderInfo);
		}
		if (s is StepLogRecords)
		{
			return typeof(StepLogRecords);
		}
		if (s is ZalriLio.DtsCompare.Interop.Ado2000.Properties)
		{
			return typeof(ZalriLio.DtsCompare.Interop.Ado2000.Properties);
		}
		if (s is IsolationLevelEnum)
		{
			return typeof(IsolationLevelEnum);
		}
		if (s is CompareEnum)
		{
			return typeof(CompareEnum);
		}
		if (s is ADCPROP_UPDATERESYNC_ENUM)
		{
			return typeof(ADCPROP_UPDATERESYNC_ENUM);
		}
		if (s is SchemaEnum)
		{
			return typeof(SchemaEnum);
		}
		if (s is ZalriLio.DtsCompare.Interop.Ado2000.Record)
		{
			return typeof(ZalriLio.DtsCompare.Interop.Ado2000.Record);
		}
		if (s is DTSIsolationLevel)
		{
			return typeof(DTSIsolationLevel);
		}
		// The Fields types are tested in the order Fields, Fields20, Fields15, so the first one
		// listed wins when an object matches several.
		if (s is Fields)
		{
			return typeof(Fields);
		}
		if (s is Fields20)
		{
			return typeof(Fields20);
		}
		if (s is Fields15)
		{
			return typeof(Fields15);
		}
		if (s is DTSBulkInsert_DataFileType)
		{
			return typeof(DTSBulkInsert_DataFileType);
		}
		if (s is SearchDirection)
		{
			return typeof(SearchDirection);
		}
		if (s is PackageRepository)
		{
			return typeof(PackageRepository);
		}
		if (s is ConnectionEventsVt)
		{
			return typeof(ConnectionEventsVt);
		}
		if (s is StreamTypeEnum)
		{
			return typeof(StreamTypeEnum);
		}
		if (s is StepLogRecord)
		{
			return typeof(StepLogRecord);
		}
		if (s is DTSSQLObjectType)
		{
			return typeof(DTSSQLObjectType);
		}
		if (s is DTSStepExecResult)
		{
			return typeof(DTSStepExecResult);
		}
		if (s is ObjectStateEnum)
		{
			return typeof(ObjectStateEnum);
		}
		// ADOConnectionConstruction is tested before ADOConnectionConstruction15, so an object
		// matching both resolves to the former.
		if (s is ADOConnectionConstruction)
		{
			return typeof(ADOConnectionConstruction);
		}
		if (s is ADOConnectionConstruction15)
		{
			return typeof(ADOConnectionConstruction15);
		}
		if (s is ExecuteSQLTask2)
		{
			return typeof(ExecuteSQLTask2);
		}
		if (s is ExecuteSQLTask)
		{
			return typeof(ExecuteSQLTask);
		}
		if (s is PackageLogRecord)
		{
			return typeof(PackageLogRecord);
		}
		if (s is ZalriLio.DtsCompare.Interop.Dts2000.Columns)
		{
			return typeof(ZalriLio.DtsCompare.Interop.Dts2000.Columns);
		}
		if (s is DTSTransformationSetOptions)
		{
			return typeof(DTSTransformationSetOptions);
		}
		if (s is MoveRecordOptionsEnum)
		{
			return typeof(MoveRecordOptionsEnum);
		}
		if (s is ConnectPromptEnum)
		{
			return typeof(ConnectPromptEnum);
		}
		if (s is StreamWriteEnum)
		{
			return typeof(StreamWriteEnum);
		}
		if (s is DTSStepPrecedenceBasis)
		{
			return typeof(DTSStepPrecedenceBasis);
		}
		if (s is OleDBProperties)
		{
			return typeof(OleDBProperties);
		}
		if (s is FieldAttributeEnum)
		{
			return typeof(FieldAttributeEnum);
		}
		if (s is DTSDesignerSettings)
		{
			return typeof(DTSDesignerSettings);
		}
		if (s is RecordOpenOptionsEnum)
		{
			return typeof(RecordOpenOptionsEnum);
		}
		if (s is StreamReadEnum)
		{
			return typeof(StreamReadEnum);
		}
		if (s is ADORecordsetConstruction)
		{
			return typeof(ADORecordsetConstruction);
		}
		// No match: GetProperties returns null for such an object, while GetRuntimeCallableWrapper
		// falls back to its runtime type.
		return null;
	}
}
