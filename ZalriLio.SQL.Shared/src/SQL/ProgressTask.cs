using System.Collections.Generic;

namespace ZalriLio.SQL.Shared
{
	/// <summary>
	/// The work of one progress task.
	/// </summary>
	public delegate void ProgressTaskMethod();

	/// <summary>
	/// One step of a task list: a method to run (none for a label-only step), the operation that
	/// reports its progress and can be cancelled, and the texts a progress display shows for it.
	/// </summary>
	public class ProgressTask
	{
		private ProgressTaskMethod method;
		private ICancellable cancellable;
		private string taskName;
		private string progressText;

		/// <summary>
		/// A step that only shows its name (for example "done").
		/// </summary>
		public ProgressTask()
		{
		}

		public ProgressTask(ProgressTaskMethod method, ICancellable cancellable)
		{
			this.method = method;
			this.cancellable = cancellable;
		}

		public ProgressTaskMethod Method
		{
			get { return method; }
		}

		public ICancellable Cancellable
		{
			get { return cancellable; }
		}

		public string TaskName
		{
			get { return taskName; }
			set { taskName = value; }
		}

		public string ProgressText
		{
			get { return progressText; }
			set { progressText = value; }
		}
	}

	/// <summary>
	/// The tasks of a task list, in the order they run.
	/// </summary>
	public class ProgressTasks : List<ProgressTask>
	{
	}
}
