/*
 * Keeps per-table row selection state for a comparison result. TableStateCache builds a
 * TableDiffState for each table in a TableDifferences set, keyed by table name, and can carry the
 * HasDifferences flag over from the previous load. Each TableDiffState holds three RowSelection
 * objects, for different, left-only and right-only rows, which store a checked flag per row only
 * once one is changed.
 */
using System.Collections;
using ZalriLio.SQLDataCompare.Engine;

internal class TableStateCache {
    public void LoadStates(TableDifferences tableDifferences, bool newComparison) {
        Hashtable states = new Hashtable();

        foreach (TableDifference difference in tableDifferences) {
            TableDiffState newTable = new TableDiffState(difference.Name, difference.DifferentCount, difference.In1Count, difference.In2Count);
            TableDiffState oldTable = GetState(difference.Name);

            // GetState still reads the previous hashtable here, because _states is swapped only
            // after the loop; the old flag is kept only on a new comparison where the table
            // previously had differences.
            if (oldTable != null && newComparison && !oldTable.IsIdentical)
                newTable.HasDifferences = oldTable.HasDifferences;

            states[difference.Name] = newTable;
        }

        // Replacing the whole hashtable drops states for tables no longer in the result.
        _states = states;
    }

    public TableDiffState GetState(string key) {
        // Hashtable yields null for an unknown name, which LoadStates relies on for tables seen
        // for the first time.
        return (TableDiffState)_states[key];
    }

    Hashtable _states = new Hashtable();
}

internal class TableDiffState {
    private bool _isIdentical;
    private string _tableName;
    private bool _hasDifferences;
    private RowSelection _differentSelection;
    private RowSelection _leftOnlySelection;
    private RowSelection _rightOnlySelection;

    public TableDiffState(string tableName, int differentCount, int In1Count, int In2Count) {

        // Any nonzero count marks the table as differing; IsIdentical is fixed here, while
        // HasDifferences can be changed later through its setter.
        if (differentCount == 0 & In1Count == 0 & In2Count == 0) {
            _hasDifferences = false;
        } else {
            _hasDifferences = true;
        }

        _isIdentical = !_hasDifferences;

        _tableName = tableName;

        _differentSelection = new RowSelection(differentCount, true);
        _leftOnlySelection = new RowSelection(In1Count, true);
        _rightOnlySelection = new RowSelection(In2Count, true);

    }

    public RowSelection DifferentSelection {
        get {
            return _differentSelection;
        }
    }

    public RowSelection LeftOnlySelection {
        get {
            return _leftOnlySelection;
        }
    }

    public RowSelection RightOnlySelection {
        get {
            return _rightOnlySelection;
        }
    }

    public bool HasDifferences {
        get {
            return _hasDifferences;
        }
        set {
            _hasDifferences = value;
        }
    }

    public bool IsIdentical {
        get {
            return _isIdentical;
        }
    }
}

internal class RowSelection {
    private int _count;
    public RowSelection(int bookmarkCount, bool baseState) {
        _count = bookmarkCount;
        _baseState = baseState;
    }
    private System.Collections.BitArray _states = null;
    private bool _baseState = true;

    public void ResetSelection(bool newState) {
        _states = null; //lose anything already set
        _baseState = newState;
    }

    //determines bookmark state
    public bool IsSelected(int index) {
        // Until SetSelected is first called, every index reports the base state and no per-row
        // storage exists.
        if (_states == null)
            return _baseState; 

        return _states[index];
    }

    //enables/disables bookmark
    public void SetSelected(int index, bool isChecked) {
        //create item array if not yet defined.
        if (_states == null) {
            // Bits start filled with the base state, so only the changed index differs; e.g. count
            // 5, base true, SetSelected(2, false) gives true, true, false, true, true. An index
            // outside 0 to count-1 throws from BitArray.
            _states = new System.Collections.BitArray(_count, _baseState);
        }
        _states[index] = isChecked;
    }
}
