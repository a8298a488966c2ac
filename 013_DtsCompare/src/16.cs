/// <summary>
/// Signature for status notifications that carry a FilterTypeArgs payload.
/// </summary>
internal delegate void StatusEventHandler(object source, FilterTypeArgs args);
