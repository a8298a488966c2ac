using System.Drawing;

/// <summary>
/// The theme's members as the package list, filter and headers name them.
/// </summary>
internal partial class ThemeResources
{
	public Size CompareColumnSize = new Size(3 * 18, 18);
	[SystemColor("Window")]
	public SolidBrush LineBackground;
	[SystemColor("WindowText")]
	public SolidBrush LineForeground;
	[SystemColor("Highlight")]
	public SolidBrush FocusedLineBackground;
	[SystemColor("HighlightText")]
	public SolidBrush FocusedLineForeground;
	[SystemColor("ControlLight")]
	public Pen LineIndenterPen;
	[SystemColor("Control")]
	public Color GroupBackColor;
	public SolidBrush TransparentBrush = new SolidBrush(Color.Transparent);
	public SolidBrush TransparentWhiteBrush = new SolidBrush(Color.FromArgb(96, 255, 255, 255));
	[SystemColor("ControlText")]
	public SolidBrush UnselectedPackageTitleColorText;
	[SystemColor("HighlightText")]
	public SolidBrush SelectedColorText;
	private MinusButton minusButton = new MinusButton();

	public Font LineFont { get { return GetRegularFont(); } }
	public Font LabeledFont { get { return GetRegularFont(); } }
	public Font NormalMenuFont { get { return GetRegularFont(); } }
	public Font TextBoldMenuFont { get { return GetBoldFont(); } }
	public StringFormat StringFormat { get { return LeftTextFormat; } }
	public StringFormat LeftDrawFormat { get { return LeftTextFormat; } }
	public StringFormat RightDrawFormat { get { return RightTextFormat; } }
	public Image FirstFilterImage { get { return PackageOneImage; } }
	public Image SecondFilterImage { get { return PackageTwoImage; } }
	public Image ThirdFilterImage { get { return SplitPersonalityImage; } }
	public Image TreeNodeImage { get { return TaskImage; } }
	public Image SelectedTreeNodeImage { get { return TaskCustomImage; } }
	public Image LeftHeaderImage { get { return PackageOneImage; } }
	public Image RightHeaderImage { get { return PackageTwoImage; } }

	public MinusButton GetMinusButton()
	{
		return minusButton;
	}
}
