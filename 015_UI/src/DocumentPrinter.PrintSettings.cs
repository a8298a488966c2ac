using System.Windows.Forms;

/// <summary>
/// How a document is printed: previewed first, or sent to the printer after the print dialog.
/// </summary>
internal class PrintSettings
{
	public bool Preview = true;
}

/// <summary>
/// The other half of DocumentPrinter: printing the document.
/// </summary>
internal partial class DocumentPrinter
{
	/// <summary>
	/// Previews the document, or asks for the printer and prints it.
	/// </summary>
	protected void DoPrint(PrintSettings settings)
	{
		// Mono's print preview leaves its own page collector as the document's print controller,
		// so the next preview (or print) would draw no pages; each job starts with a plain one.
		printDocument.PrintController = new System.Drawing.Printing.StandardPrintController();
		if (settings.Preview)
		{
			PrintPreviewDialog preview = new PrintPreviewDialog();
			preview.Document = printDocument;
			preview.ShowDialog(owner);
			preview.Dispose();
			return;
		}
		PrintDialog dialog = new PrintDialog();
		dialog.Document = printDocument;
		if (dialog.ShowDialog(owner) == DialogResult.OK)
		{
			printDocument.Print();
		}
		dialog.Dispose();
	}
}
