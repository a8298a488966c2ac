#pragma warning disable 1591

/// <summary>
///   Provides access to resources from the assembly.
/// </summary>
internal class ResourceImageCache {
    static System.Collections.IDictionary instances;
    
    System.Reflection.Assembly resourceAssembly;
    
    System.Collections.IDictionary resourceImages;

    public static ResourceImageCache ForExecutingAssembly()
    {
        return ForAssembly(System.Reflection.Assembly.GetExecutingAssembly());
    }
    public System.Drawing.Image GetImage(string resource) { return LoadImage(resource); }
    
    public static ResourceImageCache ForAssembly(System.Reflection.Assembly resources) {
        lock (typeof(ResourceImageCache)) {
            if ((instances == null)) {
                instances = new System.Collections.Hashtable();
            }
            
            var value = instances[resources];
            if (value == null) {
                value = new ResourceImageCache(resources);
                instances[resources] = value;
            }
            
            return value as ResourceImageCache;
        }
    }

    protected ResourceImageCache(System.Reflection.Assembly source) {
        this.resourceAssembly = source;
        resourceImages = new System.Collections.Hashtable();
    }
    
    public System.Drawing.Image LoadImage(string resourceName) {
        lock (this) {
            var resourceImage = (System.Drawing.Image)(resourceImages[resourceName]);
            if ((resourceImage == null)) {
                System.IO.Stream resourceStream = resourceAssembly.GetManifestResourceStream(resourceName);
                if ((resourceStream != null)) {
                    System.IO.MemoryStream imageStream = new System.IO.MemoryStream();
                    resourceStream.CopyTo(imageStream);
                    imageStream.Position = 0;
                    resourceImage = System.Drawing.Image.FromStream(imageStream);
                    try {
                        resourceStream.Close();
                    }
                    catch {}
                    
                    resourceImages[resourceName] = resourceImage;
                }
            }
            
            if ((resourceImage == null)) {
                throw new System.NullReferenceException(string.Format("The requested resource image {0} could not be loaded from assembly {1}", resourceName, resourceAssembly.FullName));
            }
            
            return resourceImage;
        }
    }
}

#pragma warning restore 1591
