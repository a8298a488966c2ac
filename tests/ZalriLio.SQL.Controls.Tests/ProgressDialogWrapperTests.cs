using System;
using System.Threading;
using System.Windows.Forms;
using ZalriLio.SQL.Controls;
using ZalriLio.SQL.Shared;
using Xunit;

public class ProgressDialogWrapperTests
{
	class Task : ICancellable
	{
		public volatile bool CancelCalled;

		public StatusEventHandler Status { get; set; }

		public void CancelOperation()
		{
			CancelCalled = true;
		}
	}

	static T OnDialog<T>(ProgressDialog dialog, Func<T> read)
	{
		return (T)dialog.Invoke(read);
	}

	static ProgressDialogWrapper MakeWrapper(Task task, ProgressDialogStart target)
	{
		ProgressDialogWrapper wrapper = new ProgressDialogWrapper();
		wrapper.Product = Product.SqlCompare;
		wrapper.Text = "Registering database";
		wrapper.ProgressTitle = "Registered:";
		wrapper.CancellingMessage = "Cancelling";
		wrapper.CanceledMessage = "Cancelled";
		wrapper.SucceededMessage = "Registered";
		wrapper.ICancellable = task;
		wrapper.TargetMethod = target;
		task.Status += new StatusEventHandler(wrapper.Update);
		return wrapper;
	}

	static void WaitFor(Func<bool> condition)
	{
		DateTime end = DateTime.Now.AddSeconds(10);
		while (!condition())
		{
			Assert.True(DateTime.Now < end, "timed out");
			Thread.Sleep(20);
		}
	}

	[Fact]
	public void RunsTaskToSuccessShowingItsStatus()
	{
		Task task = new Task();
		ProgressDialogWrapper wrapper = null;
		string shown = null;
		int percent = 0;
		wrapper = MakeWrapper(task, delegate
		{
			task.Status(task, new StatusEventArgs("Reading tables", 40));
			ProgressDialog dialog = wrapper.Dialog;
			WaitFor(() => OnDialog(dialog, () => dialog.StatusText) == "Reading tables");
			shown = OnDialog(dialog, () => dialog.StatusText);
			percent = OnDialog(dialog, () => dialog.Percentage);
		});
		using (wrapper)
		{
			Assert.Equal(DialogResult.OK, wrapper.Run());
			Assert.Equal("Reading tables", shown);
			Assert.Equal(40, percent);
			Assert.Equal("Registered", wrapper.Dialog.StatusText);
			Assert.False(task.CancelCalled);
		}
	}

	[Fact]
	public void CancelsTaskThroughICancellable()
	{
		Task task = new Task();
		ProgressDialogWrapper wrapper = null;
		wrapper = MakeWrapper(task, delegate
		{
			ProgressDialog dialog = wrapper.Dialog;
			dialog.BeginInvoke(new MethodInvoker(dialog.Cancel));
			WaitFor(() => task.CancelCalled);
			throw new OperationCancelledException();
		});
		using (wrapper)
		{
			Assert.Equal(DialogResult.Cancel, wrapper.Run());
			Assert.True(task.CancelCalled);
			Assert.Equal("Cancelled", wrapper.Dialog.StatusText);
		}
	}

	[Fact]
	public void FailureIsShownUntilClosedThenAborts()
	{
		Task task = new Task();
		ProgressDialogWrapper wrapper = MakeWrapper(task, delegate { throw new InvalidOperationException("Login failed"); });
		using (wrapper)
		{
			ProgressDialog dialog = wrapper.Dialog;
			Thread closer = new Thread(delegate()
			{
				WaitFor(() => dialog.IsHandleCreated && OnDialog(dialog, () => dialog.StatusText) == "Login failed");
				dialog.BeginInvoke(new MethodInvoker(dialog.Cancel));
			});
			closer.Start();
			Assert.Equal(DialogResult.Abort, wrapper.Run());
			closer.Join();
		}
	}
}
