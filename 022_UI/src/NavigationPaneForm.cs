/*
 * Shows a vertical strip of large check buttons docked to the left side of this control, one
 * button per item id supplied by the caller. All buttons share one group index. Each change to a
 * button's pressed state is re-raised as ItemClicked. SetButtonDown lets the caller press or
 * release a button by its id.
 */
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using DevExpress.XtraBars;

internal class NavigationPaneForm : DevExpress.XtraEditors.XtraUserControl {

	private DevExpress.XtraBars.BarManager barManager;
	private DevExpress.XtraBars.BarDockControl DockControlLeft;
	private DevExpress.XtraBars.BarDockControl DockControlRight;
	private DevExpress.XtraBars.BarDockControl DockControlBottom;
	private DevExpress.XtraBars.BarDockControl DockControlTop;
	private DevExpress.XtraBars.Bar bar;
	private DevExpress.XtraBars.BarAndDockingController barAndDockingController1;
	private System.ComponentModel.IContainer components;
	/// <summary>
	/// Buttons created by AddButton, kept so SetButtonDown can find them by Id.
	/// </summary>
	private System.Collections.ArrayList barItemArray = new System.Collections.ArrayList();

	private DevExpress.XtraBars.ItemClickEventHandler _ItemClicked;
	
	public NavigationPaneForm() {
		this.InitializeComponent();
	}

	protected override void Dispose( bool disposing ) {
		if( disposing ) {
			if(components != null) {
				components.Dispose();
			}
		}
		base.Dispose( disposing );
	}

	/// <summary>
	/// Required method for Designer support - do not modify 
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent() {
		this.components = new System.ComponentModel.Container();
		System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(NavigationPaneForm));
		this.barManager = new DevExpress.XtraBars.BarManager();
		this.bar = new DevExpress.XtraBars.Bar();
		this.barAndDockingController1 = new DevExpress.XtraBars.BarAndDockingController(this.components);
		this.DockControlLeft = new DevExpress.XtraBars.BarDockControl();
		this.DockControlRight = new DevExpress.XtraBars.BarDockControl();
		this.DockControlBottom = new DevExpress.XtraBars.BarDockControl();
		this.DockControlTop = new DevExpress.XtraBars.BarDockControl();
		((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.barAndDockingController1)).BeginInit();
		this.SuspendLayout();
		// 
		// barManager
		// 
		this.barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
																		this.bar});
		this.barManager.Controller = this.barAndDockingController1;
		this.barManager.DockControls.Add(this.DockControlLeft);
		this.barManager.DockControls.Add(this.DockControlRight);
		this.barManager.DockControls.Add(this.DockControlBottom);
		this.barManager.DockControls.Add(this.DockControlTop);
		this.barManager.Form = this;
		this.barManager.MainMenu = this.bar;
		this.barManager.MaxItemId = 1000000;
		// 
		// bar
		// 
		this.bar.Appearance.BackColor = System.Drawing.Color.White;
		this.bar.Appearance.Options.UseBackColor = true;
		this.bar.BarName = "Custom 1";
		this.bar.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Left;
		this.bar.DockCol = 0;
		this.bar.DockRow = 0;
		this.bar.DockStyle = DevExpress.XtraBars.BarDockStyle.Left;
		this.bar.OptionsBar.AllowQuickCustomization = false;
		this.bar.OptionsBar.DisableClose = true;
		this.bar.OptionsBar.DisableCustomization = true;
		this.bar.OptionsBar.DrawDragBorder = false;
		this.bar.OptionsBar.RotateWhenVertical = false;
		this.bar.OptionsBar.UseWholeRow = true;
		this.bar.Text = "Custom 1";
		// 
		// barAndDockingController1
		// 
		this.barAndDockingController1.PaintStyleName = "OfficeXP";
		// 
		// OptionsFormNavigationPane
		// 
		this.Controls.Add(this.DockControlBottom);
		this.Controls.Add(this.DockControlTop);
		this.Controls.Add(this.DockControlRight);
		this.Controls.Add(this.DockControlLeft);
		this.Name = "OptionsFormNavigationPane";
		this.Size = new System.Drawing.Size(63, 408);
		((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.barAndDockingController1)).EndInit();
		this.ResumeLayout(false);
	}


	/// <summary>
	/// Down is set last, after the DownChanged handler is attached, so adding a button presses it
	/// and raises ItemClicked.
	/// </summary>
	public void AddButton(string name, System.Drawing.Image image, int itemId) {
		DevExpress.XtraBars.BarLargeButtonItem button = new DevExpress.XtraBars.BarLargeButtonItem();
		button.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
		button.Caption = name;
		button.GroupIndex = 1;
		button.LargeGlyph = image != null ? CopyImage(image) : null;
		button.DownChanged += new ItemClickEventHandler(this.OnDownChanged);
		button.Id = itemId;
		// A button with an image is made as wide as this control.
		if (image != null) { button.MinSize = new Size(this.Width, 0); }
		button.Name = "RuntimeItem" + itemId;
		this.bar.AddItem(button);
		this.barItemArray.Add(button);
		button.Down = true;
	}

	/// <summary>
	/// Copies the image into a new bitmap created against this control's window graphics, drawing
	/// it scaled to the bitmap's own size; reading Handle creates the window first if it does not
	/// exist yet.
	/// </summary>
	protected System.Drawing.Image CopyImage(System.Drawing.Image fullSize) {
		Graphics graphics = Graphics.FromHwnd(this.Handle);
		Image antialiasedImage = new Bitmap(fullSize.Width, fullSize.Height,  graphics);
		graphics.Dispose();
		graphics = Graphics.FromImage(antialiasedImage);
		graphics.DrawImage(fullSize, new Rectangle(0,0,antialiasedImage.Width,antialiasedImage.Height));
		graphics.Dispose();
		return antialiasedImage;
	}

	public void SetButtonDown(int itemId, bool active) {
		foreach (BarItem item in this.barItemArray) {
			// Sets every stored button whose Id matches; an unknown id changes nothing.
			if (item.Id == itemId) {
				DevExpress.XtraBars.BarLargeButtonItem button = (DevExpress.XtraBars.BarLargeButtonItem)item;
				button.Down = active;
			}
		}
	}

	[Browsable(true),DefaultValue(null)]
	public event ItemClickEventHandler ItemClicked {
		add { this._ItemClicked += value; }
		remove { this._ItemClicked -= value; }
	}

	private void OnDownChanged(object sender, ItemClickEventArgs e) {
		// Re-raises the event with this control as sender and the button's own event args.
		if (this._ItemClicked != null) this._ItemClicked(this, e);
	}


}
