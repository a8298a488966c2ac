using System;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;
using Microsoft.Win32;

using ZalriLio.SQL.Controls;
using ZalriLio.SQL.Grids;
using Column = ZalriLio.SQL.Grids.Column;
using ZalriLio.SQL.Shared;
using ZalriLio.SQLCompare.Engine;
using ZalriLio.SQLCompare.UI;
using System.Drawing;


/// <summary>
/// used to run a comparison between two databases and retain the resulting Database
/// objects
/// </summary>
internal class ComparisonRunner : MarshalByRefObject
{
	/// <summary>
	/// private member that retains a 'raw' database object loaded from database1's connection info
	/// </summary>
	private Database _database1;
	/// <summary>
	/// private member that retains a 'raw' database object loaded from database2's connection info
	/// </summary>
	private Database _database2;
	/// <summary>
	/// private member containing the resulting Differences
	/// </summary>
	private Differences _differences;
	/// <summary>
	/// private member containing information about the project to use 
	/// </summary>
	private Project _project;
	/// <summary>
	/// private member containing a timestamp, telling us whether or not this object
	/// is still valid
	/// </summary>
	private DateTime _timeStamp;

	
	/// <summary>
	/// constructor
	/// </summary>
	/// <param name="project">Project to use to do the comparison</param>
	public ComparisonRunner(Project project)
	{
		// Both Database objects exist from the start, so Run can dispose them and Result can wrap
		// them whatever stage was reached.
		_project=project;
		_database1=new Database();
		_database2=new Database();
	}

	/// <summary>
	/// Runs the progress dialog
	/// </summary>
	/// <returns>DialogResult</returns>
	public DialogResult Run()
	{
		// Only Cancel disposes the databases; any other result that is not OK leaves them open.
		// The timestamp is set in every case.
		DialogResult res = RunProgressDialogs();
		if (res == DialogResult.Cancel)
		{
			_database1.Dispose();
			_database2.Dispose();
		}
		_timeStamp = DateTime.Now;
		return res;
	}
	/// <summary>
	/// provides the new comparison result
	/// </summary>
	public ComparisonResult Result
	{
		// A new ComparisonResult is built on every read. If the run stopped before the comparison,
		// Differences is null.
		get { return new ComparisonResult(_database1,_database2,_differences, _timeStamp);
		}
	}


	/// <summary>
	/// Runs the progress dialogs.
	/// </summary>
	/// <returns>dialog result</returns>
	private DialogResult RunProgressDialogs()
	{
		// Steps run in this order and stop at the first result other than OK, so the comparison
		// only runs once both databases are registered or loaded.
		DialogResult result = DoRegisterOrLoad1();
		if (result != DialogResult.OK)
		{
			return result;
		}
		result =DoRegisterOrLoad2();
		if (result != DialogResult.OK)
		{
			return result;
		}
		result = DoCompare();
		return result;
	}


	private void DoRegister1()
	{
		_database1.Register(_project.ConnectionProperties1, CompareSession.CurrentOptions);
	}
	private void DoLoad1()
	{
		_database1.LoadFromDisk(_project.Database1FileName);
	}

	private void DoRegister2()
	{
		_database2.Register(_project.ConnectionProperties2, CompareSession.CurrentOptions);
	}
	private void DoLoad2()
	{
		_database2.LoadFromDisk(_project.Database2FileName);
	}

	/// <summary>
	/// formatted name for database 1
	/// </summary>
	private string Name1
	{
		get
		{
			// Built from the project rather than the database, so it is available before
			// registration.
			return string.Format("{0}.{1}", _project.ConnectionProperties1.ServerName, _project.ConnectionProperties1.DatabaseName);  
		}
	}
	/// <summary>
	/// formatted name for database 2
	/// </summary>
	private string Name2
	{
		get
		{
			return string.Format("{0}.{1}", _project.ConnectionProperties2.ServerName, _project.ConnectionProperties2.DatabaseName);  
		}
	}

	/// <summary>
	/// performs the register or the load for database1 depending in whether or not database1's filename is set
	/// </summary>
	/// <returns>the dialog result</returns>
	private DialogResult DoRegisterOrLoad1()
	{
		// we create a progress dialog wrapper object, filling out all the necessary details
		ProgressDialogWrapper progDlg = new ProgressDialogWrapper();
		progDlg.Product = Product.SqlCompare;
		// Status events from the database drive this dialog's progress. The handler is added
		// before Run so reports made during the run reach the dialog.
		_database1.Status += new StatusEventHandler(progDlg.Update);
		// Only an exactly empty file name means registering from the live connection. A null name
		// takes the load path.
		if (_project.Database1FileName == string.Empty)
		{
			progDlg.ProgressTitle = ResourceStrings.Get(RESOURCES.PERCENTAGE_REGISTERED, Name1);
			progDlg.CancellingMessage = ResourceStrings.Get(RESOURCES.CANCELLING_REGISTRATION);
			progDlg.ICancellable = _database1;
			progDlg.CanceledMessage = ResourceStrings.Get(RESOURCES.REGISTRATION_CANCELLED);
			progDlg.Text = ResourceStrings.Get(RESOURCES.REGISTERING_DATABASE, Name1);
			progDlg.TargetMethod = new ProgressDialogStart(DoRegister1);
			progDlg.SucceededMessage = ResourceStrings.Get(RESOURCES.DATABASE_REGISTERED, Name1);
			
		}
		else
		{
			progDlg.ProgressTitle = ResourceStrings.Get(RESOURCES.PERCENTAGE_LOADED, Name1);
			progDlg.CancellingMessage = ResourceStrings.Get(RESOURCES.CANCELLING_LOADING);
			progDlg.ICancellable = _database1;
			progDlg.CanceledMessage = ResourceStrings.Get(RESOURCES.LOADING_CANCELLED);
			progDlg.Text = ResourceStrings.Get(RESOURCES.LOADING_DATABASE, Name1);
			progDlg.TargetMethod = new ProgressDialogStart(DoLoad1);
			progDlg.SucceededMessage = ResourceStrings.Get(RESOURCES.DATABASE_LOADED, Name1);
		}
		DialogResult result = progDlg.Run();
		progDlg.Dispose();
		return result;

	}
	/// <summary>
	/// performs the register or the load for database2 depending in whether or not database2's filename is set
	/// </summary>
	/// <returns>the dialog result</returns>
	private DialogResult DoRegisterOrLoad2()
	{
		// we create a progress dialog wrapper object, filling out all the necessary details
		ProgressDialogWrapper progDlg = new ProgressDialogWrapper();
		progDlg.Product = Product.SqlCompare;
		_database2.Status += new StatusEventHandler(progDlg.Update);
		if (_project.Database2FileName == string.Empty)
		{
			progDlg.ProgressTitle = ResourceStrings.Get(RESOURCES.PERCENTAGE_REGISTERED, Name2);
			progDlg.CancellingMessage = ResourceStrings.Get(RESOURCES.CANCELLING_REGISTRATION);
			progDlg.ICancellable = _database2;
			progDlg.CanceledMessage = ResourceStrings.Get(RESOURCES.REGISTRATION_CANCELLED);
			progDlg.Text = ResourceStrings.Get(RESOURCES.REGISTERING_DATABASE, Name2);
			progDlg.TargetMethod = new ProgressDialogStart(DoRegister2);
			progDlg.SucceededMessage = ResourceStrings.Get(RESOURCES.DATABASE_REGISTERED, Name2);
			
		}
		else
		{
			progDlg.ProgressTitle = ResourceStrings.Get(RESOURCES.PERCENTAGE_LOADED, Name2);
			progDlg.CancellingMessage = ResourceStrings.Get(RESOURCES.CANCELLING_LOADING);
			progDlg.ICancellable = _database2;
			progDlg.CanceledMessage = ResourceStrings.Get(RESOURCES.LOADING_CANCELLED);
			progDlg.Text = ResourceStrings.Get(RESOURCES.LOADING_DATABASE, Name2);
			progDlg.TargetMethod = new ProgressDialogStart(DoLoad2);
			progDlg.SucceededMessage = ResourceStrings.Get(RESOURCES.DATABASE_LOADED, Name2);
		}
		DialogResult result = progDlg.Run();
		progDlg.Dispose();
		return result;

	}
	/// <summary>
	/// performs the comparison portion of this dialog
	/// </summary>
	/// <returns>comparison result</returns>
	private DialogResult DoCompare()
	{
		ProgressDialogWrapper progDlg = new ProgressDialogWrapper();
		progDlg.Product = Product.SqlCompare;
		progDlg.Text = ResourceStrings.Get(RESOURCES.COMPARING_DATABASES);
		progDlg.TargetMethod = new ProgressDialogStart(InternalCompare);
		// Cancel goes to database 1 because the comparison runs on it through CompareWith, and its
		// Status events report comparison progress too.
		progDlg.ICancellable = _database1;
		progDlg.ProgressTitle = ResourceStrings.Get(RESOURCES.PERCENTAGE_COMPARISON_COMPLETE);
		progDlg.CancellingMessage = ResourceStrings.Get(RESOURCES.CANCELLING_COMPARISON);
		progDlg.CanceledMessage = ResourceStrings.Get(RESOURCES.COMPARISON_CANCELLED);
		progDlg.SucceededMessage = ResourceStrings.Get(RESOURCES.COMPARED_DATABASES);

		_database1.Status += new StatusEventHandler(progDlg.Update);
		DialogResult result = progDlg.Run();
		progDlg.Dispose();
		return result;	
	}
	/// <summary>
	/// performs the actual comparison part of this dialog
	/// </summary>
	private void InternalCompare()
	{
		_differences=_database1.CompareWith(_database2, CompareSession.CurrentOptions);
	}
}
/// <summary>
/// stores the results of a comparison with a timestamp
/// </summary>
internal class ComparisonResult
{

	/// <summary>
	/// member containing the first database object
	/// </summary>
	private Database _database1;
	/// <summary>
	/// member containing the second database object
	/// </summary>
	private Database _database2;
	/// <summary>
	/// member containing the differences
	/// </summary>
	private Differences _differences;
	/// <summary>
	/// member containing the time when these results were created
	/// </summary>
	private DateTime _timeStamp;


	/// <summary>
	/// constructor
	/// </summary>
	/// <param name="database1">the object containing database1</param>
	/// <param name="database2">the object containing database2</param>
	/// <param name="differences">the differences</param>
	/// <param name="timeStamp">the timestamp</param>
	public ComparisonResult(Database database1, Database database2, Differences differences, DateTime timeStamp)
	{
		_database1 = database1;
		_database2 = database2;
		_differences=differences;
		_timeStamp = timeStamp;
	}
	/// <summary>
	/// Dispose of the database connections
	/// </summary>
	public void DisposeDatabases()
	{
		// Either database may be null; each is disposed only when present.
		if (_database1 != null)
		{
			_database1.Dispose();
		}
		if (_database2 != null)
		{
			_database2.Dispose();
		}
	}

	/// <summary>
	/// Formatted string of first database's name
	/// </summary>
	public string Name1
	{
		get
		{
			// Unlike ComparisonRunner.Name1, this reads the database's own connection properties.
			return string.Format("{0}.{1}", _database1.ConnectionProperties.ServerName, _database1.ConnectionProperties.DatabaseName);  
		}
	}
	/// <summary>
	/// Formatted string of second database's name
	/// </summary>
	public string Name2
	{
		get
		{
			return string.Format("{0}.{1}", _database2.ConnectionProperties.ServerName, _database2.ConnectionProperties.DatabaseName);  
		}
	}
	/// <summary>
	/// provides access to member _database1
	/// </summary>
	public Database FirstDatabase
	{
		get
		{
			return _database1;
		}
	}
	/// <summary>
	/// provides access to member _database2
	/// </summary>
	public Database SecondDatabase
	{
		get
		{
			return _database2;
		}
	}

	
	/// <summary>
	/// provides access to differences collection
	/// </summary>
	public Differences Differences
	{
		get
		{
			return _differences;
		}
	}
	/// <summary>
	/// provides access to the time that these results were generated
	/// </summary>
	public DateTime TimeStamp
	{
		get
		{
			return _timeStamp;
		}
	}

}

/// <summary>
/// Component which extends GridControl to display the comparison results
/// </summary>
internal class ComparisonGrid : GridControl
{
	#region Disposable New style context menu and images
	/// <summary>type of context menu used when right clicking on a grid cell</summary>
	private System.Windows.Forms.ContextMenu menuItemGridCell;
	/// <summary>The copy menu item on the comparison grid form</summary>
	private System.Windows.Forms.MenuItem menuItem1;
	#endregion
	/// <summary>The images to be used to label the rows</summary>
	private System.Windows.Forms.ImageList imageListSync;
	#region Disposable Container only
	private System.ComponentModel.IContainer components = null;
	#endregion
	private ExportState exportState = new ExportState();
	/// <summary>Gets set to true when we are changing the selection of the check boxes</summary>
	private bool bChanging = false;
	/// <summary>When set to true, we ignore events like sorting and column widths changing</summary>
	private bool bSelectingNew = true;


	/// <summary>
	/// Constructor
	/// </summary>
	public ComparisonGrid()
	{
		InitializeComponent();
	}
	/// <summary>
	/// Releases the resources used by the GridControl.
	/// </summary>
	/// <param name="disposing">true to release both managed and unmanaged resources; false to releases only unmanaged resources.</param>
	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}

		base.Dispose(disposing);
	}

	#region Component Designer generated code

	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
		this.components = new System.ComponentModel.Container();
		System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ComparisonGrid));
		this.menuItemGridCell = new System.Windows.Forms.ContextMenu();
		this.menuItem1 = new System.Windows.Forms.MenuItem();
		this.imageListSync = new System.Windows.Forms.ImageList(this.components);
		// 
		// menuItemGridCell
		// 
		this.menuItemGridCell.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						  this.menuItem1});
		this.menuItemGridCell.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("contextMenu1.RightToLeft")));
		// 
		// menuItem1
		// 
		this.menuItem1.Enabled = ((bool)(resources.GetObject("menuItem1.Enabled")));
		this.menuItem1.Index = 0;
		this.menuItem1.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem1.Shortcut")));
		this.menuItem1.ShowShortcut = ((bool)(resources.GetObject("menuItem1.ShowShortcut")));
		this.menuItem1.Text = resources.GetString("menuItem1.Text");
		this.menuItem1.Visible = ((bool)(resources.GetObject("menuItem1.Visible")));
		this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
		// 
		// imageListSync
		// 
		this.imageListSync.ImageSize = ((System.Drawing.Size)(resources.GetObject("imageList1.ImageSize")));
		this.imageListSync.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
		this.imageListSync.TransparentColor = System.Drawing.Color.Transparent;
		// 
		// ComparisonGrid
		// 
		this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
		this.AccessibleName = resources.GetString("$this.AccessibleName");
		this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
		this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
		this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
		this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
		this.ContextMenu = this.menuItemGridCell;
		this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
		this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
		this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
		this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
		this.Name = "ComparisonGridControl";
		this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
		this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
		this.GridCellSelected += new System.EventHandler(this.ComparisonGridControl_GridCellSelected);

	}
	#endregion
	/// <summary>
	/// Pass through to have the next setting of the grid use the default sorting
	/// instead of keeping the current one
	/// </summary>
	public void ResetSort()
	{
		bSelectingNew = true;
	}

	/// <summary>
	/// Tells the typed gridview to renew itself. Keeps existing Checked choices.
	/// Maintains the current selected row, or selects the cell closest,
	/// or if not available, the cell at row 0.
	/// </summary>
	/// <param name="differences"></param>
	public void LoadDifferences(Differences differences)
	{
		bChanging = true;
		// Both values are read before the grid is replaced, because afterwards row and column
		// refer to the new grid. With an empty grid the row is -1 and the saved difference is
		// null.
		int nCurrentColumn = base.SelectedCell.Column;
		Difference diffCurrentSelection = GetDifferenceForRow(base.SelectedCell.Row);
		
		Grid newGrid = GetGridFromDifferences(differences);
		ChangeGrid(newGrid);
		SelectDifferenceCell(diffCurrentSelection, nCurrentColumn);
		// bChanging stays true for the whole rebuild and changes how
		// ComparisonGridControl_GridCellSelected reacts. bSelectingNew is cleared last, so only
		// the first load after construction or ResetSort uses the default sort.
		bChanging = false;
		bSelectingNew = false;
	}
	/// <summary>
	/// Maintains the current sorting by default
	/// </summary>
	/// <param name="grid"></param>
	private void ChangeGrid(Grid grid)
	{
		// Captured before the new grid is assigned, so the user's sort can be reapplied to it.
		SortingObject SortingObject = base.SortingObject;
		base.Grid = grid;
		if (!bSelectingNew)
		{
			base.SortingObject = SortingObject;
		}
		else
		{
			// Default sort is Name (column 2) and then Type (column 1), matching the column order
			// built in GetGridFromDifferences.
			SortingObject defaultSortingObject = new SortingObject();
			defaultSortingObject.Add(new SortItem(2));
			defaultSortingObject.Add(new SortItem(1));
			base.SortingObject = defaultSortingObject;
		}
	}
	/// <summary>
	/// Makes the cell receive focus, or if the Difference is not found, or if this
	/// control doesn't get focus, it moves the cell or scrollbar to 0
	/// </summary>
	/// <param name="difference"></param>
	/// <param name="nColumn"></param>
	private void SelectDifferenceCell(Difference difference, int nColumn)
	{
		// Any of these falls back to the first cell: nothing was selected before, no column was
		// selected, or this is the first load or the first after ResetSort, where the earlier
		// selection is not restored.
		if (difference == null | nColumn == -1 | bSelectingNew)
		{
			SelectFirstCell();
			return;
		}
		// The earlier selection is found again by object name, not by row index, so it survives a
		// change in sort order or in which rows are displayed.
		int nRowToGoTo = GetRowFromDifference(difference);
		if (nRowToGoTo == -1)
		{
			SelectFirstCell();
			return;
		}
		base.SelectedCell = new SelectedCell(nColumn, nRowToGoTo); 
		if (!(bSelectingNew))
		{
			// Scrolls so the restored row sits at the top. For example, row 12 with a row height
			// of 18 gives a scroll value of 216.
			base.VerticalScrollBarValue = nRowToGoTo * base.RowHeight;
		}
	}
	/// <summary>
	/// Makes sure a cell receives focus if we don't have focus to keep Cut, Copy available
	/// </summary>
	private void SelectFirstCell()
	{
		if (base.Grid.RowCount > 0)
		{
			// Column 1 is used rather than 0, so the first selection does not land on the checkbox
			// column, whose selection handler can flip and save a check state. With an empty grid
			// nothing is selected.
			base.SelectedCell = new SelectedCell(1,0);
		}
	}

	/// <summary>
	/// Displays the images and strings and statuses (Equal, or ignore checkbox)
	/// </summary>
	/// <param name="differences"></param>
	/// <returns></returns>
	private Grid GetGridFromDifferences(Differences differences)
	{
		System.Collections.ArrayList displayableDifferences = GetListOfDisplayableDifferences(differences);

		// columns
		ColumnCollection columns = new ColumnCollection();
		string sSync = ResourceStrings.Get(RESOURCES.COLUMN_SYNCHRONIZE);
		// The synchronize column is just wide enough for its header text plus 32 pixels. Text
		// measuring 70 pixels gives 102.
		int nMinSyncWidth = (int)base.CreateGraphics().MeasureString(sSync, this.Font).Width + 32;

		columns.Add(new Column(sSync, imageListSync.Images[0], nMinSyncWidth));
		columns.Add(new Column(ResourceStrings.Get(RESOURCES.COLUMN_TYPE), 150));
		columns.Add(new Column(ResourceStrings.Get(RESOURCES.COLUMN_NAME), 300));
		columns.Add(new Column(ResourceStrings.Get(RESOURCES.COLUMN_STATUS), 66));

		FixedGrid newGrid = new FixedGrid(columns, displayableDifferences.Count);

		for( int r = 0; r < newGrid.RowCount; r++)
		{
			Difference difference = (Difference)displayableDifferences[r];
			ObjectType objectType = difference.DatabaseObjectType;

			GridCell nameCell = new GridCell(difference.Name.ToString());
			Image typeImage = UiHelper.GetObjectTypeImage(objectType);
			string typeName = UiHelper.GetObjectTypeName(objectType);
			GridCell typeCell= new ImageTextCell(typeImage, typeName);
			// Sorting on the type and status columns uses these indexes instead of the displayed
			// text or images.
			typeCell.CustomComparisonObject = UiHelper.GetObjectTypeIndex(objectType);
				
			Image statusImage = UiHelper.GetDifferenceTypeImage(difference.Type);
			GridCell statusCell = new ImageGridCell(statusImage, "");
			statusCell.CustomComparisonObject = UiHelper.GetDifferenceTypeIndex(difference.Type);

			GridCell syncCell = null;
			if (difference.Type == DifferenceType.Equal)
			{
				// Equal rows get a plain empty cell instead of a checkbox, so they can never be
				// ticked, and CheckAll and UncheckAll skip them. "Equal" is their sort key.
				syncCell = new GridCell("");
				syncCell.CustomComparisonObject = "Equal";
			}
			else
			{
				// The check state and Difference.Selected are both read from the session, so ticks
				// made earlier survive a reload. Equal rows leave Selected as it was.
				syncCell = new CheckBoxCell(CompareSession.Instance.IsDatabaseObjectSelected(difference.Name));
			}
			if (difference.Type != DifferenceType.Equal)
			{
				difference.Selected = CompareSession.Instance.IsDatabaseObjectSelected(difference.Name);
			}
			// Column 0's Tag is the only link from a row back to its Difference.
			// GetDifferenceForRow and GetRowFromDifference cast it without a null check, so every
			// row needs one.
			syncCell.Tag = difference;
			
			// Column indices here must match the order in which the columns were added above.
			newGrid.SetGridCell(0,r,syncCell);
			newGrid.SetGridCell(1,r,typeCell);
			newGrid.SetGridCell(2,r,nameCell);
			newGrid.SetGridCell(3,r,statusCell);
		}
		return newGrid;
	}
	/// <summary>
	/// Collects the Differences whose object type and difference type
	/// are set to be displayed
	/// </summary>
	/// <param name="differences"></param>
	/// <returns></returns>
	private ArrayList GetListOfDisplayableDifferences(Differences differences)
	{
		ArrayList displayableDifferences = new ArrayList();

		foreach (Difference difference in differences)
		{
			if (IsDifferenceToBeDisplayed(difference))
			{
				displayableDifferences.Add(difference);
			}
		}
		return displayableDifferences;
	}
	/// <summary>
	/// Checks whether the type of this difference and the type of database object
	/// are displayable as per the options set on the Options Form
	/// </summary>
	/// <param name="difference"></param>
	/// <returns></returns>
	private bool IsDifferenceToBeDisplayed(Difference difference)
	{
		if (CompareSession.Instance.IsShown(difference.DatabaseObjectType) & CompareSession.Instance.IsShown(difference.Type))
		{
			return true;
		}
		else
		{
			return false;
		}
	}

	/// <summary>
	/// Handles the selecting of a grid cell
	/// Handles checkbox check toggling
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	private void ComparisonGridControl_GridCellSelected(object sender, System.EventArgs e)
	{
		GridCellSelectedEventArgs be = (GridCellSelectedEventArgs)e;
		Difference difference = GetDifferenceForRow(be.Row);
		// Rows without a checkbox only refresh the DDL text.
		if (be.Column == 0) // we've got a change in the checkbox column (anywhere in the cell will count)
		{
			CheckBoxCell checkBox = be.GridCell as CheckBoxCell;
			if (checkBox != null)
			{
				if (bChanging) // Need to change it manually, otherwise we have to click exactly on the checkbox
				{
					// Outside a rebuild, the Checked value the cell already holds is used as is.
					checkBox.Checked = !checkBox.Checked;
				}
				// The session is updated and saved on every toggle, then the Difference is set to
				// match, so grid, session and Difference agree.
				CompareSession.Instance.SetDatabaseObjectSelected(difference.Name, checkBox.Checked);

				CompareSession.Instance.SaveScriptOptions();
				difference.Selected = checkBox.Checked;
			}
			CompareSession.Instance.RefreshDDLTextbox(difference);
		}

		else if (bChanging & !bSelectingNew)
		{
			CompareSession.Instance.RefreshDDLTextbox(difference);
		}
		else
		{
			CompareSession.Instance.SelectComparisonRow(difference);
		}
	}

	/// <summary>
	/// Pass through to the typed gridview. If row = -1 (no cells in grid), return null
	/// </summary>
	/// <param name="row"></param>
	/// <returns></returns>
	private Difference GetDifferenceForRow(int row)
	{
		if (row == -1)
		{
			return null;
		}
		return (Difference)base.Grid[0, row].Tag;
	}
	/// <summary>
	/// Pass through to the typed gridview. If no row in grid matches, return -1
	/// </summary>
	/// <param name="difference"></param>
	/// <returns></returns>
	private int GetRowFromDifference(Difference difference)
	{
		// Linear scan by name. It returns the first match, or -1 when the object is no longer
		// displayed.
		int nRow = -1;
		for(int r = 0; r < base.Grid.RowCount; r++)
		{
			Difference thisDifference = (Difference)base.Grid[0,r].Tag;
			if (thisDifference.Name == difference.Name)
			{
				nRow = r;
				break;
			}
		}
		return nRow;
	}

	#region Interaction with Options menu and Context Menu

	/// <summary>Checks all checkboxes on a typed gridview</summary>
	public void CheckAll()
	{
		SetAllItemsSelectedValue(true);
	}
	/// <summary>Unchecks all checkboxes on a typed gridview</summary>
	public void UncheckAll()
	{
		SetAllItemsSelectedValue(false);
	}
	/// <summary>
	/// Sets all items on the grid to checked (for Select All)
	/// or unchecked (for Deselect All) from the Options menu or button
	/// </summary>
	/// <param name="nValue"></param>
	private void SetAllItemsSelectedValue(bool nValue)
	{
		Grid GridWithComparisonResults = base.Grid;
		for( int nRow = 0; nRow < GridWithComparisonResults.RowCount; nRow++)
		{
			CheckBoxCell checkBoxCell = GridWithComparisonResults[0,nRow] as CheckBoxCell;
			if (checkBoxCell != null)
			{
				checkBoxCell.Checked = nValue;
				Difference difference = (Difference)GridWithComparisonResults[0, nRow].Tag;
				CompareSession.Instance.SetDatabaseObjectSelected(difference.Name, nValue);
				difference.Selected = nValue;
			}
		}
		// Options are saved once after the loop rather than per row. Invalidate redraws the
		// checkboxes whose state was set directly.
		CompareSession.Instance.SaveScriptOptions();
		base.Invalidate();
	}

	/// <summary>
	/// Handles the copy menu item
	/// </summary>
	/// <param name="Sender"></param>
	/// <param name="e"></param>
	private void menuItem1_Click(object Sender, System.EventArgs e)
	{
		CopyToClipboard();
	}

	/// <summary>
	/// Copies the grid contents to the clipboard in CSV format
	/// </summary>
	public void CopyToClipboard()
	{
		string sCsvString = base.Grid.ToCsvString();
		// false means the text is not kept on the clipboard after the application exits.
		Clipboard.SetDataObject(sCsvString, false);
	}
	#endregion
}

/// <summary>
/// Extends Label, adding two images as well as two extra strings
/// </summary>
internal class ReportTitleLabel : Label
{
	private int _spacing = 10;
	private string _text1 = "Text1";
	private string _text2 = "Text2";
	private Image _image1 = null;
	private Image _image2 = null;

	/// <summary>
	/// Constructor
	/// </summary>
	public ReportTitleLabel()
	{}

	/// <summary>
	/// Draws the images and strings in a label instead of text only
	/// </summary>
	/// <param name="e"></param>
	protected override void OnPaint(PaintEventArgs e)
	{
		StringFormat stringFormat = new StringFormat();
		stringFormat.LineAlignment = StringAlignment.Center;
		stringFormat.Alignment = StringAlignment.Near;
		

		// Layout runs left to right: Text, spacing, FirstImage and spacing when set, FirstText,
		// spacing, SecondImage and spacing when set, SecondText. With Text 40 wide, spacing 10 and
		// a 16-wide image, FirstImage starts at 50 and FirstText at 76. The rectangle keeps the
		// full control width as X grows, so later strings are clipped at the right edge.
		RectangleF textRectangle = new RectangleF(0, 0, this.Width, this.Height);
		e.Graphics.DrawString(this.Text, this.Font, new SolidBrush(this.ForeColor), textRectangle, stringFormat);

		textRectangle.X = textRectangle.X + e.Graphics.MeasureString(this.Text, this.Font).Width;

		textRectangle.X = textRectangle.X + (float) _spacing;
		if (_image1 != null)
		{
			// Vertically centred with integer division: a height of 25 and a 16-high image give y
			// 4.
			RectangleF imageRectangle = new RectangleF(textRectangle.Location.X, (this.Height - _image1.Height) / 2, _image1.Width, _image1.Height);
			e.Graphics.DrawImage(_image1, imageRectangle);
			textRectangle.X = textRectangle.X + (float) _image1.Width;
			textRectangle.X = textRectangle.X + (float) _spacing;
		}
		e.Graphics.DrawString(_text1, this.Font, new SolidBrush(this.ForeColor), textRectangle, stringFormat);

		textRectangle.X = textRectangle.X + e.Graphics.MeasureString(_text1, this.Font).Width;
		textRectangle.X = textRectangle.X + (float) _spacing;
		if (_image2 != null)
		{
			RectangleF imageRectangle = new RectangleF(textRectangle.Location.X, (this.Height - _image2.Height) / 2, _image2.Width, _image2.Height);
			e.Graphics.DrawImage(_image2, imageRectangle);

			textRectangle.X = textRectangle.X + (float)_image2.Width;
			textRectangle.X = textRectangle.X + (float)_spacing;

		}
		e.Graphics.DrawString(_text2, this.Font, new SolidBrush(this.ForeColor), textRectangle, stringFormat);
	}
	/// <summary>
	/// text drawn after the first image
	/// </summary>
	public string FirstText
	{
		get { return _text1;}
		set 
		{
			_text1 = value;
			// Each setter invalidates so the change is repainted.
			this.Invalidate();
		}
	}

	/// <summary>
	/// text drawn after the second image
	/// </summary>
	public string SecondText
	{
		get { return _text2;}
		set 
		{
			_text2 = value;
			this.Invalidate();
		}
	}
	/// <summary>
	/// first image
	/// </summary>
	public Image FirstImage
	{
		get { return _image1;}
		set 
		{
			_image1 = value;
			this.Invalidate();
		}
	}
	/// <summary>
	/// second image
	/// </summary>
	public Image SecondImage
	{
		get { return _image2;}
		set
		{
			_image2 = value;
			this.Invalidate();
		}
	}
	/// <summary>
	/// Spacing
	/// </summary>
	public int Spacing
	{
		get { return _spacing;}
		set 
		{
			_spacing = value;
			this.Invalidate();
		}
	}
	/// <summary>
	/// Number of pictures (ExportReportWizard sets it; nothing draws by it)
	/// </summary>
	public int NbPictures { get; set; }
	
}

/// <summary>
/// Container class for the settings that control which dialogs are shown
/// </summary>
internal class DialogSettings
{
	/// <summary>
	/// All three default to true, which Load keeps when the registry key is missing.
	/// </summary>
	private bool _ShowComparisonCompleteDialog = true;
	private bool _ShowSyncCompleteDialog = true;
	private bool _ShowOptionsChangedDialog = true;

	/// <summary>
	/// Constructor
	/// </summary>
	public DialogSettings()
	{}
	/// <summary>
	/// Saves options in registry for next time
	/// </summary>
	/// <param name="nRegistryPath"></param>
	public void Save(string nRegistryPath)
	{
		// CreateSubKey opens the key under HKEY_CURRENT_USER, or creates it if absent.
		RegistryKey Regkey = Registry.CurrentUser.CreateSubKey(nRegistryPath);

		// A bool is stored as the string "True" or "False", which Convert.ToBoolean reads back in
		// Load.
		Regkey.SetValue("ShowComparisonCompleteDialog", _ShowComparisonCompleteDialog);
		Regkey.SetValue("ShowSyncCompleteDialog", _ShowSyncCompleteDialog);
		Regkey.SetValue("ShowOptionsChangedDialog", this._ShowOptionsChangedDialog);

		Regkey.Close();
	}
	/// <summary>
	/// Loads options from registry, keeping the defaults when the key is missing
	/// </summary>
	/// <param name="registryPath"></param>
	static public DialogSettings Load(string registryPath)
	{
		DialogSettings result = new DialogSettings();
		RegistryKey Regkey = Registry.CurrentUser.OpenSubKey(registryPath);
		if (Regkey == null)
		{
			return result;
		}
		try
		{
			// A value missing from an existing key reads as false, since Convert.ToBoolean(null)
			// returns false. If a conversion throws, that setting and the ones after it keep their
			// defaults.
			result.ShowComparisonCompleteDialog = System.Convert.ToBoolean(Regkey.GetValue("ShowComparisonCompleteDialog"));
			result.ShowSyncCompleteDialog = System.Convert.ToBoolean(Regkey.GetValue("ShowSyncCompleteDialog"));
			result.ShowOptionsChangedDialog = System.Convert.ToBoolean(Regkey.GetValue("ShowOptionsChangedDialog"));
		}
		catch
		{}
		Regkey.Close();
		return result;

	}
	/// <summary>
	/// Provides access to ShowComparisonCompleteDialog setting
	/// </summary>
	public bool ShowComparisonCompleteDialog
	{
		get{ return _ShowComparisonCompleteDialog;}
		set {_ShowComparisonCompleteDialog = value;}
	}
	/// <summary>
	/// Provides access to ShowSyncCompleteDialog setting
	/// </summary>
	public bool ShowSyncCompleteDialog
	{
		get{ return _ShowSyncCompleteDialog;}
		set {_ShowSyncCompleteDialog = value;}
	}
	/// <summary>
	/// Provides access to ShowOptionsChangedDialog setting
	/// </summary>
	public bool ShowOptionsChangedDialog
	{
		get{ return _ShowOptionsChangedDialog;}
		set {_ShowOptionsChangedDialog = value;}
	}
}
