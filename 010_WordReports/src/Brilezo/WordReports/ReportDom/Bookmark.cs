namespace Brilezo.WordReports.ReportDom
{
	/// <summary>
	/// A named position within the document to which hyperlinks can be pointed (<see cref="Hyperlink"/>).
	/// </summary>
	/// <remarks>Bookmark names are not case sensitive.</remarks>
	public class Bookmark : DomElement
	{
		/// <summary>
		/// The stored name is kept exactly as passed, with no case folding here.
		/// </summary>
		private string _Name = null;

		/// <summary>
		/// Creates a <see cref="Bookmark"/> instance using the provided bookmark name.
		/// </summary>
		/// <param name="name">Bookmark name.</param>
		public Bookmark(string name) : base()
		{
			_Name = name;
		}

		/// <summary>
		/// Bookmark name.
		/// </summary>
		public string Name
		{
			get
			{
				return _Name;
			}
		}
	}
}
