using System;
using System.Runtime.ExceptionServices;
using System.Threading;

namespace ZalriLio.SQL.Shared
{
	/// <summary>
	/// Runs a list of tasks one after another on a worker thread, passes on the progress they report
	/// and stops when cancelled. Subclasses show the progress (a console, a dialog).
	/// </summary>
	public class SimpleProgressTaskExecutor
	{
		private ProgressTasks tasks = new ProgressTasks();
		private Thread worker;
		private volatile bool completed;
		private volatile bool cancelled;
		private volatile int currentTaskIndex = -1;
		private volatile int currentPercentage;
		private Exception error;

		/// <summary>
		/// Raised on the worker thread when a task starts; the sender is the <see cref="ProgressTask"/>.
		/// </summary>
		public event EventHandler TaskStarted;

		/// <summary>
		/// Raised on the worker thread with every progress report of the running task.
		/// </summary>
		public event StatusEventHandler Progress;

		/// <summary>
		/// Raised on the worker thread when the run ends: all tasks done, cancelled or failed.
		/// </summary>
		public event EventHandler Finished;

		public SimpleProgressTaskExecutor()
		{
		}

		public void SetTasks(ProgressTasks tasks)
		{
			this.tasks = tasks;
		}

		public ProgressTasks Tasks
		{
			get { return tasks; }
		}

		/// <summary>
		/// True when <see cref="Run"/> waits (through <see cref="Block"/>) for the tasks to end.
		/// </summary>
		public virtual bool BlockOnRun
		{
			get { return true; }
		}

		/// <summary>
		/// Index of the running (or last run) task; -1 before the run.
		/// </summary>
		public int CurrentTaskIndex
		{
			get { return currentTaskIndex; }
		}

		/// <summary>
		/// The percentage the running task last reported.
		/// </summary>
		public int CurrentPercentage
		{
			get { return currentPercentage; }
		}

		public bool Cancelled
		{
			get { return cancelled; }
		}

		/// <summary>
		/// The exception that stopped the run, if a task threw one.
		/// </summary>
		public Exception Error
		{
			get { return error; }
		}

		/// <summary>
		/// Starts the tasks on a worker thread. When <see cref="BlockOnRun"/> is true it waits for them,
		/// and an exception a task threw is thrown again here.
		/// </summary>
		public void Run()
		{
			completed = false;
			cancelled = false;
			error = null;
			currentTaskIndex = -1;
			currentPercentage = 0;
			worker = new Thread(new ThreadStart(RunTasks));
			worker.IsBackground = true;
			worker.Start();
			if (BlockOnRun)
			{
				Block();
				if (error != null)
				{
					ExceptionDispatchInfo.Capture(error).Throw();
				}
			}
		}

		/// <summary>
		/// Waits until the tasks are complete.
		/// </summary>
		protected virtual void Block()
		{
			worker.Join();
		}

		public bool HaveAllTasksCompleted()
		{
			return completed;
		}

		/// <summary>
		/// Cancels the running task and runs no further ones.
		/// </summary>
		public void CancelOperation()
		{
			cancelled = true;
			int index = currentTaskIndex;
			if (index >= 0 && index < tasks.Count && tasks[index].Cancellable != null)
			{
				tasks[index].Cancellable.CancelOperation();
			}
		}

		/// <summary>
		/// Receives the progress of the running task.
		/// </summary>
		protected virtual void TaskUpdateProgressBarPrivate(object sender, StatusEventArgs e)
		{
			currentPercentage = Math.Max(0, Math.Min(100, e.Percentage));
			StatusEventHandler handler = Progress;
			if (handler != null)
			{
				handler(sender, e);
			}
		}

		private void RunTasks()
		{
			try
			{
				for (int i = 0; i < tasks.Count && !cancelled; i++)
				{
					ProgressTask task = tasks[i];
					currentTaskIndex = i;
					currentPercentage = 0;
					EventHandler started = TaskStarted;
					if (started != null)
					{
						started(task, EventArgs.Empty);
					}
					if (task.Method == null)
					{
						continue;
					}
					if (task.Cancellable != null)
					{
						task.Cancellable.Status = new StatusEventHandler(TaskUpdateProgressBarPrivate);
					}
					task.Method();
				}
			}
			catch (OperationCancelledException)
			{
				cancelled = true;
			}
			catch (Exception e)
			{
				error = e;
			}
			finally
			{
				completed = true;
				EventHandler finished = Finished;
				if (finished != null)
				{
					finished(this, EventArgs.Empty);
				}
			}
		}
	}
}
