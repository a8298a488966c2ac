using System;
using System.Reflection;
using System.IO;
using System.Drawing;
using System.Collections;

namespace ZalriLio.SQLPackager.UI
{
	/// <summary>
	/// This class creates and caches Images and Icons from resource. This is a simple wrapper around a .NET resource
	/// that handles caching, to prevent .NET opening a new handle each time an image is used.
	/// </summary>
	[ DefaultMemberAttribute("Item") ] 
	internal class ImageResourceCache
	{
		#region [ Declarations ]
		/// <summary>
		/// One cache per assembly, keyed by the Assembly object and created lazily under a lock on
		/// the type.
		/// </summary>
		private static IDictionary caches;
		private Assembly assembly;
		private IDictionary images;

		public static ImageResourceCache Instance
		{
			get
			{
				return ImageResourceCache.ForAssembly(Assembly.GetExecutingAssembly());
			}
		}

		public Image GetImage(string resource)
		{
			return ResourceImage(resource);
		}

		/// <summary>
		/// Creates an ImageResourceCache from an Assembly. This function is thread safe.
		/// </summary>
		/// <param name="source">The assembly to create the cache from.</param>
		/// <returns>An ImageResourceCache instance.</returns>
		public static ImageResourceCache ForAssembly(Assembly source)
		{
			// Locking on the type object guards the shared map across threads; any other code that
			// locks on this type shares that lock.
			lock (typeof(ImageResourceCache))
			{
				if (caches == null)
				{
					caches = new Hashtable();
				}

				ImageResourceCache cache = (ImageResourceCache)caches[source];

				if (cache == null)
				{
					cache = new ImageResourceCache(source);
					caches[source] = cache;
				}

				return cache;
			}
		}

		/// <summary>
		/// Constructor - initializes the cache
		/// </summary>
		/// <param name="source">Assembly to create the cache from.</param>
		protected ImageResourceCache(Assembly source)
		{
			assembly = source;
			images = new Hashtable();
		}
		#endregion

		#region [ Functions ]
		/// <summary>
		/// Holds the instance lock for the whole lookup and load, so two threads never decode the
		/// same resource twice.
		/// </summary>
		public Image ResourceImage(string resource)
		{
			// Lock the cache when we're updating it
			//
			lock(this)
			{
				// See if we already have a cached version of this file...
				Image result = (Image) images[resource];
				
				// If not, then create the image from the cache
				if (result == null)
				{
					// Load the image
					Stream imageStream = assembly.GetManifestResourceStream(resource);

					// Check this image exists
					if (imageStream != null)
					{
						// Create a new image
						using (Image loaded = Image.FromStream(imageStream))
						{
							result = new Bitmap(loaded);
						}

						// Close this stream down
						try
						{
							// The stream is closed once the image has been copied into a
							// standalone bitmap that does not depend on it.
							imageStream.Close();
						}
						catch
						{
						}
						
						// Add into the cache
						images[resource] = result;
					}
				}

				// If the image is still null (incorrect resource reference), then create a dummy
				if (result == null)
					throw new NullReferenceException(string.Format("The requested resource image {0} could not be loaded from assembly {1}", resource, assembly.FullName));

				// And now just return the image
				return result;
			}
		}
		#endregion
	}
}
