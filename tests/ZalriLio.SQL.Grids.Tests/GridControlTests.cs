using System.Drawing;
using System.Windows.Forms;
using ZalriLio.SQL.Grids;
using Xunit;

public class GridControlTests
{
	class ClickableGridControl : GridControl
	{
		public void Click(int x, int y)
		{
			MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, x, y, 0);
			OnMouseDown(e);
			OnMouseUp(e);
		}
	}

	[Fact]
	public void ShowsGridAndRaisesGridCellSelected()
	{
		ColumnCollection columns = new ColumnCollection();
		columns.Add(new Column("Name", 100));
		columns.Add(new Column("Included", 60));
		FixedGrid grid = new FixedGrid(columns, 3);
		for (int row = 0; row < 3; row++)
		{
			grid.SetGridCell(0, row, new GridCell("row " + row));
			grid.SetGridCell(1, row, new CheckBoxCell(false));
		}

		using (Form form = new Form())
		{
			ClickableGridControl control = new ClickableGridControl();
			control.Dock = DockStyle.Fill;
			form.ClientSize = new Size(300, 200);
			form.Controls.Add(control);
			control.Grid = grid;
			form.Show();
			Application.DoEvents();

			using (Bitmap bitmap = new Bitmap(control.Width, control.Height))
			{
				control.DrawToBitmap(bitmap, new Rectangle(0, 0, control.Width, control.Height));
				// Cells are painted on the window background; past the last column is the empty workspace.
				Assert.Equal(SystemColors.Window.ToArgb(), bitmap.GetPixel(150, 65).ToArgb());
				Assert.Equal(SystemColors.AppWorkspace.ToArgb(), bitmap.GetPixel(250, 150).ToArgb());
			}

			GridCellSelectedEventArgs selected = null;
			control.GridCellSelected += delegate(object sender, System.EventArgs e) { selected = (GridCellSelectedEventArgs)e; };

			control.Click(130, 50);
			Assert.Equal(1, selected.Column);
			Assert.Equal(1, selected.Row);
			Assert.Same(grid[1, 1], selected.GridCell);
			Assert.True(((CheckBoxCell)grid[1, 1]).Checked);

			control.SelectedCell = new SelectedCell(0, 2);
			Assert.Equal(0, selected.Column);
			Assert.Equal(2, selected.Row);
			Assert.Same(grid[0, 2], selected.GridCell);
		}
	}

	[Fact]
	public void ClickingAHeaderTwiceSortsDescending()
	{
		ColumnCollection columns = new ColumnCollection();
		columns.Add(new Column("Name", 100));
		FixedGrid grid = new FixedGrid(columns, 3);
		grid.SetGridCell(0, 0, new GridCell("b"));
		grid.SetGridCell(0, 1, new GridCell("c"));
		grid.SetGridCell(0, 2, new GridCell("a"));

		using (Form form = new Form())
		{
			ClickableGridControl control = new ClickableGridControl();
			form.Controls.Add(control);
			control.Grid = grid;
			form.Show();
			control.Click(50, 10);
			Assert.Equal("a", grid[0, 0].DisplayText);
			control.Click(50, 10);
			Assert.Equal("c", grid[0, 0].DisplayText);
			Assert.Equal(SortDirection.Descending, control.SortingObject.First.Direction);
		}
	}
}
