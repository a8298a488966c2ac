using System.Collections;
using System.IO;

/// <summary>
/// The other half of ReportWriterBase: the report kinds, and the writer for each.
/// </summary>
internal partial class ReportWriterBase
{
	/// <summary>
	/// What a report covers: the selected pair or all pairs, as comparisons or as packages.
	/// </summary>
	public enum ReportScope
	{
		CurrentComparison,
		CurrentPackages,
		AllComparisons,
		AllPackages
	}

	public enum ReportFormat
	{
		OutputHTML,
		OutputExcel,
		OutputXml
	}

	private ReportScope reportType;

	protected ReportScope GetReportScope()
	{
		return reportType;
	}

	/// <summary>
	/// The writer of the format and scope, its report opened.
	/// </summary>
	public static ReportWriterBase CreateReport(ReportFormat format, ReportScope scope, string fileName)
	{
		ReportWriterBase report;
		if (format == ReportFormat.OutputHTML)
		{
			report = new PlaceholderReportWriter(scope, fileName);
		}
		else if (format == ReportFormat.OutputExcel)
		{
			report = new NullReportWriter(scope, fileName);
		}
		else if (scope == ReportScope.CurrentComparison || scope == ReportScope.AllComparisons)
		{
			report = new ComparisonXmlReportWriter(scope, fileName);
		}
		else
		{
			report = new PackageXmlReportWriter(scope, fileName);
		}
		report.OpenReport();
		return report;
	}

	/// <summary>
	/// The pairs the scope covers: the selected pair, or every pair of the package list.
	/// </summary>
	protected static ArrayList GetPairs(ReportScope scope)
	{
		ArrayList pairs = new ArrayList();
		if (scope == ReportScope.CurrentComparison || scope == ReportScope.CurrentPackages)
		{
			ComparisonItem pair = ComparisonApp.GetLeftPackage() != null ? ComparisonApp.GetLeftPackage() : ComparisonApp.GetRightPackage();
			if (pair != null)
			{
				pairs.Add(pair);
			}
		}
		else if (ComparisonApp.GetCurrentResult() != null)
		{
			foreach (ComparisonItem pair in ComparisonApp.GetCurrentResult())
			{
				pairs.Add(pair);
			}
		}
		return pairs;
	}
}

internal partial class PlaceholderReportWriter
{
	public PlaceholderReportWriter(ReportScope scope, string fileName) : base(scope, fileName)
	{
	}
}

internal partial class NullReportWriter
{
	public NullReportWriter(ReportScope scope, string fileName) : base(scope, fileName)
	{
	}
}

internal partial class ComparisonXmlReportWriter
{
	public ComparisonXmlReportWriter(ReportScope scope, string fileName) : base(scope, fileName)
	{
		comparisons = GetPairs(scope);
		comparisonResults = new ArrayList();
		totalComparisons = comparisons.Count;
		totalWorkProducts = comparisons.Count;
		workProductsLeftToReport = comparisons.Count;
	}
}

internal partial class PackageXmlReportWriter
{
	public PackageXmlReportWriter(ReportScope scope, string fileName) : base(scope, fileName)
	{
		packagesLeftToReport = GetPairs(scope);
		nTotal = packagesLeftToReport.Count;
	}
}
