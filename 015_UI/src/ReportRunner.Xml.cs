/*
 * Writes an XML report of comparison results in two phases driven by ContinueReporting. In the
 * first phase, each step compares one ComparisonItem and keeps any non-null result. Once no items
 * are left, each step takes the last kept result and writes it in a comparison element, so results
 * come out in the reverse of their comparison order. Every step raises a progress percentage.
 * OpenReport opens the report and comparisons elements after header comments, and CloseReport
 * closes them around a created-with line.
 */
using System;
using System.IO;
using System.Xml;
using System.Text;
using System.Collections;

using ZalriLio.SQL.Shared;
using ZalriLio.DtsCompare.Comparison;

internal partial class ComparisonXmlReportWriter : ReportWriterBase
{
	protected override void OpenReport() 
	{
		// Create the file on disk
		xmlTextWriter = new XmlTextWriter(GetReportFileName(), Encoding.UTF8);
		xmlFileCreated = true;

		xmlTextWriter.Formatting = Formatting.Indented;

		// Stick a few comments in
		xmlTextWriter.WriteComment(string.Format(reportResources.GetString("Reporting.Comment.Credits"), ComparisonApp.GetApplicationName()));
		xmlTextWriter.WriteComment(string.Format(reportResources.GetString("Reporting.Comment.Locations"), ComparisonApp.GetCurrentProject().LeftDisplayName, ComparisonApp.GetCurrentProject().RightDisplayName));
		xmlTextWriter.WriteComment(DateTime.Now.ToString());

		// Put the opening report tag in
		xmlTextWriter.WriteStartElement("report");
		xmlTextWriter.WriteAttributeString("application", ComparisonApp.GetApplicationName());
		xmlTextWriter.WriteAttributeString("reportVersion", "1");
		xmlTextWriter.WriteStartElement("comparisons");
	}

	/// <summary>
	/// The explicit cast throws InvalidCastException for a result that is not an IXmlSpitter; the
	/// exception passes through ContinueReporting to DoReport, whose finally block closes the file.
	/// </summary>
	public virtual void ReportComparison(IComparisonResult comparisonRoot) 
	{
		xmlTextWriter.WriteStartElement("comparison");
		((ZalriLio.DtsCompare.Engine.IXmlSpitter) comparisonRoot).ToXml(xmlTextWriter);
		xmlTextWriter.WriteEndElement();
	}

	public override void CloseReport() 
	{
		try 
		{
			xmlTextWriter.WriteEndElement();
			ComparisonApp.AddXmlCreatedWithLine(xmlTextWriter, 1);
			xmlTextWriter.WriteEndElement();
			xmlTextWriter.Close();
		} 
		catch 
		{
		}
	}

	public override void DeleteReport()
	{
		if (xmlFileCreated) 
		{
			File.Delete(GetReportFileName());
		}
	}

	/// <summary>
	/// A comparison counts three units and a written result one. With 2 comparisons, 2 work
	/// products and 2 left to report, the total is 8. After both comparisons 2 units remain, which
	/// gives 75 percent; after one write it gives 87, and after the last it gives 100.
	/// </summary>
	private int ReportProgress() 
	{
		int totalTasks = comparisons.Count * 3 + workProductsLeftToReport;
		int taskCount = totalComparisons * 3 + totalWorkProducts;
		// An empty scope has nothing to do: it is done.
		return taskCount == 0 ? 100 : ((taskCount - totalTasks) * 100) / taskCount;
	}

	public override bool ContinueReporting() 
	{
		if (Cancelled) 
		{
			// Allow the user to bail out cleanly
			return false;
		}

		// Deal with comparisons
		if (comparisons.Count > 0) 
		{
			// The item is removed from the front only after ProgressReportComparison runs, so the
			// status counts it as the current item.
			ComparisonItem comparison = (ComparisonItem) comparisons[0];
			ProgressReportComparison(comparison);
			comparisons.RemoveAt(0);
			IComparisonResult comparisonResult = GetComparison(comparison);
			if (comparisonResult != null) 
			{
				comparisonResults.Add(comparisonResult);
			}
		} 
		else if (comparisonResults.Count > 0) 
		{
			// Taking results from the end of the list means the last comparison made is written
			// first.
			IComparisonResult comparisonResult = (IComparisonResult) comparisonResults[comparisonResults.Count - 1];
			ProgressReportCompareResult(comparisonResult);
			
			// Count our progress
			workProductsLeftToReport--;
			
			comparisonResults.RemoveAt(comparisonResults.Count - 1);

			ReportComparison(comparisonResult);

			// Try to prevent bombing out on fast comparisons
			if (totalWorkProducts < 10)
				System.Threading.Thread.Sleep(50);
		}

		// Done some work
		base.RaiseProgress(ReportProgress());

		//  See if we're all done
		if ((comparisons.Count > 0) || (comparisonResults.Count > 0))
		{
			// Still got more to process
			return true;
		}

		// All done
		return false;
	}

	/// <summary>
	/// Failures other than out-of-memory and stack overflow give null, so that item is left out of
	/// the report.
	/// </summary>
	private IComparisonResult GetComparison(ComparisonItem comparison) 
	{
		try 
		{
			return ComparisonApp.CompareLocatedPackage(comparison);
		} 
		catch (OutOfMemoryException) 
		{
			throw;
		}
		catch (StackOverflowException) 
		{
			throw;
		}
		catch (Exception) 
		{
			// Pass it back through
			return null;
		}
	}

	/// <summary>
	/// Runs before the item is removed. With 5 comparisons and 5 left, the status reads 1 of 5.
	/// </summary>
	private void ProgressReportComparison(ComparisonItem comparison) 
	{
		int comparisonsDone = totalComparisons - comparisons.Count;

		base.RaiseStatusText(string.Format(reportResources.GetString("Reporting.Status.Compare"), comparisonsDone + 1, totalComparisons, comparison.Name));
	}

	/// <summary>
	/// Runs before workProductsLeftToReport is decremented, so adding 1 gives the position of the
	/// current result counting from 1.
	/// </summary>
	private void ProgressReportCompareResult(IComparisonResult comparisonResult) 
	{
		int workDone = totalWorkProducts - workProductsLeftToReport;
		base.RaiseStatusText(string.Format(reportResources.GetString("Reporting.Status.Report"), workDone + 1, totalWorkProducts));
	}

	private ArrayList comparisons;
	private ArrayList comparisonResults;
	private int totalComparisons;
	private int totalWorkProducts;
	private int workProductsLeftToReport;
	private XmlTextWriter xmlTextWriter;
	private bool xmlFileCreated;
}
