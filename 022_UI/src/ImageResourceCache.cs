/*
 * Loads images embedded as manifest resources and caches them, with one cache per assembly.
 * ForAssembly creates or reuses the cache for an assembly from a static table. LoadImage, and
 * GetImage through it, decodes an image by resource name on first request and returns the same
 * Image instance afterwards.
 */
using System;
using System.IO;
using System.Drawing;
using System.Reflection;
using System.Collections;

[System.Reflection.DefaultMemberAttribute( "Item" )]
internal class ImageResourceCache
{
	/// <summary>
	/// Created lazily by the first ForAssembly call and only touched under the type lock.
	/// </summary>
	static IDictionary instances;
	Assembly assembly;
	IDictionary images;

	public static ImageResourceCache ForExecutingAssembly()
	{
		return ForAssembly(Assembly.GetExecutingAssembly());
	}

	public Image GetImage(string name)
	{
		return this.LoadImage(name);
	}

	public static ImageResourceCache ForAssembly(Assembly source)
	{
		// Without this lock, two threads asking for the same assembly could each build a separate
		// cache.
		lock ( typeof(ImageResourceCache) )
		{
			if ( null == instances )
			{
				instances = new
					Hashtable();
			}

			ImageResourceCache cache = (ImageResourceCache) instances[source];

			if ( null == cache )
			{
				cache = new
					ImageResourceCache( source );
				instances[source] = cache;
			}

			return cache;
		}
	}

	protected ImageResourceCache(Assembly source)
	{
		assembly = source;
		images = new
			Hashtable();
	}

	public Image LoadImage(string name)
	{
		lock ( this )
		{
			Image image = (Image) images[name];

			if ( null == image )
			{
				Stream stream = assembly.GetManifestResourceStream( name );

				if ( null != stream )
				{
					// Image.FromStream needs its stream for the image's lifetime, so the resource
					// is copied into a memory stream that stays with the image. This lets the
					// resource stream be closed.
					MemoryStream imageStream = new MemoryStream();
					stream.CopyTo( imageStream );
					imageStream.Position = 0;
					image = Image.FromStream( imageStream );
					
					try
					{
						stream.Close();
					}
					catch {}

					images[name] = image;
				}
			}

			// A missing resource leaves the image null. Failures are not cached, so each retry
			// reads the manifest again.
			if ( null == image )
				throw new NullReferenceException( string.Format( "The requested resource image {0} could not be loaded from assembly {1}", name, assembly.FullName ) );

			return image;
		}
	}
}
