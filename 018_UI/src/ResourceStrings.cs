using System.Resources;
using ZalriLio.SQLCompare.UI;

/// <summary>
/// The program's string table: one text per RESOURCES name, formatted with the arguments given.
/// Without arguments the text comes back as it stands, placeholders included.
/// </summary>
internal class ResourceStrings
{
	private static readonly ResourceManager manager = new ResourceManager("ZalriLio.SQLCompare.UI.Strings", typeof(ResourceStrings).Assembly);

	public static string Get(RESOURCES key, params object[] args)
	{
		string text = manager.GetString(key.ToString());
		if (args.Length == 0)
		{
			return text;
		}
		return string.Format(text, args);
	}
}
