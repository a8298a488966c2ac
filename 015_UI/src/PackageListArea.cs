/*
 * Places an 88-pixel PackageListFilter strip at the top and a PackageList below it, both anchored
 * so they resize with the area. PackageListControl gives hosts access to the list, which starts
 * grouped by modification.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

internal class PackageListArea : System.Windows.Forms.UserControl
{
	private PackageList packageList;

	private PackageListFilter packageListFilter;

	/// <summary> 
	/// Required designer variable.
	/// </summary>
	private System.ComponentModel.Container components = null;

	public PackageListArea()
	{
		this.InitializeComponent();
	}

	public PackageList PackageListControl
	{
		get { return this.packageList; }
	}

	/// <summary> 
	/// Clean up any resources being used.
	/// </summary>
	protected override void Dispose( bool disposing )
	{
		if( disposing )
		{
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
		this.packageList = new PackageList();
		this.packageListFilter = new PackageListFilter();
		this.SuspendLayout();
		// 
		// packageList
		// 
		this.packageList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right));
		this.packageList.GroupByModification = true;
		this.packageList.Location = new System.Drawing.Point(0, 88);
		this.packageList.Name = "packageList";
		this.packageList.Size = new System.Drawing.Size(472, 392);
		this.packageList.TabIndex = 0;
		// 
		// packageListFilter
		// 
		this.packageListFilter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
		this.packageListFilter.Location = new System.Drawing.Point(0, 0);
		this.packageListFilter.Name = "packageListFilter1";
		this.packageListFilter.Size = new System.Drawing.Size(472, 88);
		this.packageListFilter.TabIndex = 1;
		// 
		// PackageListArea
		// 
		this.Controls.Add(this.packageListFilter);
		this.Controls.Add(this.packageList);
		this.Name = "PackageListArea";
		this.Size = new System.Drawing.Size(472, 480);
		this.ResumeLayout(false);

	}
	#endregion
}
