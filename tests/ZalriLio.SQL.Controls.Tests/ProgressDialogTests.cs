using System;
using System.Threading;
using ZalriLio.SQL.Controls;
using ZalriLio.SQL.Shared;
using Xunit;

public class ProgressDialogTests
{
	class Target : ICancellable
	{
		public StatusEventHandler Status { get; set; }

		public void CancelOperation()
		{
		}
	}

	[Fact]
	public void RunsAgainShowingTargetStatusAndThrowsItsFailure()
	{
		Target target = new Target();
		using (ProgressDialog dialog = new ProgressDialog(false))
		{
			dialog.Run(target, delegate { });

			string shown = null;
			InvalidOperationException thrown = Assert.Throws<InvalidOperationException>(delegate
			{
				dialog.Run(target, delegate
				{
					target.Status(target, new StatusEventArgs("Saving", 50));
					DateTime end = DateTime.Now.AddSeconds(10);
					while (shown != "Saving" && DateTime.Now < end)
					{
						shown = (string)dialog.Invoke(new Func<string>(() => dialog.StatusText));
						Thread.Sleep(20);
					}
					throw new InvalidOperationException("Disk full");
				});
			});
			Assert.Equal("Disk full", thrown.Message);
			Assert.Equal("Saving", shown);
			Assert.Null(target.Status);
		}
	}
}
