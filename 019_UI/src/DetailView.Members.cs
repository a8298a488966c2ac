using System;
using System.Collections;
using System.Windows.Forms;
using ActiproSoftware.TabStripPanel;
using ZalriLio.SQL.Controls;
using ZalriLio.SQL.Grids;
using ZalriLio.SQL.Shared;
using ZalriLio.SQLDataCompare.Engine;
using ZalriLio.SQLDataCompare.UI;

partial class DetailView
{
	private int m_ToolTipTab = -1;

	public DetailView()
	{
		InitializeComponent();
		// The six tab items as the designer made them; ApplySessionTabs shows those the session asks for.
		Tabs = new TabStripPanelItem[fitTabStripPanel1.Items.Count];
		fitTabStripPanel1.Items.CopyTo(Tabs, 0);
		DifferenceTypes = new Hashtable();
		m_sqlProvider = new SqlProvider();
		m_SQLPopup = new ValueEditor();
		finishedLoading = true;
	}

	/// <summary>
	/// The key of the selected tab: its place among the six tab items plus 2 (see BlockKey).
	/// </summary>
	private BlockKey SelectedTabProductType
	{
		get
		{
			if (fitTabStripPanel1.SelectedIndex < 0)
				return -1;
			return Array.IndexOf(Tabs, fitTabStripPanel1.Items[fitTabStripPanel1.SelectedIndex]) + 2;
		}
	}

	/// <summary>
	/// The key of the tab shown, for ShowTableDifferences.
	/// </summary>
	public BlockKey SelectedTab
	{
		get { return SelectedTabProductType; }
	}

	/// <summary>
	/// The grid of a tab; null for the SQL tabs.
	/// </summary>
	private GridControl GetGridControl(BlockKey block)
	{
		switch ((int)block)
		{
			case BlockKey.Identical:
				return gridControl1;
			case BlockKey.Different:
				return gridControl2;
			case BlockKey.Missing:
				return gridControl3;
			case BlockKey.Additional:
				return gridControl4;
			default:
				return null;
		}
	}

	/// <summary>
	/// The title says which table and how many rows of the shown kind it has; the check all /
	/// uncheck all buttons are there only for grids with a Synchronize column.
	/// </summary>
	private void PrepareData()
	{
		TableDifference difference = ComparisonContext.Instance.ComparisonSession.TableDifferences[m_SelectedTable];
		BlockKey block = SelectedTabProductType;
		string text;
		switch ((int)block)
		{
			case BlockKey.Identical:
				text = CountText(difference.SameCount, RESOURCES.IDENTICAL_NONE, RESOURCES.IDENTICAL_ONE, RESOURCES.IDENTICAL_SOME);
				break;
			case BlockKey.Different:
				text = CountText(difference.DifferentCount, RESOURCES.DIFFERENT_NONE, RESOURCES.DIFFERENT_ONE, RESOURCES.DIFFERENT_SOME);
				break;
			case BlockKey.Missing:
				text = CountText(difference.In1Count, RESOURCES.MISSING_NONE, RESOURCES.MISSING_ONE, RESOURCES.MISSING_SOME);
				break;
			case BlockKey.Additional:
				text = ResourceStrings.GetText(RESOURCES.ADDITIONAL_RECORDS2, difference.In2Count);
				break;
			default:
				text = ResourceStrings.GetText(RESOURCES.TOOLTIP_SQL);
				break;
		}
		m_Title.Text = difference.Name + ": " + text;
		GridControl control = GetGridControl(block);
		ResultsGrid results = control == null ? null : control.Grid as ResultsGrid;
		bool checkable = results != null && results.Selection != null;
		m_AddDetailButton.Visible = checkable;
		m_DeleteDetailButton.Visible = checkable;
	}

	private static string CountText(int count, RESOURCES none, RESOURCES one, RESOURCES some)
	{
		if (count == 0)
			return ResourceStrings.GetText(none);
		if (count == 1)
			return ResourceStrings.GetText(one);
		return ResourceStrings.GetText(some, count);
	}

	/// <summary>
	/// A grid taken back from its state is drawn again with the rows' current check marks.
	/// </summary>
	private void RestoreSelectedCell(BlockKey block)
	{
		GridControl control = GetGridControl(block);
		if (control != null)
			control.Invalidate();
	}

	/// <summary>
	/// Each SQL tab shows its script of the current table, as far as it has been made.
	/// </summary>
	private void UpdateSQLTextBoxes()
	{
		largeSQLTextBox.ExecutionBlock = CurrentTracker.CurrentBlock;
		largeSQLTextBox1.ExecutionBlock = CurrentTracker.NextBlock;
	}

	/// <summary>
	/// On a SQL tab, makes its script if the checked rows changed since it was made: the first SQL
	/// tab makes database 2 like database 1, the second database 1 like database 2.
	/// </summary>
	private void UpdateScript(BlockKey block)
	{
		if ((block == BlockKey.SqlToSecond && CurrentTracker.CurrentBlock == null) || (block == BlockKey.SqlToFirst && CurrentTracker.NextBlock == null))
		{
			Cursor = Cursors.WaitCursor;
			try
			{
				ChangeExpansionState(block == BlockKey.SqlToSecond);
			}
			finally
			{
				Cursor = Cursors.Default;
			}
			UpdateSQLTextBoxes();
		}
	}

	/// <summary>
	/// Makes the script of the current table's checked rows in the direction m_Expanded names
	/// (true: database 2 made like database 1). May run on the progress dialog's worker thread.
	/// </summary>
	private void RefreshFix()
	{
		ComparisonSession session = ComparisonContext.Instance.ComparisonSession;
		TableDifference table = session.TableDifferences[m_SelectedTable];
		TableDiffState state = ComparisonContext.Instance.SessionResultsStoreProvider(m_SelectedTable);
		ExecutionTracker tracker = CurrentTracker;
		bool[] selected = new bool[session.TableDifferences.Count];
		for (int i = 0; i < selected.Length; i++)
		{
			selected[i] = session.TableDifferences[i].Selected;
			session.TableDifferences[i].Selected = session.TableDifferences[i] == table;
		}
		m_sqlProvider.RecordFilter = delegate(TableDifference difference, SynchronizationRecord record)
		{
			return IsChecked(state, record);
		};
		try
		{
			ExecutionBlock block = m_sqlProvider.GetMigrationSQL(session, m_Expanded);
			if (m_Expanded)
				tracker.CurrentBlock = block;
			else
				tracker.NextBlock = block;
		}
		finally
		{
			for (int i = 0; i < selected.Length; i++)
				session.TableDifferences[i].Selected = selected[i];
		}
	}

	internal static bool IsChecked(TableDiffState state, SynchronizationRecord record)
	{
		switch (record.ResultsStoreType)
		{
			case ResultsStoreType.DifferentRecords:
				return state.DifferentSelection.IsSelected((int)record.Bookmark);
			case ResultsStoreType.In1Records:
				return state.LeftOnlySelection.IsSelected((int)record.Bookmark);
			case ResultsStoreType.In2Records:
				return state.RightOnlySelection.IsSelected((int)record.Bookmark);
			default:
				return false;
		}
	}

	/// <summary>
	/// A cancelled script is not kept: the tab shows nothing and makes it again when shown next.
	/// </summary>
	private void CancelScriptGeneration()
	{
		if (m_Expanded)
			CurrentTracker.CurrentBlock = null;
		else
			CurrentTracker.NextBlock = null;
		UpdateSQLTextBoxes();
	}

	private void UpdateToolTip(int tab)
	{
		if (tab == m_ToolTipTab)
			return;
		m_ToolTipTab = tab;
		string text = "";
		if (tab >= 0 && tab < fitTabStripPanel1.Items.Count)
		{
			int key = Array.IndexOf(Tabs, fitTabStripPanel1.Items[tab]) + 2;
			text = key >= BlockKey.SqlToSecond ? ResourceStrings.GetText(RESOURCES.TOOLTIP_SQL) : ResourceStrings.GetText(RESOURCES.TOOLTIP_SYNCHRONIZE);
		}
		toolTip1.SetToolTip(fitTabStripPanel1, text);
	}

	private LargeTextBox DisplayedSqlTextBox
	{
		get { return GetCurrentlyDisplayedControl().Controls[0] as LargeTextBox; }
	}

	private void OnCopySelectedSql(object sender, EventArgs e)
	{
		LargeTextBox box = DisplayedSqlTextBox;
		if (box != null)
			box.Copy();
	}

	private void OnCopyAllSql(object sender, EventArgs e)
	{
		LargeTextBox box = DisplayedSqlTextBox;
		if (box != null && box.ExecutionBlock != null)
			Clipboard.SetDataObject(box.ExecutionBlock.ToString(), true);
	}
}
