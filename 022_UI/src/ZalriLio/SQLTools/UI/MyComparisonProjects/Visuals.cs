using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
namespace ZalriLio.SQLTools.UI.MyComparisonProjects
{
	///--<summary>
	/// The many visual attributes and colors of this project.
	///</summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class Visuals
	{
		/// <summary>
		/// Each colour is a public static field, not a constant, so any code may reassign it and
		/// the change is seen by every later reader.
		/// </summary>
		public static Color ProjectBlue = Color.FromArgb(193, 213, 248);
		public static Color ProjectGreen = Color.FromArgb(147, 212, 147);
		public static Color ProjectWhite = Color.White;
		public static Color ProjectLightBlue = Color.FromArgb(223, 233, 251);
		public static Color ProjectLightGreen = Color.FromArgb(202, 234, 202);
		public static Color GreyGroupingTop = Color.FromArgb(223,223,223);
		public static Color GreyGroupingBottom = Color.FromArgb(193,193,193);
		/// <summary>
		/// Built once in the static constructor and shared by every caller through BrushBlend.
		/// </summary>
		private static Blend brushBlend;
		public static Color ProjectGrey = Color.FromArgb(150, 150, 150);
		public static Color ProjectLightGrey = Color.FromArgb(180, 180, 180);
		public static Color ProjectGold = Color.FromArgb(255, 204, 0);
		public static Color ProjectDialogBackColor = Color.Silver;
		public static Color ProjectBackColor = Color.FromArgb(221, 221, 221);
		public static Color ProjectColor = Color.White;
		public static Color ProjectSelectedColor = Color.FromArgb(255, 255, 142);
		public static Color ProjectCurrentlyOpenTextColor = Color.CornflowerBlue;
		public static Color ProjectConfigurationHeaderColor = Color.White;
		public static Color ProjectConfigurationGradientLeft = Color.White;
		public static Color ProjectConfigurationGradientRight = Color.FromArgb(193, 213, 248);

		///--<summary>
		/// Visual images used in this product.
		/// Do not fill all of the fields. Only populate the ones that are needed.
		///</summary>
		public static VisualImages Images = new VisualImages();

		///--<summary>
		/// Run as a static initializer.
		///</summary>
		static Visuals()
		{
			// Four points: the gradient holds the start colour over the first third, shifts across
			// the middle third, and holds the end colour over the last third.
			brushBlend = new Blend(4);
			brushBlend.Positions[0] = 0.0f;
			brushBlend.Factors[0]   = 0.0f;
			brushBlend.Positions[1] = 0.33f;
			brushBlend.Factors[1]   = 0.0f;
			brushBlend.Positions[2] = 0.66f;
			// Factor 0 means the start colour and 1 the end colour, so a 300 pixel brush changes
			// colour only between about pixel 99 and pixel 198.
			brushBlend.Factors[2]   = 1.0f;
			brushBlend.Positions[3] = 1.0f;
			brushBlend.Factors[3]   = 1.0f;
		}

		///--<summary>
		/// Constant blend pattern used for backgrounds
		///</summary>
		public static System.Drawing.Drawing2D.Blend BrushBlend
		{
			// The same Blend instance is returned to every caller, so changing its arrays changes
			// the gradient for all brushes that use it later.
			get { return brushBlend; }
		}

		///--<summary>
		/// The many images of this project.
		/// Do not fill all of the fields. Only populate the ones that are needed.
		///</summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public class VisualImages
		{
			/// <summary>
			/// Each image loads when Visuals first creates Images, so a failing load surfaces when
			/// the Visuals type is first used.
			/// </summary>
			public Image Project = UiHelper.LoadImage("Project");
			public Image Server = UiHelper.LoadImage("server");
			public Image Database = UiHelper.LoadImage("database");
			public Image NewProject = UiHelper.LoadImage("NewProject");
			public Image DeleteProject = UiHelper.LoadImage("delete2");
			/// <summary>
			/// These two stay null unless assigned elsewhere, so drawing code has to allow for a
			/// null image.
			/// </summary>
			public Image Database16 = null;
			public Image Server16 = null;
			public Image InactiveDatabase32 = UiHelper.LoadImage("InactiveDatabase32");
			public Image LeftDatabase32 = UiHelper.LoadImage("LeftDatabase32");
			public Image RightDatabase32 = UiHelper.LoadImage("RightDatabase32");
			public Image LeftArrow32 = UiHelper.LoadImage("LeftArrow32");
			public Image RightArrow32 = UiHelper.LoadImage("RightArrow32");
			public Image AddFile16 = UiHelper.LoadImage("AddFile16");
			public Image AddFolder16 = UiHelper.LoadImage("AddFolder16");
			/// <summary>
			/// Uses the same resource as DeleteProject, loaded a second time.
			/// </summary>
			public Image RemoveFileOrFolder16 = UiHelper.LoadImage("delete2");
		}
	}
}
