/*
 * Hosts one ComparisonView filling the control. Display wraps each side's text in a single named
 * Region inside its own Regions collection and passes both collections to the view.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ZalriLio.SQLCompare.Engine;

namespace ZalriLio.DtsCompare.UI.SqlControls
{
	/// <exclude/>
	[EditorBrowsableAttribute(EditorBrowsableState.Never)]
	public class CompareTextControl : System.Windows.Forms.UserControl
	{		
		private void InitializeComponent()
		{
			this.textComparison = new ComparisonView();
			this.SuspendLayout();
			// 
			// textComparison
			// 
			textComparison.SetValue(null);
			this.textComparison.Dock = System.Windows.Forms.DockStyle.Fill;
			this.textComparison.Location = new System.Drawing.Point(0, 0);
			this.textComparison.Name = "textComparison";
			this.textComparison.Size = new System.Drawing.Size(440, 184);
			this.textComparison.TabIndex = 0;
			// 
			// CompareTextControl
			// 
			this.Controls.Add(this.textComparison);
			this.Name = "CompareTextControl";
			this.Size = new System.Drawing.Size(440, 184);
			this.ResumeLayout(false);

		}

		#region Member Variables
		private ComparisonView textComparison;
		private System.ComponentModel.Container components = null;
		#endregion

		public CompareTextControl()
		{
			InitializeComponent();
		}

		public void Display(string oneName, string oneValue, string twoName, string twoValue)
		{
			Regions regionsOne = new Regions();
			Regions regionsTwo = new Regions();

			// Null or empty text leaves that side's collection empty rather than adding an empty
			// region.
			if (oneValue != null && oneValue.Length > 0)
			{
				ZalriLio.SQLCompare.Engine.Region regionOne = new ZalriLio.SQLCompare.Engine.Region(oneName, oneValue);
				regionsOne.AddRegion(regionOne);
			}
			if (twoValue != null && twoValue.Length > 0)
			{
				ZalriLio.SQLCompare.Engine.Region regionTwo = new ZalriLio.SQLCompare.Engine.Region(twoName, twoValue);
				regionsTwo.AddRegion(regionTwo);
			}			

			textComparison.ShowComparison(regionsOne, regionsTwo);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

	}
}
