using System.Drawing;
using System.Drawing.Printing;
using ZalriLio.DtsCompare.Comparison;

/// <summary>
/// The other half of PagedPrinter: its fonts, its logo and the printable part of the page.
/// </summary>
abstract partial class PagedPrinter
{
	protected static PrintFonts fonts = new PrintFonts();
	protected static PrintImages resources = new PrintImages();

	protected Rectangle PageBodyBounds(PrintPageEventArgs e)
	{
		return e.MarginBounds;
	}

	/// <summary>
	/// Fills a cell by its state: identical grey, ignored hatched, different left white.
	/// </summary>
	protected void FillCell(Rectangle r, PropertyValueFormatter.ComparisonState state)
	{
		if (state == PropertyValueFormatter.ComparisonState.Identical)
		{
			printEventArgs.Graphics.FillRectangle(fillBrush, r);
		}
		else if (state == PropertyValueFormatter.ComparisonState.Ignored)
		{
			printEventArgs.Graphics.FillRectangle(hatchBrush, r);
		}
	}

	protected void PrintCompareSymbol(Rectangle r, PropertyValueFormatter.ComparisonState state)
	{
		FillCell(r, state);
		string symbol = state == PropertyValueFormatter.ComparisonState.Identical ? "=" : state == PropertyValueFormatter.ComparisonState.Different ? "<>" : string.Empty;
		StringFormat center = new StringFormat(leftFormat);
		center.Alignment = StringAlignment.Center;
		printEventArgs.Graphics.DrawString(symbol, bodyFont, Brushes.Black, r, center);
	}
}

internal class PrintFonts
{
	public Font HugePrintFont = new Font("Tahoma", 9f);
	public Font BigPrintFont = new Font("Tahoma", 11f, FontStyle.Bold);
}

internal class PrintImages
{
	public Image HugeSitcomLittleHead { get { return ComparisonApp.GetThemeResources().LogoImage; } }
}

/// <summary>
/// The other half of ComparisonPrinter: the cells of a line, the name and first value on the
/// left, the second value on the right, the state between.
/// </summary>
partial class ComparisonPrinter
{
	private void PrintLhs(ComparisonLine line, Rectangle propertyRect, Rectangle valueRect, PropertyValueFormatter.ComparisonState state)
	{
		FillCell(valueRect, state);
		printEventArgs.Graphics.DrawString(PropertyValueFormatter.GetDisplayName(line.ComparisonResult, true), bodyFont, Brushes.Black, propertyRect, leftFormat);
	}

	private void PrintCenter(ComparisonLine line, Rectangle r, PropertyValueFormatter.ComparisonState state)
	{
		if (line.ComparisonResult.IsValueProperty)
		{
			FillCell(r, state);
			printEventArgs.Graphics.DrawString(PropertyValueFormatter.GetValueText(line.ComparisonResult, true), bodyFont, Brushes.Black, r, leftFormat);
		}
	}

	private void PrintRhs(ComparisonLine line, Rectangle r, PropertyValueFormatter.ComparisonState state)
	{
		FillCell(r, state);
		string text = line.ComparisonResult.IsValueProperty ? PropertyValueFormatter.GetValueText(line.ComparisonResult, false) : PropertyValueFormatter.GetDisplayName(line.ComparisonResult, false);
		printEventArgs.Graphics.DrawString(text, bodyFont, Brushes.Black, r, leftFormat);
	}

	private void PrintCompareColumn(ComparisonLine line, Rectangle r, PropertyValueFormatter.ComparisonState state)
	{
		PrintCompareSymbol(r, state);
	}
}

/// <summary>
/// The other half of PackageListPrinter: a row's package on each side and its state.
/// </summary>
partial class PackageListPrinter
{
	private void PrintLhs(ComparisonItem row, Rectangle r, PropertyValueFormatter.ComparisonState state)
	{
		FillCell(r, state);
		printEventArgs.Graphics.DrawString(row.InOrigin ? row.Name : string.Empty, bodyFont, Brushes.Black, r, leftFormat);
	}

	private void PrintRhs(ComparisonItem row, Rectangle r, PropertyValueFormatter.ComparisonState state)
	{
		FillCell(r, state);
		printEventArgs.Graphics.DrawString(row.InModified ? row.Name : string.Empty, bodyFont, Brushes.Black, r, leftFormat);
	}

	private void PrintCompareColumn(ComparisonItem row, Rectangle r, PropertyValueFormatter.ComparisonState state)
	{
		PrintCompareSymbol(r, row.InOrigin && row.InModified ? state : PropertyValueFormatter.ComparisonState.Ignored);
	}
}
