using System.IO;
using System.Windows.Forms;

/// <summary>
/// The other half of GenerateReportForm: where the report goes.
/// </summary>
internal partial class GenerateReportForm
{
	/// <summary>
	/// Asks for the report's file, with the format's extension; empty when the user cancels.
	/// </summary>
	private string CheckWhereItCanBeDisplayed(Form owner, ReportWriterBase.ReportFormat format)
	{
		SaveFileDialog dialog = new SaveFileDialog();
		dialog.Filter = resources.GetString("FileFilter." + format);
		dialog.OverwritePrompt = true;
		string fileName = dialog.ShowDialog(owner) == DialogResult.OK ? dialog.FileName : string.Empty;
		dialog.Dispose();
		return fileName;
	}
}

internal partial class ReportRunner
{
	private ReportWriterBase.ReportFormat outputType;
	private ReportWriterBase.ReportScope reportType;
}
