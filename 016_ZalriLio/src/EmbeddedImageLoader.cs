/*
 * Loads images embedded as manifest resources, keeping one loader per assembly and one decoded
 * image per resource name. ForAssembly locks on the type while it finds or creates the loader, and
 * GetImage locks the loader while it reads its cache or decodes the image. Repeated requests
 * return the same Image object.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Collections;

class EmbeddedImageLoader
{
	public Image this[string resourceName]
	{
		get
		{
			return GetImage(resourceName);
		}
	}

	public static EmbeddedImageLoader Instance()
	{
		return ForAssembly( Assembly.GetExecutingAssembly() );
	}

	private static IDictionary programmeCache;
	public static EmbeddedImageLoader ForAssembly(Assembly source)
	{
		lock(typeof (EmbeddedImageLoader))
		{
			if (programmeCache == null)
			{
				programmeCache = new Hashtable();
			}
			EmbeddedImageLoader prog = (EmbeddedImageLoader) programmeCache[source];

			if (prog == null)
			{
				prog = new EmbeddedImageLoader(source);
				programmeCache[source] = prog;
			}
			return prog;
		}
	}

	protected EmbeddedImageLoader(Assembly source)
	{
		assembly = source;
		loadCache = new Hashtable();
	}

	private Assembly assembly;
	private IDictionary loadCache;
	public Image GetImage(string resourceName)
	{
		lock(this)
		{
			Image result = (Image)loadCache[resourceName];

			if (result == null)
			{
				System.IO.Stream stream = assembly.GetManifestResourceStream(resourceName);
				if (stream != null)
				{
					// Image.FromStream needs its stream to stay open for as long as the image is
					// used, so the resource is copied into memory and the resource stream can be
					// closed.
					System.IO.MemoryStream imageStream = new System.IO.MemoryStream();
					stream.CopyTo(imageStream);
					imageStream.Position = 0;
					result = System.Drawing.Image.FromStream(imageStream);
					try
					{
						stream.Close();
					}
					catch{}
					loadCache[resourceName] = result;
				}
			}

			if (result == null)
			{
				// A missing resource throws, naming the resource and the assembly.
				throw new NullReferenceException(string.Format("The requested resource image {0} could not be loaded from assembly {1}", resourceName, assembly.FullName));
			}

			return result;
		}
	}
}
