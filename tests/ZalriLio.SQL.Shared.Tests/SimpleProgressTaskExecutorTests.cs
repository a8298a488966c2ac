using System;
using System.Collections.Generic;
using ZalriLio.SQL.Shared;
using Xunit;

public class SimpleProgressTaskExecutorTests
{
	class Step : ICancellable
	{
		public bool Cancelled;
		public StatusEventHandler Status { get; set; }

		public void CancelOperation()
		{
			Cancelled = true;
		}
	}

	[Fact]
	public void RunsTasksInOrderAndReportsProgress()
	{
		List<string> log = new List<string>();
		SimpleProgressTaskExecutor executor = new SimpleProgressTaskExecutor();
		ProgressTasks tasks = new ProgressTasks();
		for (int i = 1; i <= 2; i++)
		{
			Step step = new Step();
			string name = "task" + i;
			tasks.Add(new ProgressTask(delegate { log.Add(name); step.Status(step, new StatusEventArgs(name, 50)); }, step));
		}
		tasks.Add(new ProgressTask());
		executor.SetTasks(tasks);
		executor.Progress += delegate(object sender, StatusEventArgs e) { log.Add(e.Message + " " + e.Percentage + "%"); };

		executor.Run();

		Assert.Equal(new[] { "task1", "task1 50%", "task2", "task2 50%" }, log);
		Assert.True(executor.HaveAllTasksCompleted());
		Assert.Equal(2, executor.CurrentTaskIndex);
		Assert.False(executor.Cancelled);
	}

	[Fact]
	public void CancelStopsTheRunningTaskAndRunsNoMore()
	{
		SimpleProgressTaskExecutor executor = new SimpleProgressTaskExecutor();
		Step first = new Step();
		bool secondRan = false;
		ProgressTasks tasks = new ProgressTasks();
		tasks.Add(new ProgressTask(delegate { executor.CancelOperation(); }, first));
		tasks.Add(new ProgressTask(delegate { secondRan = true; }, new Step()));
		executor.SetTasks(tasks);

		executor.Run();

		Assert.True(first.Cancelled);
		Assert.False(secondRan);
		Assert.True(executor.Cancelled);
	}

	[Fact]
	public void ATaskFailureStopsTheRunAndIsThrownByRun()
	{
		SimpleProgressTaskExecutor executor = new SimpleProgressTaskExecutor();
		ProgressTasks tasks = new ProgressTasks();
		tasks.Add(new ProgressTask(delegate { throw new InvalidOperationException("broken"); }, new Step()));
		executor.SetTasks(tasks);

		Assert.Equal("broken", Assert.Throws<InvalidOperationException>(() => executor.Run()).Message);
		Assert.True(executor.HaveAllTasksCompleted());
	}
}
