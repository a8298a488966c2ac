using System.Collections;
using System.Collections.Generic;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Xunit;

public class OptionsPageTests
{
	// Opens the options dialog on a project's options and ticks "Back up first" in the page's grid.
	static OptionsForm OpenAndTickBackup(TestProject project)
	{
		OptionsForm form = new OptionsForm();
		form.Options = project.ProjectOptions;
		form.Show();
		GridView view = Dialogs.Field<GridView>(Dialogs.Field<ProjectOptionsPage>(form, "m_optionsPage"), "gridView1");
		GridColumn check = Dialogs.Field<GridColumn>(Dialogs.Field<ProjectOptionsPage>(form, "m_optionsPage"), "columnCheck");
		for (int row = 0; row < view.RowCount; row++)
		{
			if (((OptionListEntry)view.GetRow(row)).Title == "Back up first")
				view.SetRowCellValue(row, check, true);
		}
		return form;
	}

	[Fact]
	public void TheOptionsAreListedGroupedByTypeTickedAndTheChosenSetIsGivenBack()
	{
		TestProject project = new TestProject();
		using (OptionsForm form = OpenAndTickBackup(project))
		{
			GridView view = Dialogs.Field<GridView>(Dialogs.Field<ProjectOptionsPage>(form, "m_optionsPage"), "gridView1");
			List<string> rows = new List<string>();
			foreach (OptionListEntry entry in (IList)view.DataSource)
				rows.Add(entry.MainType + "/" + entry.SubType + ": " + entry.Title + (entry.Selected ? " [x]" : " [ ]"));
			List<string> groups = new List<string>();
			for (int handle = -1; view.IsValidRowHandle(handle); handle--)
				groups.Add(view.GetGroupRowDisplayText(handle));
			groups.Sort();

			Assert.Equal(new[] { "Compare/Text: Ignore case [x]", "Compare/Text: Ignore spaces [ ]", "Deploy/Safety: Back up first [x]" }, rows);
			Assert.Equal(new[] { "Compare", "Deploy", "Safety", "Text" }, groups);

			Dialogs.Field<SimpleButton>(form, "m_btnOK").PerformClick();
		}
		Assert.True(project.Options.Backup);
		Assert.True(project.Options.IgnoreCase);
		Assert.False(project.Options.IgnoreSpaces);
	}

	[Fact]
	public void CancelKeepsTheOptionsAsTheyWere()
	{
		TestProject project = new TestProject();
		using (OptionsForm form = OpenAndTickBackup(project))
		{
			Dialogs.Field<SimpleButton>(form, "m_btnCancel").PerformClick();
			form.Close();
		}
		Assert.False(project.Options.Backup);
		foreach (ZalriLio.SQLTools.UI.MyComparisonProjects.IOption option in project.ProjectOptions)
			Assert.Equal(option.Value, option.UnsavedValue);
	}
}
