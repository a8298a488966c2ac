using System;
using System.Reflection;

/// <summary>
/// Factory class for constructing AppDomains without knowing the name of the Loading Assembly.
/// </summary>
internal class AppDomainFactory
{
    // We need a lock object
    private readonly object counterLock = new object();

    /// <summary>
    /// The single instance of the factory.
    /// </summary>
    private static AppDomainFactory instance = null;

    /// <summary>
    /// Since the factory is a singleton we need a lock object.
    /// </summary>
    private static readonly object instanceLock = new object();

    /// <summary>
    /// The number of appdomains created for this instance of the factory.
    /// </summary>
    private int domainCount = 0;

    /// <summary>
    /// Returns the single instance of the <see cref="AppDomainFactory"/>.
    /// </summary>
    /// <param name="o">An unused argument.</param>
    /// <returns>The single instance of the <see cref="AppDomainFactory"/></returns>
    internal static AppDomainFactory GetInstance(object o)
    {
        AppDomainFactory appDomainFactory;
        // Creation happens under the lock so that concurrent first calls still produce only one
        // instance.
        lock (instanceLock)
        {
            if (AppDomainFactory.instance == null)
            {
                AppDomainFactory.instance = new AppDomainFactory ();
            }
            appDomainFactory = AppDomainFactory.instance;
        }
        return appDomainFactory;
    }

    private AppDomainFactory ()
    {
    }

    /// <summary>
    /// Creates a new AppDomain with the current AppDomain's evidence and setup and loads the executing assembly into it.
    /// </summary>
    /// <returns>A new AppDomain</returns>
    internal AppDomain CreateIsolatedDomain()
    {
        int seed;
        // The counter is taken under the lock so that each domain gets a distinct name, such as
        // "AppDomainFactory domain 0", then "domain 1".
        lock (this.counterLock)
        {
            seed = domainCount++;
        }

        AppDomain currentDomain = AppDomain.CurrentDomain;
        // The new domain copies the current domain's evidence and setup, so it resolves assemblies
        // from the same base.
        AppDomain newAppDomain = AppDomain.CreateDomain(string.Format("AppDomainFactory domain {0}", seed), currentDomain.Evidence, currentDomain.SetupInformation);
        newAppDomain.Load (Assembly.GetExecutingAssembly ().GetName ());
        return newAppDomain;
    }

    /// <summary>
    /// Unloads the AppDomain created by the factory.
    /// </summary>
    /// <param name="appDomain">The AppDomain to unload.</param>
    internal void UnloadDomain(AppDomain appDomain)
    {
        AppDomain.Unload(appDomain);
        // The collection runs after unloading so that objects released by the unloaded domain are
        // reclaimed at once.
        GC.Collect();
    }
}
