using ZalriLio.SQL.Grids;
using Xunit;

public class CheckBoxCellTests
{
	[Fact]
	public void SelectingTogglesAndRaisesValueChanged()
	{
		CheckBoxCell cell = new CheckBoxCell(false);
		int raised = 0;
		cell.OnValueChanged += delegate { raised++; };
		cell.Selected();
		Assert.True(cell.Checked);
		cell.Checked = true;
		Assert.Equal(1, raised);
	}
}
