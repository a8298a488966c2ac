using System.Collections.Generic;
using System.Windows.Forms;
using ZalriLio.SQLTools.UI;
using Xunit;

// Against the PostgreSQL stand-in that .ci/run starts (stubs/postgres/pg start; login zalrilio/zalrilio).
public class ConnectionPickerTests
{
	class Picker : SqlConnectionSelectControl
	{
		public ImageComboBox Databases { get { return cboDatabase1; } }
	}

	// What the user does: log in, then Refresh in the database list's context menu.
	static List<string> RefreshDatabases(Picker picker, string password, out List<string> names)
	{
		picker.ApplyConnection("localhost", "", "zalrilio", password, false);
		List<string> messages = Dialogs.Run(() => Dialogs.Field<MenuItem>(picker, "menuItem3").PerformClick());
		names = new List<string>();
		foreach (object item in picker.Databases.Items)
			names.Add(item.ToString());
		return messages;
	}

	[Fact]
	public void RefreshListsTheServersDatabases()
	{
		using (Form form = new Form())
		{
			Picker picker = new Picker();
			form.Controls.Add(picker);
			form.Show();
			List<string> names;

			Assert.Empty(RefreshDatabases(picker, "zalrilio", out names));

			Assert.Equal("<Refresh>", names[0]);
			Assert.Contains("zalrilio", names);
			Assert.Contains("postgres", names);
		}
	}

	[Fact]
	public void ABadLoginIsReportedAndLeavesOnlyTheRefreshEntry()
	{
		using (Form form = new Form())
		{
			Picker picker = new Picker();
			form.Controls.Add(picker);
			form.Show();
			List<string> names;

			List<string> messages = RefreshDatabases(picker, "wrong", out names);

			Assert.Contains("zalrilio", Assert.Single(messages));
			Assert.Equal(new[] { "<Refresh>" }, names);
		}
	}
}
