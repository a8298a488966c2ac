using System;
using System.IO;
using ZalriLio.SQLCompare.Engine;
using ZalriLio.SQLPackager.Common;
using Xunit;
using Project = ZalriLio.SQLPackager.Common.Project;

public class ProjectTests
{
	[Fact]
	public void ASavedProjectLoadsBackEqualAndItsCloneIsIndependent()
	{
		string file = Path.Combine(Path.GetTempPath(), "zl_pkg_" + Guid.NewGuid().ToString("N") + ".spp");
		Project project = new Project();
		project.FileName = file;
		project.ConnectionProperties1.ServerName = "localhost";
		project.ConnectionProperties1.DatabaseName = "shop";
		project.PackageType = PackageType.DotNetCSharpLibrary;
		project.PackageInfoNewCollation = "Latin1_General_CI_AS";
		project.DatabaseObjects.Add(new DatabaseObject(ObjectType.Table, "[dbo].[t]", ZalriLio.SQLPackager.Common.DifferenceType.Create) { IncludeInPackage = true });
		try
		{
			project.SaveToDisk();
			Project loaded = Project.LoadFromDisk(file);
			Assert.True(loaded.IsEqualToProject(project));
			Assert.Null(loaded.ConnectionProperties2.DatabaseName);
			Assert.True(loaded.DatabaseObjects["[dbo].[t]"].IncludeInPackage);

			Project clone = (Project)loaded.Clone();
			clone.ConnectionProperties1.DatabaseName = "other";
			Assert.False(clone.IsEqualToProject(loaded));
			Assert.Equal("shop", loaded.ConnectionProperties1.DatabaseName);
		}
		finally
		{
			File.Delete(file);
		}
	}
}
