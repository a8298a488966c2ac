/*
 * Writes an XML report of packages, handling one comparison item for each ContinueReporting call.
 * OpenReport creates an indented UTF-8 file, writes resource-based and timestamp comments, and
 * opens the report and packages elements. Each step fully loads the item's left version, plus the
 * right version when the two project locations differ, and wraps each package's own XML in a
 * package element. CloseReport closes both elements around a created-with line and closes the
 * file; DeleteReport removes the file if it was created.
 */
using System;
using System.IO;
using System.Xml;
using System.Text;
using System.Collections;

using ZalriLio.SQL.Shared;
using ZalriLio.DtsCompare.Comparison;
using ZalriLio.DtsCompare.Engine;
using ZalriLio.DtsCompare.ObjectModel;

internal partial class PackageXmlReportWriter : ReportWriterBase
{
	protected override void OpenReport() 
	{
		// Create the file on disk
		xmlTextWriter = new XmlTextWriter(GetReportFileName(), Encoding.UTF8);
		xmlFileCreated = true;

		xmlTextWriter.Formatting = Formatting.Indented;

		// Stick a few comments in
		xmlTextWriter.WriteComment(string.Format(reportResources.GetString("Reporting.Comment.Credits"), ComparisonApp.GetApplicationName()));
		xmlTextWriter.WriteComment(string.Format(reportResources.GetString("Reporting.Comment.Locations"), ComparisonApp.GetCurrentProject().LeftLocation, ComparisonApp.GetCurrentProject().RightLocation));
		xmlTextWriter.WriteComment(DateTime.Now.ToString());

		// Put the opening report tag in
		xmlTextWriter.WriteStartElement("report");
		xmlTextWriter.WriteAttributeString("application", ComparisonApp.GetApplicationName());
		xmlTextWriter.WriteAttributeString("reportVersion", "1");
		xmlTextWriter.WriteStartElement("packages");
	}

	/// <summary>
	/// A cancelled run returns false straight away, leaving the document for CloseReport to finish.
	/// </summary>
	public override bool ContinueReporting() 
	{
		if (Cancelled) 
		{
			// Allow the user to bail out cleanly
			return false;
		}

		// Deal with comparisons
		if (packagesLeftToReport.Count > 0) 
		{
			// Work out where we are
			int totalToReport = packagesLeftToReport.Count;
			int totalReported = nTotal - totalToReport;
			// Progress is raised before the item is processed. With nTotal 4 and 3 items left, 1
			// has been reported and 25 percent is raised, so the last step shows 75.
			int percentDone = (totalReported * 100) / nTotal;

			// Do some work
			base.RaiseProgress(percentDone);
			ComparisonItem comparison = (ComparisonItem) packagesLeftToReport[0];
			ProgressReportEnumeration(comparison);
			packagesLeftToReport.RemoveAt(0);
			IXmlSpitter xmlSpitter = GetPackage(comparison, true);
			if (xmlSpitter != null) 
			{
				ReportComparison(comparison, true, xmlSpitter);
			}
			// Locations are compared ignoring case; when they match, only the left package is
			// written.
			if (ComparisonApp.GetCurrentProject().LeftLocation.ToUpper() != ComparisonApp.GetCurrentProject().RightLocation.ToUpper())
			{
				// We report both packages, not 1 + comparison
				xmlSpitter = GetPackage(comparison, false);
				if (xmlSpitter != null) 
				{
					ReportComparison(comparison, false, xmlSpitter);
				}
			}
		}
	
		//  See if we're all done
		if (packagesLeftToReport.Count > 0)
		{
			// Still got more to process
			return true;
		}

		// All done
		return false;
	}

	/// <summary>
	/// Called before the item is removed, so adding 1 gives its position counting from 1. With 4 in
	/// total and 4 left, the status names item 1 of 4.
	/// </summary>
	private void ProgressReportEnumeration(ComparisonItem comparison) 
	{
		// Calculate the progress
		int totalReported = nTotal - packagesLeftToReport.Count + 1;

		// Tell the world
		base.RaiseStatusText(string.Format(reportResources.GetString("Reporting.Status.Enum"), totalReported, nTotal, comparison.Name));
	}

	/// <summary>
	/// Returns null when the chosen side has no version, no version comes back under the project's
	/// filter options, or loading fails.
	/// </summary>
	private IXmlSpitter GetPackage(ComparisonItem comparison, bool isLeft) 
	{
		IXmlSpitter result = null;
		if (isLeft) 
		{
			if (comparison.HasLeftVersion()) 
			{
				IPackageVersion version = comparison.GetLeftVersion(ComparisonApp.GetCurrentProject().Filter.GetOptions());
				if (version != null) 
				{
					result = GetPackage(version);
				}
			}
		} 
		else 
		{
			if (comparison.HasRightVersion()) 
			{
				IPackageVersion version = comparison.GetRightVersion(ComparisonApp.GetCurrentProject().Filter.GetOptions());
				if (version != null) 
				{
					result = GetPackage(version);
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Any failure, including the InvalidCastException thrown below for a package that cannot write
	/// XML, is caught by the general handler and gives null, so the caller skips that side. Only
	/// out-of-memory and stack-overflow exceptions escape.
	/// </summary>
	private IXmlSpitter GetPackage(IPackageVersion version) 
	{
		try 
		{
			// Load the package and save it to XML
			IWrapper package = version.FullLoad(false);
			if (package != null)
			{
				IXmlSpitter xmlSpitter = package as IXmlSpitter;
				if (xmlSpitter == null) 
				{
					throw new InvalidCastException( 
						reportResources.GetString("Reporting.Error.CannotCastWrapper"));
				}
				return xmlSpitter;
			}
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
			// Just squash it
		}

		// Something failed along the way
		return null;
	}

	/// <summary>
	/// The location attribute is the project location of the side whose package is written.
	/// </summary>
	private void ReportComparison(ComparisonItem comparison, bool isLeft, IXmlSpitter xmlSpitter) 
	{
		xmlTextWriter.WriteStartElement("package");
		xmlTextWriter.WriteAttributeString("location", isLeft ? ComparisonApp.GetCurrentProject().LeftLocation : ComparisonApp.GetCurrentProject().RightLocation);
		xmlSpitter.ToXml(xmlTextWriter);
		xmlTextWriter.WriteEndElement();
	}

	/// <summary>
	/// Closes packages and then report, with the created-with line between them. Errors are
	/// swallowed, so DoReport's finally block still reaches its cancel check.
	/// </summary>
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

	/// <summary>
	/// xmlFileCreated is set only after the writer is constructed, so a file that was never opened
	/// is not deleted.
	/// </summary>
	public override void DeleteReport()
	{
		if (xmlFileCreated) 
		{
			File.Delete(GetReportFileName());
		}
	}
	private XmlTextWriter xmlTextWriter;
	private ArrayList packagesLeftToReport;
	private int nTotal;
	private bool xmlFileCreated;
}
