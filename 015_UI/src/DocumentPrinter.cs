/*
 * Printing goes through one shared PrintDocument and one resource manager, both set up in the
 * static constructor. PrintComparison and PrintPackage each build a printer object and add it to a
 * static list. They then name the document, print, and remove and dispose the printer in a finally
 * block. The single PrintPage handler forwards each page event to every printer in that list.
 * ResetDocument swaps in a fresh document, and ShowPageSetup edits the current one.
 */
using System;
using System.Collections;
using System.Drawing.Printing;
using System.Resources;
using System.Windows.Forms;
using ZalriLio.DtsCompare.Engine;
using ZalriLio.DtsCompare.Comparison;
using ZalriLio.DtsCompare.UI;

internal partial class DocumentPrinter : IDisposable
{
	protected static ResourceManager printResources;
	/// <summary>
	/// Replaced by ResetDocument, so code should reach it through GetPrintDocument rather than hold
	/// its own reference.
	/// </summary>
	protected static System.Drawing.Printing.PrintDocument printDocument;
	/// <summary>
	/// A printer receives page events only between its Add and its Remove here.
	/// </summary>
	private static ArrayList printingComponents = new ArrayList();
	protected IWin32Window owner;

	static DocumentPrinter()
	{
		// The static constructor runs before any static method, so printDocument already exists
		// with its handler attached when printing starts.
		printResources = ComparisonApp.CreateResourceManager("Printing");
		ResetDocument();
	}

	public static void PrintComparison(ComparisonItem source, ComparisonItem target, 
		IPackageVersion in_sourceVersion, IPackageVersion in_targetVersion, IComparisonResult in_Analyses,
		PrintSettings printSettings, IWin32Window owner)
	{
		ComparisonPrinter printDifferences = new ComparisonPrinter(
				source, target, in_sourceVersion, in_targetVersion, in_Analyses);
		// Registration has to come before DoPrint, otherwise the PrintPage handler would not reach
		// this printer.
		printingComponents.Add(printDifferences);
		try {
			printDifferences.BeginDocument(printResources.GetString("Doc.Package"), owner);
			printDifferences.DoPrint(printSettings);
		} finally {
			// Remove and dispose each time we print
			printingComponents.Remove(printDifferences);
			// Disposal comes after removal, so the page handler cannot reach a disposed printer.
			printDifferences.Dispose();
		}
	}

	public static void PrintPackage(PackageBindingList packages, PrintSettings printSettings, IWin32Window owner)
	{
		PackageListPrinter printPackage = new PackageListPrinter(packages);
		printingComponents.Add(printPackage);
		try {
			printPackage.BeginDocument(printResources.GetString("Doc.Package"), owner);
			printPackage.DoPrint(printSettings);
		} finally {
			// Remove and dispose each time we print
			printingComponents.Remove(printPackage);
			printPackage.Dispose();
		}
	}

	public static void ShowPageSetup(IWin32Window owner)
	{
		PageSetupDialog pageSetup = new PageSetupDialog();
		// The dialog writes its page settings into the shared document, so they carry over to
		// later prints until ResetDocument.
		pageSetup.Document = printDocument;
		pageSetup.ShowDialog(owner);
		pageSetup.Dispose();
	}

	public static void ResetDocument()
	{
		if (printDocument != null) {
			// The old document is disposed before it is replaced, and the handler is attached
			// again to the new one so page events still fan out.
			printDocument.Dispose();
		}
		printDocument = new System.Drawing.Printing.PrintDocument();
		printDocument.PrintPage += new PrintPageEventHandler(printDocument_PrintPage);
	}


	public void Dispose()
	{
	}

	private static void printDocument_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs ev)
	{
		// Every registered printer gets the same event args, in list order.
		foreach (DocumentPrinter printingComponent in printingComponents) {
			printingComponent.PrintPage(ev);
		}

	}

	/// <summary>
	/// The base version draws nothing; printers override it to render their pages.
	/// </summary>
	protected virtual void PrintPage(System.Drawing.Printing.PrintPageEventArgs ev)
	{
	}


	protected void BeginDocument(string documentname, IWin32Window opener )
	{
		printDocument.DocumentName = documentname;
		owner = opener;
	}

	protected System.Drawing.Printing.PrintDocument GetPrintDocument()
	{
		return printDocument;
	}
}
