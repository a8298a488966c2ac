namespace ZalriLio.Util
{
	public sealed class StringUtils
	{
		private StringUtils()
		{
		}

		/// <summary>
		/// True when the text is null, empty or white space only.
		/// </summary>
		public static bool IsBlankOrNull(string text)
		{
			return text == null || text.Trim().Length == 0;
		}
	}
}
