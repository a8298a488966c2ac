using System;
using System.Threading;
using ZalriLio.CommandLine.Common;
using ZalriLio.SQL.Shared;
using ZalriLio.SQL.UI;

namespace ZalriLio.CommandLine.Tests
{
	/// <summary>
	/// A command line started by ProcessTests, in the shape of the products' own Main.
	/// </summary>
	public static class Program
	{
		public static void Main(string[] args)
		{
			try
			{
				Parameters p = Common.CommandLine.ParseCommandLine(Spec.Open(), args);
				if (p == null)
				{
					return;
				}
				if (p["fail"] != null)
				{
					throw new FatalExecutionException("The input is missing.");
				}
				if (p["work"] != null)
				{
					ConsoleProgressTaskExecutor executor = new ConsoleProgressTaskExecutor();
					StepTask task = new StepTask(int.Parse((string)p["work"]));
					executor.Tasks.Add(new ProgressTask(task.Run, task));
					executor.Run();
					Logger.Log(executor.Cancelled ? "cancelled" : "done");
				}
			}
			catch (FatalExecutionException e)
			{
				Logger.FatalError(e.Message, e);
			}
			finally
			{
				Common.CommandLine.Dispose();
			}
		}
	}

	/// <summary>
	/// Takes 50 ms a step and reports its percentage after each.
	/// </summary>
	public class StepTask : ICancellable
	{
		private readonly int m_Steps;
		private volatile bool m_Cancelled;

		public StepTask(int steps)
		{
			m_Steps = steps;
		}

		public StatusEventHandler Status { get; set; }

		public void CancelOperation()
		{
			m_Cancelled = true;
		}

		public void Run()
		{
			for (int i = 1; i <= m_Steps; i++)
			{
				if (m_Cancelled)
				{
					throw new OperationCancelledException();
				}
				Thread.Sleep(50);
				Status(this, new StatusEventArgs("step", i * 100 / m_Steps));
			}
		}
	}

	public static class Spec
	{
		public static System.IO.Stream Open()
		{
			return typeof(Spec).Assembly.GetManifestResourceStream("ZalriLio.CommandLine.Tests.TestSpec.xml");
		}
	}
}
