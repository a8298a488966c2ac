using System;
using System.Drawing;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using ZalriLio.DtsCompare.UI.SqlControls;
using Xunit;

public class CompareTextControlTests
{
	static readonly int Highlight = Color.LightSteelBlue.ToArgb();

	class View : IDisposable
	{
		public Form Form = new Form();
		public ComparisonView Comparison;
		public DiffTextBox Left;
		public DiffTextBox Right;
		public int LineHeight;

		public View(string left, string right)
		{
			CompareTextControl control = new CompareTextControl();
			control.Dock = DockStyle.Fill;
			Form.ClientSize = new Size(640, 400);
			Form.Controls.Add(control);
			Form.Show();
			control.Display("dbo.Sales", left, "dbo.Sales", right);
			Application.DoEvents();
			Comparison = (ComparisonView)control.Controls[0];
			foreach (Control child in Comparison.Controls)
			{
				if (child.Name == "rtfLeft")
					Left = (DiffTextBox)child;
				if (child.Name == "rtfRight")
					Right = (DiffTextBox)child;
			}
			using (Bitmap bitmap = new Bitmap(1, 1))
			using (Graphics graphics = Graphics.FromImage(bitmap))
				LineHeight = (int)graphics.MeasureString("A", Left.Font).Height;
		}

		/// <summary>
		/// Per shown line of a pane: 'h' holds highlighted cells, 't' only text, '.' nothing.
		/// </summary>
		public string Marks(Control pane, int lines)
		{
			StringBuilder marks = new StringBuilder();
			using (Bitmap bitmap = new Bitmap(pane.Width, pane.Height))
			{
				pane.DrawToBitmap(bitmap, new Rectangle(0, 0, pane.Width, pane.Height));
				for (int line = 0; line < lines; line++)
				{
					char mark = '.';
					for (int y = line * LineHeight; y < (line + 1) * LineHeight; y++)
						for (int x = 14; x < pane.Width - 20; x++)
						{
							Color pixel = bitmap.GetPixel(x, y);
							if (pixel.ToArgb() == Highlight)
								mark = 'h';
							else if (mark == '.' && pixel.GetBrightness() < 0.5f)
								mark = 't';
						}
					marks.Append(mark);
				}
			}
			return marks.ToString();
		}

		public void Dispose()
		{
			Form.Dispose();
		}
	}

	internal static void Click(Control control, int x, int y)
	{
		MethodInfo onMouseDown = typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic);
		onMouseDown.Invoke(control, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
	}

	static string Lines(int count)
	{
		StringBuilder lines = new StringBuilder();
		for (int i = 0; i < count; i++)
			lines.Append("\nPRINT ").Append(i);
		return lines.ToString();
	}

	[Fact]
	public void ShowsChangedAddedAndRemovedLinesAndScrollsBothSides()
	{
		string tail = Lines(40);
		using (View view = new View("SELECT a, b\nFROM t\nWHERE x = 1\nGO" + tail, "SELECT a, c\nFROM t\nGO\nORDER BY a" + tail))
		{
			Assert.True(view.Comparison.HasDifferences());
			// Header, changed line, same line, removed line, same line, added line, same lines: the
			// changed words are highlighted, a line missing on one side leaves a gap there.
			Assert.Equal("thttt.tt", view.Marks(view.Left, 8));
			Assert.Equal("tht.tttt", view.Marks(view.Right, 8));

			VScrollBar bar = null;
			foreach (Control child in view.Left.Controls)
				if (child is VScrollBar)
					bar = (VScrollBar)child;
			bar.Value = 3;
			Assert.Equal(new Point(0, 3), view.Left.TopLeftCharacterPosition);
			Assert.Equal(new Point(0, 3), view.Right.TopLeftCharacterPosition);
		}
	}

	[Fact]
	public void EqualTextsShowNoMarks()
	{
		using (View view = new View("SELECT a\nFROM t", "SELECT a\nFROM t"))
		{
			Assert.False(view.Comparison.HasDifferences());
			Assert.Equal("ttt.", view.Marks(view.Left, 4));
			Assert.Equal("ttt.", view.Marks(view.Right, 4));
		}
	}

	[Fact]
	public void RegionCollapsesAndExpandsOnBothSides()
	{
		using (View view = new View("SELECT a\nFROM t", "SELECT b\nFROM t"))
		{
			Assert.Equal(4, view.Left.TotalLineCount());
			Click(view.Left, 5, view.LineHeight / 2);
			Assert.Equal(2, view.Left.TotalLineCount());
			Assert.Equal(2, view.Right.TotalLineCount());
			Assert.Equal("t...", view.Marks(view.Right, 4));
			Click(view.Left, 5, view.LineHeight / 2);
			Assert.Equal(4, view.Left.TotalLineCount());
			Assert.Equal(4, view.Right.TotalLineCount());
			Assert.Equal("tht.", view.Marks(view.Right, 4));
		}
	}

	[Fact]
	public void IndentedChangedLineMarksOnlyItself()
	{
		using (View view = new View("SELECT a\n        FROM t\nWHERE x = 1", "SELECT a\n        FROM u\nWHERE x = 1"))
		{
			Assert.Equal("ttht.", view.Marks(view.Left, 5));
			Assert.Equal("ttht.", view.Marks(view.Right, 5));
		}
		// Only the words that the other line lacks are marked: DELETE is on both.
		using (View view = new View("DELETE FROM t", "DELETE"))
		{
			Assert.Equal("th.", view.Marks(view.Left, 3));
			Assert.Equal("tt.", view.Marks(view.Right, 3));
		}
	}

	[Fact]
	public void ChangedLineBeyond64KIsMarked()
	{
		string body = Lines(8000);
		using (View view = new View(body + "\nSELECT a", body + "\nSELECT b"))
		{
			// The changed line is the last but the empty one after it.
			view.Left.TopLeftCharacterPosition = new Point(0, view.Left.TotalLineCount() - 2);
			Assert.Equal("h", view.Marks(view.Left, 1));
		}
	}
}
