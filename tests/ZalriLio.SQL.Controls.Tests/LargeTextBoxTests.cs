using System.Drawing;
using System.Windows.Forms;
using ZalriLio.SQL.Controls;
using ZalriLio.SQL.Shared;
using Xunit;

public class LargeTextBoxTests
{
	class DraggableTextBox : LargeTextBox
	{
		public void Drag(int x1, int y1, int x2, int y2)
		{
			OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, x1, y1, 0));
			OnMouseMove(new MouseEventArgs(MouseButtons.Left, 0, x2, y2, 0));
			OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, x2, y2, 0));
		}

		public int Line
		{
			get { return LineHeight; }
		}
	}

	static int InkInRow(Control control, int top, int height)
	{
		int ink = 0;
		using (Bitmap bitmap = new Bitmap(control.Width, control.Height))
		{
			control.DrawToBitmap(bitmap, new Rectangle(0, 0, control.Width, control.Height));
			for (int y = top; y < top + height; y++)
				for (int x = 0; x < 200; x++)
					if (bitmap.GetPixel(x, y).GetBrightness() < 0.5f)
						ink++;
		}
		return ink;
	}

	[Fact]
	public void ShowsExecutionBlockAndCopiesSelection()
	{
		ExecutionBlock block = new ExecutionBlock();
		block.AddBlock("SELECT 1\r\nFROM t");
		block.AddBlock("SELECT\t2");
		using (Form form = new Form())
		{
			DraggableTextBox box = new DraggableTextBox();
			box.Dock = DockStyle.Fill;
			box.TabWidth = 4;
			form.ClientSize = new Size(300, 200);
			form.Controls.Add(box);
			box.ExecutionBlock = block;
			form.Show();
			Application.DoEvents();

			// Five lines: two of the first block, GO, the second block, GO; nothing below them.
			Assert.True(InkInRow(box, 0, box.Line) > 0);
			Assert.True(InkInRow(box, 4 * box.Line, box.Line) > 0);
			Assert.Equal(0, InkInRow(box, 5 * box.Line, box.Line));

			// From the start of the first line to past the end of the second.
			box.Drag(0, box.Line / 2, 290, box.Line * 3 / 2);
			box.Copy();
			Assert.Equal("SELECT 1\r\nFROM t", Clipboard.GetText());

			box.SelectAll();
			box.Copy();
			Assert.Equal("SELECT 1\r\nFROM t\r\nGO\r\nSELECT\t2\r\nGO", Clipboard.GetText());
		}
	}
}
