/*
 * Maps run-time callable wrapper interop types to the types the filtering code uses in their
 * place. The numbered ADO interface variants map to their Command, Connection, Field, Recordset
 * and ADOConnectionConstruction types, and the DTS types map to their counterparts such as
 * Package2 and Step2. A single instance is built lazily under a lock and shared by every caller.
 * GetEquivalentType looks a type up and falls back to the type itself, and RuntimeWrapperTypes
 * exposes the mapped keys for enumeration.
 */
using System;
using System.Collections;

using ZalriLio.DtsCompare.Interop.Ado2000;
using ZalriLio.DtsCompare.Interop.Dts2000;
using DTS = ZalriLio.DtsCompare.Interop.Dts2000;
using ADOCommand = ZalriLio.DtsCompare.Interop.Ado2000.Command;
using ADOCommand15 = ZalriLio.DtsCompare.Interop.Ado2000.Command15;
using ADOCommand25 = ZalriLio.DtsCompare.Interop.Ado2000.Command25;
using ADOConnection = ZalriLio.DtsCompare.Interop.Ado2000.Connection;
using ADOConnection15 = ZalriLio.DtsCompare.Interop.Ado2000.Connection15;
using ADOConnectionConstruction15 = ZalriLio.DtsCompare.Interop.Ado2000.ADOConnectionConstruction15;
using ADOField15 = ZalriLio.DtsCompare.Interop.Ado2000.Field15;
using ADORecordset15 = ZalriLio.DtsCompare.Interop.Ado2000.Recordset15;

namespace ZalriLio.DtsCompare.Comparison.Filter
{
	/// <summary>
	/// Used to map run-time callable wrapper types to our equivalents.
	/// </summary>
	/// <remarks>
	/// This is a singleton class.
	/// </remarks>
	[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
	public class TypeEquivalencyMap
	{
		/// <summary>
		/// Exists so that its Type object can serve as the lock target; the private constructor
		/// prevents instances.
		/// </summary>
		private class LockObject
		{
			private LockObject()
			{
			}
		}

		/// <summary>
		/// Null until the first GetTypeEquivalencyMap call creates it.
		/// </summary>
		private static TypeEquivalencyMap m_Singleton;
		/// <summary>
		/// Keys are wrapper types and values are their equivalents. Several keys can share one
		/// value: ADOCommand15 and ADOCommand25 both map to ADOCommand.
		/// </summary>
		private IDictionary m_MappingToNonRuntimeClasses;

		
		/// <summary>
		/// Get the one singleton copy of this equivalency map.
		/// </summary>
		/// <param name="owner">A non-null reference.</param>
		public static TypeEquivalencyMap GetTypeEquivalencyMap(object owner)
		{
			// The lock stops two concurrent first callers from each building a map; the owner
			// argument is not used.
			lock (typeof (LockObject))
			{
				if (m_Singleton == null)
				{
					m_Singleton = new TypeEquivalencyMap ();
				}

				return m_Singleton;
			}
		}

		private TypeEquivalencyMap()
		{
			// Hashtable.Add throws on a duplicate key, so each wrapper type may appear only once
			// below.
			m_MappingToNonRuntimeClasses = new Hashtable();
			m_MappingToNonRuntimeClasses.Add(typeof(ADOCommand15), typeof(ADOCommand));
			m_MappingToNonRuntimeClasses.Add(typeof(ADOCommand25), typeof(ADOCommand));
			m_MappingToNonRuntimeClasses.Add(typeof(ADOConnection15), typeof(ADOConnection));
			m_MappingToNonRuntimeClasses.Add(typeof(ADOField15), typeof(Field));
			m_MappingToNonRuntimeClasses.Add(typeof(Field20), typeof(Field));
			m_MappingToNonRuntimeClasses.Add(typeof(ADORecordset15), typeof(Recordset));
			m_MappingToNonRuntimeClasses.Add(typeof(Recordset20), typeof(Recordset));
			m_MappingToNonRuntimeClasses.Add(typeof(Recordset21), typeof(Recordset));
			m_MappingToNonRuntimeClasses.Add(typeof(ADOConnectionConstruction15), typeof(ADOConnectionConstruction));

			// The DTS alias keeps names such as Connection, which both imported namespaces
			// declare, unambiguous.
			m_MappingToNonRuntimeClasses.Add(typeof(DTS.Connection), typeof(Connection2));
			m_MappingToNonRuntimeClasses.Add(typeof(DTS.CreateProcessTask), typeof(CreateProcessTask2));
			m_MappingToNonRuntimeClasses.Add(typeof(DTS.DataDrivenQueryTask), typeof(DataDrivenQueryTask2));
			m_MappingToNonRuntimeClasses.Add(typeof(DTS.DataPumpTask), typeof(DataPumpTask2));
			m_MappingToNonRuntimeClasses.Add(typeof(DTS.ExecuteSQLTask), typeof(ExecuteSQLTask2));
			m_MappingToNonRuntimeClasses.Add(typeof(DTS.GlobalVariable), typeof(GlobalVariable2));
			m_MappingToNonRuntimeClasses.Add(typeof(DTS.OleDBProperty), typeof(OleDBProperty2));
			m_MappingToNonRuntimeClasses.Add(typeof(DTS.Package), typeof(Package2));
			m_MappingToNonRuntimeClasses.Add(typeof(DTS.Step), typeof(Step2));
			m_MappingToNonRuntimeClasses.Add(typeof(DTS.TransferObjectsTask), typeof(TransferObjectsTask2));
			m_MappingToNonRuntimeClasses.Add(typeof(DTS.Transformation), typeof(Transformation2));
		}
        
		/// <summary>
		/// Get all the run-time callable wrapper types that have an equivalent type.
		/// </summary>
		internal ICollection RuntimeWrapperTypes
		{
			get
			{
				// Each key here maps to a different type, so GetEquivalentType changes every one
				// of them.
				return m_MappingToNonRuntimeClasses.Keys;
			}
		}


		/// <summary>
		/// Get the equivalent re-defined type to the one specified, or the type
		/// given for the parameter if no equivalent was found.
		/// </summary>
		public Type GetEquivalentType(Type runtimeCallableWrapper)
		{
			// A missing key makes the indexer return null. For example, DTS.Step yields Step2,
			// while Step2 itself is not a key and is returned unchanged below.
			Type type = m_MappingToNonRuntimeClasses [runtimeCallableWrapper] as Type;
			if (type != null)
			{
				return type;
			}
            
			return runtimeCallableWrapper;
		}
	}
}
