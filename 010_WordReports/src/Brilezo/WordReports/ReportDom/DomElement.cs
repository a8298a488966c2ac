namespace Brilezo.WordReports.ReportDom
{
	/// <summary>
	/// Ancestor of all document model elements.
	/// </summary>
	public class DomElement
	{
		public DomElement()
		{
		}
	}
}
