using System;
using System.Collections;
using System.Drawing;
using ZalriLio.DtsCompare.Comparison;
using ZalriLio.DtsCompare.Engine;

/// <summary>
/// One row of the package list: the package of that name on each side (either may be null), the
/// versions compared, and the last comparison result.
/// </summary>
internal class ComparisonItem
{
	private IPackage leftPackage;
	private IPackage rightPackage;
	private IPackageVersion leftVersion;
	private IPackageVersion rightVersion;
	private IComparisonResult comparisonResult;
	private IComparisonResult cachedResult;
	private int alertCount;
	private PackageCompareType compareType = new PackageCompareType();

	public ComparisonItem(IPackage left, IPackage right)
	{
		leftPackage = left;
		rightPackage = right;
	}

	public IPackage LeftPackage { get { return leftPackage; } }
	public IPackage RightPackage { get { return rightPackage; } }

	public string Name
	{
		get { return leftPackage != null ? leftPackage.Name : rightPackage.Name; }
	}

	public IPackage GetSourcePackage() { return leftPackage; }
	public IPackage GetTargetPackage() { return rightPackage; }

	/// <summary>
	/// The name the pair's passwords are kept under.
	/// </summary>
	public string SourceName { get { return Name; } }

	public bool InOrigin { get { return leftPackage != null; } }
	public bool InModified { get { return rightPackage != null; } }

	public bool HasLeftVersion() { return leftPackage != null && leftPackage.Versions.Count > 0; }
	public bool HasRightVersion() { return rightPackage != null && rightPackage.Versions.Count > 0; }

	/// <summary>
	/// The version compared on the left: the one set after a comparison, else the package's latest.
	/// </summary>
	public IPackageVersion GetLeftVersion(ComparisonMode mode)
	{
		if (leftVersion != null)
		{
			return leftVersion;
		}
		return HasLeftVersion() ? leftPackage.LatestVersion : null;
	}

	public IPackageVersion GetRightVersion(ComparisonMode mode)
	{
		if (rightVersion != null)
		{
			return rightVersion;
		}
		return HasRightVersion() ? rightPackage.LatestVersion : null;
	}

	public void SetLeftVersion(IPackageVersion version) { leftVersion = version; }
	public void SetRightVersion(IPackageVersion version) { rightVersion = version; }

	public IComparisonResult GetComparisonResult() { return comparisonResult; }
	public void SetComparisonResult(IComparisonResult result) { comparisonResult = result; }

	/// <summary>
	/// The result of the background comparison of this pair.
	/// </summary>
	public IComparisonResult GetCachedResult() { return cachedResult; }
	public void SetCachedResult(IComparisonResult result) { cachedResult = result; }

	/// <summary>
	/// The version's number in its package, 1 for the oldest.
	/// </summary>
	public int GetVersionNumber(IPackageVersion version)
	{
		IPackage package = leftPackage != null && leftPackage.Versions.Contains(version) ? leftPackage : rightPackage;
		int number = 1;
		foreach (IPackageVersion other in package.Versions)
		{
			if (other != version && other.CreationDate < version.CreationDate)
			{
				number++;
			}
		}
		return number;
	}

	public void SetAlertCount(int count) { alertCount = count; }
	public int GetAlertCount() { return alertCount; }

	/// <summary>
	/// What the compare column shows for this row.
	/// </summary>
	public PackageCompareType CompareType { get { return compareType; } }

	/// <summary>
	/// The pair's state: a result of either comparison decides; without one, a pair on one side
	/// only is OnlyIn1/OnlyIn2 and a pair on both sides Pending.
	/// </summary>
	public PackageState GetState()
	{
		if (!InModified)
		{
			return PackageState.OnlyIn1;
		}
		if (!InOrigin)
		{
			return PackageState.OnlyIn2;
		}
		IComparisonResult result = comparisonResult != null ? comparisonResult : cachedResult;
		if (result == null)
		{
			return PackageState.Pending;
		}
		return result.IsIdentical ? PackageState.Identical : PackageState.Different;
	}

	public override string ToString()
	{
		return Name;
	}
}

internal enum PackageState
{
	Pending,
	Identical,
	Different,
	OnlyIn1,
	OnlyIn2
}

/// <summary>
/// The compare column of a package row: left package, state, right package as images, and the
/// state's text.
/// </summary>
internal class PackageCompareType
{
	private PackageItemList display = new PackageItemList();
	private PackageState state = PackageState.Pending;
	private static System.Resources.ResourceManager resources = ComparisonApp.CreateResourceManager("PackageList");

	public PackageItemList Display { get { return display; } }
	public PackageState State { get { return state; } }

	public void UpdateCompareSummary(ComparisonItem item, ComparisonMode mode)
	{
		ThemeResources theme = ComparisonApp.GetThemeResources();
		state = item.GetState();
		display.Items.Clear();
		display.Items.Add(new ViewItem(item.InOrigin ? theme.PackageOneImage : theme.PackageGhostImage, item.InOrigin ? item.Name : null));
		Image middle = state == PackageState.Identical ? theme.EqualsImage : state == PackageState.Different ? theme.NotEqualsImage : state == PackageState.Pending ? theme.PackageComparePendingImage : null;
		display.Items.Add(new ViewItem(middle, state.ToString()));
		display.Items.Add(new ViewItem(item.InModified ? theme.PackageTwoImage : theme.PackageGhostImage, item.InModified ? item.Name : null));
		display.Text = resources.GetString("State." + state.ToString());
	}
}

/// <summary>
/// Images in a row, 16 pixels each side by side, followed by a text.
/// </summary>
internal class PackageItemList
{
	public const int ItemSize = 16;
	public ArrayList Items = new ArrayList();
	public string Text = string.Empty;

	public int GetHeight(int padding)
	{
		return ItemSize + 2 * padding + 2;
	}

	public void Draw(Graphics g, Rectangle bounds, Font font, Brush text)
	{
		int x = bounds.Left + 2;
		int y = bounds.Top + (bounds.Height - ItemSize) / 2;
		foreach (ViewItem item in Items)
		{
			item.Bounds = new Rectangle(x, y, ItemSize, ItemSize);
			if (item.Image != null)
			{
				g.DrawImage(item.Image, item.Bounds);
			}
			x += ItemSize + 2;
		}
		g.DrawString(Text, font, text, new RectangleF(x + 2, bounds.Top, Math.Max(0, bounds.Right - x - 2), bounds.Height), ComparisonApp.GetThemeResources().LeftTextFormat);
	}

	/// <summary>
	/// The item under the point (grid coordinates); origin is the cell's top-left corner.
	/// </summary>
	public ViewItem RunHitTest(int x, int y, Point origin)
	{
		for (int i = 0; i < Items.Count; i++)
		{
			Rectangle r = new Rectangle(origin.X + 2 + i * (ItemSize + 2), origin.Y, ItemSize, GetHeight(2));
			if (r.Contains(x, y))
			{
				return (ViewItem)Items[i];
			}
		}
		return null;
	}
}

internal class ViewItem
{
	public Image Image;
	public string ToolTip;
	public Rectangle Bounds;

	public ViewItem(Image image, string toolTip)
	{
		Image = image;
		ToolTip = toolTip;
	}
}

/// <summary>
/// A request to the engine host to compare two package versions, and its answer.
/// </summary>
internal class ComparisonRequest
{
	public ComparisonItem LeftPackage;
	public ComparisonItem RightPackage;
	public IPackageVersion LeftVersion;
	public IPackageVersion RightVersion;
	public IComparisonResult Result;
	public bool IsRealtime;
	public bool IsReplacement;

	public ComparisonRequest(ComparisonItem leftPackage, IPackageVersion leftVersion, ComparisonItem rightPackage, IPackageVersion rightVersion)
	{
		LeftPackage = leftPackage;
		LeftVersion = leftVersion;
		RightPackage = rightPackage;
		RightVersion = rightVersion;
	}
}
