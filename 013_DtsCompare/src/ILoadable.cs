/// <summary>
/// Reports whether an object has been fully loaded.
/// </summary>
internal interface ILoadable {
	bool IsFullyLoaded { get; }
}
