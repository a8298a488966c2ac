/// <summary>
/// The rest of LruEntry: creation with its key and value.
/// </summary>
internal partial class LruEntry
{
	internal LruEntry(object key, object value)
	{
		this.key = key;
		this.value = value;
	}
}
