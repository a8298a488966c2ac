/// <summary>
/// The state a results grid or the report wizard keeps while it exports; it holds nothing yet.
/// </summary>
internal class ExportState
{
}
