/// <summary>
/// Delegate for handlers receiving a filter type status event with its source.
/// </summary>
internal delegate void FilterTypeStatusEventHandler(object source, FilterTypeArgs args);
