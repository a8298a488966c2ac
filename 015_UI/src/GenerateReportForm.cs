/*
 * Collects a report choice from the user and runs it with a progress dialog. The
 * GenerateReportForm constructor enables the output kinds and fills the scope combo from the
 * application's current comparison result and packages. After OK, GenerateReport turns the checked
 * radio and chosen scope into a format and scope, gets a file name from CheckWhereItCanBeDisplayed
 * and passes everything to a ReportRunner held in a static field. ReportRunner.StartReport stores
 * the run settings, disables the parent form and shows a modeless ProgressDialogEx whose work task
 * calls DoReport. DoReport drives a ReportWriterBase one step at a time until ContinueReporting
 * returns false. Closing the dialog re-enables the parent, saves the auto-close option and can
 * open the finished file.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;
using System.Resources;
using ZalriLio.DtsCompare.Comparison;
using ZalriLio.DtsCompare.Engine;
using ZalriLio.DtsCompare.ObjectModel;
using ZalriLio.SQL.Controls;
using ZalriLio.SQL.Shared;

internal partial class GenerateReportForm : Form
{
	private RadioButton rdoHTMLReport;
	private CheckBox chkLaunchViewer;
	private Button btnOK;
	private Button btnCancel;
	private Label lblTitle;
	private Panel panel;
	private Label lblDescription;
	private GroupBox groupBox;
	private RadioButton rdoXMLReport;
	private RadioButton rdoExcelSpreadsheet;
	private ComboBox cboReportType;
	private ResourceManager resources;
	private Button btnHelp;
	private Label lblXMLReporting;
	private System.ComponentModel.Container components;

	public GenerateReportForm()
	{
		// Loaded before InitializeComponent runs; LanguageAdjustUI later replaces every designer
		// placeholder caption with a string from this set.
		resources = ComparisonApp.CreateResourceManager("ReportGenerateForm");
		components = null;

		// Must run before anything below, because every later step reads or sets controls that it
		// creates.
		this.InitializeComponent();

		// Initialise the UI
		LanguageAdjustUI();

		// Setup the launch viewer checkbox
		chkLaunchViewer.Checked = true;

		// Setup the report type checkbox
		cboReportType.Enabled = false;

		// Setup the export buttons
		bool comparisonsEnabled = (ComparisonApp.GetCurrentResult() != null);
		// HTML and Excel need a current comparison result. XML stays enabled because its
		// CurrentPackages scope only needs a loaded package.
		rdoHTMLReport.Enabled = comparisonsEnabled;
		rdoExcelSpreadsheet.Enabled = comparisonsEnabled;
		rdoXMLReport.Enabled = true;

		// Fill the 'report type' combo
		ReportTypeItem currentComparisonEntry = null;
		if (comparisonsEnabled) 
		{
			// ReportTypeItem.ToString returns the localized label, and that label is the text the
			// combo displays for the entry.
			currentComparisonEntry = new ReportTypeItem(ReportWriterBase.ReportScope.CurrentComparison, resources.GetString("ReportType.CurrentComparison"));
			cboReportType.Items.Add(currentComparisonEntry);
		}

		if ((ComparisonApp.GetLeftPackage() != null) || (ComparisonApp.GetRightPackage() != null)) 
		{
			cboReportType.Items.Add(
				new ReportTypeItem(ReportWriterBase.ReportScope.CurrentPackages, resources.GetString("ReportType.CurrentPackages")));
		}

		// The two "all" scopes appear only when the result holds at least one item. A null result
		// short-circuits the check before Count is read.
		if ((ComparisonApp.GetCurrentResult() != null) && (ComparisonApp.GetCurrentResult().Count > 0))
		{
			cboReportType.Items.Add(
				new ReportTypeItem(ReportWriterBase.ReportScope.AllComparisons, resources.GetString("ReportType.AllComparisons")));
			cboReportType.Items.Add(
				new ReportTypeItem(ReportWriterBase.ReportScope.AllPackages, resources.GetString("ReportType.AllPackages")));
		}

		// Check a default
		if (rdoHTMLReport.Enabled && rdoHTMLReport.Visible) 
		{
			// Checking a radio raises CheckedChanged, which sets cboReportType.Enabled from
			// rdoXMLReport. With no current result, both HTML and Excel are disabled, so XML is
			// checked and the combo is enabled.
			rdoHTMLReport.Checked = true;
		}
		else if (rdoExcelSpreadsheet.Enabled && rdoHTMLReport.Visible)
		{
			rdoExcelSpreadsheet.Checked = true;
		}
		else if (rdoXMLReport.Enabled)
		{
			rdoXMLReport.Checked = true;
			cboReportType.Enabled = true;
		}

		// An empty combo gets index -1, so it has no SelectedItem; GenerateReport checks for that
		// case.
		if (cboReportType.Items.Count > 0) 
		{
			cboReportType.SelectedIndex = 0;
		}
		else
		{
			cboReportType.SelectedIndex = -1;
		}
	}

	/// <summary>
	/// Each resource key is the control name plus ".Caption", matching the placeholder text
	/// InitializeComponent assigns. ResourceManager.GetString returns null for a missing key, which
	/// leaves that control with no text.
	/// </summary>
	private void LanguageAdjustUI()
	{
		this.Text = resources.GetString("GenerateReportForm.Caption");
		lblTitle.Text = resources.GetString("lblTitle.Caption");
		lblDescription.Text = resources.GetString("lblDescription.Caption");
		rdoHTMLReport.Text = resources.GetString("rdoHTMLReport.Caption");
		rdoExcelSpreadsheet.Text = resources.GetString("rdoExcelSpreadsheet.Caption");
		rdoXMLReport.Text = resources.GetString("rdoXMLReport.Caption");
		chkLaunchViewer.Text = resources.GetString("chkLaunchViewer.Caption");
		btnOK.Text = resources.GetString("btnOK.Caption");
		btnCancel.Text = resources.GetString("btnCancel.Caption");
		btnHelp.Text = resources.GetString("btnHelp.Caption");
		lblXMLReporting.Text = resources.GetString("lblXMLReporting.Caption");
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && (components != null))
		{
			components.Dispose();
		}
		base.Dispose (disposing);
	}

	/// <summary>
	/// Builds a fixed layout: a white header panel with title and description, a group box holding
	/// the XML label, scope combo and launch checkbox, three hidden format radios, and Help, OK and
	/// Cancel buttons. All three radios share one CheckedChanged handler, and Cancel is the form's
	/// CancelButton, so Escape triggers it.
	/// </summary>
	private void InitializeComponent()
	{
		this.panel = new System.Windows.Forms.Panel();
		this.lblDescription = new System.Windows.Forms.Label();
		this.lblTitle = new System.Windows.Forms.Label();
		this.groupBox = new System.Windows.Forms.GroupBox();
		this.lblXMLReporting = new System.Windows.Forms.Label();
		this.cboReportType = new System.Windows.Forms.ComboBox();
		this.chkLaunchViewer = new System.Windows.Forms.CheckBox();
		this.rdoXMLReport = new System.Windows.Forms.RadioButton();
		this.rdoExcelSpreadsheet = new System.Windows.Forms.RadioButton();
		this.rdoHTMLReport = new System.Windows.Forms.RadioButton();
		this.btnOK = new System.Windows.Forms.Button();
		this.btnCancel = new System.Windows.Forms.Button();
		this.btnHelp = new System.Windows.Forms.Button();
		this.panel.SuspendLayout();
		this.groupBox.SuspendLayout();
		this.SuspendLayout();
		// 
		// panel
		// 
		this.panel.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right));
		this.panel.BackColor = System.Drawing.SystemColors.Window;
		this.panel.Controls.Add(this.lblDescription);
		this.panel.Controls.Add(this.lblTitle);
		this.panel.Location = new System.Drawing.Point(0, 0);
		this.panel.Name = "panel";
		this.panel.Size = new System.Drawing.Size(406, 60);
		this.panel.TabIndex = 0;
		// 
		// lblDescription
		// 
		this.lblDescription.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right));
		this.lblDescription.Location = new System.Drawing.Point(8, 24);
		this.lblDescription.Name = "lblDescription";
		this.lblDescription.Size = new System.Drawing.Size(392, 32);
		this.lblDescription.TabIndex = 1;
		this.lblDescription.Text = "lblDescription.Caption";
		// 
		// lblTitle
		// 
		this.lblTitle.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right));
		this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
		this.lblTitle.Location = new System.Drawing.Point(8, 8);
		this.lblTitle.Name = "lblTitle";
		this.lblTitle.Size = new System.Drawing.Size(392, 16);
		this.lblTitle.TabIndex = 0;
		this.lblTitle.Text = "lblTitle.Caption";
		// 
		// groupBox
		// 
		this.groupBox.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right);
		this.groupBox.Controls.Add(this.lblXMLReporting);
		this.groupBox.Controls.Add(this.cboReportType);
		this.groupBox.Controls.Add(this.chkLaunchViewer);
		this.groupBox.Location = new System.Drawing.Point(-8, 56);
		this.groupBox.Name = "groupBox";
		this.groupBox.Size = new System.Drawing.Size(438, 136);
		this.groupBox.TabIndex = 1;
		this.groupBox.TabStop = false;
		// 
		// lblXMLReporting
		// 
		this.lblXMLReporting.Location = new System.Drawing.Point(24, 32);
		this.lblXMLReporting.Name = "lblXMLReporting";
		this.lblXMLReporting.Size = new System.Drawing.Size(384, 16);
		this.lblXMLReporting.TabIndex = 5;
		this.lblXMLReporting.Text = "lblXMLReporting";
		// 
		// cboReportType
		// 
		this.cboReportType.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right));
		this.cboReportType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.cboReportType.Location = new System.Drawing.Point(48, 56);
		this.cboReportType.Name = "cboReportType";
		this.cboReportType.Size = new System.Drawing.Size(328, 21);
		this.cboReportType.TabIndex = 4;
		// 
		// chkLaunchViewer
		// 
		this.chkLaunchViewer.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
		this.chkLaunchViewer.Location = new System.Drawing.Point(32, 106);
		this.chkLaunchViewer.Name = "chkLaunchViewer";
		this.chkLaunchViewer.Size = new System.Drawing.Size(376, 16);
		this.chkLaunchViewer.TabIndex = 3;
		this.chkLaunchViewer.Text = "chkLaunchViewer.Caption";
		// 
		// rdoXMLReport
		// 
		this.rdoXMLReport.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
		this.rdoXMLReport.Location = new System.Drawing.Point(168, 208);
		this.rdoXMLReport.Name = "rdoXMLReport";
		this.rdoXMLReport.Size = new System.Drawing.Size(8, 16);
		this.rdoXMLReport.TabIndex = 2;
		this.rdoXMLReport.Text = "rdoXMLReport.Caption";
		this.rdoXMLReport.Visible = false;
		this.rdoXMLReport.CheckedChanged += new System.EventHandler(this.rdoXMLReport_CheckedChanged);
		// 
		// rdoExcelSpreadsheet
		// 
		this.rdoExcelSpreadsheet.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
		this.rdoExcelSpreadsheet.Location = new System.Drawing.Point(152, 208);
		this.rdoExcelSpreadsheet.Name = "rdoExcelSpreadsheet";
		this.rdoExcelSpreadsheet.Size = new System.Drawing.Size(8, 16);
		this.rdoExcelSpreadsheet.TabIndex = 1;
		this.rdoExcelSpreadsheet.Text = "rdoExcelSpreadsheet.Caption";
		this.rdoExcelSpreadsheet.Visible = false;
		this.rdoExcelSpreadsheet.CheckedChanged += new System.EventHandler(this.rdoXMLReport_CheckedChanged);
		// 
		// rdoHTMLReport
		// 
		this.rdoHTMLReport.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
		this.rdoHTMLReport.Location = new System.Drawing.Point(136, 208);
		this.rdoHTMLReport.Name = "rdoHTMLReport";
		this.rdoHTMLReport.Size = new System.Drawing.Size(8, 16);
		this.rdoHTMLReport.TabIndex = 0;
		this.rdoHTMLReport.Text = "rdoHTMLReport.Caption";
		this.rdoHTMLReport.Visible = false;
		this.rdoHTMLReport.CheckedChanged += new System.EventHandler(this.rdoXMLReport_CheckedChanged);
		// 
		// btnOK
		// 
		this.btnOK.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
		this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
		this.btnOK.Location = new System.Drawing.Point(200, 208);
		this.btnOK.Name = "btnOK";
		this.btnOK.Size = new System.Drawing.Size(96, 23);
		this.btnOK.TabIndex = 2;
		this.btnOK.Text = "btnOK.Caption";
		this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
		// 
		// btnCancel
		// 
		this.btnCancel.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
		this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
		this.btnCancel.Location = new System.Drawing.Point(304, 208);
		this.btnCancel.Name = "btnCancel";
		this.btnCancel.Size = new System.Drawing.Size(96, 23);
		this.btnCancel.TabIndex = 3;
		this.btnCancel.Text = "btnCancel.Caption";
		// 
		// btnHelp
		// 
		this.btnHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
		this.btnHelp.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.btnHelp.FlatStyle = System.Windows.Forms.FlatStyle.System;
		this.btnHelp.Location = new System.Drawing.Point(24, 208);
		this.btnHelp.Name = "btnHelp";
		this.btnHelp.Size = new System.Drawing.Size(96, 23);
		this.btnHelp.TabIndex = 4;
		this.btnHelp.Text = "btnHelp.Caption";
		this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
		// 
		// GenerateReportForm
		// 
		this.AcceptButton = this.btnOK;
		this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
		this.CancelButton = this.btnCancel;
		this.ClientSize = new System.Drawing.Size(408, 272);
		this.ControlBox = false;
		this.Controls.Add(this.btnHelp);
		this.Controls.Add(this.btnCancel);
		this.Controls.Add(this.btnOK);
		this.Controls.Add(this.panel);
		this.Controls.Add(this.groupBox);
		this.Controls.Add(this.rdoHTMLReport);
		this.Controls.Add(this.rdoXMLReport);
		this.Controls.Add(this.rdoExcelSpreadsheet);
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.MinimumSize = new System.Drawing.Size(300, 280);
		this.Name = "ReportGenerateForm";
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
		this.Text = "GenerateReportForm.Caption";
		this.panel.ResumeLayout(false);
		this.groupBox.ResumeLayout(false);
		this.ResumeLayout(false);

	}

	/// <summary>
	/// Shared by all three radios, so any change re-checks whether the scope combo should be
	/// usable; the scope is only read for XML output.
	/// </summary>
	private void rdoXMLReport_CheckedChanged(object sender, EventArgs e)
	{
		cboReportType.Enabled = rdoXMLReport.Checked;
	}

	/// <summary>
	/// Only sets the result, which closes a modally shown form; the report itself is started by
	/// GenerateReport.
	/// </summary>
	private void btnOK_Click(object sender, EventArgs e)
	{
		this.DialogResult = DialogResult.OK;
	}
	
	/// <summary>
	/// dlgParent becomes the owner of the progress dialog and stays disabled while the report runs.
	/// </summary>
	public void GenerateReport(Form dlgParent)
	{
		string fileName = string.Empty;

		// Ask the user for a filename
		ReportWriterBase.ReportFormat outputType = ReportWriterBase.ReportFormat.OutputHTML;
		// These defaults remain when XML is checked but the combo has no selection, so that run
		// uses OutputHTML with CurrentComparison.
		ReportWriterBase.ReportScope reportType = ReportWriterBase.ReportScope.CurrentComparison;
		if (rdoHTMLReport.Checked)
		{
			outputType = ReportWriterBase.ReportFormat.OutputHTML;
		}
		else if (rdoExcelSpreadsheet.Checked)
		{
			outputType = ReportWriterBase.ReportFormat.OutputExcel;
		}
		else if (rdoXMLReport.Checked)
		{
			if (cboReportType.SelectedItem != null)
			{
				outputType = ReportWriterBase.ReportFormat.OutputXml;
				// Remember the 'report type' for when we generate the report
				reportType = ((ReportTypeItem) cboReportType.SelectedItem).ReportType;
			}
		}
		else
		{
			// Reached only when none of the three radios is checked.
			throw new InvalidOperationException();
		}

		// An empty name means nothing is run.
		fileName = CheckWhereItCanBeDisplayed(dlgParent, outputType);

		// Check that we have something to do
		if (fileName.Length > 0)
		{
			// The launch checkbox state is passed through and decides whether the file is opened
			// after a successful run.
			reportGenerator.StartReport(dlgParent, outputType, reportType, fileName, chkLaunchViewer.Checked);
		}
	}

	private void btnHelp_Click(object sender, System.EventArgs e)
	{
		ComparisonApp.ShowHelp(this);
	}

	/// <summary>
	/// Combo entry that pairs a ReportScope with its localized label; GenerateReport casts the
	/// selected entry back to read ReportType.
	/// </summary>
	class ReportTypeItem 
	{
		string name;
		ReportWriterBase.ReportScope type;

		public ReportTypeItem(ReportWriterBase.ReportScope type, string name) 
		{
			this.name = name;
			this.type = type;
		}

		public string GetDisplayText() 
		{
			return name;
		}

		public ReportWriterBase.ReportScope ReportType 
		{
			get { return type; }
		}

		public override string ToString()
		{
			return name;
		}
	}
	/// <summary>
	/// A single runner is shared by every instance of the form; StartReport overwrites its settings
	/// for each new run.
	/// </summary>
	private static ReportRunner reportGenerator = new ReportRunner();
}

internal partial class ReportRunner : ICancellable
{
	/// <summary>
	/// Returns once the modeless progress dialog is shown; the report itself runs as the dialog's
	/// work task.
	/// </summary>
	public void StartReport(Form dlgParent,
		ReportWriterBase.ReportFormat outputType,
		ReportWriterBase.ReportScope reportType,
		string filename,
		bool launchViewer)
	{
		parentForm = dlgParent;
		this.outputType = outputType;
		this.reportType = reportType;
		this.filename = filename;
		// Cleared so nothing left over from an earlier run is used.
		progressTask = null;
		report = null;
		deleteFileWhenDone = launchViewer;

		try
		{
			ShowProgressDialog();
		}
		catch (OutOfMemoryException)
		{
			throw;
		}
		catch (StackOverflowException)
		{
			throw;
		}
		catch (Exception reportException)
		{
			// Out-of-memory and stack-overflow exceptions are rethrown above. Any other setup
			// failure is shown as an error, and a dialog built before the failure is disposed.
			ComparisonApp.ShowError(
				string.Format(
					resources.GetString("Error.Reporting"),
					reportException.Message));

			if (dialog != null) 
			{
				dialog.Dispose();
				dialog = null;
			}
		}
	}

	private void ShowProgressDialog()
	{
		// Tidy up (just in case we've crapped out of the last report)
		if (dialog != null) 
		{
			// Disposes a dialog left over from a run that did not tidy up.
			dialog.Dispose();
			dialog = null;
		}

		dialog = new ProgressDialogEx();

		// Setup the dialog
		dialog.ProgressTitle = resources.GetString("Reporting.ProgressTitle");
		dialog.TitleAborted = resources.GetString("Reporting.TitleAborted");
		dialog.TitleCancelled = resources.GetString("Reporting.TitleCancelled");
		dialog.TitleCancelling = resources.GetString("Reporting.TitleCancelling");
		dialog.TitleRunning = resources.GetString("Reporting.TitleRunning");
		dialog.TitleSuccess = resources.GetString("Reporting.TitleSuccess");
		dialog.MinimizeBox = false;
		// Read from the project options here and written back in dialog_Closed, so the user's
		// choice persists between runs.
		dialog.AutoQuitDialogBox = ComparisonApp.GetCurrentProject().Options.HideReportingProgress;

		// Build the task list
		BuildTaskList();

		// Position it in the middle of the window
		dialog.Left = parentForm.Left + (parentForm.Width / 2) - (dialog.Width / 2);
		// Centres the dialog on the parent. For example, a parent with Left 100 and Width 800 and
		// a dialog 400 wide gives Left 100 + 400 - 200 = 300.
		dialog.Top = parentForm.Top + (parentForm.Height / 2) - (dialog.Height / 2);
		dialog.ShowInTaskbar = false;
		dialog.StartPosition = FormStartPosition.Manual;
		dialog.Icon = parentForm.Icon;
		// Ownership keeps the dialog tied to the parent form, which is disabled below until
		// dialog_Closed re-enables it.
		dialog.Owner = parentForm;

		// Attach even handlers to the OK button as we need a way to exit from this
		dialog.OKClick += new EventHandler(this.dialog_OKClick);
		dialog.Closing += new System.ComponentModel.CancelEventHandler(this.dialog_Closing);
		// dialog_Closed is the only place that re-enables the parent form and disposes the dialog.
		dialog.Closed += new EventHandler(this.dialog_Closed);

		// Disable the form we're coming from
		parentForm.Enabled = false;

		// Now show the dialog
		dialog.Show();
	}

	/// <summary>
	/// Calls both close handlers directly, so an OK click reactivates and re-enables the parent and
	/// disposes the dialog, just as a real close would.
	/// </summary>
	private void dialog_OKClick(object sender, System.EventArgs e)
	{
		dialog_Closing(dialog, new System.ComponentModel.CancelEventArgs());
		dialog_Closed(dialog, new EventArgs());
	}

	private void dialog_Closing(object sender, System.ComponentModel.CancelEventArgs e)
	{
		// Allow back on the form we're going back to
		parentForm.Activate();
	}

	/// <summary>
	/// AutoQuitDialogBox is read before the dialog is disposed and nulled.
	/// </summary>
	private void dialog_Closed(object sender, EventArgs e)
	{
		// Save the autoclose setting on a persistent level
		ComparisonApp.GetCurrentProject().Options.HideReportingProgress = dialog.AutoQuitDialogBox;

		// Tidy up
		dialog.Dispose();
		dialog = null;

		// Allow back on the form we came from
		parentForm.Enabled = true;

		// Do we want to launch the file when we're done?
		if (deleteFileWhenDone && (report != null) && completed)
		{
			// The file is opened only when the launch option was on, a writer was created,
			// DoReport finished without being cancelled, and the file exists.
			if (File.Exists(filename))
			{
				NativeMethods.Execute(filename);
			}
		}
	}

	/// <summary>
	/// The work task is given DoReport as its method and this runner as its cancellable target. A
	/// second task has no method and only shows completion; both task names get the four-space
	/// indent.
	/// </summary>
	private void BuildTaskList()
	{
		string taskPrefix = "    ";

		// Setup the reporting task
		ZalriLio.SQL.Shared.ProgressTasks taskList = new ZalriLio.SQL.Shared.ProgressTasks();
		progressTask = new ZalriLio.SQL.Shared.ProgressTask(new ZalriLio.SQL.Shared.ProgressTaskMethod(this.DoReport), this);
		progressTask.TaskName = taskPrefix + resources.GetString("Reporting.Generate.Name");
		progressTask.ProgressText = resources.GetString("Reporting.Generate.Progress");
		taskList.Add(progressTask);

		// And then add a task to say we're done
		ZalriLio.SQL.Shared.ProgressTask completionTask = new ZalriLio.SQL.Shared.ProgressTask();
		completionTask.TaskName = taskPrefix + resources.GetString("Reporting.Complete.Name");
		taskList.Add(completionTask);

		// Then set the task list up on the progress dialog
		dialog.SetTasks(taskList);
	}

	/// <summary>
	/// Each ContinueReporting call does one unit of work, so the empty loop just repeats until the
	/// writer reports it has finished or was cancelled.
	/// </summary>
	private void DoReport()
	{
		try 
		{
			report = ReportWriterBase.CreateReport(outputType, reportType, filename);
			report.StatusCallback += new StatusEventHandler(this.ReportProgress);

			do 
			{
				// This may take a while
			} while (report.ContinueReporting());
		}
		finally 
		{
			// Runs even when the writer throws, so the file is always closed, and DeleteReport is
			// called for a cancelled run.
			if (report != null) 
			{
				report.CloseReport();
				if (report.Cancelled)
				{
					report.DeleteReport();
				}
			}
		}

		// dialog_Closed reads completed to decide whether to open the file.
		if (!report.Cancelled) 
		{
			completed = true;
		}
	}
	#region ICancellable Members

	/// <summary>
	/// Only raises the writer's cancel flag. Writers that check Cancelled stop at their next
	/// ContinueReporting call, and before a writer exists this does nothing.
	/// </summary>
	public void CancelOperation()
	{
		if (report != null) 
		{
			report.RequestCancel();
		}
	}

	/// <summary>
	/// Status listener assigned from outside this class; ReportProgress forwards writer events to
	/// it.
	/// </summary>
	public StatusEventHandler Status
	{
		get { return status; }
		set { status = value; }
	}

	#endregion

	/// <summary>
	/// Delegate BeginInvoke queues the call and returns without waiting, so the writer is not held
	/// up by the listener.
	/// </summary>
	private void ReportProgress(object sender, StatusEventArgs e)
	{
		// This may get called by our thread, so make sure the event
		// handler gets called on the GUI thread
		if (Status != null) 
		{
			Status.BeginInvoke(this, e, null, null);
		}
	}

	private StatusEventHandler status;
	private ProgressDialogEx dialog = null;
	private Form parentForm = null;
	private ResourceManager resources = new ResourceManager(ComparisonApp.GetResourceName("DtsCompare_Resources"), ComparisonApp.GetAssembly());
	private string filename;
	/// <summary>
	/// Holds the launch-viewer choice passed to StartReport.
	/// </summary>
	private bool deleteFileWhenDone;
	/// <summary>
	/// Set by DoReport only when a run ends without being cancelled.
	/// </summary>
	private bool completed = false;
	private ProgressTask progressTask;
	private ReportWriterBase report;
}
