/*
 * Offers an owner-drawn drop-down of three filter choices, each showing a themed image, and pushes
 * the choice into the current project's filter. Picking an entry calls SetFiltering with that
 * item's Enum and then ComparisonApp.NotifyResultsUpdated. A project change runs
 * UpdateCompareSummary for each package of the filter and then UpdateFilterDisplay. While
 * iDisabled_ is above zero, selection changes are ignored.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D; 
using System.Windows.Forms;
using System.Resources;

internal partial class PackageListFilter : System.Windows.Forms.UserControl
{
	private System.Windows.Forms.Label lblDescription_;
	private System.Windows.Forms.ComboBox comboBox_;

	/// <summary>
	/// Counter rather than flag; any value above zero mutes comboBox_SelectedIndexChanged.
	/// </summary>
	private int iDisabled_ = 0;
	private System.ComponentModel.Container components = null;
	private ResourceManager resources = new ResourceManager(ComparisonApp.GetResourceName("PackageListFilter_Resources"), ComparisonApp.GetAssembly());

	public PackageListFilter()
	{
		this.InitializeComponent();
		this.SetText();
		
		ComparisonApp.AddCurrentProjectChanged(new EventHandler(this.ComparisonApp_CurrentProjectChanged));
		this.comboBox_.SelectedIndexChanged      += new EventHandler(this.comboBox_SelectedIndexChanged);
	}

	private void SetText()
	{
		this.lblDescription_.Text = resources.GetString("lblDescription.Caption");
		
		comboBox_.Items.AddRange(new object[] { new FilterItem(21, ComparisonApp.GetThemeResources().FirstFilterImage),
												  new FilterItem(38, ComparisonApp.GetThemeResources().SecondFilterImage),
												  new FilterItem(55, ComparisonApp.GetThemeResources().ThirdFilterImage) });
		// Starts with nothing chosen, and ItemHeight matches the fixed 40 returned by
		// comboBox_MeasureItem.
		comboBox_.SelectedIndex = -1;
		comboBox_.ItemHeight = 40;
	}

	/// <summary> 
	/// Clean up any resources being used.
	/// </summary>
	protected override void Dispose( bool disposing )
	{
		if( disposing )
		{
			ComparisonApp.RemoveCurrentProjectChanged(new EventHandler(this.ComparisonApp_CurrentProjectChanged));
			if(components != null)
			{
				components.Dispose();
			}
		}
		base.Dispose( disposing );
	}

	#region Component Designer generated code
	/// <summary> 
	/// Required method for Designer support - do not modify 
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
		this.lblDescription_ = new System.Windows.Forms.Label();
		this.comboBox_ = new System.Windows.Forms.ComboBox();
		this.SuspendLayout();
		// 
		// lblDescription
		// 
		this.lblDescription_.BackColor = System.Drawing.Color.Transparent;
		this.lblDescription_.Location = new System.Drawing.Point(24, 8);
		this.lblDescription_.Name = "lblDescription";
		this.lblDescription_.Size = new System.Drawing.Size(192, 16);
		this.lblDescription_.TabIndex = 0;
		this.lblDescription_.Text = "lblDescription";
		// 
		// comboBox
		// 
		this.comboBox_.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
		this.comboBox_.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
		this.comboBox_.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.comboBox_.Location = new System.Drawing.Point(24, 24);
		this.comboBox_.Name = "comboBox";
		this.comboBox_.Size = new System.Drawing.Size(288, 21);
		this.comboBox_.TabIndex = 1;
		this.comboBox_.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.comboBox_MeasureItem);
		this.comboBox_.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.comboBox_DrawItem);
		// 
		// PackageListFilter
		// 
		this.Controls.Add(this.comboBox_);
		this.Controls.Add(this.lblDescription_);
		this.Name = "PackageListFilter";
		this.Size = new System.Drawing.Size(336, 88);
		this.Paint += new System.Windows.Forms.PaintEventHandler(this.PackageListFilter_Paint);
		this.ResumeLayout(false);
	}
	#endregion

	private void comboBox_MeasureItem(object sender, System.Windows.Forms.MeasureItemEventArgs e)
	{
		// OwnerDrawVariable asks for each item's height, and every item gets the same 40 pixels.
		e.ItemHeight = 40;
	}

	private void comboBox_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
	{
		// An index of -1 comes when the closed box is painted, so the current selection is drawn
		// there instead; if that is also -1, only the background is painted.
		int nIndex = e.Index;
		if (nIndex < 0)
		{
			nIndex = comboBox_.SelectedIndex;
		}
		// Highlight applies only to a selected entry in the open list, not the closed edit area,
		// so the closed box keeps the window background.
		if ((e.State & (DrawItemState.Selected | DrawItemState.ComboBoxEdit)) == DrawItemState.Selected)
		{
			e.Graphics.FillRectangle(SystemBrushes.Highlight, e.Bounds);
		}
		else
		{
			e.Graphics.FillRectangle(SystemBrushes.Window, e.Bounds);
		}

		if (nIndex < 0)
		{
			return;
		}

		FilterItem packageListFilterItem = (FilterItem)comboBox_.Items[nIndex];
		int iSpacingX = 20;
		if (packageListFilterItem.Icon != null)
		{
			e.Graphics.DrawImage(packageListFilterItem.Icon, new System.Drawing.Rectangle(e.Bounds.X + 20, e.Bounds.Y + e.Bounds.Height / 2 - packageListFilterItem.Icon.Height / 2, packageListFilterItem.Icon.Width, packageListFilterItem.Icon.Height));
			// The icon sits 20 pixels in and is centred vertically, and the text starts after it
			// plus 20 more; a 32-pixel icon puts the text at X + 72, and with no icon at X + 20.
			iSpacingX += 20 + packageListFilterItem.Icon.Width;
		}

		Brush bBrush = SystemBrushes.WindowText;
		if ((e.State & (DrawItemState.Selected | DrawItemState.ComboBoxEdit)) == DrawItemState.Selected)
		{
			bBrush = SystemBrushes.HighlightText;
		}
		e.Graphics.DrawString(packageListFilterItem.Text, ComparisonApp.GetThemeResources().LabeledFont, bBrush, new System.Drawing.Rectangle(e.Bounds.X + iSpacingX, e.Bounds.Y, e.Bounds.Width - iSpacingX, e.Bounds.Height), ComparisonApp.GetThemeResources().StringFormat);
	}

	private void PackageListFilter_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
	{
		Rectangle rBounds = new Rectangle(0, 0, Width, Height);

		// Fills the whole control with the system control colour behind the label and box.
		e.Graphics.FillRectangle(SystemBrushes.Control, rBounds);
	}

	private void ComparisonApp_CurrentProjectChanged(object sender, EventArgs e)
	{
		if (ComparisonApp.GetCurrentProject() != null)
		{
			ComparisonApp.GetCurrentProject().Filter.ForEachPackage(new OptionsChangedHandler(this.UpdateCompareSummary));
		}
		this.UpdateFilterDisplay();
	}

	private void comboBox_SelectedIndexChanged(object sender, System.EventArgs e)
	{
		if (iDisabled_ > 0)
		{
			return;
		}
		// The filter is set only when a choice and a project both exist, but NotifyResultsUpdated
		// is called either way.
		if (comboBox_.SelectedIndex != -1 && ComparisonApp.GetCurrentProject() != null)
		{
			FilterItem packageListFilterItem = (FilterItem)comboBox_.SelectedItem;
			ComparisonApp.GetCurrentProject().Filter.SetFiltering(packageListFilterItem.Enum);
		}
		ComparisonApp.NotifyResultsUpdated();
	}
}
