using System;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using System.ComponentModel;

using ZalriLio.SQL.Controls;
using ZalriLio.SQL.Shared;

using ZalriLio.DtsCompare.Engine.Sql2000;

/// <summary>
/// A class to handle the process of snapshotting an SQL server.
/// This is a bit more than merely starting the snapshot, as the
/// interface has to be hooked up to the snapshot process, and errors correctly handled.
/// </summary>
internal class SnapshotOperation : ICancellable
{
	StatusEventHandler m_statusEvent;
	ProgressDialogEx m_pd;
	Form m_attachedTo;
	ResourceManager m_resMan;
	DataSource m_dataSource;
	string m_connectionString;
	ProgressTask m_asyncTask;
	Sql2000Snapshot m_snapshot;
	ExtractionJob m_sql91Snapshot;
	LinkTextBox m_allFinished;
	DateTime m_snapshotStart;

	#region Snapshot function

	/// <summary>
	/// State from a previous run is cleared, so CancelOperation never reaches stale jobs.
	/// </summary>
	public void Run(Form owner, DataSource dataSource, string connectionString) {
		m_attachedTo = owner;
		m_dataSource = dataSource;
		m_connectionString = connectionString;

		m_asyncTask = null;
		m_snapshot = null;
		m_sql91Snapshot = null;

		try {
			this.Snapshot();
		}
		catch (OutOfMemoryException) {
			throw;
		}
		catch (StackOverflowException) {
			throw;
		}
		catch (Exception ex) {
			ComparisonApp.ShowError(String.Format(m_resMan.GetString("Error.Snapshotting"), ex.Message));

			if (m_pd != null) {
				m_pd.Dispose();
				m_pd = null;
			}
		}
	}

	/// <summary>
	/// Runs the snapshot process, displaying a progress dialog box. 
	/// </summary>
	private void Snapshot() {
		// Make sure that the form disappears once and for all!
		if (m_pd != null) {
			m_pd.Dispose();
			m_pd = null;
		}

		// Set up a progress dialog for the snapshot
		m_pd = new ProgressDialogEx();

		m_pd.ProgressTitle = m_resMan.GetString("Snapshot.ProgressTitle");
		m_pd.TitleAborted = m_resMan.GetString("Snapshot.TitleAborted");
		m_pd.TitleCancelled = m_resMan.GetString("Snapshot.TitleCancelled");
		m_pd.TitleCancelling = m_resMan.GetString("Snapshot.TitleCancelling");
		m_pd.TitleRunning = m_resMan.GetString("Snapshot.TitleRunning");
		m_pd.TitleSuccess = m_resMan.GetString("Snapshot.TitleSuccess");

		m_pd.MinimizeBox = false;
		// The auto-quit choice is read from the project options here and written back in
		// OperationHasFinished, so the user's toggle persists.
		m_pd.AutoQuitDialogBox = ComparisonApp.GetCurrentProject().Options.HideSnapshotProgress;

		// Set up the progress bar control with the three tasks that it's doing.
		this.InitializeProgressBarControl();

		// Where does the form appear on screen?
		m_pd.Left = m_attachedTo.Left + (m_attachedTo.Width / 2) - (m_pd.Width / 2);
		m_pd.Top = m_attachedTo.Top + (m_attachedTo.Height / 2) - (m_pd.Height / 2);

		// Make the form display itself at the center of the window
		m_pd.ShowInTaskbar = false;
		m_pd.StartPosition = FormStartPosition.Manual;
		m_pd.Icon = m_attachedTo.Icon;

		// Set both the child and the owner to be attached.
		m_pd.Owner = m_attachedTo;

		// This is the main function - called when the Cancel button is pressed
		m_pd.OKClick += new System.EventHandler(this.CancelImpendingSnapshot);

		// Then, after that, we need to disable user deleting the progress bar
		m_pd.Closing += new CancelEventHandler(this.DisableEscape);

		// Closing the dialog, or pressing its button through CancelImpendingSnapshot, restores the
		// owner; both paths dispose m_pd.
		m_pd.Closed += new EventHandler(this.OperationHasFinished);

		// Fires when the 'Snapshot' task has finished
		m_pd.WorkerThreadFinishedEvent += new WorkerThreadFinishedEvent(WorkerThreadHasFinished);

		// Only activity logged from this moment on is counted in the summary and shown in the
		// detail log.
		m_snapshotStart = System.DateTime.Now;

		// Disable the main window while running
		m_attachedTo.Enabled = false;

		// Start the progress dialog
		m_pd.Show();

	}

	////////////////////////////////////////////////////////////////
	// The following functions dictate what the progress dialog
	// does when an event is fired, such as the worker thread
	// stopping, or the user clicking on the cancel button
	////////////////////////////////////////////////////////////////
	#region

	/// <summary>
	/// Called when closing the progress bar as a result of the OK button being clicked
	/// </summary>
	private void CancelImpendingSnapshot(object sender, EventArgs o) {
		this.DisableEscape(m_pd, new CancelEventArgs());
		this.OperationHasFinished(m_pd, new EventArgs());
	}

	/// <summary>
	/// Called when pressing escape or otherwise trying to close the progress dialog while snapshotting
	/// </summary>
	private void DisableEscape(object sender, CancelEventArgs e) {
		// Closing is never cancelled here; this only returns focus to the main window.
		m_attachedTo.Activate();
	}

	/// <summary>
	/// Called when the snapshot has finished
	/// </summary>
	private void OperationHasFinished(object sender, EventArgs e) {
		ComparisonApp.GetCurrentProject().Options.HideSnapshotProgress = m_pd.AutoQuitDialogBox;
		m_pd.Dispose();
		m_pd = null;

		// Re-enable the main form
		m_attachedTo.Enabled = true;
	}

	/// <summary>
	/// Initializes the progress bar control
	/// </summary>
	private void InitializeProgressBarControl() {
		string indent = "    ";

		ProgressTasks tasks = new ProgressTasks();

		// The tasks run in order: gather passwords, then extract, then a final label-only entry.
		// m_asyncTask ends up holding the extraction task.
		m_asyncTask = new ProgressTask(new ProgressTaskMethod(this.FindAllPasswordsFunction), this);
		m_asyncTask.TaskName = indent + m_resMan.GetString("Snapshot.FindAllPasswords.Name");
		m_asyncTask.ProgressText = m_resMan.GetString("Snapshot.FindAllPasswords.Progress");
		tasks.Add(m_asyncTask);

		m_asyncTask = new ProgressTask(new ProgressTaskMethod(this.SnapshotFunction), this);
		m_asyncTask.TaskName = indent + m_resMan.GetString("Snapshot.Name");
		m_asyncTask.ProgressText = m_resMan.GetString("Snapshot.Progress");
		tasks.Add(m_asyncTask);

		ProgressTask t = new ProgressTask();
		t.TaskName = indent + m_resMan.GetString("Snapshot.Complete.Name");
		tasks.Add(t);

		m_pd.SetTasks(tasks);
	}

	private void FindAllPasswordsFunction() {
		SnapshotScope scope = SnapshotScope.Other;
		if (ComparisonApp.GetCurrentProject() != null) {
			// The scope is chosen by matching reference identity against the project's left and
			// right sources; any other source uses Other.
			if (m_dataSource == ComparisonApp.GetCurrentProject().GetLeftDataSource()) {
				scope = SnapshotScope.Left;
			} else if (m_dataSource == ComparisonApp.GetCurrentProject().GetRightDataSource()) {
				scope = SnapshotScope.Right;
			}
		}
		ComparisonApp.ExecuteOperation(scope, new SnapshotCallback(this.SnapshotCreated));
	}

	private void SnapshotFunction() {
		ComparisonApp.ExecuteOnSide(
			m_dataSource,
			m_connectionString,
			new ExtractionCallback(this.SnapshotHasFinished),
			new StatusEventHandler(this.StatusCallback));
	}

	private void SnapshotCreated(object sender, SnapshotResultArgs e) {
		m_snapshot = e.GetSnapshot();
	}

	private void SnapshotHasFinished(object sender, ExtractionResultArgs e) {
		m_sql91Snapshot = e.GetJob();
		// Status updates from the job are routed through the handler assigned to Status, which may
		// be null.
		m_sql91Snapshot.Status = new StatusEventHandler(StatusCallback);
	}

	private void StatusCallback(Object sender, StatusEventArgs e) {
		StatusEventHandler handler = this.Status;
		if (handler != null)
			handler(sender, e);
	}

	/// <summary>
	/// Cancels the snapshot
	/// </summary>
	public void CancelOperation() {
		if (m_sql91Snapshot != null)
			m_sql91Snapshot.CancelOperation();
		if (m_snapshot != null)
			m_snapshot.CancelOperation();
	}

	public StatusEventHandler Status {
		set { m_statusEvent = value; }
		get { return m_statusEvent; }
	}

	#endregion

	#region Function called when snapshot thread has finished

	private void WorkerThreadHasFinished(Object sender, WorkerThreadFinishedEventArgs e) {
		int numSeen;
		int numExpanded;
		int numErrors;

		SnapshotStatistics stats = ComparisonApp.GetActivityLog();
		// DateTime.MaxValue leaves the window open-ended, covering everything logged since the
		// snapshot started.
		stats.GetCounts(out numSeen, out numExpanded, out numErrors, this.m_snapshotStart, DateTime.MaxValue);

		m_allFinished = new LinkTextBox();
		m_pd.ProgressBarControl.FinishedControl = m_allFinished;

		// The new box already has the default styles; copying them from a fresh instance only
		// reapplies those defaults.
		LinkTextBox temp = new LinkTextBox();
		m_allFinished.SetLinkColor(temp.GetLinkColor());
		m_allFinished.SetLinkFont(temp.GetLinkFont());
		m_allFinished.SetBoldFont(temp.GetBoldFont());
		m_allFinished.SetBoldColor(temp.GetBoldColor());

		m_allFinished.AddLinkClicked(new EventHandler(YesIWantDetails));
		m_allFinished.BackColor = System.Drawing.SystemColors.Control;
		// numErrors is collected but not passed; the report format takes seen and expanded counts
		// only.
		m_allFinished.Text = String.Format(m_resMan.GetString("Snapshot.Finished.Report"), numSeen, numExpanded);
		m_allFinished.Visible = true;
	}

	private void YesIWantDetails(Object sender, EventArgs e) {
		FinishedMessagesDialog logMessage = new FinishedMessagesDialog();
		logMessage.SetTitle(m_resMan.GetString("Snapshot.Finished.Messages.Description"));
		logMessage.LogText(m_snapshotStart, DateTime.MaxValue);
		logMessage.ShowDialog();
		logMessage.Dispose();
	}

	#endregion

	#region Helper class - just so that we can stop the progress bar vanishing at the end
	/// <summary>
	/// Returns the finished control for both Control and FinishedControl, so the progress area
	/// keeps showing the report instead of going blank.
	/// </summary>
	private class FinishedProgressBarAdapter : IProgressBarControl
	{

		public System.Windows.Forms.Control Control {
			get { return m_finishedControl; }
		}

		public System.Windows.Forms.Control FinishedControl {
			get { return m_finishedControl; }
			set { }
		}

		public int Percentage {
			get { return 0; }
			set { }
		}

		public void SetAbortedMessage(string abortedMessage) { }

		public void SetToolTip(string toolTipText) { }

		private LinkTextBox m_finishedControl;

		public FinishedProgressBarAdapter(LinkTextBox finished) {
			m_finishedControl = finished;
		}

	}
	#endregion

	#endregion

	public SnapshotOperation() {
		m_pd = null;
		m_attachedTo = null;
		m_resMan = new ResourceManager(ComparisonApp.GetResourceName("DtsCompare_Resources"), ComparisonApp.GetAssembly());
	}

}
