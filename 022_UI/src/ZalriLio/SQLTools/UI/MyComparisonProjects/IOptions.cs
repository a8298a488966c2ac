using System.Collections;

namespace ZalriLio.SQLTools.UI.MyComparisonProjects
{
	///--<summary>
	/// A set of options; enumerates its IOption items.
	///</summary>
	public interface IOptions : IEnumerable
	{
	}
}
