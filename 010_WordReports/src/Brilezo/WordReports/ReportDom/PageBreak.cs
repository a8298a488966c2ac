/*
 * A DOM element that marks a page break and carries no data, not even a font.
 */
namespace Brilezo.WordReports.ReportDom
{
	public class PageBreak : DomElement
	{
		public PageBreak()
		{
		}
	}
}
