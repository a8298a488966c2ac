/*
 * Keeps an ordered list of Assembly objects in an ArrayList and exposes list operations,
 * enumeration and cloning over it. Clone goes through the copy constructor, which makes a shallow
 * copy of the ArrayList. The two lists can then be changed independently while still holding the
 * same Assembly objects. ContainsAssemblyOf tests whether the assembly that defines a given type
 * is in the list.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Reflection.Emit;

[Serializable]
internal class AssemblyList : System.ICloneable, System.Collections.IEnumerable
{
	private System.Collections.IList assemblies;

	public AssemblyList()
	{
		this.assemblies = new System.Collections.ArrayList();
	}

	public AssemblyList( AssemblyList source )
	{
		// Both constructors create an ArrayList, so the cast always succeeds; ArrayList.Clone
		// copies the element references but not the assemblies themselves.
		this.assemblies = ( source.assemblies as System.Collections.ArrayList ).Clone() as System.Collections.IList;
	}

	public void Add( System.Reflection.Assembly assembly )
	{
		this.assemblies.Add( assembly );
	}

	public void Clear()
	{
		this.assemblies.Clear();
	}

	public bool Contains( System.Reflection.Assembly assembly )
	{
		return this.assemblies.Contains( assembly );
	}

	public int IndexOf( System.Reflection.Assembly assembly )
	{
		return this.assemblies.IndexOf( assembly );
	}

	public void Insert( int index, System.Reflection.Assembly assembly )
	{
		this.assemblies.Insert( index, assembly );
	}

	public void Remove( System.Reflection.Assembly assembly )
	{
		this.assemblies.Remove( assembly );
	}

	public void RemoveAt( int index )
	{
		this.assemblies.RemoveAt( index );
	}

	public int Count
	{
		get
		{
			return this.assemblies.Count;
		}
	}

	public System.Reflection.Assembly this[ int index ]
	{
		get
		{
			// Only Assembly values can be added or set through this class's members, so this cast
			// yields the stored assembly.
			return ( this.assemblies[index] as System.Reflection.Assembly );
		}
		set
		{
			this.assemblies[ index ] = value;
		}
	}


	public System.Collections.IEnumerator GetEnumerator()
	{
		return this.assemblies.GetEnumerator();
	}

	public object Clone()
	{
		return new AssemblyList( this );
	}

	/// <summary>
	/// Checks membership by the assembly that declares the type, using the list's equality-based
	/// Contains.
	/// </summary>
	public bool ContainsAssemblyOf( System.Type type )
	{
		return this.Contains( type.Assembly );
	}
}
