/*
 * A user control that places a header over a package contents view, with a searching pane laid
 * over the contents area. The constructor subscribes to the header's select-all and print events
 * and to three ComparisonApp notifications. Comparison and package state changes show the pane
 * whenever a left or right version is set and bring it to the front. A comparison reset hides it
 * and sends it to the back. Select-all passes the header's insert target, delete target and result
 * type on to the contents view.
 */
using ZalriLio.DtsCompare.Comparison;
using ZalriLio.DtsCompare.Engine;
using ZalriLio.DtsCompare.UI;
using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// The visual view of the package, showing its contents.
/// </summary>
internal class PackageView : System.Windows.Forms.UserControl
{
	private System.ComponentModel.Container components = null;
	private PackageHeaderControl2 headerControl;
	private SearchingPane searchingPane;
	private PackageContentsView packageContents;

	private void InitializeComponent()
	{
		this.headerControl = new PackageHeaderControl2();
		this.packageContents = new PackageContentsView();
		this.searchingPane = new ZalriLio.DtsCompare.UI.SearchingPane();
		this.SuspendLayout();
		// 
		// headerControl
		// 
		this.headerControl.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
		this.headerControl.Location = new System.Drawing.Point(0, 0);
		this.headerControl.Name = "headerControl";
		this.headerControl.Size = new System.Drawing.Size(720, 96);
		this.headerControl.TabIndex = 0;
		// 
		// packageContents
		// 
		this.packageContents.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
		this.packageContents.Location = new System.Drawing.Point(0, 96);
		this.packageContents.Name = "packageContents";
		this.packageContents.Size = new System.Drawing.Size(720, 416);
		this.packageContents.TabIndex = 1;
		// 
		// searchingPane1
		// 
		this.searchingPane.Location = new System.Drawing.Point(264, 184);
		this.searchingPane.Name = "searchingPane1";
		this.searchingPane.Size = new System.Drawing.Size(168, 144);
		this.searchingPane.TabIndex = 2;
		// 
		// PackageView
		// 
		this.Controls.Add(this.searchingPane);
		this.Controls.Add(this.packageContents);
		this.Controls.Add(this.headerControl);
		this.Name = "PackageView";
		this.Size = new System.Drawing.Size(720, 512);
		this.Resize += new System.EventHandler(this.PackageView_Resize);
		this.ResumeLayout(false);

	}
	
	public PackageView()
	{
		InitializeComponent();

		// Header events reach the contents view only through these two handlers.
		headerControl.SelectAll += new PackageHeaderControl2.HeaderChangedHandler(HeaderControl_SelectAll);
		headerControl.PrintClicked += new EventHandler(HeaderControl_PrintClicked);

		// Both state notifications use the same visibility rule; the reset notification hides the
		// pane.
		ComparisonApp.AddComparisonStateChanged(new ComparisonApp.ComparisonStateHandler(PackageView_ShowSearching));
		ComparisonApp.AddPackageStateChanged(new ComparisonApp.ComparisonStateHandler(PackageView_ShowResults));
		ComparisonApp.AddComparisonReset(new EventHandler(ClosingStateChanged));
		searchingPane.Visible = false;
		// The pane fills the area under the header, e.g. 720x512 with a 96-high header gives a
		// pane at top 96 sized 720x416. The anchor is set after sizing, so the pane then stretches
		// with the control.
		searchingPane.Top = headerControl.Bottom;
		searchingPane.Left = 0;
		searchingPane.Width = Width;
		searchingPane.Height = Height - headerControl.Height;
		searchingPane.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
	}

	/// <summary>
	/// Clean up any resources being used.
	/// </summary>
	protected override void Dispose( bool disposing )
	{
		if( disposing )
		{
			if(components != null)
				components.Dispose();
		}
		base.Dispose( disposing );
	}

	/// <summary>
	/// Does nothing; resizing is handled by the anchors.
	/// </summary>
	private void PackageView_Resize(object sender, System.EventArgs e)
	{
	}

	private void HeaderControl_SelectAll(object sender, PackageSelectionEventArgs result)
	{
		packageContents.ApplyViewState(result.GetInsertTarget(), result.GetDeleteTarget(), result.GetResultType());
	}

	private void PackageView_ShowSearching(object sender, BoolPairEventArgs e)
	{
		searchingPane.Visible = ComparisonApp.GetLeftVersion() != null || ComparisonApp.GetRightVersion() != null;
		// BringToFront keeps the pane above the contents view, which shares its area.
		searchingPane.BringToFront();
	}

	private void PackageView_ShowResults(object sender, BoolPairEventArgs e)
	{
		searchingPane.Visible = ComparisonApp.GetLeftVersion() != null || ComparisonApp.GetRightVersion() != null;
		searchingPane.BringToFront();
	}

	private void ClosingStateChanged(object sender, EventArgs e)
	{
		searchingPane.Visible = false;
		// SendToBack puts the pane behind the contents view, so the contents are no longer
		// covered.
		searchingPane.SendToBack();
	}

	internal PackageContentsView GetPackageContents()
	{
		return packageContents;
	}

	private void HeaderControl_PrintClicked(object sender, System.EventArgs e)
	{
		// Both children are re-laid directly below the header, e.g. a 96-high header in a 512-high
		// view gives each a height of 416.
		packageContents.Top = headerControl.Height;
		packageContents.Height = this.Height - packageContents.Top;

		searchingPane.Top = headerControl.Height;
		searchingPane.Height = (this.Height - searchingPane.Top);
		searchingPane.Width = this.Width;
	}
}
