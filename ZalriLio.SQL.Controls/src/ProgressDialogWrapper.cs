using System;
using System.Threading;
using System.Windows.Forms;
using ZalriLio.SQL.Shared;

namespace ZalriLio.SQL.Controls
{
	/// <summary>
	/// Runs TargetMethod behind a ProgressDialog and answers how it went: OK when it succeeded,
	/// Cancel when the user cancelled it (through ICancellable), Abort when it failed, after the
	/// dialog has shown the failure. The caller hooks Update to the task's Status.
	/// </summary>
	public class ProgressDialogWrapper : IDisposable
	{
		private ProgressDialog dialog = new ProgressDialog(true);
		private Product product;
		private string text = "";
		private string progressTitle = "";
		private string cancellingMessage = "";
		private string canceledMessage = "";
		private string succeededMessage = "";
		private ICancellable cancellable;
		private ProgressDialogStart targetMethod;

		/// <summary>
		/// Raised when TargetMethod fails, before Run answers Abort.
		/// </summary>
		public event ThreadExceptionEventHandler Failed;

		public Product Product
		{
			get { return product; }
			set { product = value; }
		}

		/// <summary>
		/// What the task does, shown when it starts.
		/// </summary>
		public string Text
		{
			get { return text; }
			set { text = value; }
		}

		public string ProgressTitle
		{
			get { return progressTitle; }
			set { progressTitle = value; }
		}

		public string CancellingMessage
		{
			get { return cancellingMessage; }
			set { cancellingMessage = value; }
		}

		public string CanceledMessage
		{
			get { return canceledMessage; }
			set { canceledMessage = value; }
		}

		public string SucceededMessage
		{
			get { return succeededMessage; }
			set { succeededMessage = value; }
		}

		public ICancellable ICancellable
		{
			get { return cancellable; }
			set { cancellable = value; }
		}

		public ProgressDialogStart TargetMethod
		{
			get { return targetMethod; }
			set { targetMethod = value; }
		}

		internal ProgressDialog Dialog
		{
			get { return dialog; }
		}

		public DialogResult Run()
		{
			dialog.Text = product == Product.SqlCompare ? "SQL Compare" : "SQL Data Compare";
			dialog.StartedText = text;
			dialog.ProgressText = progressTitle;
			dialog.CancellingText = cancellingMessage;
			dialog.CanceledText = canceledMessage;
			dialog.SucceededText = succeededMessage;
			try
			{
				dialog.Run(cancellable, targetMethod, false);
				return DialogResult.OK;
			}
			catch (OperationCancelledException)
			{
				return DialogResult.Cancel;
			}
			catch (Exception e)
			{
				if (Failed != null)
				{
					Failed(this, new ThreadExceptionEventArgs(e));
				}
				return DialogResult.Abort;
			}
		}

		/// <summary>
		/// The handler for the task's Status; calls after Dispose are ignored.
		/// </summary>
		public void Update(object sender, StatusEventArgs e)
		{
			dialog.Update(sender, e);
		}

		public void Dispose()
		{
			dialog.Dispose();
		}
	}
}
