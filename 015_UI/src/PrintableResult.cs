/*
 * Paginates comparison results for printing and draws them. PagedPrinter runs the per-page loop,
 * and each PrintPage call does the following in order. It draws the header on the first page only
 * and the footer on every page. It then draws as many fixed-height lines as fit, using
 * linesPrinted as a cursor that carries over between calls, and sets HasMorePages until every line
 * is done. Subclasses supply the line count, the line lookup, the line drawing and the sub-header.
 * ComparisonPrinter turns a result tree into a sorted, indented line list when it is constructed,
 * and PackageListPrinter prints one row per package item.
 */
using System;
using System.Resources;
using System.Collections;
using System.Drawing;
using System.Drawing.Printing;
using ZalriLio.DtsCompare.Comparison;
using ZalriLio.DtsCompare.Engine;
using ZalriLio.SQL.Shared;


/// <summary>
/// Base class for printing comparison results
/// </summary>
abstract partial class PagedPrinter : DocumentPrinter
{
	/// <summary>
	/// Set at the start of each PrintPage and used by every drawing helper, so those helpers only
	/// work inside a PrintPage call.
	/// </summary>
	protected PrintPageEventArgs printEventArgs;
	protected Rectangle pageBounds;
	/// <summary>
	/// Zero-based page counter, incremented after each page is drawn; the header and footer checks
	/// and the footer page number read it.
	/// </summary>
	protected int pageIndex;
	/// <summary>
	/// Index of the next line to print; it persists across PrintPage calls, so each page resumes
	/// where the previous one stopped.
	/// </summary>
	protected int linesPrinted;
	protected StringFormat leftFormat;
	protected StringFormat rightFormat;
	protected Font bodyFont;
	/// <summary>
	/// Both brushes are created at the start of PrintPage and disposed and nulled at its end, so
	/// they are null outside page printing.
	/// </summary>
	protected Brush fillBrush;
	protected Brush hatchBrush;
	
	public PagedPrinter() :  base()
	{
		pageIndex =0;
		linesPrinted = 0;
		bodyFont = fonts.HugePrintFont;
		// Both formats keep text on one line, centre it vertically and trim overflow with an
		// ellipsis; leftFormat hugs the near edge and rightFormat the far edge.
		leftFormat = new StringFormat(StringFormatFlags.NoWrap);
		leftFormat.Alignment = StringAlignment.Near;
		leftFormat.LineAlignment = StringAlignment.Center;
		leftFormat.Trimming = StringTrimming.EllipsisCharacter;
		rightFormat = new StringFormat(StringFormatFlags.NoWrap);
		rightFormat.Alignment = StringAlignment.Far;
		rightFormat.LineAlignment = StringAlignment.Center;
		rightFormat.Trimming = StringTrimming.EllipsisCharacter;
	}


	protected override void PrintPage(PrintPageEventArgs e)
	{
		Color equalValueColor = Color.FromArgb(0xcc, 0xcc, 0xcc);
		fillBrush = new SolidBrush(equalValueColor);
		hatchBrush = new System.Drawing.Drawing2D.HatchBrush(System.Drawing.Drawing2D.HatchStyle.BackwardDiagonal, equalValueColor, Color.White);

		// The base page work runs first, then the page state is captured, because PageBodyBounds
		// and the header and footer drawing depend on the current event args.
		base.PrintPage (e);
		printEventArgs = e;
		pageBounds = PageBodyBounds(e);
		if (IsHeaderOnThisPage)
			PrintHeader();
		if (IsFooterOnThisPage)
			PrintFooter();
	
		int nLineOnThisPage = 0;
		int nLinesLeft = MaxLinesOnPage;
		// Stops at whichever comes first, a full page or the last line; GetLineBounds positions
		// each line by its slot on this page rather than by its overall index.
		while (nLinesLeft > 0 && linesPrinted < LinesToPrint)
		{
			PrintLine(nLineOnThisPage, GetLine(linesPrinted), GetLineBounds(nLineOnThisPage));
			nLineOnThisPage ++;
			linesPrinted ++;
			nLinesLeft --;
		}
		pageIndex ++;
		// Telling the printing system there is another page makes it call PrintPage again, and
		// linesPrinted picks up from there.
		if (linesPrinted < LinesToPrint)
			e.HasMorePages = true;
		fillBrush.Dispose();
		fillBrush = null;
		hatchBrush.Dispose();
		hatchBrush = null;

	}

	protected virtual void PrintHeader()
	{
		// The header band is HeaderHeight tall at the top of the body; GetLineBounds and
		// MaxLinesOnPage reserve the same height plus HeaderLowerMarginY below it.
		Rectangle pageHeaderRect = new Rectangle (pageBounds.Left, pageBounds.Top, pageBounds.Width, HeaderHeight);
		PrintHeader(pageHeaderRect);
	}

	protected virtual void PrintHeader(Rectangle headerRect)
	{
		//draw logo
		Rectangle logoAssociateNameRect = new Rectangle(headerRect.Left, headerRect.Top, headerRect.Width, headerRect.Height/2);
		// The logo is shrunk to fit the top half of the header, keeping its proportions, and is
		// aligned to the right edge; the lower half is left for the subclass sub-header.
		Size logoSize = ImageHelper.GetProportionallyShrunkSize(resources.HugeSitcomLittleHead, logoAssociateNameRect.Size);
		printEventArgs.Graphics.DrawImage(resources.HugeSitcomLittleHead, logoAssociateNameRect.Right - logoSize.Width, logoAssociateNameRect.Top, logoSize.Width, logoSize.Height);

		//draw subheader of print-type specific information
		Rectangle subHeaderRect = new Rectangle (headerRect.Left, logoAssociateNameRect.Bottom, headerRect.Width, headerRect.Height - logoAssociateNameRect.Height);
		PrintSubHeader(subHeaderRect);
	}
	
	protected virtual void PrintFooter()
	{
		Rectangle footerRect = new Rectangle (pageBounds.Left, pageBounds.Bottom - FooterHeight, pageBounds.Width, FooterHeight);
		PrintFooter(footerRect);
	}

	protected virtual void PrintFooter(Rectangle footerRect) 
	{
		string leftFooterString = GetFooterText();
		// pageIndex is still zero-based while the footer is drawn, because the increment happens
		// after the lines, so one is added to show 1 on the first page.
		string rightFooterString = String.Format(printResources.GetString("Footer.Page"), pageIndex + 1);
		printEventArgs.Graphics.DrawString(leftFooterString, bodyFont, Brushes.Black, footerRect, leftFormat);
		printEventArgs.Graphics.DrawString(rightFooterString, bodyFont, Brushes.Black, footerRect, rightFormat);
	}

	protected virtual string GetFooterText() { return printResources.GetString("Footer.Text"); }




	protected Rectangle GetLineBounds(int n)
	{
		int topAdjust = 0;
		if (IsHeaderOnThisPage)
			topAdjust = HeaderHeight + HeaderLowerMarginY;
		return new Rectangle(pageBounds.Left, pageBounds.Top + topAdjust + n * LineHeight, pageBounds.Width, LineHeight);
	}


	protected virtual int HeaderHeight { get { return 75; } }
	protected virtual bool IsHeaderOnThisPage { get { return pageIndex == 0; } }
	protected virtual bool IsFooterOnThisPage { get { return true; } }
	protected virtual int FooterHeight { get { return 20; } }
	protected virtual int FooterUpperMarginY { get { return 10; } }
	protected virtual int HeaderLowerMarginY { get { return 20; } }
	protected virtual int LineHeight { get { return 20; } }
	protected virtual int LineIndent { get { return 20; } }
	protected virtual int MaxLinesOnPage
	{
		get
		{
			// For example, with a body height of 1000 the first page gets (1000 - 95 - 30) / 20 =
			// 43 lines and later pages get (1000 - 30) / 20 = 48. Math.Max keeps an override that
			// returns a LineHeight of zero from dividing by zero.
			int nAvailableHeight = pageBounds.Height;
			if (IsHeaderOnThisPage)
				nAvailableHeight -= HeaderHeight + HeaderLowerMarginY;
			if (IsFooterOnThisPage)
				nAvailableHeight -= (FooterHeight + FooterUpperMarginY);
			return nAvailableHeight / Math.Max(1, LineHeight);
		}
	}

	protected abstract int LinesToPrint { get; }
	protected abstract object GetLine(int iLine);
	protected abstract void PrintLine(int iLine, object line, Rectangle r);
	protected abstract void PrintSubHeader(Rectangle r);
}


partial class ComparisonPrinter : PagedPrinter
{
	
	private static readonly char[] spaceOrLf = new char[2] {'\r', '\n'};

	private ComparisonItem dsOne;
	private ComparisonItem dsTwo;
	private IPackageVersion verOne;
	private IPackageVersion verTwo;
	private IComparisonResult comparisonRoot;
	ArrayList lines = new ArrayList();

	public ComparisonPrinter(ComparisonItem one, ComparisonItem two, IPackageVersion verOne, IPackageVersion verTwo, IComparisonResult comparisonRoot) : base()
	{
		dsOne = one;
		dsTwo = two;
		this.verOne = verOne;
		this.verTwo = verTwo;
		this.comparisonRoot = comparisonRoot;
		// The whole tree is flattened once at construction, so LinesToPrint and GetLine afterwards
		// just index a fixed list.
		BuildLines(this.comparisonRoot, 0);
	}

	protected override int LinesToPrint
	{
		get { return lines.Count; }
	}

	protected override object GetLine(int iLine)
	{
		return lines[iLine] as ComparisonLine;
	}

	private void BuildLines(IComparisonResult comparisonRoot, int nLevel)
	{

		// Each node's own line is added before its descendants, giving a depth-first pre-order
		// list in which Level drives indentation.
		ComparisonLine mine = new ComparisonLine(comparisonRoot,nLevel);
		lines.Add(mine);
		try
		{
			// These wrapper lines exist only to sort the children with ComparisonLine.CompareTo;
			// the lines actually printed are created by the recursive calls.
			ArrayList childComparisonResult = new ArrayList(comparisonRoot.Children.Count);
			foreach(IComparisonResult child in comparisonRoot.Children)
				childComparisonResult.Add(new ComparisonLine(child,nLevel+1));

			childComparisonResult.Sort();

			foreach (ComparisonLine child in childComparisonResult)
				BuildLines(child.ComparisonResult, nLevel+1);
		}
		catch (DescendentsNotTracedException)
		{}
	}

	protected override void PrintSubHeader(Rectangle leftRightRect)
	{

		Rectangle leftRect = new Rectangle(leftRightRect.Left, leftRightRect.Top, leftRightRect.Width/2, leftRightRect.Height);
		Rectangle rightRect = new Rectangle(leftRect.Right, leftRect.Top, leftRect.Width, leftRect.Height);

		string strLeft = string.Empty;
		// A missing item on one side leaves that half of the sub-header blank instead of drawing a
		// title with no name.
		if (dsOne != null)
		{
			strLeft += Strings.GetString("_RESULT1").ToUpper() + "\r\n";
			strLeft += dsOne.ToString() + "\r\n";
		}

		string strRight = string.Empty;
		if (dsTwo != null)
		{
			strRight += Strings.GetString("_RESULT2").ToUpper() + "\r\n";
			strRight += dsTwo.ToString() + "\r\n";
		}

		if(strLeft.Length > 0)
			printEventArgs.Graphics.DrawString(strLeft, fonts.BigPrintFont, Brushes.Black, leftRect, leftFormat);
		if (strRight.Length > 0)
			printEventArgs.Graphics.DrawString(strRight, fonts.BigPrintFont, Brushes.Black, rightRect, rightFormat);


	}

	protected override void PrintLine(int iLine, object objLine, Rectangle r)
	{
		ComparisonLine line = (ComparisonLine) objLine;
		PropertyValueFormatter.ComparisonState lineType = PropertyValueFormatter.GetStatus(line.ComparisonResult);

		// For example, a 650-wide line gives three 200-wide columns plus the 50-wide compare
		// column. The left property cell is indented by Level*20 and narrowed by the same amount,
		// so its right edge stays at 200. The right value cell runs from the compare column's
		// right edge to the page's right edge.
		int nValueColumnWidth = (r.Width - CompareColumnWidth) / 3;
		Rectangle lhsPropertyRect = new Rectangle(r.Left+(line.Level * LineIndent), r.Top, nValueColumnWidth - (line.Level * LineIndent), r.Height);
		Rectangle lhsValueRect = new Rectangle(r.Left, r.Top, nValueColumnWidth, r.Height);
		Rectangle rhsPropertyRect = new Rectangle(lhsPropertyRect.Right, r.Top, nValueColumnWidth, r.Height);
		Rectangle compareRect = new Rectangle(rhsPropertyRect.Right, r.Top, CompareColumnWidth, r.Height);
		Rectangle rhsValueRect = new Rectangle(compareRect.Right, r.Top, r.Width - compareRect.Right + pageBounds.Left, r.Height);
		// Rows that are not value properties have their left cells widened by one column, so their
		// name can span the middle area.
		if (!line.ComparisonResult.IsValueProperty)
		{
			lhsPropertyRect.Width += rhsPropertyRect.Width;
			lhsValueRect.Width += rhsPropertyRect.Width;
		}


		PrintLhs(line, lhsPropertyRect, lhsValueRect, lineType);
		PrintCenter(line, rhsPropertyRect, lineType);
		PrintRhs(line, rhsValueRect, lineType);
		PrintCompareColumn(line, compareRect, lineType);

		// The outline starts at the indented left edge, so deeper rows get visibly nested boxes.
		r = new Rectangle(lhsPropertyRect.Left, r.Top, r.Width - (line.Level * LineIndent), r.Height);
		printEventArgs.Graphics.DrawRectangle(Pens.Black, r);
	}

	protected virtual int CompareColumnWidth { get { return 50; } }
}




/// <summary>
/// Just a wrapper for IComparisonResult so that things like sorting work as expected
/// </summary>
class ComparisonLine : IComparable
{
	private IComparisonResult result;
	private int nLevel;

	public ComparisonLine(IComparisonResult result, int nLevel)
	{
		this.result = result;
		this.nLevel = nLevel;
	}
	
	public IComparisonResult ComparisonResult { get { return result; } }

	public int Level { get { return nLevel; } }

	public int CompareTo(object obj)
	{
		// Sort order is value properties first, then differing results before identical ones, then
		// display name; a null name sorts as an empty string.
		if (this.ComparisonResult.IsValueProperty != ((ComparisonLine)obj).ComparisonResult.IsValueProperty)
		{
			if (this.ComparisonResult.IsValueProperty) // comparison result
				return -1;
			else
				return 1;
		}
		
		if (this.ComparisonResult.IsDifferent != ((ComparisonLine)obj).ComparisonResult.IsDifferent)
		{
			if (this.ComparisonResult.IsDifferent)
				return -1;
			else
				return 1;
		}
		
		string lhs, rhs;

		// The names come from this line's result and the other line's result, both taken with
		// the flag set to true.
		lhs = PropertyValueFormatter.GetDisplayName(this.ComparisonResult,true);
		rhs = PropertyValueFormatter.GetDisplayName(((ComparisonLine)obj).ComparisonResult,true);

		if (lhs == null)
		{
			lhs = string.Empty;
		}
		if (rhs == null)
		{
			rhs = string.Empty;
		}

		return lhs.CompareTo(rhs);
	}
}





partial class PackageListPrinter : PagedPrinter
{
	private PackageBindingList packageList;

	public PackageListPrinter(PackageBindingList packageList)
	{
		this.packageList = packageList;
	}

	/// <summary>
	/// A null list gives zero lines, so PrintPage draws only the header and footer and reports no
	/// further pages.
	/// </summary>
	protected override int LinesToPrint { get { if (packageList == null) return 0; else return packageList.Count;} }

	protected override object GetLine(int iLine) { return packageList[iLine]; }

	protected override void PrintSubHeader(Rectangle leftRightRect)
	{
		Rectangle leftRect = new Rectangle(leftRightRect.Left, leftRightRect.Top, leftRightRect.Width/2, leftRightRect.Height);
		Rectangle rightRect = new Rectangle(leftRect.Right, leftRect.Top, leftRect.Width, leftRect.Height);

		string strLeft = string.Empty;
		strLeft += Strings.GetString("_RESULT1").ToUpper();
		
		string strRight = string.Empty;
		strRight += Strings.GetString("_RESULT2").ToUpper();
		
		printEventArgs.Graphics.DrawString(strLeft, fonts.BigPrintFont, Brushes.Black, leftRect, leftFormat);
		printEventArgs.Graphics.DrawString(strRight, fonts.BigPrintFont, Brushes.Black, rightRect, rightFormat);
	}


	protected ZalriLio.DtsCompare.Comparison.IComparisonResult GetResultFor(ComparisonItem row)
	{
		// Prefers the item's current comparison result and falls back to the cached one; it can
		// still return null, which PrintLine treats as identical.
		if (row.GetComparisonResult() != null)
			return row.GetComparisonResult();
		else
			return row.GetCachedResult();
	}

	protected override void PrintLine(int iLine, object line, Rectangle r)
	{
		ComparisonItem packageListRow = (ComparisonItem) line;
		PropertyValueFormatter.ComparisonState lineType = PropertyValueFormatter.ComparisonState.Identical;
		ZalriLio.DtsCompare.Comparison.IComparisonResult first = GetResultFor(packageListRow);
		if(first!=null)
			lineType = PropertyValueFormatter.GetStatus(first);
		// For example, a 650-wide line gives (650 - 50) / 2 = 300, so the left cell spans 0–300,
		// the compare column 300–350 and the right cell 350–650, all measured from the line's left
		// edge.
		int nValueColumnWidth = (r.Width - CompareColumnWidth) / 2;
		Rectangle lhsRect = new Rectangle(r.Left, r.Top, nValueColumnWidth, r.Height);
		Rectangle compareRect = new Rectangle(lhsRect.Left + nValueColumnWidth, r.Top, CompareColumnWidth, r.Height);
		Rectangle rhsRect = new Rectangle(lhsRect.Left + nValueColumnWidth + CompareColumnWidth, r.Top, nValueColumnWidth, r.Height);
		
		PrintLhs(packageListRow, lhsRect, lineType);
		PrintCompareColumn(packageListRow, compareRect, lineType);
		PrintRhs(packageListRow, rhsRect, lineType);
	}

	protected virtual int CompareColumnWidth { get { return 50;} }
}
