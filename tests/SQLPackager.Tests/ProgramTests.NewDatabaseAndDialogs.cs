using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ActiproSoftware.TabStripPanel;
using DevExpress.XtraBars;
using ZalriLio.SQL.Controls;
using Xunit;

// More jobs of the SQL Packager window: a package for a new database, help, package info, options.
public partial class ProgramTests
{
	[Fact]
	public void ForANewDatabaseTheScriptsInsertTheTickedTablesRowsAndTheSummarySaysWhatTheSchemaScriptDoes()
	{
		using (PackageWizardForm wizard = ChooseDatabases(false))
		{
			Click(wizard, "&Next >");
			Click(wizard, "&Next >");
			Assert.Contains("INSERT INTO [public].[customers] ([id], [name]) VALUES (3, N'Cy')", Field<LargeTextBox>(wizard, "outputTextBox").ExecutionBlock.ToString());
			Assert.Contains("Schema:\nCreate Table [public].[customers]\n", Field<RichTextBox>(wizard, "messageBox").Text);
		}
	}

	[Fact]
	public void HelpSaysTheHelpViewerIsMissing()
	{
		MainForm form = Start();
		List<string> message = CloseMessageBoxes();
		Call(Field<BarLargeButtonItem>(form, "barLargeButtonItemHelp"), "OnClick");
		Assert.Contains("Help can't be shown: the Windows help viewer (hhctrl.ocx) is missing.", message);
		form.Dispose();
	}

	[Fact]
	public void PackageInfoListsAreHighEnoughForTheirRows()
	{
		Start();
		using (PackageInfoForm info = new PackageInfoForm(CurrentProject.Project))
		{
			foreach (string name in new string[] { "comboBoxCollation", "comboBoxRecoveryMode" })
			{
				ComboBox list = Field<ComboBox>(info, name);
				Assert.True(list.ItemHeight >= TextRenderer.MeasureText(list.Items[1].ToString(), list.Font).Height, name);
			}
		}
	}

	[Fact]
	public void DefaultOnTheDataTabShowsEveryDefaultOptionTicked()
	{
		Start();
		using (SettingsForm settings = new SettingsForm())
		{
			settings.Show();
			Field<FitTabStripPanel>(settings, "fitTabStripPanelOptions").SelectedIndex = 1;
			Application.DoEvents();
			Call(settings, "buttonDefault_Click", null, System.EventArgs.Empty);
			Application.DoEvents();
			// What the screen shows: the box of the last option as that of the first.
			CheckedListBox data = Field<CheckedListBox>(settings, "checkedListBoxData");
			Rectangle first = data.RectangleToScreen(data.GetItemRectangle(0)), last = data.RectangleToScreen(data.GetItemRectangle(2));
			using (Bitmap screen = new Bitmap(first.Height, last.Bottom - first.Top))
			{
				using (Graphics graphics = Graphics.FromImage(screen))
					graphics.CopyFromScreen(first.Location, Point.Empty, screen.Size);
				for (int x = 0; x < first.Height; x++)
					for (int y = 0; y < first.Height; y++)
						Assert.Equal(screen.GetPixel(x, y), screen.GetPixel(x, y + last.Top - first.Top));
			}
		}
	}
}
