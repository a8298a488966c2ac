using System;
using System.Collections;
using System.Text;
using DevExpress.XtraEditors.Controls;
using ZalriLio.SQLDataCompare.Engine;

/// <summary>
/// The comparison the program shows: the two databases, the session with its results, which kinds
/// of rows are shown (SessionSettings), the rows checked for synchronisation per table, and the
/// columns picked per table. One for the program, reached as Instance or GetCurrent().
/// </summary>
internal class ComparisonContext
{
    private static ComparisonContext s_Instance = new ComparisonContext();

    private ComparisonOptions m_SessionSettings = ComparisonOptions.Identical | ComparisonOptions.Different | ComparisonOptions.Missing | ComparisonOptions.Additional;
    private ComparisonSession m_Session;
    private IConnectionProperties m_Connection1;
    private IConnectionProperties m_Connection2;
    private TableStateCache m_States = new TableStateCache();
    private Hashtable m_Columns = new Hashtable();

    public static ComparisonContext Instance
    {
        get { return s_Instance; }
    }

    public static ComparisonContext GetCurrent()
    {
        return s_Instance;
    }

    public ComparisonOptions SessionSettings
    {
        get { return m_SessionSettings; }
        set { m_SessionSettings = value; }
    }

    public ComparisonSession ComparisonSession
    {
        get { return m_Session; }
    }

    public IConnectionProperties ConnectionProperties1
    {
        get { return m_Connection1; }
    }

    public IConnectionProperties ConnectionProperties2
    {
        get { return m_Connection2; }
    }

    /// <summary>
    /// A new session between two databases; Compare on it reads them, then CompareFinished takes
    /// its results in.
    /// </summary>
    public ComparisonSession NewSession(IConnectionProperties connection1, IConnectionProperties connection2)
    {
        m_Connection1 = connection1;
        m_Connection2 = connection2;
        m_Session = new ComparisonSession(connection1, connection2);
        return m_Session;
    }

    /// <summary>
    /// After a comparison: every differing row starts checked, and each table offers all its
    /// columns in the column picker.
    /// </summary>
    public void CompareFinished()
    {
        m_States.LoadStates(m_Session.TableDifferences, true);
        m_Columns.Clear();
        foreach (TableDifference difference in m_Session.TableDifferences)
        {
            CheckedListBoxItemCollection items = new CheckedListBoxItemCollection();
            foreach (ResultField field in difference.IdenticalRecords.Fields)
                items.Add(new CheckedListBoxItem(field.Name, System.Windows.Forms.CheckState.Checked));
            m_Columns[difference.Name] = items;
        }
    }

    /// <summary>
    /// The row selections of a table (which different, missing and additional rows synchronisation
    /// takes).
    /// </summary>
    public TableDiffState SessionResultsStoreProvider(string table)
    {
        return m_States.GetState(table);
    }

    /// <summary>
    /// The column picker's items of a table.
    /// </summary>
    public CheckedListBoxItemCollection GetColumns(string table)
    {
        return (CheckedListBoxItemCollection)m_Columns[table];
    }

    /// <summary>
    /// The picked columns of the table in this row of the results, joined by ", ".
    /// </summary>
    public static string GetColumnList(int row)
    {
        TableDifference difference = s_Instance.m_Session.TableDifferences[row];
        StringBuilder list = new StringBuilder();
        foreach (CheckedListBoxItem item in s_Instance.GetColumns(difference.Name))
        {
            if (item.CheckState == System.Windows.Forms.CheckState.Checked)
                list.Append(list.Length == 0 ? "" : ", ").Append(item.Value);
        }
        return list.ToString();
    }
}
