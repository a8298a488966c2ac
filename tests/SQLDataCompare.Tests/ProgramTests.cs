using System;
using System.Drawing;
using System.Linq;
using System.Drawing.Printing;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using ZalriLio.SQL.Controls;
using ZalriLio.SQL.Grids;
using ZalriLio.SQLDataCompare.Engine;
using Xunit;

// The jobs of the SQL Data Compare window, through its own classes, under Xvfb and against the
// PostgreSQL stand-in.
public class ProgramTests : IClassFixture<Databases>
{
	readonly Databases databases;

	public ProgramTests(Databases databases)
	{
		this.databases = databases;
	}

	static T Field<T>(object owner, string name)
	{
		return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
	}

	static void Call(object owner, string name, params object[] args)
	{
		try
		{
			owner.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, args);
		}
		catch (TargetInvocationException e)
		{
			throw e.InnerException;
		}
	}

	// The window shown with database 1 (through connection1) and 2 chosen.
	MainForm Open(SqlConnectionProperties connection1)
	{
		MainForm form = new MainForm();
		form.Show();
		form.Database1.LoadConnection(connection1);
		form.Database2.LoadConnection(databases.Connection(databases.Name2));
		return form;
	}

	MainForm Compare()
	{
		MainForm form = Open(databases.Connection(databases.Name1));
		form.OnCompare(null, EventArgs.Empty);
		Application.DoEvents();
		return form;
	}

	static void SelectTab(DetailView view, int key)
	{
		ActiproSoftware.TabStripPanel.FitTabStripPanel tabs = Field<ActiproSoftware.TabStripPanel.FitTabStripPanel>(view, "fitTabStripPanel1");
		tabs.SelectedIndex = key - 2;
	}

	[Fact]
	public void ComparesTwoChosenDatabasesAndListsTheTablesWithTheirCounts()
	{
		using (MainForm form = Compare())
		{
			Assert.Contains(databases.Name2, form.Database2.GetDatabaseNames(true));
			Grid tables = form.Tables.Grid;
			Assert.Equal(1, tables.RowCount);
			Assert.Equal("[public].[items]", tables[0, 0].Content);
			Assert.Equal(new object[] { 1, 1, 1, 1 }, new object[] { tables[2, 0].Content, tables[3, 0].Content, tables[4, 0].Content, tables[5, 0].Content });
			Assert.Equal("All 3 columns", tables[1, 0].Content);
		}
	}

	[Fact]
	public void F5Compares()
	{
		using (MainForm form = Open(databases.Connection(databases.Name1)))
		{
			Call(form, "ProcessCmdKey", Message.Create(form.Handle, 0x100, (IntPtr)Keys.F5, IntPtr.Zero), Keys.F5);
			Assert.Equal(1, form.Tables.Grid.RowCount);
		}
	}

	[Fact]
	public void AFailedComparisonIsLogged()
	{
		using (MainForm form = Open(new SqlConnectionProperties("localhost", databases.Name1, "zalrilio", "wrong")))
		using (Timer closer = new Timer())
		{
			// The progress dialog shows the failure until the user closes it.
			closer.Tick += delegate
			{
				foreach (ProgressDialog dialog in Application.OpenForms.OfType<ProgressDialog>().ToArray())
					if (((Button)dialog.CancelButton).Text == "Close")
						dialog.Close();
			};
			closer.Start();
			form.OnCompare(null, EventArgs.Empty);
			Assert.Contains("password authentication failed", System.IO.File.ReadAllText(EventLogger.LogFile));
		}
	}

	[Fact]
	public void DetailViewShowsEachKindOfRowAndColoursTheDifferingValues()
	{
		using (MainForm form = Compare())
		{
			DetailView view = form.DetailView;
			Assert.Equal("same", Field<GridControl>(view, "gridControl1").Grid[1, 0].Content);
			Assert.Equal("only in 1", Field<GridControl>(view, "gridControl3").Grid[2, 0].Content);
			Assert.Equal("only in 2", Field<GridControl>(view, "gridControl4").Grid[2, 0].Content);
			SelectTab(view, 3);
			Grid different = Field<GridControl>(view, "gridControl2").Grid;
			Assert.Equal(new object[] { 2, "new name", "old name" }, new object[] { different[1, 0].Content, different[2, 0].Content, different[3, 0].Content });
			GridCell cell = different[2, 0];
			Call(view, "OnFormatCell", different, new FormatCellEventArgs(cell, 2, 0));
			Assert.Equal(Color.Blue, cell.TextColor);
		}
	}

	[Fact]
	public void SqlTabsScriptOnlyTheCheckedRowsAndCopyTheScript()
	{
		using (MainForm form = Compare())
		{
			DetailView view = form.DetailView;
			SelectTab(view, 4);
			Call(view, "SetAllViewCheckboxes", false);
			SelectTab(view, 6);
			string script = Field<LargeTextBox>(view, "largeSQLTextBox").ExecutionBlock.ToString();
			Assert.Contains("DELETE FROM [public].[items] WHERE [id] = 4", script);
			Assert.DoesNotContain("INSERT", script);
			SelectTab(view, 7);
			Assert.Contains("INSERT INTO [public].[items] ([id], [name], [data]) VALUES (4, N'only in 2', NULL)", Field<LargeTextBox>(view, "largeSQLTextBox1").ExecutionBlock.ToString());
			Call(view, "OnCopyAllSql", null, EventArgs.Empty);
			Assert.Contains("VALUES (4, N'only in 2', NULL)", Clipboard.GetText());
		}
	}

	[Fact]
	public void CopiesTheGridAsCsvAndARightClickedCellsValue()
	{
		using (MainForm form = Compare())
		{
			DetailView view = form.DetailView;
			SelectTab(view, 5);
			Call(view, "OnCopyClicked", null, EventArgs.Empty);
			string csv = Clipboard.GetText();
			Assert.StartsWith("[public].[items]: 1 additional records\r\n", csv);
			Assert.Contains("only in 2", csv);
			// The value copied is the one right-clicked, not the check box clicked before.
			GridControl grid = Field<GridControl>(view, "gridControl4");
			grid.SelectedCell = new SelectedCell(0, 0);
			Call(grid, "OnMouseDown", new MouseEventArgs(MouseButtons.Right, 1, grid.Grid.Columns[0].Width + grid.Grid.Columns[1].Width + 5, grid.ColumnHeaderHeight + 2, 0));
			Call(view, "copyDataMenu_Click", null, EventArgs.Empty);
			Assert.Equal("only in 2", Clipboard.GetText());
		}
	}

	[Fact]
	public void ValuePopupShowsBothSidesOfABinaryValueAndOneTextValue()
	{
		using (MainForm form = Compare())
		{
			DetailView view = form.DetailView;
			SelectTab(view, 3);
			GridControl grid = Field<GridControl>(view, "gridControl2");
			grid.SelectedCell = new SelectedCell(4, 0);
			ValueEditor editor = view.ValuePopup;
			Assert.True(editor.Visible);
			Assert.Equal("[public].[items].[data]", editor.Text);
			CompositeComparison comparison = Field<CompositeComparison>(editor, "m_Comparison");
			Assert.True(comparison.Visible);
			Assert.Equal(ComparisonStyle.Hex, comparison.SelectedStyle);

			editor.SetContents("a\nb");
			Assert.Equal("a\r\nb", Field<TextBox>(editor, "m_Text").Text);
			editor.Close();
			Assert.False(editor.Visible);
		}
	}

	[Fact]
	public void ValuePopupOpensALongTextSideBySideWithScrollBars()
	{
		using (ValueEditor editor = new ValueEditor())
		{
			editor.SetContents(new string('a', 3725), new string('b', 3725));
			Control left = Field<Control>(Field<TextComparisonView>(editor, "m_TextComparison"), "m_LeftText");
			HScrollBar bar = left.Controls.OfType<HScrollBar>().Single();
			Assert.True(bar.Visible && left.ClientRectangle.Contains(bar.Bounds));
		}
	}

	[Fact]
	public void ViewerShowsAPictureAndFallsBackToHexForOtherBytes()
	{
		using (Form host = new Form())
		{
			CompositeViewer viewer = new CompositeViewer();
			host.Controls.Add(viewer);
			host.Show();
			System.IO.MemoryStream png = new System.IO.MemoryStream();
			new Bitmap(4, 3).Save(png, System.Drawing.Imaging.ImageFormat.Png);
			viewer.SelectedStyle = ViewerStyle.Image;
			viewer.SetData(png.ToArray());
			Assert.Equal(new Size(4, 3), Field<PictureBox>(viewer, "pictureBox1").Image.Size);
			viewer.SetData(new byte[] { 1, 2 });
			Assert.True(Field<HexViewer>(viewer, "hexViewer1").Visible);
			Assert.Equal(3, Field<ComboBox>(viewer, "cboStyle").SelectedIndex);
		}
	}

	[Fact]
	public void ViewerStyleListDrawsItsItems()
	{
		using (CompositeViewer viewer = new CompositeViewer())
		using (Bitmap item = new Bitmap(200, 40))
		using (Graphics graphics = Graphics.FromImage(item))
		{
			ComboBox styles = Field<ComboBox>(viewer, "cboStyle");
			graphics.Clear(Color.White);
			// Drawn as Mono's ComboBox draws an item of its list (DrawMode.Normal).
			typeof(ComboBox).GetMethod("HandleDrawItem", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(styles,
				new object[] { new DrawItemEventArgs(graphics, styles.Font, new Rectangle(0, 0, 200, styles.ItemHeight), 3, DrawItemState.None) });
			bool inked = false;
			for (int x = 0; x < 200; x++)
				for (int y = 0; y < styles.ItemHeight; y++)
					inked |= item.GetPixel(x, y).R < 128;
			Assert.True(inked);
		}
	}

	[Fact]
	public void ColumnPickerCountsThePickedColumnsAndTheSummaryListsThem()
	{
		using (MainForm form = Compare())
		{
			CheckedListBoxItemCollection items = ComparisonContext.Instance.GetColumns("[public].[items]");
			ColumnsSelectorEdit edit = new ColumnsSelectorEdit(items);
			form.Controls.Add(edit);
			edit.ShowPopup();
			CheckedColumnList list = Field<CheckedColumnList>(edit.PopupForm, "m_ColumnList");
			items[2].CheckState = CheckState.Unchecked;
			Call(edit.PopupForm, "OnItemCheck", list, new DevExpress.XtraEditors.Controls.ItemCheckEventArgs(2, CheckState.Unchecked));
			Assert.Equal("2 of 3 columns", edit.EditValue);
			edit.ClosePopup();
			Assert.Equal("id, name", ComparisonContext.GetColumnList(0));
		}
	}

	[Fact]
	public void PrintsTheTableSummaryOnOnePage()
	{
		using (MainForm form = Compare())
		using (Bitmap page = new Bitmap(850, 1100))
		using (Graphics graphics = Graphics.FromImage(page))
		{
			graphics.Clear(Color.White);
			TableDifferencesPrinter printer = new TableDifferencesPrinter();
			PrintPageEventArgs e = new PrintPageEventArgs(graphics, new Rectangle(50, 50, 750, 1000), new Rectangle(0, 0, 850, 1100), null);
			printer.PrintPage(e);
			Assert.False(e.HasMorePages);
			int inked = 0;
			for (int y = 50; y < 300; y += 2)
				for (int x = 50; x < 800; x += 2)
					if (page.GetPixel(x, y).ToArgb() != Color.White.ToArgb())
						inked++;
			Assert.True(inked > 100);
		}
	}

	[Fact]
	public void WindowComesBackWithTheSizeItWasClosedWith()
	{
		using (MainForm form = new MainForm())
		{
			form.WindowState = FormWindowState.Normal;
			form.Show();
			form.Size = new Size(900, 650);
			form.Close();
		}
		using (MainForm form = new MainForm())
		{
			Assert.Equal(new Size(900, 650), form.Size);
		}
	}
}
