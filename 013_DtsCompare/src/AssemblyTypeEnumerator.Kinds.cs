using System;
using System.Reflection;

/// <summary>
/// The rest of AssemblyTypeEnumerator: filling the list from the public types of assemblies.
/// </summary>
internal partial class AssemblyTypeEnumerator
{
	/// <summary>Kinds of type to take: 1 classes, 2 interfaces, 4 value types (7 all).</summary>
	public AssemblyTypeEnumerator(AssemblyList assemblies, int kinds)
		: this()
	{
		foreach (Assembly assembly in assemblies)
		{
			foreach (Type type in assembly.GetExportedTypes())
			{
				if (((kinds & 1) != 0 && type.IsClass) || ((kinds & 2) != 0 && type.IsInterface) || ((kinds & 4) != 0 && type.IsValueType))
				{
					types.Add(type);
				}
			}
		}
	}
}
