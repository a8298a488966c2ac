/// <summary>
/// Pairs a type with one collection property name; GetIgnoredCollections uses it to leave that
/// property out of the AddCollections branch for exactly that type.
/// </summary>
internal class CollectionMapping
{
	private System.Type comType;
	private string collectionName;


	public CollectionMapping( System.Type comType, string collectionName )
	{
		this.comType = comType;
		this.collectionName = collectionName;
	}

	public System.Type ComType
	{
		get
		{
			return comType;
		}
	}

	public string CollectionName
	{
		get
		{
			return collectionName;
		}
	}
}
