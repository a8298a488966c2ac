using System.Resources;
using System.Windows.Forms;
using System.Xml;
using ZalriLio.DtsCompare.Engine;

/// <summary>
/// The dialogs the main window opens through the hub: the project's and the engine's options, the
/// help and the package passwords.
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
	/// Edits the engine's options (they belong to no project); OK gives them to the engine, which
	/// keeps them when it shuts down.
	/// </summary>
	public static void ShowEngineOptions(IWin32Window owner)
	{
		ResourceManager text = CreateResourceManager("MainForm");
		using (Form form = new Form())
		using (EngineOptionsPage page = new EngineOptionsPage())
		{
			FlowLayoutPanel buttons = new FlowLayoutPanel();
			buttons.FlowDirection = FlowDirection.RightToLeft;
			buttons.Dock = DockStyle.Bottom;
			buttons.Height = 36;
			Button ok = new Button(), cancel = new Button();
			ok.Text = text.GetString("Button.OK");
			ok.DialogResult = DialogResult.OK;
			cancel.Text = text.GetString("Button.Cancel");
			cancel.DialogResult = DialogResult.Cancel;
			buttons.Controls.AddRange(new Control[] { cancel, ok });
			form.ClientSize = new System.Drawing.Size(page.Width, page.Height + buttons.Height);
			page.Dock = DockStyle.Fill;
			form.Controls.Add(page);
			form.Controls.Add(buttons);
			form.Text = page.Caption;
			form.StartPosition = FormStartPosition.CenterParent;
			form.AcceptButton = ok;
			form.CancelButton = cancel;
			if (form.ShowDialog(owner) == DialogResult.OK)
			{
				page.SaveOptions();
			}
		}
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

	/// <summary>
	/// Before a pair loads, each encrypted version of it needs its password: one the project
	/// remembers, else one the password dialog adds. Returns false (and loads nothing) when the
	/// dialog is cancelled or its password is wrong.
	/// </summary>
	public static bool EnsurePasswords()
	{
		return (GetLeftPackage() == null || EnsurePassword(GetLeftPackage(), GetLeftPackage().LeftPackage, GetLeftVersion()))
			&& (GetRightPackage() == null || EnsurePassword(GetRightPackage(), GetRightPackage().RightPackage, GetRightVersion()));
	}

	private static bool EnsurePassword(ComparisonItem item, IPackage package, IPackageVersion version)
	{
		if (package == null || version == null || UsePassword(item, package, version))
		{
			return true;
		}
		PackagePasswordForm form = new PackagePasswordForm();
		form.ShowForPackage(item, package, version, GetCurrentProject().PasswordCollection);
		bool entered = form.ShowDialog(mainForm) == DialogResult.OK;
		form.Dispose();
		if (entered && !UsePassword(item, package, version))
		{
			ShowError(string.Format(resources.GetString("Password.Wrong"), item.Name));
			return false;
		}
		return entered;
	}

	/// <summary>
	/// A version neither encrypted nor known to need a password needs nothing; else it takes the
	/// first password the project keeps for it that opens it. False when none does.
	/// </summary>
	public static bool UsePassword(ComparisonItem item, IPackage package, IPackageVersion version)
	{
		if (!(version.PackageInfo.IsVersionEncrypted || version.NeedsPassword) || (version.Password != null && version.IsPasswordCorrect()))
		{
			return true;
		}
		string side = package == item.GetSourcePackage() ? Strings.SourceIdUpper() : Strings.TargetIdUpper();
		foreach (PasswordEntry entry in GetCurrentProject().PasswordCollection.GetPasswordsFor(side, item.SourceName, version))
		{
			version.Password = entry.GetPassword();
			if (version.IsPasswordCorrect())
			{
				return true;
			}
		}
		version.Password = null;
		return false;
	}
}
