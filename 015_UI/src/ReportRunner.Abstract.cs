/*
 * Base for report writers. It keeps the target file name, a cancel flag read and written under a
 * lock, and the last status text and percentage, and it raises StatusCallback events from
 * RaiseStatus. The default OpenReport, CloseReport and DeleteReport do nothing, and the default
 * ContinueReporting finishes on its first call.
 */
using ZalriLio.SQL.Shared;
using ZalriLio.DtsCompare.Comparison;

internal partial class ReportWriterBase 
{
	protected ReportWriterBase (ReportScope type, string fileName) 
	{
		cancelled = false;
		statusText = string.Empty;
		percentage = 0;
		this.fileName = fileName;
		reportType = type;
	}
	
	protected virtual void OpenReport ()
	{
	}

	public virtual bool ContinueReporting ()
	{
		return false;
	}

	
	/// <summary>
	/// Cancel report generation
	/// </summary>
	public void RequestCancel ()
	{
		// RequestCancel and Cancelled take the same lock, so a cancel set from another thread is
		// seen by the next Cancelled check.
		lock (this)
		{
			cancelled = true;
		}
	}

	public bool Cancelled 
	{
		get {
			bool result;
			lock (this) 
			{
				result = cancelled;
			}
			return result;
		}
	}

	protected string GetReportFileName () 
	{
		return fileName;
	}

	public virtual void CloseReport () {}

	public virtual void DeleteReport () {}

	/// <summary>
	/// Empty text or a zero percentage keeps the stored value. For example, RaiseProgress(40)
	/// followed by RaiseStatusText("x") raises ("x", 40).
	/// </summary>
	protected void RaiseStatus (string statusText, int percentDone) 
	{
		if ((statusText != null) && (statusText.Length > 0)) 
		{
			this.statusText = statusText;
		}
		if (percentDone != 0) 
		{
			this.percentage = percentDone;
		}
		if (StatusCallback != null) 
		{
			StatusCallback(this, new StatusEventArgs(this.statusText, this.percentage));
		}
	}

	protected void RaiseStatusText(string progressText) 
	{
		RaiseStatus(progressText, 0);
	}

	protected void RaiseProgress(int percentDone) 
	{
		RaiseStatus(null, percentDone);
	}

	public event StatusEventHandler StatusCallback;

	protected static System.Resources.ResourceManager reportResources = ComparisonApp.CreateResourceManager("DtsCompare");

	private string fileName;
	private bool cancelled;
	private string statusText;
	private int percentage;
}
