/*
 * Keeps an ordered list of Type objects that admits only public top-level classes and interfaces:
 * AddType, InsertType and the indexer setter all pass through ValidateType, which throws
 * ArgumentException with a resource message otherwise. FilterByPatterns and SelectByNames never
 * change this list; they build new instances holding the chosen subset, matching each type by Name
 * or FullName as the caller asks.
 */
using System;
using System.Collections;
using System.Resources;
using System.Text.RegularExpressions;

[System.Serializable]
internal partial class AssemblyTypeEnumerator : System.Collections.ICollection, System.Collections.IEnumerable, System.ICloneable {
	private ArrayList types;

	#region AssemblyTypeEnumerator
	public AssemblyTypeEnumerator() {
		types = new ArrayList();
	}

	public AssemblyTypeEnumerator(AssemblyList assemblies)
		: this(assemblies, 7) {
	}

	public AssemblyTypeEnumerator(AssemblyTypeEnumerator list) {
		// ArrayList.Clone is shallow: the copy gets its own list, so adding or removing on one
		// instance leaves the other alone, but both refer to the same Type objects.
		types = list.types.Clone() as ArrayList;
	}
	#endregion

	#region Private Methods
	private void ValidateType(Type type, string paramName) {
		// Type.IsPublic is false for nested types, so even a public nested class is rejected;
		// structs and enums fail the class-or-interface test.
		if (!type.IsPublic || (!type.IsClass && !type.IsInterface)) {
			throw new System.ArgumentException(
				string.Format(resources.GetString("INVALID_TYPE"), type),
				paramName);
		}
	}
	#endregion

	#region Public Methods
	public void AddType(Type type) {
		ValidateType(type, "type");
		types.Add(type);
	}

	public void ClearTypes() {
		types.Clear();
	}

	public bool ContainsType(Type type) {
		return types.Contains(type);
	}

	public int IndexOfType(Type type) {
		return types.IndexOf(type);
	}

	public void InsertType(int index, Type type) {
		ValidateType(type, "type");
		types.Insert(index, type);
	}

	public void RemoveType(Type type) {
		types.Remove(type);
	}

	public void RemoveTypeAt(int index) {
		types.RemoveAt(index);
	}

	public void CopyTo(
		System.Array array, int index) {
		types.CopyTo(array, index);
	}
	#endregion

	#region Public Properties
	public int Count {
		get {
			return types.Count;
		}
	}

	public object SyncRoot {
		get {
			return types.SyncRoot;
		}
	}

	public bool IsSynchronized {
		get {
			return types.IsSynchronized;
		}
	}
	#endregion

	#region Public Indexers
	public Type this[int index] {
		get {
			return types[index] as Type;
		}
		set {
			ValidateType(value, "value");
			types[index] = value;
		}
	}
	#endregion

	#region IEnumerable
	public IEnumerator GetEnumerator() {
		return types.GetEnumerator();
	}
	#endregion

	#region ICloneable
	public object Clone() {
		return new AssemblyTypeEnumerator(this);
	}
	#endregion

	#region Internal Methods
	public AssemblyTypeEnumerator FilterByPatterns(
		ICollection includePatterns,
		ICollection excludePatterns,
		bool useFullName) {
		AssemblyTypeEnumerator result;
		Regex regex;
		Type type;
		int index, count;

		// No include patterns means starting from every type; otherwise only types matched by at
		// least one include pattern are kept, each once, grouped in pattern order.
		if (0 == includePatterns.Count) {
			result = new AssemblyTypeEnumerator(this);
		}
		else {
			result = new AssemblyTypeEnumerator();

			foreach (string pattern in includePatterns) {
				if (pattern != null) {
					regex = new Regex(pattern);
					for (index = 0, count = Count; index < count; ++index) {
						type = this[index];
						// IsMatch finds a match anywhere in the name unless the pattern is
						// anchored; the ContainsType check stops a type matched by two patterns
						// from appearing twice.
						if (regex.IsMatch(useFullName ? type.FullName : type.Name)
							&& !result.ContainsType(type)) {
							result.AddType(type);
						}
					}
				}
			}
		}

		foreach (string pattern in excludePatterns) {
			if (pattern != null) {
				regex = new Regex(pattern);
				// Walks backwards so RemoveTypeAt shifts only entries already checked; with [A, B,
				// C] and B removed at position 1, C at position 2 has already been visited.
				for (int position = result.Count - 1; position >= 0; --position) {
					type = result[position];
					if (regex.IsMatch(useFullName ? type.FullName : type.Name)) {
						result.RemoveTypeAt(position);
					}
				}
			}
		}

		return (result);
	}

	public AssemblyTypeEnumerator SelectByNames(
		ICollection names
	, bool useFullName
	) {
		AssemblyTypeEnumerator result = new AssemblyTypeEnumerator();
		string[] nameArray = new string[names.Count];
		// Copying into a string array means every element of names must be a string.
		names.CopyTo(nameArray, 0);

		for (int index = 0, count = Count; index < count; ++index) {
			Type type = this[index];
			// Exact, case-sensitive equality; the result keeps this list's order, not the order of
			// names.
			if (((IList)nameArray).Contains(useFullName ? type.FullName : type.Name)) {
				result.AddType(type);
			}
		}

		return (result);
	}
	#endregion

	private static readonly
		System.Resources.ResourceManager resources
		= new ResourceManager(typeof(AssemblyTypeEnumerator));
}
