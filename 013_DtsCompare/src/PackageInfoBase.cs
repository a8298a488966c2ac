using System;
using System.Globalization;
using System.Runtime.Serialization;
using System.Text;
using ZalriLio.DtsCompare.Engine;

/// <summary>
/// This class contains informaiton on packages that are known but
/// have not been loaded. This is the general implementation of a <see cref="IPackageInfo"/>.
/// </summary>
[Serializable]
internal abstract class PackageInfoBase : IPackageInfo
{
	#region Private Data Members

	private string name;

	private string description;

	private Guid packageID;

	private Guid versionID;

	private DateTime creationDate;

	/// <summary>
	/// Each "known" or "has" flag guards its value. The getter for that value throws until a
	/// matching setter has set the flag.
	/// </summary>
	private bool packageTypeKnown;

	private PackageType packageType;

	private PackageArchitecture packageArchitecture;

	private bool hasOwner;

	private bool isOwner;

	private string owner;

	private int packageFileSize;

	private bool encryptionStatusKnown;

	private bool isVersionEncrypted;

	private bool hasVersionSaveDate;

	private DateTime versionSaveDate;

	private SqlServerVersion serverVersion;

	private object storageLocation;

	/// <summary>
	/// The cached fingerprints are not serialized and are rebuilt on first use after
	/// deserialization.
	/// </summary>
	[NonSerialized]
	private string hash;

	[NonSerialized]
	private string halfHash;

	/// <summary>
	/// The culture defaults to the current UI culture of the thread that builds the object, unless
	/// SetCulture replaces it.
	/// </summary>
	private CultureInfo culture = CultureInfo.CurrentUICulture;

	/// <summary>
	/// This lock object is marked NonSerialized, so a deserialization callback recreates it on a
	/// deserialized instance.
	/// </summary>
	[NonSerialized]
	private object hashSync = new object();

	[OnDeserializing]
	private void OnDeserializingRecreateLock(StreamingContext context)
	{
		hashSync = new object();
	}

	#endregion

	#region Construction

	/// <summary>
	/// Initialise a new instance of an <see cref="PackageInfoBase"/> class.
	/// </summary>
	protected PackageInfoBase()
	{
	}

	#endregion

	#region Public Methods / Properties

	/// <inheritdoc/>
	public string Name
	{
		get { return name; }
	}

	/// <summary>
	/// Sets the <see cref="Name"/> property.
	/// </summary>
	/// <param name="name">The value to set the property to.</param>
	protected void SetName(string name)
	{
		this.name = name;
	}

	/// <inheritdoc/>
	public string Description
	{
		get { return description; }
	}

	/// <summary>
	/// Sets the <see cref="Description"/> property.
	/// </summary>
	/// <param name="description">The value to set the property to.</param>
	protected void SetDescription(string description)
	{
		this.description = description;
	}

	/// <inheritdoc/>
	public Guid PackageID
	{
		get { return packageID; }
	}

	/// <summary>
	/// Sets the <see cref="PackageID"/> property.
	/// </summary>
	/// <param name="packageId">The value to set the property to.</param>
	protected void SetPackageId(Guid packageId)
	{
		this.packageID = packageId;
	}

	/// <summary>
	/// Sets the <see cref="PackageID"/> property.
	/// </summary>
	/// <param name="packageId">The string representation of a GUID to set the property to.</param>
	protected void SetPackageIdText(string packageId)
	{
		// This throws FormatException if the text is not a valid GUID string.
		SetPackageId(new Guid(packageId));
	}

	/// <inheritdoc/>
	public Guid VersionID
	{
		get { return versionID; }
	}

	/// <summary>
	/// Sets the <see cref="VersionID"/> property.
	/// </summary>
	/// <param name="versionId">The value to set the property to.</param>
	protected void SetVersionId(Guid versionId)
	{
		this.versionID = versionId;
	}

	/// <summary>
	/// Sets the <see cref="VersionID"/> property.
	/// </summary>
	/// <param name="versionId">The string representation of a GUID to set the property to.</param>
	protected void SetVersionIdText(string versionId)
	{
		SetVersionId(new Guid(versionId));
	}

	/// <inheritdoc/>
	public DateTime CreationDate
	{
		get { return creationDate; }
	}

	/// <summary>
	/// Sets the <see cref="CreationDate"/> property.
	/// </summary>
	/// <param name="creationDate">The value to set the property to.</param>
	protected void SetCreationDate(DateTime creationDate)
	{
		this.creationDate = creationDate;
	}

	/// <inheritdoc />
	public bool IsPackageTypeKnown
	{
		get { return packageTypeKnown; }
	}

	private void CheckPackagetype()
	{
		if (!packageTypeKnown)
		{
			throw new PackageTypeUnknownException(string.Format(resources.GetString("ERR_UNKNOWNPACKAGETYPE"), Name), this);
		}
	}

	/// <inheritdoc />
	public PackageType PackageType
	{
		get
		{
			CheckPackagetype();
			return packageType;
		}
	}

	/// <summary>
	/// Sets the <see cref="PackageType"/> property.
	/// </summary>
	/// <param name="packageType">The value to set the property to.</param>
	protected void SetPackageType(PackageType packageType)
	{
		this.packageType = packageType;
		// Setting the type also marks it as known. There is no way to make it unknown again.
		this.packageTypeKnown = true;
	}

	/// <inheritdoc />
	public PackageArchitecture PackageArchitecture
	{
		get { return packageArchitecture; }
	}

	/// <summary>
	/// Sets the <see cref="PackageArchitecture"/> property.
	/// </summary>
	/// <param name="packageArchitecture">The value to set the property to.</param>
	protected void SetPackageArchitecture(PackageArchitecture packageArchitecture)
	{
		this.packageArchitecture = packageArchitecture;
	}

	/// <inheritdoc />
	public bool HasOwner
	{
		get { return hasOwner; }
	}

	private void CheckOwner()
	{
		if (!hasOwner)
		{
			throw new PackageHasNoOwnerException(string.Format(resources.GetString("ERR_PACKAGEHASNOOWNER"), Name), this);
		}
	}

	/// <inheritdoc />
	public bool IsOwner
	{
		get
		{
			CheckOwner();
			return isOwner;
		}
	}

	/// <summary>
	/// Sets the <see cref="IsOwner"/> property.
	/// </summary>
	/// <param name="isOwner">The value to set the property to.</param>
	protected void SetIsOwner(bool isOwner)
	{
		// SetIsOwner does not set hasOwner. IsOwner can be read only after SetOwner has been
		// called.
		this.isOwner = isOwner;
	}

	/// <inheritdoc />
	public string Owner
	{
		get
		{
			CheckOwner();
			return owner;
		}
	}

	/// <summary>
	/// Sets the <see cref="Owner"/> property.
	/// </summary>
	/// <param name="owner">The value to set the property to.</param>
	protected void SetOwner(string owner)
	{
		this.owner = owner;
		this.hasOwner = true;
	}

	/// <inheritdoc />
	public bool IsPackageDataSizeKnown
	{
		// A size of zero or less counts as unknown, so a real size of 0 cannot be stored as known.
		get { return packageFileSize > 0; }
	}

	private void CheckPackageDataSize()
	{
		if (!IsPackageDataSizeKnown)
		{
			throw new PackageDataSizeUnknownException(string.Format(resources.GetString("ERR_PACKAGEDATASIZEUNKNOWN"), Name), this);
		}
	}

	/// <inheritdoc />
	public int PackageDataSize
	{
		get
		{
			CheckPackageDataSize();
			return packageFileSize;
		}
	}

	/// <summary>
	/// Sets the <see cref="PackageDataSize"/> property.
	/// </summary>
	/// <param name="packageDataSize">The value to set the property to.</param>
	protected void SetPackageDataSize(int packageDataSize)
	{
		this.packageFileSize = packageDataSize;
	}

	/// <inheritdoc />
	public bool IsEncryptionStatusKnown
	{
		get { return encryptionStatusKnown; }
	}

	private void CheckEncryptionStatus()
	{
		if (!encryptionStatusKnown)
		{
			throw new PackageEncryptionStatusUnknownException(string.Format(resources.GetString("ERR_PACKAGEENRYPTIONSTATUSUNKONWN"), Name), this);
		}
	}

	/// <inheritdoc />
	public bool IsVersionEncrypted
	{
		get
		{
			CheckEncryptionStatus();
			return isVersionEncrypted;
		}
	}

	/// <summary>
	/// Sets the <see cref="IsVersionEncrypted"/> property.
	/// </summary>
	/// <param name="isVersionEncrypted">The value to set the property to.</param>
	internal void SetVersionEncrypted(bool isVersionEncrypted)
	{
		this.isVersionEncrypted = isVersionEncrypted;
		this.encryptionStatusKnown = true;
	}

	/// <inheritdoc />
	public bool HasVersionSaveDate
	{
		get { return hasVersionSaveDate; }
	}

	private void CheckVersionSaveDate()
	{
		if (!hasVersionSaveDate)
		{
			throw new NoVersionSaveDateException(string.Format(resources.GetString("ERR_NOVERSIONSAVEDATE"), Name), this);
		}
	}

	/// <inheritdoc />
	public DateTime VersionSaveDate
	{
		get
		{
			CheckVersionSaveDate();
			return versionSaveDate;
		}
	}

	/// <summary>
	/// Sets the <see cref="VersionSaveDate"/> property.
	/// </summary>
	/// <param name="versionSaveDate">The value to set the property to.</param>
	protected void SetVersionSaveDate(DateTime versionSaveDate)
	{
		this.versionSaveDate = versionSaveDate;
		this.hasVersionSaveDate = true;
	}

	/// <inheritdoc />
	public SqlServerVersion ServerVersion
	{
		get { return serverVersion; }
	}

	/// <summary>
	/// Sets the <see cref="ServerVersion"/> property.
	/// </summary>
	/// <param name="serverVersion">The value to set the property to.</param>
	protected void SetServerVersion(SqlServerVersion serverVersion)
	{
		this.serverVersion = serverVersion;
	}

	/// <inheritdoc />
	public object StorageLocation
	{
		get { return storageLocation; }
	}

	/// <summary>
	/// Sets the <see cref="StorageLocation"/> property.
	/// </summary>
	/// <param name="storageLocation">The value to set the property to.</param>
	protected void SetStorageLocation(object storageLocation)
	{
		this.storageLocation = storageLocation;
	}

	/// <inheritdoc />
	public CultureInfo Culture
	{
		get { return culture; }
	}

	/// <summary>
	/// Sets the <see cref="Culture"/> property.
	/// </summary>
	/// <param name="cultureInfo">The value to set the property to.</param>
	protected void SetCulture(CultureInfo cultureInfo)
	{
		this.culture = cultureInfo;
	}

	private static readonly System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PackageInfoBase));

	/// <inheritdoc/>
	public override string ToString()
	{
		return Name;
	}

	internal string ComputeFingerprint()
	{
		StringBuilder sb;
		string result;
		// The fingerprint is built once and cached. Calling a setter afterwards does not update
		// it, so all setters must run before the first call.
		lock (hashSync)
		{
			if (hash == null)
			{
				sb = new StringBuilder(200);
				sb.Append(name);
				sb.Append(description);
				sb.Append(packageID);
				sb.Append(versionID);
				sb.Append(creationDate.Ticks);
				// Each flag is appended before its optional value, so a missing value and an empty
				// value give different text.
				sb.Append(packageTypeKnown);
				if (packageTypeKnown)
				{
					sb.Append(packageType.ToString());
				}
				sb.Append(packageArchitecture.ToString());
				sb.Append(hasOwner);
				if (hasOwner)
				{
					sb.Append(isOwner);
					sb.Append(owner);
				}
				sb.Append(packageFileSize);
				sb.Append(encryptionStatusKnown);
				if (encryptionStatusKnown)
				{
					sb.Append(isVersionEncrypted);
				}
				sb.Append(hasVersionSaveDate);
				if (hasVersionSaveDate)
				{
					sb.Append(versionSaveDate.Ticks);
				}
				sb.Append(serverVersion.ToString());
				// Appending a null string adds nothing, so a null location and a location whose
				// text is empty give the same fingerprint.
				sb.Append(storageLocation == null ? null : storageLocation.ToString());
				sb.Append(culture.ToString());

				hash = sb.ToString();
			}
			result = hash;
		}
		return result;
	}

	internal string GetFingerprintHash()
	{
		string result;
		lock (hashSync)
		{
			if (halfHash == null)
			{
				// This is built from the cached fingerprint under the same lock. The lock can be
				// taken again here because it is held by the same thread.
				halfHash = Sha1Hasher.GetInstance(this).ComputeHashHex(ComputeFingerprint());
			}
			result = halfHash;
		}
		return result;
	}

	#endregion
}
