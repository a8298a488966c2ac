using System;
using System.Runtime.Serialization;
using ZalriLio.DtsCompare.Engine;

/// <summary>
/// This is a base implementation of <see cref="IPackageVersion"/>.
/// </summary>
[Serializable]
internal abstract class PackageVersionBase : IPackageVersion, ISerializable
{
	#region Private Data Members

	/// <summary>
	/// The package info is the only source of name, ids, description, dates and storage location;
	/// every identity property reads through it and fails if it is null.
	/// </summary>
	private IPackageInfo m_PackageInfo;

	/// <summary>
	/// Source and loader are not serialized, so after deserialization they are null and anything
	/// that calls the loader, such as IsLoaded or the load methods, cannot work until a new
	/// instance is built.
	/// </summary>
	[NonSerialized]
	private IPackageSource m_Source;

	[NonSerialized]
	private IPackageLoadSource m_Loader;

	private bool m_IsSelected;

	private PackageAccessProtection m_AccessProtection;

	private string m_Password;

	private bool m_NeedsPassword;

	private PackageLoaderException m_LoadException;

	/// <summary>
	/// True once IsPasswordCorrect has asked the loader or a load has succeeded, so the cached
	/// answer in m_IsPasswordCorrect is reused. Changing Password clears it.
	/// </summary>
	private bool m_PasswordUsedToGetPackage;

	private bool m_IsPasswordCorrect;

	#endregion

	#region Events

	/// <inheritdoc />
	public event EventHandler Loaded;

	/// <inheritdoc />
	public event EventHandler LoadingFailed;

	#endregion

	#region Construction

	/// <summary>
	/// Initialise a new instance of the <see cref="PackageVersionBase"/> class.
	/// </summary>
	/// <param name="info">The <see cref="IPackageInfo"/> that was used to find the package file.</param>
	/// <param name="source">The package source this package comes from.</param>
	/// <param name="loader">The <see cref="IPackageLoadSource"/> that loads the current package.</param>
	protected PackageVersionBase(IPackageInfo info, IPackageSource source, IPackageLoadSource loader)
	{
		m_PackageInfo = info;
		m_Source = source;
		m_Loader = loader;
	}

	/// <summary>
	/// Initialises a new instance of the <see cref="PackageVersionBase"/> class.
	/// </summary>
	/// <param name="info">The <see cref="SerializationInfo"/>.</param>
	/// <param name="context">The <see cref="StreamingContext"/>.</param>
	protected PackageVersionBase(SerializationInfo info, StreamingContext context)
	{
		// These keys must match GetObjectData exactly. The password-check cache is not stored, so
		// after deserialization it starts as false and is asked again.
		m_PackageInfo = info.GetValue("PackageInfo", typeof(IPackageInfo)) as IPackageInfo;
		m_IsSelected = info.GetBoolean("IsSelected");
		m_AccessProtection = (PackageAccessProtection)info.GetValue("AccessProtection", typeof(PackageAccessProtection));
		m_Password = info.GetString("Password");
		m_NeedsPassword = info.GetBoolean("NeedsPassword");
		m_LoadException = info.GetValue("LoadException", typeof(PackageLoaderException)) as PackageLoaderException;
	}

	/// <summary>
	/// Used by <see cref="SerializationInfo"/> to construct the object.
	/// </summary>
	/// <param name="info">The <see cref="SerializationInfo"/>.</param>
	/// <param name="context">The <see cref="StreamingContext"/>.</param>
	public void GetObjectData(SerializationInfo info, StreamingContext context)
	{
		info.AddValue("PackageInfo", m_PackageInfo);
		info.AddValue("IsSelected", m_IsSelected);
		info.AddValue("AccessProtection", m_AccessProtection);
		info.AddValue("Password", m_Password);
		info.AddValue("NeedsPassword", m_NeedsPassword);
		info.AddValue("LoadException", m_LoadException);
	}

	#endregion

	#region IPackage Interface

	/// <inheritdoc/>
	public string Name
	{
		get { return m_PackageInfo.Name; }
	}

	/// <inheritdoc/>
	public Guid PackageId
	{
		get { return m_PackageInfo.PackageID; }
	}

	/// <inheritdoc/>
	public Guid VersionId
	{
		get { return m_PackageInfo.VersionID; }
	}

	/// <inheritdoc/>
	public string Description
	{
		get { return m_PackageInfo.Description; }
	}

	/// <inheritdoc/>
	public DateTime CreationDate
	{
		get { return m_PackageInfo.CreationDate; }
	}

	/// <inheritdoc/>
	public object StorageLocation
	{
		get { return m_PackageInfo.StorageLocation; }
	}

	/// <inheritdoc/>
	public IPackageInfo PackageInfo
	{
		get { return m_PackageInfo; }
	}

	/// <inheritdoc/>
	public bool IsSelected
	{
		get { return m_IsSelected; }
		set { m_IsSelected = value; }
	}

	/// <inheritdoc/>
	public PackageAccessProtection AccessProtection
	{
		get { return m_AccessProtection; }
	}

	/// <summary>
	/// Sets the <see cref="AccessProtection"/> proeprty.
	/// </summary>
	/// <param name="accessProtection">The value to set the property to.</param>
	protected void SetAccessProtection(PackageAccessProtection accessProtection)
	{
		m_AccessProtection = accessProtection;
	}

	/// <inheritdoc/>
	public string Password
	{
		get { return m_Password; }
		set
		{
			// Setting the same password again keeps the cached password check and the
			// NeedsPassword flag. Only a real change clears them.
			if (value == m_Password) return;

			m_Password = value;
			m_NeedsPassword = false;
			m_PasswordUsedToGetPackage = false;
		}
	}

	/// <inheritdoc/>
	public bool NeedsPassword
	{
		get { return m_NeedsPassword; }
	}

	/// <summary>
	/// Sets the public <see cref="NeedsPassword"/> property.
	/// </summary>
	/// <param name="needsPassword">Whether this <see cref="IPackageVersion"/> needs password.</param>
	internal void SetNeedsPassword(bool needsPassword)
	{
		m_NeedsPassword = needsPassword;
	}

	/// <inheritdoc />
	public bool IsPasswordCorrect()
	{
		if (!m_PasswordUsedToGetPackage)
		{
			// The loader is asked only once per password. Later calls return the cached result
			// until Password changes or a load succeeds.
			m_IsPasswordCorrect = m_Loader.IsPasswordCorrect(this);
			m_PasswordUsedToGetPackage = true;
		}

		return m_IsPasswordCorrect;
	}

	/// <inheritdoc/>
	public bool FailedToLoad
	{
		get { return null != m_LoadException; }
	}

	/// <inheritdoc/>
	public PackageLoaderException LoadException
	{
		get { return m_LoadException; }
	}

	/// <summary>
	/// Sets the public <see cref="LoadException"/> property.
	/// </summary>
	/// <param name="loadException">The <see cref="PackageLoaderException"/> to set.</param>
	protected void SetLoadException(PackageLoaderException loadException)
	{
		m_LoadException = loadException;
	}

	/// <inheritdoc />
	public bool IsLoaded
	{
		get
		{
			return m_Loader.IsLoaded(this);
		}
	}

	/// <inheritdoc />
	/// <exception cref="IncorrectPackagePasswordException">Thrown if a package decryption or password error occurs (e.g. when the
	/// password is not provided and the package is protected, or the supplied password is incorrect).</exception>
	public ZalriLio.DtsCompare.ObjectModel.IWrapper QuickLoad(bool forceReload)
	{
		try
		{
			// IsLoaded is read before the load call, because afterwards it would always report
			// loaded and the first-load bookkeeping below would never run.
			bool isloaded = IsLoaded;
			ZalriLio.DtsCompare.ObjectModel.IWrapper result = m_Loader.QuickLoad(this, forceReload);

			if (!isloaded)
			{
				SetNeedsPassword(false);
				// A password that is not null is taken to mean protection, even if the package
				// would have opened without one.
				SetAccessProtection(null != Password ? PackageAccessProtection.PasswordProtected : PackageAccessProtection.None);
				m_IsPasswordCorrect = true;
				m_PasswordUsedToGetPackage = true;
			}
			return result;
		}
		catch (IncorrectPackagePasswordException)
		{
			// A password failure marks the version as needing a password before the exception is
			// rethrown, so callers can prompt and retry.
			SetNeedsPassword(true);
			SetAccessProtection(PackageAccessProtection.PasswordProtected);
			throw;
		}
	}

	/// <inheritdoc />
	/// <exception cref="IncorrectPackagePasswordException">Thrown if a package decryption or password error occurs (e.g. when the
	/// password is not provided and the package is protected, or the supplied password is incorrect).</exception>
	/// <exception cref="PackageLoaderException">Thrown when a problem (other than pasword error) occurs while loading the package.</exception>
	public ZalriLio.DtsCompare.ObjectModel.IWrapper FullLoad(bool forceReload)
	{
		// IsLoaded is captured before the try block so the Loaded event fires only on a first load
		// or a forced reload, never when a cached copy is returned.
		bool isloaded = IsLoaded;
		try
		{
			ZalriLio.DtsCompare.ObjectModel.IWrapper result = m_Loader.FullLoad(this, forceReload);

			// Set the password stuff, so we don't try loading it again
			SetNeedsPassword(false);
			SetAccessProtection(null != Password ? PackageAccessProtection.PasswordProtected : PackageAccessProtection.None);

			if (!isloaded || forceReload)
			{
				OnLoaded();
				m_IsPasswordCorrect = true;
				m_PasswordUsedToGetPackage = true;
			}
			return result;
		}
		catch (IncorrectPackagePasswordException e)
		{
			SetNeedsPassword(true);
			SetAccessProtection(PackageAccessProtection.PasswordProtected);
			OnLoadingFailed(e);
			throw;
		}
		catch (PackageLoaderException e)
		{
			OnLoadingFailed(e);
			throw;
		}
		catch (System.Runtime.InteropServices.COMException ce)
		{
			// Other failures are wrapped only to record them and raise LoadingFailed. The original
			// exception is rethrown, not the wrapper, so callers see the COM or general exception
			// itself.
			OnLoadingFailed(new PackageLoaderException(ce.Message, ce, this, ce.ErrorCode));
			throw;
		}
		catch (Exception e)
		{
			// The error code 0 marks a failure that did not come from COM.
			OnLoadingFailed(new PackageLoaderException(string.Format(resources.GetString("ERR_LOADINGPACKAGE"), Name, e.Message), e, this, 0));
			throw;
		}
	}

	/// <summary>
	/// Called when load successfully completes.
	/// </summary>
	protected void OnLoaded()
	{
		// A successful load clears any earlier failure, so FailedToLoad becomes false again.
		m_LoadException = null;

		if (null != Loaded)
		{
			Loaded(this, EventArgs.Empty);
		}
	}

	/// <summary>
	/// Called when loading fails.
	/// </summary>
	/// <param name="e">The reason loading failed.</param>
	protected void OnLoadingFailed(PackageLoaderException e)
	{
		// The failure is stored before handlers run, so a LoadingFailed handler can read
		// LoadException and FailedToLoad.
		m_LoadException = e;

		if (null != LoadingFailed)
		{
			LoadingFailed(this, EventArgs.Empty);
		}
	}

	#endregion

	#region Protected methods

	/// <summary>
	/// Gets the source of the package.
	/// </summary>
	/// <returns>The source of the package.</returns>
	protected IPackageSource GetPackageSource()
	{
		return m_Source;
	}

	/// <summary>
	/// Gets the <see cref="IPackageLoadSource"/> that loads the package.
	/// </summary>
	/// <returns>The <see cref="IPackageLoadSource"/>.</returns>
	protected IPackageLoadSource GetLoader()
	{
		return m_Loader;
	}

	#endregion

	#region Private Data Members

	private static readonly System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PackageVersionBase));

	#endregion
}
