using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using ZalriLio.SQLTools.UI.MyComparisonProjects;
using Xunit;

public class ProjectConfigurationTests
{
	static List<string> Validate(IDataSource left, IDataSource right, out bool valid)
	{
		TestProject project = new TestProject();
		project.DataSource1 = left;
		project.DataSource2 = right;
		using (Form form = new Form())
		{
			ProjectConfigurationControl control = new ProjectConfigurationControl();
			form.Controls.Add(control);
			control.SetDataSourceFactory(new TestSourceFactory());
			control.LoadProject(project);
			form.Show();
			bool result = false;
			List<string> messages = Dialogs.Run(() => result = control.ValidateSources());
			valid = result;
			return messages;
		}
	}

	[Fact]
	public void ALiveDatabaseNeedsServerAndDatabase()
	{
		bool valid;
		List<string> messages = Validate(TestSourceFactory.Database("localhost", ""), TestSourceFactory.Database("localhost", "sales"), out valid);

		Assert.False(valid);
		Assert.Equal(new[] { Resources.GetString("Error.NeedServerAndDatabase") }, messages);
	}

	[Fact]
	public void ASnapshotNeedsAnExistingFileAndTheErrorNamesIt()
	{
		string file = Path.Combine(Path.GetTempPath(), "zl-ui-" + Guid.NewGuid().ToString("N") + ".snp");
		bool valid;
		List<string> messages = Validate(TestSourceFactory.Database("localhost", "sales"), TestSourceFactory.Snapshot(file), out valid);

		Assert.False(valid);
		Assert.Equal(new[] { string.Format(Resources.GetString("Error.SnapshotMissing"), file) }, messages);

		File.WriteAllText(file, "");
		try
		{
			Assert.Empty(Validate(TestSourceFactory.Database("localhost", "sales"), TestSourceFactory.Snapshot(file), out valid));
			Assert.True(valid);
		}
		finally
		{
			File.Delete(file);
		}
	}

	[Fact]
	public void ASnapshotWithoutAFileNameSaysWhichSide()
	{
		bool valid;
		List<string> messages = Validate(TestSourceFactory.Snapshot(""), TestSourceFactory.Database("localhost", "sales"), out valid);

		Assert.False(valid);
		Assert.Equal(new[] { Resources.GetString("Error.Snapshot1") }, messages);
	}
}
