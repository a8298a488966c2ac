using System.Windows.Forms;
using System.Xml;

/// <summary>
/// The dialogs the main window opens through the hub: the project's options and the help.
/// </summary>
internal partial class ComparisonApp
{
	/// <summary>
	/// Edits the current project's options.
	/// </summary>
	public static void ShowOptions(IWin32Window owner)
	{
		if (GetCurrentProject() == null)
		{
			return;
		}
		OptionsForm form = new OptionsForm();
		form.Options = GetCurrentProject().ProjectOptions;
		form.ShowDialog(owner);
		form.Dispose();
	}

	/// <summary>
	/// The program's short help: what each command does.
	/// </summary>
	public static void ShowHelp(IWin32Window owner)
	{
		MessageBox.Show(owner, resources.GetString("Help.Text"), GetApplicationName(), MessageBoxButtons.OK, MessageBoxIcon.Information);
	}

	/// <summary>
	/// Writes which program and version made the XML document.
	/// </summary>
	public static void AddXmlCreatedWithLine(XmlWriter writer, int version)
	{
		writer.WriteStartElement("createdWith");
		writer.WriteAttributeString("application", GetApplicationName());
		writer.WriteAttributeString("version", GetVersionText());
		writer.WriteAttributeString("formatVersion", version.ToString());
		writer.WriteEndElement();
	}
}
