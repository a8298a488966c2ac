/*
 * Presents a ResultsStore as a grid whose cells are built on demand from store rows. With a
 * RowSelection, an extra checkbox column 0 is added and every field column shifts right by one.
 * Checking a box writes into the RowSelection by the row's bookmark. Sort maps the first sort key
 * either to a store field or, for the checkbox column, to a comparer on selection state. Values
 * become cells by exact type, with custom text for floating-point numbers, dates and long text.
 */
using System;

using ZalriLio.SQL.Grids;
using ZalriLio.SQLDataCompare.Engine;
using ZalriLio.SQLDataCompare.UI;

internal class ResultsGrid : BaseGrid, ISortable
{

    #region Member Variables and Types
    private ResultsStore mStore = null;
    /// <summary>
    /// Null with the one-argument constructor; whether it is set decides the column layout in the
    /// indexer and in Sort.
    /// </summary>
    private RowSelection mState = null;
    #endregion Member Variables and Types

    public RowSelection Selection
    {
        get { return mState; }
    }

    #region Constructor
    public ResultsGrid(ResultsStore resultsStore)
        : base(resultsStore.Fields.Count, (int)resultsStore.RowCount)
    {
        for (int i = 0; i < resultsStore.Fields.Count; i++)
        {
            Column c;
            c = new Column(resultsStore.Fields[i].Name, 100);
            Columns[i] = c;
        }
        mStore = resultsStore;
    }
    /// <summary>
    /// One extra column is reserved in the base call. Column 0 is the synchronize checkbox and
    /// field i goes to column i + 1, so three fields give columns 0 to 3.
    /// </summary>
    public ResultsGrid(ResultsStore resultsStore, RowSelection syncState)
        : base(resultsStore.Fields.Count + 1, (int)resultsStore.RowCount)
    {
        mState = syncState;

        Column c;
        c = new Column(ResourceStrings.GetText(RESOURCES.COLUMN_SYNCHRONIZE), 100);
        Columns[0] = c;
        for (int i = 0; i < resultsStore.Fields.Count; i++)
        {
            c = new Column(resultsStore.Fields[i].Name, 100);
            Columns[i + 1] = c;
        }
        mStore = resultsStore;
    }
    #endregion Constructor

    #region Implementation
    private void syncState_RowSelectedChanged(object sender, EventArgs e)
    {
        CheckBoxCell cb = (CheckBoxCell)sender;
        // The tag is read back as a long, so it must hold the bookmark boxed as a long; unboxing
        // needs the exact type.
        long bm = (long)cb.Tag;
        mState.SetSelected((int)bm, cb.Checked);
    }

    public override GridCell this[int column, int row]
    {
        get
        {
            // A new cell is built on every read; nothing is cached between reads.
            Row rw = mStore.GetRow(row);
            if (mState == null)
            {
                object o = rw.Values[column];
                GridCell cell = createCell(o);
                return cell;
            }
            else
            {
                if (column == 0)
                {
                    CheckBoxCell cb = new CheckBoxCell(mState.IsSelected((int)rw.Bookmark));
                    cb.Tag = rw.Bookmark;
                    // Every read makes a new checkbox and subscribes to it, so a change on any
                    // returned cell writes to the shared RowSelection by bookmark, not by grid
                    // row.
                    cb.OnValueChanged += syncState_RowSelectedChanged;
                    return cb;
                }
                else
                {
                    object o = rw.Values[column - 1];
                    GridCell cell = createCell(o);
                    return cell;
                }
            }
        }
    }

    private GridCell createCell(Object o)
    {
        // Types match exactly through GetType, so any other type falls through to a plain GridCell
        // at the end; null gives an empty cell.
        if (o == null) return new GridCell();
        if (o.GetType() == typeof(DateTime))
        {
            return createDateTimeCell(o);
        }
        if (o.GetType() == typeof(String))
        {
            return createTextCell(o.ToString());
        }
        if (o.GetType() == typeof(Blob))
        {
            return new LinkCell(o, ResourceStrings.GetText(RESOURCES.BINARY_DATA));
        }
        if (o.GetType() == typeof(Double))
        {
            return createDoubleCell(o);
        }
        if (o.GetType() == typeof(Single))
        {
            return createSingleCell(o);
        }
        return new GridCell(o);
    }

    private GridCell createDoubleCell(Object fieldValue)
    {
        Double val = (Double)fieldValue;
        // G16 limits a Double to 16 significant digits, e.g. 1/3 shows as 0.3333333333333333; G7
        // does the same for Single with 7.
        String valuestr = string.Format("{0:G16}", val);
        return new GridCell(fieldValue, valuestr);
    }

    private GridCell createSingleCell(Object fieldValue)
    {
        Single val = (Single)fieldValue;
        String valuestr = string.Format("{0:G7}", val);
        return new GridCell(fieldValue, valuestr);
    }

    private GridCell createDateTimeCell(Object fieldValue)
    {
        DateTime val = (DateTime)fieldValue;
        // The default DateTime string has no milliseconds, so they are added as three digits, e.g.
        // 30.045 seconds gives a text ending in :30.045.
        string formatted = string.Format("{0}.{1:D3}", val.ToString(), val.Millisecond);
        return new GridCell(val, formatted);
    }

    private GridCell createTextCell(string fieldValue)
    {
        // An empty char array makes TrimEnd strip trailing whitespace.
        fieldValue = fieldValue.TrimEnd(new char[] { });
        int iIndex = fieldValue.IndexOf("\n");
        string strTemp = string.Empty;
        // If a newline sits at index 0 to 64, only the text before it plus " ..." is shown, as a
        // link. Otherwise text over 64 characters is cut to 64. Example: "ab\ncd" shows "ab ...".
        if (iIndex <= 64 & iIndex != -1)
        {
            strTemp = fieldValue.Substring(0, iIndex);
            return new LinkCell(fieldValue, strTemp + " ...");
        }
        if (fieldValue.Length > 64)
        {
            return new LinkCell(fieldValue, fieldValue.Substring(0, 64) + " ...");
        }
        return new GridCell(fieldValue);
    }

    private int syncState_CompareRows(long bm1, long bm2, object state)
    {
        SortingObject so = (SortingObject)state;
        SortDirection dir = so.First.Direction;
        bool b1 = mState.IsSelected((int)bm1);
        bool b2 = mState.IsSelected((int)bm2);

        // Rows with the same state tie. Otherwise ascending puts selected rows first and
        // descending puts them last; only the first key's direction is read.
        if (b1 == b2) return 0;

        if ((b1) && (dir == SortDirection.Ascending))
        {
            return -1;
        }
        else if ((b1) && (dir == SortDirection.Descending))
        {
            return 1;
        }
        else if ((!b1) && (dir == SortDirection.Ascending))
        {
            return 1;
        }
        else if ((!b1) && (dir == SortDirection.Descending))
        {
            return -1;
        }
        return 0;
    }

    #endregion Implementation

    #region ISortable Members
    public void Sort(SortingObject sortingObject)
    {
        // Only the first sort key is used; an empty sorting object leaves the order unchanged.
        if (sortingObject.Count == 0) return;
        if (mStore == null) return;
        if (mState != null)
        {
            // Column 0 is the checkbox column only when a selection exists. It sorts through
            // syncState_CompareRows with the SortingObject as state, and any other grid column is
            // shifted down by one to reach its store field.
            if (sortingObject.First.Column == 0)
            {
                mStore.Sort(syncState_CompareRows, sortingObject);
            }
            else
            {
                mStore.Sort(sortingObject.First.Column - 1, sortingObject.First.Direction == SortDirection.Ascending);
            }
        }
        else
        {
            mStore.Sort(sortingObject.First.Column, sortingObject.First.Direction == SortDirection.Ascending);
        }
    }

    public ResultsStore Results
    {
        get { return mStore; }
    }
    #endregion
}
