using System;
using System.Collections;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using ZalriLio.SQL.Shared;
using ZalriLio.DtsCompare.Engine;
using ZalriLio.DtsCompare.Engine.Sql2000;

/// <summary>
/// Which side of the project a snapshot is taken of.
/// </summary>
internal enum SnapshotScope
{
	Left,
	Right,
	Other
}

internal delegate void SnapshotCallback(object sender, SnapshotResultArgs e);

internal class SnapshotResultArgs : EventArgs
{
	private Sql2000Snapshot snapshot;

	public SnapshotResultArgs(Sql2000Snapshot snapshot)
	{
		this.snapshot = snapshot;
	}

	public Sql2000Snapshot GetSnapshot() { return snapshot; }
}

internal delegate void ExtractionCallback(object sender, ExtractionResultArgs e);

internal class ExtractionResultArgs : EventArgs
{
	private ExtractionJob job;

	public ExtractionResultArgs(ExtractionJob job)
	{
		this.job = job;
	}

	public ExtractionJob GetJob() { return job; }
}

/// <summary>
/// A snapshot being made of a server: its status reports and its cancelling.
/// </summary>
internal class ExtractionJob : ICancellable
{
	private Sql2000Snapshot snapshot;

	public ExtractionJob(Sql2000Snapshot snapshot)
	{
		this.snapshot = snapshot;
	}

	public StatusEventHandler Status
	{
		get { return snapshot.Status; }
		set { snapshot.Status = value; }
	}

	public void CancelOperation()
	{
		snapshot.CancelOperation();
	}
}

internal delegate void WorkerThreadFinishedEvent(object sender, WorkerThreadFinishedEventArgs e);

internal class WorkerThreadFinishedEventArgs : EventArgs
{
	private Exception error;

	public WorkerThreadFinishedEventArgs(Exception error)
	{
		this.error = error;
	}

	public Exception Error { get { return error; } }
}

/// <summary>
/// The part of a progress dialog that shows progress, and what it shows once the work is done.
/// </summary>
internal interface IProgressBarControl
{
	Control Control { get; }
	Control FinishedControl { get; set; }
	int Percentage { get; set; }
	void SetAbortedMessage(string abortedMessage);
	void SetToolTip(string toolTipText);
}

/// <summary>
/// A dialog that runs its tasks one after the other on a thread of its own, shows which one runs
/// and its status, and whose button cancels while they run and closes once they are done.
/// </summary>
internal class ProgressDialogEx : Form
{
	private ListBox taskList = new ListBox();
	private ProgressArea progress = new ProgressArea();
	private Button button = new Button();
	private ProgressTasks tasks = new ProgressTasks();
	private CheckBox autoQuit = new CheckBox();
	private Thread worker;
	private bool running;
	private ICancellable current;

	public string ProgressTitle;
	public string TitleAborted;
	public string TitleCancelled;
	public string TitleCancelling;
	public string TitleRunning;
	public string TitleSuccess;

	public event EventHandler OKClick;
	public event WorkerThreadFinishedEvent WorkerThreadFinishedEvent;

	public ProgressDialogEx()
	{
		FormBorderStyle = FormBorderStyle.FixedDialog;
		MaximizeBox = false;
		ClientSize = new Size(400, 230);
		taskList.SetBounds(8, 8, 384, 110);
		progress.SetBounds(8, 124, 384, 56);
		autoQuit.SetBounds(8, 196, 260, 24);
		autoQuit.Text = "Close when finished";
		button.SetBounds(312, 196, 80, 24);
		button.Text = "Cancel";
		button.Click += new EventHandler(button_Click);
		Controls.AddRange(new Control[] { taskList, progress, autoQuit, button });
	}

	public bool AutoQuitDialogBox
	{
		get { return autoQuit.Checked; }
		set { autoQuit.Checked = value; }
	}

	public IProgressBarControl ProgressBarControl { get { return progress; } }

	public void SetTasks(ProgressTasks tasks)
	{
		this.tasks = tasks;
		taskList.Items.Clear();
		foreach (ProgressTask t in tasks)
		{
			taskList.Items.Add(t.TaskName);
		}
	}

	protected override void OnShown(EventArgs e)
	{
		base.OnShown(e);
		Text = TitleRunning;
		running = true;
		worker = new Thread(new ThreadStart(Run));
		worker.IsBackground = true;
		worker.Start();
	}

	private void Run()
	{
		Exception error = null;
		for (int i = 0; i < tasks.Count && error == null; i++)
		{
			ProgressTask task = tasks[i];
			Invoke(new MethodInvoker(delegate { taskList.SelectedIndex = i; progress.Status = task.ProgressText; }));
			if (task.Method == null)
			{
				continue;
			}
			current = task.Cancellable;
			if (current != null)
			{
				current.Status = new StatusEventHandler(OnStatus);
			}
			try
			{
				task.Method();
			}
			catch (Exception x)
			{
				error = x;
			}
		}
		BeginInvoke(new MethodInvoker(delegate { Finished(error); }));
	}

	private void OnStatus(object sender, StatusEventArgs e)
	{
		BeginInvoke(new MethodInvoker(delegate { progress.Status = e.Message; progress.Percentage = e.Percentage; }));
	}

	private void Finished(Exception error)
	{
		running = false;
		Text = error != null ? TitleAborted : TitleSuccess;
		if (error != null)
		{
			progress.SetAbortedMessage(error.Message);
		}
		button.Text = "OK";
		if (WorkerThreadFinishedEvent != null)
		{
			WorkerThreadFinishedEvent(this, new WorkerThreadFinishedEventArgs(error));
		}
		if (error == null && AutoQuitDialogBox)
		{
			Close();
		}
	}

	private void button_Click(object sender, EventArgs e)
	{
		if (running)
		{
			Text = TitleCancelling;
			if (current != null)
			{
				current.CancelOperation();
			}
			return;
		}
		if (OKClick != null)
		{
			OKClick(this, e);
		}
	}

	/// <summary>
	/// Status text and a bar; once done, the control set as finished takes its place.
	/// </summary>
	private class ProgressArea : Panel, IProgressBarControl
	{
		private Label status = new Label();
		private ProgressBar bar = new ProgressBar();
		private Control finished;

		public ProgressArea()
		{
			status.SetBounds(0, 0, 384, 24);
			bar.SetBounds(0, 28, 384, 20);
			Controls.Add(status);
			Controls.Add(bar);
		}

		public string Status { set { status.Text = value; } }
		public Control Control { get { return this; } }

		public Control FinishedControl
		{
			get { return finished; }
			set
			{
				finished = value;
				Controls.Clear();
				if (value != null)
				{
					value.Dock = DockStyle.Fill;
					Controls.Add(value);
				}
			}
		}

		public int Percentage
		{
			get { return bar.Value; }
			set { bar.Value = Math.Max(0, Math.Min(100, value)); }
		}

		public void SetAbortedMessage(string abortedMessage)
		{
			status.Text = abortedMessage;
		}

		public void SetToolTip(string toolTipText)
		{
		}
	}
}

/// <summary>
/// Shows the engine's messages logged in a time span.
/// </summary>
internal class FinishedMessagesDialog : Form
{
	private TextBox text = new TextBox();

	public FinishedMessagesDialog()
	{
		ClientSize = new Size(480, 320);
		text.Multiline = true;
		text.ReadOnly = true;
		text.ScrollBars = ScrollBars.Both;
		text.Dock = DockStyle.Fill;
		Controls.Add(text);
	}

	public void SetTitle(string title)
	{
		Text = title;
	}

	public void LogText(DateTime from, DateTime to)
	{
		System.Text.StringBuilder b = new System.Text.StringBuilder();
		foreach (ZalriLio.DtsCompare.Engine.Message m in ComparisonApp.GetActivityLog().GetMessages(from, to))
		{
			b.Append(m.ToString()).Append("\r\n");
		}
		text.Text = b.ToString();
	}
}
