/*
 * Builds the drawing resources that owner-drawn controls share: four Tahoma fonts and one ellipsis
 * string format made once per process, plus pens, brushes, colors, string formats made per
 * instance, and PNG images read from embedded resources. The static constructor runs before any
 * instance exists, so the instance field initializers can point at the static fonts and format.
 * The instance constructor then builds four aligned formats and loads each image through
 * LoadImage. The Get*Font methods return the same static font objects that the font fields start
 * with.
 */
using System.Drawing;
using System.IO;

internal partial class ThemeResources : ThemeBase
{
	/// <summary>
	/// These fonts are shared by every instance, because the font fields below and the Get*Font
	/// methods all refer to these same objects, so disposing one through any holder affects every
	/// holder.
	/// </summary>
	private static Font regularFont;
	private static Font boldFont;
	private static Font underlineFont;
	private static Font strikeoutFont;
	/// <summary>
	/// One format object is reused by TrimmedTextFormat, ItemFormat, CaptionFormat and
	/// TruncatedFormat on every instance, so changing a property through any of them changes it for
	/// all.
	/// </summary>
	private static StringFormat ellipsisFormat;
	/// <summary>
	/// The attributes name the Highlight system color, a width of 4 and a ConditionalBinding with
	/// the arguments shown; the field has no initializer.
	/// </summary>
	[SystemColor("Highlight")]
	[PenWidth(4)]
	[ConditionalBinding(typeof(PackageHeaderControl2), "Test", "IsLeft", true)]
	public Pen HighlightWidePen;
	/// <summary>
	/// Like the fields that follow, this one has no initializer and carries a SystemColor attribute
	/// naming a system color; pens add a PenWidth attribute.
	/// </summary>
	[SystemColor("Control")]
	public Color ControlColor;
	[SystemColor("Control")]
	public SolidBrush ControlBrush;
	[SystemColor("ControlText")]
	public SolidBrush ControlTextBrush;
	[SystemColor("Control")]
	public SolidBrush ControlFillBrush;
	[SystemColor("ControlText")]
	public SolidBrush ControlTextFillBrush;
	[SystemColor("Highlight")]
	public Color HighlightColor;
	[SystemColor("HighlightText")]
	public Color HighlightTextColor;
	[SystemColor("Highlight")]
	[PenWidth(2)]
	public Pen HighlightThickPen;
	[SystemColor("Window")]
	public SolidBrush WindowBrush;
	[SystemColor("Highlight")]
	public SolidBrush HighlightBrush;
	[SystemColor("WindowText")]
	public SolidBrush WindowTextBrush;
	[SystemColor("HighlightText")]
	public SolidBrush HighlightTextBrush;
	[PenWidth(2)]
	[SystemColor("Highlight")]
	public Pen HighlightOutlinePen;
	[SystemColor("Highlight")]
	public SolidBrush HighlightFillBrush;
	[SystemColor("Window")]
	public Color WindowColor;
	[SystemColor("Control")]
	public Color ControlFaceColor;
	[SystemColor("Control")]
	public Color ControlShadowColor;
	[SystemColor("Control")]
	public Color ControlLightColor;
	[SystemColor("Control")]
	public Color ControlHighlightColor;
	[SystemColor("Window")]
	public SolidBrush WindowFillBrush;
	[SystemColor("WindowText")]
	public SolidBrush PenWidthAttribute;
	[SystemColor("Highlight")]
	public SolidBrush ConditionalBindingAttribute;
	[SystemColor("HighlightText")]
	public SolidBrush HighlightTextAccentBrush;
	/// <summary>
	/// Built per instance in the constructor, unlike the static ellipsis format.
	/// </summary>
	public StringFormat RightTextFormat;
	public StringFormat LeftTextFormat;
	[SystemColor("Control")]
	public Color ControlTintColor;
	[SystemColor("Control")]
	public SolidBrush ControlAccentBrush;
	[SystemColor("WindowText")]
	public SolidBrush SmallImageFactory;
	[SystemColor("Control")]
	public SolidBrush ControlSurfaceBrush;
	[SystemColor("Highlight")]
	public Color HighlightFillColor;
	[SystemColor("HighlightText")]
	public Color HighlightTextFillColor;
	[SystemColor("WindowText")]
	public SolidBrush ResourceLoader;
	[SystemColor("Window")]
	public SolidBrush WindowSurfaceBrush;
	/// <summary>
	/// Also built in the constructor, with path-style trimming instead of character trimming.
	/// </summary>
	public StringFormat PathEllipsisFormat;
	[SystemColor("Window")]
	public SolidBrush WindowAltBrush;
	[SystemColor("WindowText")]
	public SolidBrush WindowTextAltBrush;
	[SystemColor("HighlightText")]
	public SolidBrush HighlightTextAltBrush;
	[SystemColor("Highlight")]
	public SolidBrush HighlightAltBrush;
	[SystemColor("Control")]
	public Pen ControlPen;
	[SystemColor("ControlDark")]
	public Pen ControlDarkPen;
	public StringFormat CenterTextFormat;
	[SystemColor("WindowText")]
	public SolidBrush WindowTextOutlineBrush;
	[SystemColor("HighlightText")]
	public SolidBrush HighlightTextOutlineBrush;
	/// <summary>
	/// Filled by the constructor; a field stays null if an earlier load in that constructor threw.
	/// </summary>
	public Image PackageOneImage;
	public Image PackageTwoImage;
	public Image PackageGhostImage;
	public Image PackageOneAltImage;
	public Image PackageTwoAltImage;
	public Image PackageOneOkImage;
	public Image PackageTwoOkImage;
	public Image EqualsImage;
	public Image NotEqualsImage;
	public Image PackageOneLockedImage;
	public Image PackageOneErrorImage;
	public Image PackageTwoLockedImage;
	public Image PackageTwoErrorImage;
	public Image PackageComparePendingImage;
	public Image PackageCompareLockedImage;
	public Image PackageCompareErrorImage;
	public Image ServerImage;
	public Image ServerSmallImage;
	public Image DatabaseImage;
	public Image DatabaseSmallImage;
	public Image ProjectImage;
	public Image ProjectSmallImage;
	public Image ProjectOptionsImage;
	public Image ProjectOptionsSmallImage;
	public Image ArrowLeftImage;
	public Image ArrowRightImage;
	public Image ArrowLeftRightImage;
	public Image ServerSnapshotImage;
	public Image RefreshImage;
	public Image RefreshSmallImage;
	public Image StopComparingImage;
	public Image StopComparingSmallImage;
	public Image MetaDataServicesImage;
	public Image MetaDataServicesSmallImage;
	public Image SplitPersonalityImage;
	public Image SplitPersonalitySmallImage;
	public Image MondoEqualImage;
	public Image MondoNotEqualImage;
	public Image FolderOpenImage;
	public Image FolderClosedImage;
	public Image TaskImage;
	public Image TaskCustomImage;
	public Image TextImage;
	public Image StepImage;
	public Image PrecedenceConstraintImage;
	public Image ErrorSmallImage;
	public Image UnlockSmallImage;
	public Image FilterImage;
	public Image LogoImage;
	public Image ForbiddenSmallImage;
	public Image WarningSmallImage;
	public Image InfoSmallImage;
	public Image CameraImage;
	public Image DocumentImage;
	public Image CabinetImage;
	public Image CameraSmallImage;
	public Image DocumentSmallImage;
	public Image CabinetSmallImage;
	public Image KeyGreenSmallImage;
	public Image KeyBlueSmallImage;
	public Image KeyGreenImage;
	public Image KeyBlueImage;
	public Image CameraMetaDataServicesImage;
	public Image CameraMetaDataServicesSmallImage;
	static ThemeResources()
	{
		// Four styles of 8.25 pt Tahoma with character set 0, built once before the first instance
		// is made.
		regularFont = new Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
		boldFont = new Font("Tahoma", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
		underlineFont = new Font("Tahoma", 8.25f, FontStyle.Underline, GraphicsUnit.Point, 0);
		strikeoutFont = new Font("Tahoma", 8.25f, FontStyle.Strikeout, GraphicsUnit.Point, 0);
		// The text is centered vertically, kept on one line, and cut with an ellipsis character
		// when too wide; horizontal alignment stays at the default Near.
		ellipsisFormat = new StringFormat();
		ellipsisFormat.LineAlignment = StringAlignment.Center;
		ellipsisFormat.Trimming = StringTrimming.EllipsisCharacter;
		ellipsisFormat.FormatFlags |= StringFormatFlags.NoWrap;
	}
	/// <summary>
	/// Instance initializers run after the static constructor has finished, so the static fonts and
	/// format are already set here; several fields share each Font object.
	/// </summary>
	public Font HeaderFont = boldFont;
	public Font BodyFont = regularFont;
	public Font TitleFont = boldFont;
	public Pen LightGrayPen = new Pen(Color.LightGray, 1f);
	public StringFormat TrimmedTextFormat = ellipsisFormat;
	public Color BlueColor = Color.Blue;
	public Color BlackColor = Color.Black;
	public Pen BlackPen = new Pen(Color.Black, 1f);
	public Font LabelFont = regularFont;
	public Font LabelBoldFont = boldFont;
	/// <summary>
	/// A fixed gray, 150 on each channel, independent of any system color.
	/// </summary>
	public SolidBrush GrayBrush = new SolidBrush(Color.FromArgb(150, 150, 150));
	public Font NodeFont = regularFont;
	public Font NodeBoldFont = boldFont;
	public Font CaptionFont = regularFont;
	/// <summary>
	/// LavenderBrush and SoftBlueBrush use the same 230,230,255 color but are separate brush
	/// objects; BlackBrush and ShadowBrush likewise both hold 0,0,0.
	/// </summary>
	public SolidBrush LavenderBrush = new SolidBrush(Color.FromArgb(230, 230, 255));
	public StringFormat ItemFormat = ellipsisFormat;
	public StringFormat CaptionFormat = ellipsisFormat;
	public SolidBrush BlackBrush = new SolidBrush(Color.FromArgb(0, 0, 0));
	public SolidBrush WhiteBrush = new SolidBrush(Color.FromArgb(255, 255, 255));
	public SolidBrush ShadowBrush = new SolidBrush(Color.FromArgb(0, 0, 0));
	/// <summary>
	/// Carries a SystemColor attribute, yet the initializer already gives it a 150,150,150 gray
	/// brush.
	/// </summary>
	[SystemColor("Control")]
	public SolidBrush ControlGrayBrush = new SolidBrush(Color.FromArgb(150, 150, 150));
	public Font StrikeLabelFont = strikeoutFont;
	public SolidBrush SoftBlueBrush = new SolidBrush(Color.FromArgb(230, 230, 255));
	public SolidBrush PinkBrush = new SolidBrush(Color.FromArgb(255, 230, 230));
	public SolidBrush LilacBrush = new SolidBrush(Color.FromArgb(240, 225, 255));
	public SolidBrush PeachBrush = new SolidBrush(Color.FromArgb(255, 220, 180));
	public StringFormat TruncatedFormat = ellipsisFormat;
	public ThemeResources()
	{
		// The four formats differ only in horizontal alignment (Far, Near, Near, Center) and
		// trimming; all are vertically centered and single-line.
		RightTextFormat = new StringFormat();
		RightTextFormat.LineAlignment = StringAlignment.Center;
		RightTextFormat.Alignment = StringAlignment.Far;
		RightTextFormat.Trimming = StringTrimming.EllipsisCharacter;
		RightTextFormat.FormatFlags |= StringFormatFlags.NoWrap;
		LeftTextFormat = new StringFormat();
		LeftTextFormat.LineAlignment = StringAlignment.Center;
		LeftTextFormat.Alignment = StringAlignment.Near;
		LeftTextFormat.Trimming = StringTrimming.EllipsisCharacter;
		LeftTextFormat.FormatFlags |= StringFormatFlags.NoWrap;
		PathEllipsisFormat = new StringFormat();
		PathEllipsisFormat.LineAlignment = StringAlignment.Center;
		PathEllipsisFormat.Alignment = StringAlignment.Near;
		// EllipsisPath removes text from the middle of a trimmed line and puts an ellipsis there,
		// so the start and end of a long path stay visible.
		PathEllipsisFormat.Trimming = StringTrimming.EllipsisPath;
		PathEllipsisFormat.FormatFlags |= StringFormatFlags.NoWrap;
		CenterTextFormat = new StringFormat();
		CenterTextFormat.LineAlignment = StringAlignment.Center;
		CenterTextFormat.Alignment = StringAlignment.Center;
		CenterTextFormat.Trimming = StringTrimming.EllipsisCharacter;
		CenterTextFormat.FormatFlags |= StringFormatFlags.NoWrap;
		// The catch takes any exception without action, so the first failing load stops the rest
		// and every image field after it stays null. A resource that is not found does not throw,
		// because LoadImage returns a 1x1 bitmap for it.
		try
		{
			PackageOneImage = LoadImage("PackageOne.png");
			PackageTwoImage = LoadImage("PackageTwo.png");
			// These load the same files as the two lines above, but each call builds a new Bitmap
			// from a fresh stream, so the Alt fields hold separate objects.
			PackageOneAltImage = LoadImage("PackageOne.png");
			PackageTwoAltImage = LoadImage("PackageTwo.png");
			PackageOneOkImage = LoadImage("PackageOne_ok.png");
			PackageTwoOkImage = LoadImage("PackageTwo_ok.png");
			EqualsImage = LoadImage("Equals.png");
			// The small and large equality images use differently named files, NotEquals16.png and
			// MondoNotEqual2.png, which must match the embedded resource names exactly.
			NotEqualsImage = LoadImage("NotEquals16.png");
			PackageOneLockedImage = LoadImage("PackageOne_Locked.png");
			PackageTwoLockedImage = LoadImage("PackageTwo_Locked.png");
			PackageOneErrorImage = LoadImage("PackageOne_Error.png");
			PackageTwoErrorImage = LoadImage("PackageTwo_Error.png");
			PackageComparePendingImage = LoadImage("PackageCompare_Pending.png");
			PackageCompareErrorImage = LoadImage("PackageCompare_Error.png");
			PackageCompareLockedImage = LoadImage("PackageCompare_Locked.png");
			ServerImage = LoadImage("Server.png");
			ServerSmallImage = LoadImage("Server_Small.png");
			DatabaseImage = LoadImage("Database.png");
			DatabaseSmallImage = LoadImage("Database_Small.png");
			ProjectImage = LoadImage("Project.png");
			ProjectOptionsImage = LoadImage("ProjectOptions.png");
			ProjectSmallImage = LoadImage("Project_Small.png");
			ProjectOptionsSmallImage = LoadImage("ProjectOptions_Small.png");
			ArrowLeftImage = LoadImage("ArrowLeft.png");
			ArrowRightImage = LoadImage("ArrowRight.png");
			ArrowLeftRightImage = LoadImage("ArrowLeftRight.png");
			RefreshImage = LoadImage("Refresh.png");
			RefreshSmallImage = LoadImage("Refresh_Small.png");
			ServerSnapshotImage = LoadImage("ServerSnapshot.png");
			StopComparingImage = LoadImage("StopComparing.png");
			StopComparingSmallImage = LoadImage("StopComparing_Small.png");
			MetaDataServicesImage = LoadImage("MetaDataServices.png");
			MetaDataServicesSmallImage = LoadImage("MetaDataServices_Small.png");
			this.SplitPersonalityImage = LoadImage("SplitPersonality.png");
			this.SplitPersonalitySmallImage = LoadImage("SplitPersonality_Small.png");
			PackageGhostImage = LoadImage("PackageGhost.png");
			this.MondoEqualImage = LoadImage("MondoEqual.png");
			this.MondoNotEqualImage = LoadImage("MondoNotEqual2.png");
			this.FolderOpenImage = LoadImage("FolderOpen.png");
			this.FolderClosedImage = LoadImage("FolderClosed.png");
			this.TaskImage = LoadImage("Task.png");
			this.TaskCustomImage = LoadImage("TaskCustom.png");
			this.TextImage = LoadImage("Text.png");
			this.StepImage = LoadImage("Step.png");
			this.PrecedenceConstraintImage = LoadImage("PrecedenceConstraint.png");
			this.ErrorSmallImage = LoadImage("Error_Small.png");
			this.UnlockSmallImage = LoadImage("Unlock_Small.png");
			this.FilterImage = LoadImage("Filter.png");
			this.LogoImage = LoadImage("Logo.png");
			this.ForbiddenSmallImage = LoadImage("Forbidden_Small.png");
			this.WarningSmallImage = LoadImage("Warning_Small.png");
			this.InfoSmallImage = LoadImage("Info_Small.png");
			this.DocumentImage = LoadImage("Document.png");
			this.CameraImage = LoadImage("Camera.png");
			this.CabinetImage = LoadImage("Cabinet.png");
			// The small versions come from ImageHelper.GetSmallImage, which gets a key and the
			// large image just loaded, so these calls must stay after the loads they read from.
			this.DocumentSmallImage = ImageHelper.GetSmallImage("DocumentSmallImage", this.DocumentImage);
			this.CameraSmallImage = ImageHelper.GetSmallImage("CameraSmallImage", this.CameraImage);
			this.CabinetSmallImage = ImageHelper.GetSmallImage("CabinetSmallImage", this.CabinetImage);
			// Unlike the Document, Camera and Cabinet small images, the key small images are
			// loaded from their own files instead of being derived.
			this.KeyGreenSmallImage = LoadImage("KeyGreen_Small.png");
			this.KeyBlueSmallImage = LoadImage("KeyBlue_Small.png");
			this.KeyGreenImage = LoadImage("KeyGreen.png");
			this.KeyBlueImage = LoadImage("KeyBlue.png");
			this.CameraMetaDataServicesImage = LoadImage("CameraMetaDataServices.png");
			this.CameraMetaDataServicesSmallImage = ImageHelper.GetSmallImage("CameraMetaDataServicesSmallImage", this.CameraMetaDataServicesImage);
		}
		catch
		{
		}
	}
	/// <summary>
	/// Looks up the resource first under GetQualifiedName("Images", resource), then under
	/// GetResourceName(resource), both through the object that ComparisonApp.GetActivityLog()
	/// returns. For example, "Server.png" is tried under the qualified "Images" name, and only if
	/// that gives a null stream under the plain resource name.
	/// </summary>
	private static Bitmap LoadImage(string resource)
	{
		Stream manifestResourceStream = ComparisonApp.GetActivityLog().GetManifestResourceStream(ComparisonApp.GetQualifiedName("Images", resource));
		if (manifestResourceStream == null)
		{
			manifestResourceStream = ComparisonApp.GetActivityLog().GetManifestResourceStream(ComparisonApp.GetResourceName(resource));
		}
		if (manifestResourceStream != null)
		{
			// The stream is not closed here, because GDI+ needs the source stream of an
			// Image.FromStream image to stay open while the image is in use. The cast throws if
			// the resource decodes to a non-bitmap image.
			return (Bitmap)Image.FromStream(manifestResourceStream);
		}
		// A 1x1 placeholder is returned when neither name matches, so callers get a drawable image
		// instead of null.
		return new Bitmap(1, 1);
	}
	/// <summary>
	/// This is the same shared object that BodyFont, LabelFont, NodeFont and CaptionFont hold at
	/// construction on every instance.
	/// </summary>
	public Font GetRegularFont()
	{
		return regularFont;
	}
	/// <summary>
	/// This is the same shared object that HeaderFont, TitleFont, LabelBoldFont and NodeBoldFont
	/// hold at construction.
	/// </summary>
	public Font GetBoldFont()
	{
		return boldFont;
	}
	/// <summary>
	/// No instance field starts with the underline font, so this accessor is the only way to reach
	/// it here.
	/// </summary>
	public Font GetUnderlineFont()
	{
		return underlineFont;
	}
	/// <summary>
	/// This is the same shared object that StrikeLabelFont starts with.
	/// </summary>
	public Font GetStrikeoutFont()
	{
		return strikeoutFont;
	}
}
