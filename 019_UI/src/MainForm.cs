using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using ZalriLio.SQL.Controls;
using ZalriLio.SQL.Grids;
using ZalriLio.SQLDataCompare.Engine;
using ZalriLio.SQLDataCompare.UI;

/// <summary>
/// The main window: two databases to choose, Compare, the compared tables with their counts and
/// picked columns, and the rows of the chosen table in DetailView.
/// </summary>
internal class MainForm : Form
{
    internal const string LayoutKey = @"Software\ZalriLio\SQL Data Compare\MainForm";

    private DatabaseSelectorControl m_Database1;
    private DatabaseSelectorControl m_Database2;
    private Button m_CompareButton;
    private GridControl m_Tables;
    private DetailView m_DetailView;
    private StatusBar m_StatusBar;
    private ValueEditor m_ValueEditor;

    public MainForm()
    {
        Text = ProductInfo.TitleText;
        Font = new Font("Tahoma", 8.25F);
        ClientSize = new Size(1000, 720);

        MenuStrip menu = new MenuStrip();
        ToolStripMenuItem file = new ToolStripMenuItem("&File");
        file.DropDownItems.Add(new ToolStripMenuItem("&Compare", null, OnCompare) { ShortcutKeys = Keys.F5 });
        file.DropDownItems.Add(new ToolStripMenuItem("Print pre&view...", null, OnPrintPreview));
        file.DropDownItems.Add(new ToolStripMenuItem("&Print...", null, OnPrint) { ShortcutKeys = Keys.Control | Keys.P });
        file.DropDownItems.Add(new ToolStripSeparator());
        file.DropDownItems.Add(new ToolStripMenuItem("E&xit", null, delegate { Close(); }));
        ToolStripMenuItem help = new ToolStripMenuItem("&Help");
        help.DropDownItems.Add(new ToolStripMenuItem("&About " + ProductStrings.ProductName, null, OnAbout));
        menu.Items.Add(file);
        menu.Items.Add(help);

        Panel top = new Panel();
        top.Dock = DockStyle.Top;
        top.Height = 218;
        m_Database1 = new DatabaseSelectorControl();
        m_Database2 = new DatabaseSelectorControl();
        top.Controls.Add(NewGroup("Database &1", m_Database1, 8));
        top.Controls.Add(NewGroup("Database &2", m_Database2, 340));
        m_CompareButton = new Button();
        m_CompareButton.Text = "Co&mpare";
        m_CompareButton.Bounds = new Rectangle(680, 20, 100, 28);
        m_CompareButton.Click += OnCompare;
        top.Controls.Add(m_CompareButton);

        m_Tables = new GridControl();
        m_Tables.Dock = DockStyle.Fill;
        m_Tables.GridCellSelected += OnTableSelected;
        m_DetailView = new DetailView();
        m_DetailView.Dock = DockStyle.Fill;
        m_DetailView.Enabled = false;
        m_ValueEditor = new ValueEditor();
        m_ValueEditor.Owner = this;
        m_DetailView.ValuePopup = m_ValueEditor;

        SplitContainer split = new SplitContainer();
        split.Dock = DockStyle.Fill;
        split.Orientation = Orientation.Horizontal;
        split.Panel1.Controls.Add(m_Tables);
        split.Panel2.Controls.Add(m_DetailView);

        m_StatusBar = new StatusBar();
        m_StatusBar.Text = ProductInfo.Licence.Activated ? "" : ProductStrings.TrialText;

        Controls.Add(split);
        Controls.Add(top);
        Controls.Add(menu);
        Controls.Add(m_StatusBar);
        MainMenuStrip = menu;
        split.SplitterDistance = 150;

        m_Database1.LoadConnection(null);
        m_Database2.LoadConnection(null);
        ApplyLayout(WindowLayout.Load(LayoutKey));
    }

    internal DatabaseSelectorControl Database1
    {
        get { return m_Database1; }
    }

    internal DatabaseSelectorControl Database2
    {
        get { return m_Database2; }
    }

    internal GridControl Tables
    {
        get { return m_Tables; }
    }

    internal DetailView DetailView
    {
        get { return m_DetailView; }
    }

    private static GroupBox NewGroup(string text, Control selector, int x)
    {
        GroupBox group = new GroupBox();
        group.Text = text;
        group.Bounds = new Rectangle(x, 4, 325, 210);
        selector.Location = new Point(8, 16);
        group.Controls.Add(selector);
        return group;
    }

    private static IConnectionProperties GetConnection(DatabaseSelectorControl selector)
    {
        if (selector.UseIntegratedSecurity)
            return new SqlConnectionProperties(selector.ServerName, selector.DatabaseName);
        return new SqlConnectionProperties(selector.ServerName, selector.DatabaseName, selector.UserName, selector.Password);
    }

    /// <summary>
    /// Compares the two chosen databases behind a progress dialog, then lists the tables.
    /// </summary>
    internal void OnCompare(object sender, EventArgs e)
    {
        if (string.IsNullOrEmpty(m_Database1.DatabaseName) || string.IsNullOrEmpty(m_Database2.DatabaseName))
        {
            MessageBox.Show(this, ResourceStrings.GetText(RESOURCES.SELECT_TABLE), ProductStrings.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            return;
        }
        m_ValueEditor.Hide();
        ComparisonContext context = ComparisonContext.Instance;
        ComparisonSession session = context.NewSession(GetConnection(m_Database1), GetConnection(m_Database2));
        using (ProgressDialogWrapper progress = new ProgressDialogWrapper())
        {
            progress.Product = Product.SQLDataCompare;
            EventLogger.Attach(progress);
            progress.Text = ResourceStrings.GetText(RESOURCES.COMPARING_DATABASES);
            progress.TargetMethod = new ProgressDialogStart(session.Compare);
            progress.ICancellable = session;
            progress.ProgressTitle = ResourceStrings.GetText(RESOURCES.PERCENTAGE_COMPARED);
            progress.CancellingMessage = ResourceStrings.GetText(RESOURCES.CANCELLING_COMPARISON);
            progress.CanceledMessage = ResourceStrings.GetText(RESOURCES.COMPARISON_CANCELLED);
            progress.SucceededMessage = ResourceStrings.GetText(RESOURCES.COMPARISON_COMPLETED);
            session.Status += new ZalriLio.SQL.Shared.StatusEventHandler(progress.Update);
            if (progress.Run() != DialogResult.OK)
                return;
        }
        context.CompareFinished();
        ShowResults();
        if (session.TableDifferences.Count == 0)
            MessageBox.Show(this, ResourceStrings.GetText(RESOURCES.NO_TABLES), ResourceStrings.GetText(RESOURCES.NO_TABLES_CAPTION), MessageBoxButtons.OK, MessageBoxIcon.Information);
    }

    /// <summary>
    /// One row per compared table: its name, the column picker, and its four counts.
    /// </summary>
    internal void ShowResults()
    {
        TableDifferences differences = ComparisonContext.Instance.ComparisonSession.TableDifferences;
        ColumnCollection columns = new ColumnCollection();
        columns.Add(new Column(ResourceStrings.GetText(RESOURCES.COLUMN_TABLE), 220));
        columns.Add(new Column(ResourceStrings.GetText(RESOURCES.COLUMN_COLUMNS), 160));
        columns.Add(new Column(ResourceStrings.GetText(RESOURCES.OBJECT_IDENTICAL), 90));
        columns.Add(new Column(ResourceStrings.GetText(RESOURCES.OBJECT_DIFFERENT), 90));
        columns.Add(new Column(ResourceStrings.GetText(RESOURCES.OBJECT_MISSING), 90));
        columns.Add(new Column(ResourceStrings.GetText(RESOURCES.OBJECT_ADDITIONAL), 90));
        FixedGrid grid = new FixedGrid(columns, differences.Count);
        for (int row = 0; row < differences.Count; row++)
        {
            TableDifference difference = differences[row];
            CheckedListBoxItemCollection items = ComparisonContext.Instance.GetColumns(difference.Name);
            ColumnsSelectorEdit edit = new ColumnsSelectorEdit(items);
            edit.Visible = false;
            grid.SetGridCell(0, row, new GridCell(difference.Name));
            grid.SetGridCell(1, row, new FieldListGridCell(edit));
            grid.SetGridCell(2, row, new GridCell(difference.SameCount));
            grid.SetGridCell(3, row, new GridCell(difference.DifferentCount));
            grid.SetGridCell(4, row, new GridCell(difference.In1Count));
            grid.SetGridCell(5, row, new GridCell(difference.In2Count));
        }
        m_Tables.Grid = grid;
        m_DetailView.ApplySessionTabs();
        m_DetailView.Enabled = false;
        if (differences.Count > 0)
            ShowTable(differences[0].Name);
    }

    internal void ShowTable(string table)
    {
        m_DetailView.Enabled = true;
        m_DetailView.ShowTableDifferences(table, m_DetailView.SelectedTab);
    }

    private void OnTableSelected(object sender, EventArgs e)
    {
        GridCellSelectedEventArgs args = (GridCellSelectedEventArgs)e;
        if (args.Row >= 0 && args.Column != 1)
            ShowTable((string)m_Tables.Grid[0, args.Row].Content);
    }

    private PrintDocument NewPrintDocument()
    {
        TableDifferencesPrinter printer = new TableDifferencesPrinter();
        PrintDocument document = new PrintDocument();
        document.DocumentName = ProductStrings.ReportText;
        document.PrintPage += delegate(object sender, PrintPageEventArgs e) { printer.PrintPage(e); };
        return document;
    }

    private bool HasResults()
    {
        return ComparisonContext.Instance.ComparisonSession != null && ComparisonContext.Instance.ComparisonSession.TableDifferences.Count > 0;
    }

    private void OnPrintPreview(object sender, EventArgs e)
    {
        if (!HasResults())
            return;
        try
        {
            using (PrintPreviewDialog preview = new PrintPreviewDialog())
            {
                preview.Document = NewPrintDocument();
                preview.ShowDialog(this);
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show(this, ResourceStrings.GetText(RESOURCES.NO_PRINT_PREVIEW) + "\r\n" + ex.Message, ProductStrings.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
    }

    private void OnPrint(object sender, EventArgs e)
    {
        if (!HasResults())
            return;
        using (PrintDialog dialog = new PrintDialog())
        {
            dialog.Document = NewPrintDocument();
            if (dialog.ShowDialog(this) != DialogResult.OK)
                return;
            try
            {
                dialog.Document.Print();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ResourceStrings.GetText(RESOURCES.PRINT_FAILED) + "\r\n" + ex.Message, ProductStrings.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
    }

    private void OnAbout(object sender, EventArgs e)
    {
        using (AboutForm about = new AboutForm())
            about.ShowDialog(this);
    }

    /// <summary>
    /// The window comes back where and as big as it was when it was last closed.
    /// </summary>
    private void ApplyLayout(WindowLayout layout)
    {
        if (layout.Size.IsEmpty)
            return;
        StartPosition = FormStartPosition.Manual;
        Location = layout.Location;
        Size = layout.Size;
        WindowState = layout.WindowState == FormWindowState.Minimized ? FormWindowState.Normal : layout.WindowState;
    }

    protected override void OnFormClosed(FormClosedEventArgs e)
    {
        WindowLayout layout = new WindowLayout();
        Rectangle bounds = WindowState == FormWindowState.Normal ? Bounds : RestoreBounds;
        layout.Location = bounds.Location;
        layout.Size = bounds.Size;
        layout.WindowState = WindowState;
        layout.Save(LayoutKey);
        base.OnFormClosed(e);
    }
}
