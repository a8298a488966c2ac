using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

using ZalriLio.DtsCompare.ObjectModel;

/// <summary>
/// The objects of this process that cannot be serialized (COM objects, the comparison factory):
/// a serialized result holds a <see cref="CachedObjectReference"/> in their place, which this
/// process can turn back into the object.
/// </summary>
internal sealed class GlobalState
{
	private static readonly GlobalState instance = new GlobalState();

	private readonly Guid session = Guid.NewGuid();
	private readonly Hashtable objectsById = new Hashtable();
	private readonly Hashtable idsByObject = new Hashtable(new ReferenceComparer());
	private long nextId;
	private IObjectFactory objectFactory;

	private GlobalState()
	{
	}

	internal static GlobalState GetInstance()
	{
		return instance;
	}

	/// <summary>
	/// The object factory of the engine of this session.
	/// </summary>
	internal IObjectFactory ObjectFactory
	{
		get { lock (this) { return objectFactory; } }
		set { lock (this) { objectFactory = value; } }
	}

	internal CachedObjectReference GetReference(object value)
	{
		lock (this)
		{
			object id = idsByObject[value];
			if (id == null)
			{
				id = ++nextId;
				idsByObject[value] = id;
				objectsById[id] = value;
			}
			return new CachedObjectReference(session, (long)id);
		}
	}

	/// <exception cref="ObjectNotCachedInThisSessionException">The reference was made by another
	/// session, or the object was released since.</exception>
	internal object CreateObject(CachedObjectReference reference)
	{
		lock (this)
		{
			object value = reference.Session == session ? objectsById[reference.Id] : null;
			if (value == null)
			{
				throw new ObjectNotCachedInThisSessionException();
			}
			return value;
		}
	}

	/// <summary>
	/// Releases every object held (when the engine is disposed).
	/// </summary>
	internal void Clear()
	{
		lock (this)
		{
			objectsById.Clear();
			idsByObject.Clear();
		}
	}

	private sealed class ReferenceComparer : IEqualityComparer
	{
		bool IEqualityComparer.Equals(object x, object y)
		{
			return ReferenceEquals(x, y);
		}

		public int GetHashCode(object obj)
		{
			return RuntimeHelpers.GetHashCode(obj);
		}
	}
}

/// <summary>
/// Stands, in serialized data, for an object held by <see cref="GlobalState"/>.
/// </summary>
[Serializable]
internal sealed class CachedObjectReference
{
	private readonly Guid session;
	private readonly long id;

	internal CachedObjectReference(Guid session, long id)
	{
		this.session = session;
		this.id = id;
	}

	internal Guid Session
	{
		get { return session; }
	}

	internal long Id
	{
		get { return id; }
	}

	internal static bool AreEqual(CachedObjectReference a, CachedObjectReference b)
	{
		if ((object)a == null || (object)b == null)
		{
			return (object)a == (object)b;
		}
		return a.session == b.session && a.id == b.id;
	}

	internal static bool AreNotEqual(CachedObjectReference a, CachedObjectReference b)
	{
		return !AreEqual(a, b);
	}
}

/// <summary>
/// The object a <see cref="CachedObjectReference"/> names is not held by this session.
/// </summary>
[Serializable]
internal class ObjectNotCachedInThisSessionException : ZalriLio.DtsCompare.Engine.DtsCompareEngineException
{
	internal ObjectNotCachedInThisSessionException()
	{
	}

	private ObjectNotCachedInThisSessionException(SerializationInfo info, StreamingContext context) : base(info, context)
	{
	}
}

/// <summary>
/// Attaches a wrapper read back from serialized data to the object factory of this session.
/// </summary>
internal sealed class SessionRegistrar
{
	internal void Register(ComWrapperBase wrapper)
	{
		wrapper.SetObjectFactory(GlobalState.GetInstance().ObjectFactory);
	}
}

/// <summary>
/// The session of an initialized engine.
/// </summary>
internal sealed class EngineSession
{
	private readonly DateTime started = DateTime.Now;

	internal DateTime Started
	{
		get { return started; }
	}
}
