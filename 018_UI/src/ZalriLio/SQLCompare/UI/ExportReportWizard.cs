using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Brilezo.WordReports;
using ZalriLio.SQLCompare.Engine;
using System.Diagnostics;
using System.Threading;
using ZalriLio.SQL.Grids;
using ZalriLio.SQL.Shared;
using ActiproSoftware.Wizard;
using Brilezo.WordReports.AutoTables;
using System.Xml;
using System.Xml.Xsl;
using System.Text;
using System.IO;
using ReportDom = Brilezo.WordReports.ReportDom;
using Column = ZalriLio.SQL.Grids.Column;

namespace ZalriLio.SQLCompare.UI
{
	internal class ExportReportWizard : WizardDialogForm
	{
		private GridControl gridControl1;
		private WizardPage wizardPage1;
		private ReportTitleLabel m_TitleLabel;
		private Panel panel1;
		private ImageList imageList1;
		private ImageList imageList2;
		private System.ComponentModel.IContainer components;
		private System.Drawing.Image[] resultImages;
		private System.Drawing.Image[] actionImages;
		private System.Windows.Forms.ToolBar toolBar1;
		private System.Windows.Forms.ToolBarButton toolBarButton1;
		private System.Windows.Forms.ToolBarButton toolBarButton2;
		private System.Windows.Forms.ToolBarButton toolBarButton3;
		private System.Windows.Forms.ToolBarButton toolBarButton4;
		private System.Windows.Forms.ToolBarButton toolBarButton5;
		private System.Windows.Forms.ToolBarButton toolBarButton6;
		private System.Windows.Forms.ToolTip toolTip1;
		private ExportState exportState = new ExportState();
		private string m_FileName = string.Empty;
		private Hashtable selectedCache = new Hashtable();

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ExportReportWizard));
			this.wizardPage1 = new ActiproSoftware.Wizard.WizardPage();
			this.panel1 = new System.Windows.Forms.Panel();
			this.gridControl1 = new ZalriLio.SQL.Grids.GridControl();
			this.m_TitleLabel = new ReportTitleLabel();
			this.toolBar1 = new System.Windows.Forms.ToolBar();
			this.toolBarButton5 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton6 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton2 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton3 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton4 = new System.Windows.Forms.ToolBarButton();
			this.imageList2 = new System.Windows.Forms.ImageList(this.components);
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			((System.Windows.Forms.Control)this.Wizard).SuspendLayout();
			((System.Windows.Forms.Control)this.wizardPage1).SuspendLayout();
			((System.Windows.Forms.Control)this.panel1).SuspendLayout();
			((System.Windows.Forms.Control)this.Wizard).Controls.Add((System.Windows.Forms.Control)this.wizardPage1);
			((System.Windows.Forms.Control)this.Wizard).Font = (System.Drawing.Font)resources.GetObject("Wizard.Font");
			base.Wizard.FormAcceptButton = ActiproSoftware.Wizard.WizardAcceptButtonDefault.Finish;
			base.Wizard.FormCancelButton = ActiproSoftware.Wizard.WizardCancelButtonDefault.Cancel;
			base.Wizard.HeaderImage = (Image)resources.GetObject("Wizard.HeaderImage");
			((System.Windows.Forms.Control)this.Wizard).Name = "Wizard";
			base.Wizard.PageDescriptionFont = (System.Drawing.Font)resources.GetObject("Wizard.PageDescriptionFont");
			base.Wizard.Pages.AddRange(new ActiproSoftware.Wizard.WizardPage[] { this.wizardPage1 });
			((System.Windows.Forms.Control)this.Wizard).Size = (System.Drawing.Size)resources.GetObject("Wizard.Size");
			base.Wizard.FinishButtonClick += this.btnSave_Click;
			((System.Windows.Forms.Control)this.wizardPage1).AccessibleDescription = resources.GetString("wizardPage1.AccessibleDescription");
			((System.Windows.Forms.Control)this.wizardPage1).AccessibleName = resources.GetString("wizardPage1.AccessibleName");
			((System.Windows.Forms.Control)this.wizardPage1).Anchor = (System.Windows.Forms.AnchorStyles)resources.GetObject("wizardPage1.Anchor");
			this.wizardPage1.AutoScroll = (bool)resources.GetObject("wizardPage1.AutoScroll");
			this.wizardPage1.AutoScrollMargin = (System.Drawing.Size)resources.GetObject("wizardPage1.AutoScrollMargin");
			this.wizardPage1.AutoScrollMinSize = (System.Drawing.Size)resources.GetObject("wizardPage1.AutoScrollMinSize");
			((System.Windows.Forms.Control)this.wizardPage1).BackgroundImage = (System.Drawing.Image)resources.GetObject("wizardPage1.BackgroundImage");
			((System.Windows.Forms.Control)this.wizardPage1).Controls.Add((System.Windows.Forms.Control)this.panel1);
			((System.Windows.Forms.Control)this.wizardPage1).Dock = (System.Windows.Forms.DockStyle)resources.GetObject("wizardPage1.Dock");
			((System.Windows.Forms.Control)this.wizardPage1).Enabled = (bool)resources.GetObject("wizardPage1.Enabled");
			((System.Windows.Forms.Control)this.wizardPage1).Font = (System.Drawing.Font)resources.GetObject("wizardPage1.Font");
			this.wizardPage1.HelpButtonVisible = false;
			((System.Windows.Forms.Control)this.wizardPage1).ImeMode = (System.Windows.Forms.ImeMode)resources.GetObject("wizardPage1.ImeMode");
			((System.Windows.Forms.Control)this.wizardPage1).Location = (System.Drawing.Point)resources.GetObject("wizardPage1.Location");
			((System.Windows.Forms.Control)this.wizardPage1).Name = "wizardPage1";
			this.wizardPage1.PageCaption = resources.GetString("wizardPage1.PageCaption");
			this.wizardPage1.PageDescription = resources.GetString("wizardPage1.PageDescription");
			this.wizardPage1.PageTitleBarText = resources.GetString("wizardPage1.PageTitleBarText");
			((System.Windows.Forms.Control)this.wizardPage1).RightToLeft = (System.Windows.Forms.RightToLeft)resources.GetObject("wizardPage1.RightToLeft");
			((System.Windows.Forms.Control)this.wizardPage1).Size = (System.Drawing.Size)resources.GetObject("wizardPage1.Size");
			((System.Windows.Forms.Control)this.wizardPage1).TabIndex = (int)resources.GetObject("wizardPage1.TabIndex");
			this.toolTip1.SetToolTip((Control)this.wizardPage1, resources.GetString("wizardPage1.ToolTip"));
			((System.Windows.Forms.Control)this.wizardPage1).Visible = (bool)resources.GetObject("wizardPage1.Visible");
			this.panel1.AccessibleDescription = resources.GetString("panel1.AccessibleDescription");
			this.panel1.AccessibleName = resources.GetString("panel1.AccessibleName");
			((System.Windows.Forms.Control)this.panel1).Anchor = (System.Windows.Forms.AnchorStyles)resources.GetObject("panel1.Anchor");
			this.panel1.AutoScroll = (bool)resources.GetObject("panel1.AutoScroll");
			this.panel1.AutoScrollMargin = (System.Drawing.Size)resources.GetObject("panel1.AutoScrollMargin");
			this.panel1.AutoScrollMinSize = (System.Drawing.Size)resources.GetObject("panel1.AutoScrollMinSize");
			((System.Windows.Forms.Control)this.panel1).BackgroundImage = (System.Drawing.Image)resources.GetObject("panel1.BackgroundImage");
			((System.Windows.Forms.Control)this.panel1).Controls.Add((System.Windows.Forms.Control)this.gridControl1);
			((System.Windows.Forms.Control)this.panel1).Controls.Add((System.Windows.Forms.Control)this.m_TitleLabel);
			((System.Windows.Forms.Control)this.panel1).Controls.Add((System.Windows.Forms.Control)this.toolBar1);
			((System.Windows.Forms.Control)this.panel1).Dock = (System.Windows.Forms.DockStyle)resources.GetObject("panel1.Dock");
			((System.Windows.Forms.Control)this.panel1).Enabled = (bool)resources.GetObject("panel1.Enabled");
			((System.Windows.Forms.Control)this.panel1).Font = (System.Drawing.Font)resources.GetObject("panel1.Font");
			((System.Windows.Forms.Control)this.panel1).ImeMode = (System.Windows.Forms.ImeMode)resources.GetObject("panel1.ImeMode");
			((System.Windows.Forms.Control)this.panel1).Location = (System.Drawing.Point)resources.GetObject("panel1.Location");
			((System.Windows.Forms.Control)this.panel1).Name = "panel1";
			((System.Windows.Forms.Control)this.panel1).RightToLeft = (System.Windows.Forms.RightToLeft)resources.GetObject("panel1.RightToLeft");
			((System.Windows.Forms.Control)this.panel1).Size = (System.Drawing.Size)resources.GetObject("panel1.Size");
			((System.Windows.Forms.Control)this.panel1).TabIndex = (int)resources.GetObject("panel1.TabIndex");
			((System.Windows.Forms.Control)this.panel1).Text = resources.GetString("panel1.Text");
			this.toolTip1.SetToolTip((Control)this.panel1, resources.GetString("panel1.ToolTip"));
			((System.Windows.Forms.Control)this.panel1).Visible = (bool)resources.GetObject("panel1.Visible");
			((System.Windows.Forms.Control)this.gridControl1).AccessibleDescription = resources.GetString("gridControl1.AccessibleDescription");
			((System.Windows.Forms.Control)this.gridControl1).AccessibleName = resources.GetString("gridControl1.AccessibleName");
			((System.Windows.Forms.Control)this.gridControl1).Anchor = (System.Windows.Forms.AnchorStyles)resources.GetObject("gridControl1.Anchor");
			this.gridControl1.AutoScroll = (bool)resources.GetObject("gridControl1.AutoScroll");
			this.gridControl1.AutoScrollMargin = (System.Drawing.Size)resources.GetObject("gridControl1.AutoScrollMargin");
			this.gridControl1.AutoScrollMinSize = (System.Drawing.Size)resources.GetObject("gridControl1.AutoScrollMinSize");
			((System.Windows.Forms.Control)this.gridControl1).BackColor = System.Drawing.SystemColors.AppWorkspace;
			((System.Windows.Forms.Control)this.gridControl1).BackgroundImage = (System.Drawing.Image)resources.GetObject("gridControl1.BackgroundImage");
			this.gridControl1.ColumnHeaderHeight = 20;
			((System.Windows.Forms.Control)this.gridControl1).Dock = (System.Windows.Forms.DockStyle)resources.GetObject("gridControl1.Dock");
			((System.Windows.Forms.Control)this.gridControl1).Enabled = (bool)resources.GetObject("gridControl1.Enabled");
			((System.Windows.Forms.Control)this.gridControl1).Font = (System.Drawing.Font)resources.GetObject("gridControl1.Font");
			this.gridControl1.HorizontalScrollBarValue = 0;
			((System.Windows.Forms.Control)this.gridControl1).ImeMode = (System.Windows.Forms.ImeMode)resources.GetObject("gridControl1.ImeMode");
			((System.Windows.Forms.Control)this.gridControl1).Location = (System.Drawing.Point)resources.GetObject("gridControl1.Location");
			((System.Windows.Forms.Control)this.gridControl1).Name = "gridControl1";
			((System.Windows.Forms.Control)this.gridControl1).RightToLeft = (System.Windows.Forms.RightToLeft)resources.GetObject("gridControl1.RightToLeft");
			this.gridControl1.RowHeight = 20;
			((System.Windows.Forms.Control)this.gridControl1).Size = (System.Drawing.Size)resources.GetObject("gridControl1.Size");
			((System.Windows.Forms.Control)this.gridControl1).TabIndex = (int)resources.GetObject("gridControl1.TabIndex");
			this.toolTip1.SetToolTip((Control)this.gridControl1, resources.GetString("gridControl1.ToolTip"));
			this.gridControl1.VerticalScrollBarValue = 0;
			((System.Windows.Forms.Control)this.gridControl1).Visible = (bool)resources.GetObject("gridControl1.Visible");
			this.gridControl1.GridCellSelected += new System.EventHandler(this.gridControl1_GridCellSelected);
			((System.Windows.Forms.Control)this.m_TitleLabel).AccessibleDescription = resources.GetString("m_TitleLabel.AccessibleDescription");
			((System.Windows.Forms.Control)this.m_TitleLabel).AccessibleName = resources.GetString("m_TitleLabel.AccessibleName");
			((System.Windows.Forms.Control)this.m_TitleLabel).Anchor = (System.Windows.Forms.AnchorStyles)resources.GetObject("m_TitleLabel.Anchor");
			this.m_TitleLabel.AutoSize = (bool)resources.GetObject("m_TitleLabel.AutoSize");
			((System.Windows.Forms.Control)this.m_TitleLabel).Dock = (System.Windows.Forms.DockStyle)resources.GetObject("m_TitleLabel.Dock");
			((System.Windows.Forms.Control)this.m_TitleLabel).Enabled = (bool)resources.GetObject("m_TitleLabel.Enabled");
			((System.Windows.Forms.Control)this.m_TitleLabel).Font = (System.Drawing.Font)resources.GetObject("m_TitleLabel.Font");
			this.m_TitleLabel.Image = (Image)resources.GetObject("m_TitleLabel.Image");
			this.m_TitleLabel.FirstImage = (Image)resources.GetObject("m_TitleLabel.Image1");
			this.m_TitleLabel.SecondImage = (Image)resources.GetObject("m_TitleLabel.Image2");
			this.m_TitleLabel.ImageAlign = (System.Drawing.ContentAlignment)resources.GetObject("m_TitleLabel.ImageAlign");
			this.m_TitleLabel.ImageIndex = (int)resources.GetObject("m_TitleLabel.ImageIndex");
			this.m_TitleLabel.ImeMode = (System.Windows.Forms.ImeMode)resources.GetObject("m_TitleLabel.ImeMode");
			((System.Windows.Forms.Control)this.m_TitleLabel).Location = (System.Drawing.Point)resources.GetObject("m_TitleLabel.Location");
			((System.Windows.Forms.Control)this.m_TitleLabel).Name = "m_TitleLabel";
			this.m_TitleLabel.NbPictures = 10;
			((System.Windows.Forms.Control)this.m_TitleLabel).RightToLeft = (System.Windows.Forms.RightToLeft)resources.GetObject("m_TitleLabel.RightToLeft");
			((System.Windows.Forms.Control)this.m_TitleLabel).Size = (System.Drawing.Size)resources.GetObject("m_TitleLabel.Size");
			((System.Windows.Forms.Control)this.m_TitleLabel).TabIndex = (int)resources.GetObject("m_TitleLabel.TabIndex");
			((System.Windows.Forms.Control)this.m_TitleLabel).Text = resources.GetString("m_TitleLabel.Text");
			this.m_TitleLabel.FirstText = "Text1";
			this.m_TitleLabel.SecondText = "Text2";
			this.m_TitleLabel.TextAlign = (System.Drawing.ContentAlignment)resources.GetObject("m_TitleLabel.TextAlign");
			this.toolTip1.SetToolTip((Control)this.m_TitleLabel, resources.GetString("m_TitleLabel.ToolTip"));
			((System.Windows.Forms.Control)this.m_TitleLabel).Visible = (bool)resources.GetObject("m_TitleLabel.Visible");
			((System.Windows.Forms.Control)this.toolBar1).AccessibleDescription = resources.GetString("toolBar1.AccessibleDescription");
			((System.Windows.Forms.Control)this.toolBar1).AccessibleName = resources.GetString("toolBar1.AccessibleName");
			((System.Windows.Forms.Control)this.toolBar1).Anchor = (System.Windows.Forms.AnchorStyles)resources.GetObject("toolBar1.Anchor");
			this.toolBar1.Appearance = (System.Windows.Forms.ToolBarAppearance)resources.GetObject("toolBar1.Appearance");
			this.toolBar1.AutoSize = (bool)resources.GetObject("toolBar1.AutoSize");
			((System.Windows.Forms.Control)this.toolBar1).BackgroundImage = (System.Drawing.Image)resources.GetObject("toolBar1.BackgroundImage");
			System.Windows.Forms.ToolBar.ToolBarButtonCollection toolbuttons = this.toolBar1.Buttons;
			System.Windows.Forms.ToolBarButton[] localval = new System.Windows.Forms.ToolBarButton[6] { this.toolBarButton5, this.toolBarButton6, this.toolBarButton1, this.toolBarButton2, this.toolBarButton3, this.toolBarButton4 };
			toolbuttons.AddRange(localval);
			this.toolBar1.ButtonSize = (System.Drawing.Size)resources.GetObject("toolBar1.ButtonSize");
			((System.Windows.Forms.Control)this.toolBar1).Dock = (System.Windows.Forms.DockStyle)resources.GetObject("toolBar1.Dock");
			this.toolBar1.DropDownArrows = (bool)resources.GetObject("toolBar1.DropDownArrows");
			((System.Windows.Forms.Control)this.toolBar1).Enabled = (bool)resources.GetObject("toolBar1.Enabled");
			((System.Windows.Forms.Control)this.toolBar1).Font = (System.Drawing.Font)resources.GetObject("toolBar1.Font");
			this.toolBar1.ImageList = this.imageList2;
			this.toolBar1.ImeMode = (System.Windows.Forms.ImeMode)resources.GetObject("toolBar1.ImeMode");
			((System.Windows.Forms.Control)this.toolBar1).Location = (System.Drawing.Point)resources.GetObject("toolBar1.Location");
			((System.Windows.Forms.Control)this.toolBar1).Name = "toolBar1";
			((System.Windows.Forms.Control)this.toolBar1).RightToLeft = (System.Windows.Forms.RightToLeft)resources.GetObject("toolBar1.RightToLeft");
			this.toolBar1.ShowToolTips = (bool)resources.GetObject("toolBar1.ShowToolTips");
			((System.Windows.Forms.Control)this.toolBar1).Size = (System.Drawing.Size)resources.GetObject("toolBar1.Size");
			((System.Windows.Forms.Control)this.toolBar1).TabIndex = (int)resources.GetObject("toolBar1.TabIndex");
			((System.Windows.Forms.Control)this.toolBar1).Tag = "";
			this.toolBar1.TextAlign = (System.Windows.Forms.ToolBarTextAlign)resources.GetObject("toolBar1.TextAlign");
			this.toolTip1.SetToolTip((Control)this.toolBar1, resources.GetString("toolBar1.ToolTip"));
			((System.Windows.Forms.Control)this.toolBar1).Visible = (bool)resources.GetObject("toolBar1.Visible");
			this.toolBar1.Wrappable = (bool)resources.GetObject("toolBar1.Wrappable");
			this.toolBar1.ButtonClick += this.toolBar1_ButtonClick;
			this.toolBarButton5.Enabled = (bool)resources.GetObject("toolBarButton5.Enabled");
			this.toolBarButton5.ImageIndex = (int)resources.GetObject("toolBarButton5.ImageIndex");
			this.toolBarButton5.Tag = "SelectAll";
			this.toolBarButton5.Text = resources.GetString("toolBarButton5.Text");
			this.toolBarButton5.ToolTipText = resources.GetString("toolBarButton5.ToolTipText");
			this.toolBarButton5.Visible = (bool)resources.GetObject("toolBarButton5.Visible");
			this.toolBarButton6.Enabled = (bool)resources.GetObject("toolBarButton6.Enabled");
			this.toolBarButton6.ImageIndex = (int)resources.GetObject("toolBarButton6.ImageIndex");
			this.toolBarButton6.Tag = "SelectNone";
			this.toolBarButton6.Text = resources.GetString("toolBarButton6.Text");
			this.toolBarButton6.ToolTipText = resources.GetString("toolBarButton6.ToolTipText");
			this.toolBarButton6.Visible = (bool)resources.GetObject("toolBarButton6.Visible");
			this.toolBarButton1.Enabled = (bool)resources.GetObject("toolBarButton1.Enabled");
			this.toolBarButton1.ImageIndex = (int)resources.GetObject("toolBarButton1.ImageIndex");
			this.toolBarButton1.Pushed = true;
			this.toolBarButton1.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.toolBarButton1.Tag = "Identical";
			this.toolBarButton1.Text = resources.GetString("toolBarButton1.Text");
			this.toolBarButton1.ToolTipText = resources.GetString("toolBarButton1.ToolTipText");
			this.toolBarButton1.Visible = (bool)resources.GetObject("toolBarButton1.Visible");
			this.toolBarButton2.Enabled = (bool)resources.GetObject("toolBarButton2.Enabled");
			this.toolBarButton2.ImageIndex = (int)resources.GetObject("toolBarButton2.ImageIndex");
			this.toolBarButton2.Pushed = true;
			this.toolBarButton2.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.toolBarButton2.Tag = "Different";
			this.toolBarButton2.Text = resources.GetString("toolBarButton2.Text");
			this.toolBarButton2.ToolTipText = resources.GetString("toolBarButton2.ToolTipText");
			this.toolBarButton2.Visible = (bool)resources.GetObject("toolBarButton2.Visible");
			this.toolBarButton3.Enabled = (bool)resources.GetObject("toolBarButton3.Enabled");
			this.toolBarButton3.ImageIndex = (int)resources.GetObject("toolBarButton3.ImageIndex");
			this.toolBarButton3.Pushed = true;
			this.toolBarButton3.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.toolBarButton3.Tag = "Missing";
			this.toolBarButton3.Text = resources.GetString("toolBarButton3.Text");
			this.toolBarButton3.ToolTipText = resources.GetString("toolBarButton3.ToolTipText");
			this.toolBarButton3.Visible = (bool)resources.GetObject("toolBarButton3.Visible");
			this.toolBarButton4.Enabled = (bool)resources.GetObject("toolBarButton4.Enabled");
			this.toolBarButton4.ImageIndex = (int)resources.GetObject("toolBarButton4.ImageIndex");
			this.toolBarButton4.Pushed = true;
			this.toolBarButton4.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.toolBarButton4.Tag = "Additional";
			this.toolBarButton4.Text = resources.GetString("toolBarButton4.Text");
			this.toolBarButton4.ToolTipText = resources.GetString("toolBarButton4.ToolTipText");
			this.toolBarButton4.Visible = (bool)resources.GetObject("toolBarButton4.Visible");
			this.imageList2.ImageSize = (System.Drawing.Size)resources.GetObject("imageList2.ImageSize");
			((System.Windows.Forms.ImageList)this.imageList2).ImageStream = (System.Windows.Forms.ImageListStreamer)resources.GetObject("imageList2.ImageStream");
			this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.ImageSize = (System.Drawing.Size)resources.GetObject("imageList1.ImageSize");
			((System.Windows.Forms.ImageList)this.imageList1).ImageStream = (System.Windows.Forms.ImageListStreamer)resources.GetObject("imageList1.ImageStream");
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			((System.Windows.Forms.Form)this).AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			((System.Windows.Forms.Form)this).AccessibleName = resources.GetString("$this.AccessibleName");
			base.AutoScaleBaseSize = (System.Drawing.Size)resources.GetObject("$this.AutoScaleBaseSize");
			((System.Windows.Forms.Form)this).AutoScroll = (bool)resources.GetObject("$this.AutoScroll");
			((System.Windows.Forms.Form)this).AutoScrollMargin = (System.Drawing.Size)resources.GetObject("$this.AutoScrollMargin");
			((System.Windows.Forms.Form)this).AutoScrollMinSize = (System.Drawing.Size)resources.GetObject("$this.AutoScrollMinSize");
			((System.Windows.Forms.Form)this).BackgroundImage = (System.Drawing.Image)resources.GetObject("$this.BackgroundImage");
			((System.Windows.Forms.Form)this).ClientSize = (System.Drawing.Size)resources.GetObject("$this.ClientSize");
			((System.Windows.Forms.Form)this).Enabled = (bool)resources.GetObject("$this.Enabled");
			base.Font = (System.Drawing.Font)resources.GetObject("$this.Font");
			((System.Windows.Forms.Form)this).Icon = (Icon)resources.GetObject("$this.Icon");
			((System.Windows.Forms.Form)this).ImeMode = (System.Windows.Forms.ImeMode)resources.GetObject("$this.ImeMode");
			((System.Windows.Forms.Form)this).Location = (System.Drawing.Point)resources.GetObject("$this.Location");
			((System.Windows.Forms.Form)this).MaximumSize = (System.Drawing.Size)resources.GetObject("$this.MaximumSize");
			((System.Windows.Forms.Form)this).MinimizeBox = false;
			((System.Windows.Forms.Form)this).MinimumSize = (System.Drawing.Size)resources.GetObject("$this.MinimumSize");
			((System.Windows.Forms.Form)this).Name = "ExportWizard";
			((System.Windows.Forms.Form)this).RightToLeft = (System.Windows.Forms.RightToLeft)resources.GetObject("$this.RightToLeft");
			((System.Windows.Forms.Form)this).ShowInTaskbar = false;
			((System.Windows.Forms.Form)this).StartPosition = (System.Windows.Forms.FormStartPosition)resources.GetObject("$this.StartPosition");
			base.TitleBarText = "Export wizard";
			this.toolTip1.SetToolTip((Control)this, resources.GetString("$this.ToolTip"));
			((System.Windows.Forms.Control)this.Wizard).ResumeLayout(false);
			((System.Windows.Forms.Control)this.wizardPage1).ResumeLayout(false);
			((System.Windows.Forms.Control)this.panel1).ResumeLayout(false);
		}

		public ExportReportWizard()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			
			Wizard.BackButtonText = ResourceStrings.Get(RESOURCES.WIZARD_BACK);
			Wizard.CancelButtonText = ResourceStrings.Get(RESOURCES.WIZARD_CANCEL);
			Wizard.NextButtonText = ResourceStrings.Get(RESOURCES.WIZARD_NEXT);
			Wizard.FinishButtonText = ResourceStrings.Get(RESOURCES.WIZARD_FINISH);
			TitleBarText = ResourceStrings.Get(RESOURCES.CREATE_SQL_COMPARE_REPORT);

			CopyButtonImages();
		}

		/// <summary>
		/// Creates a cache of the images so that we don't have to retrieve them from the image lists each time
		/// something changes.
		/// </summary>
		private void CopyButtonImages()
		{
			resultImages = new Image[imageList1.Images.Count];
			for (int i=0;i<resultImages.Length;i++)
			{
				resultImages[i] = imageList1.Images[i];
			}

			actionImages = new Image[imageList2.Images.Count];
			for (int i=0;i<actionImages.Length;i++)
			{
				actionImages[i] = imageList2.Images[i];
			}
		}

		/// <summary>
		/// Returns the image corresponding to the difference type
		/// </summary>
		/// <param name="differenceType"></param>
		/// <returns></returns>
		public Image GetDifferenceIcon(DifferenceType differenceType)
		{
			// The indexes follow the order of the images in imageList2. An unknown type throws.
			switch (differenceType)
			{
				case DifferenceType.Equal:
					return actionImages[0];
				case DifferenceType.Different:
					return actionImages[1];
				case DifferenceType.OnlyIn1:
					return actionImages[2];
				case DifferenceType.OnlyIn2:
					return actionImages[3];
				default:
					throw new ArgumentException("Unknown DifferenceType");
			}
		}

		/// <summary>
		/// Returns the image corresponding to the object type
		/// </summary>
		/// <param name="difference"></param>
		/// <returns></returns>
		public Image GetObjectIcon(Difference difference)
		{
			ObjectType objectType = difference.DatabaseObjectType;

			// Index 3 of imageList1 is never returned, and unknown types fall back to the first
			// image.
			switch (objectType)
			{
				case ObjectType.Database:
					return resultImages[0];
				case ObjectType.Table:
					return resultImages[1];
				case ObjectType.Key:
					return resultImages[2];
				case ObjectType.StoredProcedure:
					return resultImages[4];
				case ObjectType.UDT:
					return resultImages[5];
				case ObjectType.Function:
					return resultImages[6];
				case ObjectType.View:
					return resultImages[7];
				case ObjectType.Index:
					return resultImages[8];
				case ObjectType.Default:
					return resultImages[9];
				case ObjectType.Trigger:
					return resultImages[10];
				default:
					return resultImages[0];
			}
		}

		protected override bool ProcessDialogKey(Keys keyData)
		{
			if (keyData == Keys.F1) 
			{
				UiHelper.ShowHelp(HelpTopic.ReportsGenerateReportSelectObjectsToInclude);
				return true;
			} 
			else 
			{
				return base.ProcessDialogKey(keyData);
			}
		}

		public void SetSortingObject(SortingObject sortingObject)
		{
			gridControl1.SortingObject = sortingObject;
		}

		public void LoadDifferences()
		{
			m_TitleLabel.FirstText = CompareSession.Instance.NameA;
			m_TitleLabel.SecondText = CompareSession.Instance.NameB;

			// First, cache the selected info. We're gonna use this when the grid is created.
			Differences diffs = CompareSession.Instance.Differences;

			// The checked state of each difference is cached by name, so a row keeps its tick when
			// the toolbar filters rebuild the grid.
			int i;
			Difference diff;
			for (i=0 ; i < diffs.Count ; i++)
			{
				diff = diffs[i];
				selectedCache[diff.Name] = diff.Selected;
			}

			ArrayList diffArray = FilterDifferences(diffs);
			PopulateGrid(diffArray);
		}

		public void PopulateGrid(ArrayList differenceArray)
		{
			// Set grid to reflect changes

			ColumnCollection cols = new ColumnCollection();
			// The name column takes the width left after the fixed type, status and report columns
			// and the vertical scrollbar. Example: a 600 pixel grid with a 16 pixel scrollbar
			// gives 600 - 16 - 120 - 66 - 66 = 332.
			int widthAvailable = this.gridControl1.Width - SystemInformation.VerticalScrollBarWidth;

			cols.Add(new Column(ResourceStrings.Get(RESOURCES.COLUMN_TYPE),120)); // Type
			cols.Add(new Column(ResourceStrings.Get(RESOURCES.COLUMN_NAME), widthAvailable-120-66-66)); // Name
			cols.Add(new Column(ResourceStrings.Get(RESOURCES.COLUMN_STATUS), 66)); // Status
			cols.Add(new Column(ResourceStrings.Get(RESOURCES.COLUMN_REPORT), 66)); // Selected

			FixedGrid grid = new FixedGrid(cols, differenceArray.Count);

			int i;

			for (i = 0 ; i < grid.RowCount ; i++)
			{
				Difference diff = (Difference)differenceArray[i];
				GridCell name = new GridCell(diff.Name.ToString());

				Image objectImage = UiHelper.GetObjectTypeImage(diff.DatabaseObjectType);
				string objectName = UiHelper.GetObjectTypeName(diff.DatabaseObjectType);
				GridCell type = new ImageTextCell(objectImage, objectName);
				type.CustomComparisonObject = UiHelper.GetObjectTypeIndex(diff.DatabaseObjectType);

				Image statusImage = UiHelper.GetDifferenceTypeImage(diff.Type);
				GridCell status = new ImageGridCell(statusImage, string.Empty);
				status.CustomComparisonObject = UiHelper.GetDifferenceTypeIndex(diff.Type);
				
				CheckBoxCell include = new CheckBoxCell(IsFilteredIn(diff));
				include.Tag = diff;

				// Cell column order is type, name, status, report. The report checkbox in column 3
				// carries the Difference in its Tag, and the other methods read it from there.
				grid.SetGridCell(1, i, name);
				grid.SetGridCell(0, i, type);
				grid.SetGridCell(2, i, status);
				grid.SetGridCell(3, i, include);
			}

			SortingObject so = new SortingObject();
			so.Add(new SortItem(1)); // Sort in columns: name, type
			so.Add(new SortItem(0));

			gridControl1.Grid = grid;
			gridControl1.SortingObject = so;
		}

		/// <summary>
		/// A row starts checked only when its object type and difference type are shown in the
		/// session and it was selected before. The cast assumes every shown name was cached by
		/// LoadDifferences.
		/// </summary>
		private bool IsFilteredIn(Difference diff)
		{
			// The selected cache is filled in LoadDifferences and updated whenever a checkbox is changed
			return CompareSession.Instance.IsShown(diff.DatabaseObjectType) && CompareSession.Instance.IsShown(diff.Type) && (bool)selectedCache[diff.Name];
		}

		private void btnSave_Click(object sender, System.EventArgs e)
		{
			SaveFileDialog saveFileDialog1 = new SaveFileDialog();

			saveFileDialog1.Filter = ResourceStrings.Get(RESOURCES.REPORT_FORMATS);

			bool useReducedFormats = false;
			// The Japanese UI only offers the reduced format list, so an .rtf name never selects
			// the formatted writer there.
			if (Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName == "ja")
			{
				saveFileDialog1.Filter = ResourceStrings.Get(RESOURCES.REDUCED_REPORT_FORMATS);
				useReducedFormats = true;
			}

			saveFileDialog1.FileName = ProductInfo.ReportTitle;
			if(saveFileDialog1.ShowDialog() == DialogResult.OK)
			{
				// This function returns true if we succeed.
				bool stayInDialog = false;

				// Returns true on success. Only then does the dialog close with OK and keep the
				// file name that OpenReport uses.
				if (Path.GetExtension(saveFileDialog1.FileName) == ".rtf"  && useReducedFormats == false)
				{
					stayInDialog = SaveFormattedReport(saveFileDialog1.FileName);
				}
				else
				{
					stayInDialog = SaveReport(saveFileDialog1.FileName);
				}

				if (stayInDialog)
				{
                    this.DialogResult = DialogResult.OK;
				    this.Close();
				}
			}
		}

		/// <summary>
		/// Does nothing until a report has been saved. Failures to launch the file's associated
		/// program are ignored.
		/// </summary>
		public void OpenReport()
		{
			if (m_FileName == string.Empty)
			{
				return;
			}

			try
			{
				ProcessStartInfo processStartInfo = new ProcessStartInfo(m_FileName);
				processStartInfo.UseShellExecute = true;
				Process p = Process.Start(processStartInfo);
			}
			catch
			{
				return;
			}
		}

		private string GetDescription1()
		{
			string description = ResourceStrings.Get(RESOURCES.DATABASE1_DESCRIPTION, CompareSession.Instance.NameA);
			if (CompareSession.Instance.Database1FileName != string.Empty)
			{
				description = ResourceStrings.Get(RESOURCES.SNAPSHOT1_DESCRIPTION, description, CompareSession.Instance.Database1.DateScripted.ToString());
			}
			return description;
		}

		private string GetDescription2()
		{
			string description = ResourceStrings.Get(RESOURCES.DATABASE2_DESCRIPTION, CompareSession.Instance.NameB);
			if (CompareSession.Instance.Database2FileName != string.Empty)
			{
				description = ResourceStrings.Get(RESOURCES.SNAPSHOT2_DESCRIPTION, description, CompareSession.Instance.Database2.DateScripted.ToString());
			}
			return description;
		}
		
		/* Writes the report data that SaveReport transforms */
		private void CreateXmlReport(XmlTextWriter xmlWriter)
		{
			xmlWriter.WriteStartElement("root");
				xmlWriter.WriteStartElement("databases");
					string timestamp = string.Format(ResourceStrings.Get(RESOURCES.REPORT_TIME), CompareSession.Instance.DateA.ToString());
					xmlWriter.WriteElementString("timestamp",timestamp);
					xmlWriter.WriteStartElement("database");
						xmlWriter.WriteAttributeString("id","1");
						xmlWriter.WriteElementString("servername",CompareSession.Instance.Database1.ConnectionProperties.ServerName);
						xmlWriter.WriteElementString("databasename",CompareSession.Instance.Database1.ConnectionProperties.DatabaseName);
						string description = GetDescription1();
						xmlWriter.WriteElementString("description", description);
					xmlWriter.WriteEndElement();
					xmlWriter.WriteStartElement("database");
						xmlWriter.WriteAttributeString("id","2");
						xmlWriter.WriteElementString("servername",CompareSession.Instance.Database2.ConnectionProperties.ServerName);
						xmlWriter.WriteElementString("databasename",CompareSession.Instance.Database2.ConnectionProperties.DatabaseName);
						string description2 = GetDescription2();
						xmlWriter.WriteElementString("description",description2);
					xmlWriter.WriteEndElement();
				xmlWriter.WriteEndElement();
				
				xmlWriter.WriteStartElement("differences");

					/* Now we write all the differences */
					FixedGrid grid = (FixedGrid)gridControl1.Grid;

					for (int i = 0 ; i < grid.RowCount ; i++)
					{
						// Only checked rows are exported. The id attribute is the grid row index,
						// so ids may have gaps.
						CheckBoxCell checkbox = (CheckBoxCell)grid[3,i];
						if (!checkbox.Checked)
						{
							continue;
						}

						Difference difference = (Difference)grid[3, i].Tag;

						xmlWriter.WriteStartElement("difference");
							xmlWriter.WriteAttributeString("id",i.ToString());
							
							xmlWriter.WriteStartElement("name");
								xmlWriter.WriteString(difference.Name);
							xmlWriter.WriteEndElement();
							
							xmlWriter.WriteStartElement("objecttype");
								xmlWriter.WriteString(UiHelper.GetObjectTypeName(difference.DatabaseObjectType));
							xmlWriter.WriteEndElement();

							// existsin1 and existsin2 are -1 when the object exists on that side
							// and 0 when it exists only on the other side.
							int existsIn1 = -1;
							if (difference.Type == DifferenceType.OnlyIn2)
							{
								existsIn1 = 0;
							}
							xmlWriter.WriteStartElement("existsin1");
								xmlWriter.WriteString(existsIn1.ToString());
							xmlWriter.WriteEndElement();

							int existsIn2 = -1;
							if (difference.Type == DifferenceType.OnlyIn1)
							{
								existsIn2 = 0;
							}
							xmlWriter.WriteStartElement("existsin2");
								xmlWriter.WriteString(existsIn2.ToString());
							xmlWriter.WriteEndElement();
							
							xmlWriter.WriteStartElement("action");
								xmlWriter.WriteString(difference.Type.ToString());
							xmlWriter.WriteEndElement();

							xmlWriter.WriteStartElement("comparestrings");
					
								Work work = new Work();
								Regions regions1 = work.ScriptObject(difference.ObjectIn1, CompareSession.CurrentOptions);
								Regions regions2 = work.ScriptObject(difference.ObjectIn2, CompareSession.CurrentOptions);
								
								DiffHelper.ComparisonStrings comparisonStrings = CreateComparisonStrings(regions1, regions2);
								
								for (int j = 0 ; j < comparisonStrings.Count ; j++)
								{
									DiffHelper.ComparisonString comparisonString = comparisonStrings[j];
									xmlWriter.WriteStartElement("comparestring");

										xmlWriter.WriteStartElement("action");
											// A line present on just one side is reported as
											// rightonly or leftonly whatever its Different flag.
											// "different" needs both sides present.
											if(comparisonString.Different & comparisonString.LeftStringPresent & comparisonString.RightStringPresent)
											{
												xmlWriter.WriteString("different");
											}
											else if(!comparisonString.LeftStringPresent)
											{		
												xmlWriter.WriteString("rightonly");
											}
											else if(!comparisonString.RightStringPresent)
											{
												xmlWriter.WriteString("leftonly");
											}
											else
											{
												xmlWriter.WriteString("equal");
											}
										xmlWriter.WriteEndElement();

										xmlWriter.WriteStartElement("leftstring");
											xmlWriter.WriteString(comparisonString.LeftString);
										xmlWriter.WriteEndElement();
									
										xmlWriter.WriteStartElement("rightstring");
											xmlWriter.WriteString(comparisonString.RightString);
										xmlWriter.WriteEndElement();
									
									xmlWriter.WriteEndElement();
								}
							
							xmlWriter.WriteEndElement();

						xmlWriter.WriteEndElement();
					}

				xmlWriter.WriteEndElement();

			xmlWriter.WriteEndElement();
		}

		private static string GetTemplateLocation()
		{
			// Select the language currently used in the user interface, and remove unneccesary parts of the string (eg zh-CHS)
			string cultureName = Thread.CurrentThread.CurrentUICulture.Name;
			// Only the part of the culture name before the first dash is kept. Example: "zh-CHS"
			// becomes "zh", so the template is looked up in the "zh" folder.
			int dashLoc = cultureName.IndexOf("-");
			if (dashLoc >= 0)
			{
				cultureName = cultureName.Substring(0,dashLoc);
			}

			// Search for the file SqlCompareReportTemplate.xsl in the subdirectory cultureName of the
			// program's folder, where the template ships.
			string folder = Path.GetDirectoryName(typeof(ExportReportWizard).Assembly.Location);
			string result = folder + "\\" + cultureName + "\\SqlCompareReportTemplate.xsl";

			// Default to the non-directory name if we do not find the directory name
			if (!File.Exists(result))
			{
				result = folder + "\\SqlCompareReportTemplate.xsl";
			}

			return result;
		}
		
		/// <summary>
		/// The XML is written to a temporary file first and then transformed into the chosen file.
		/// The temporary file is deleted in every case, including when the transform throws.
		/// </summary>
		private bool SaveReport(string filename)
		{
			string tempFile = Path.GetTempFileName();
			XslTransform xslt = new XslTransform();
			// The template is loaded outside the try block, so a missing or invalid template
			// throws to the caller instead of showing the error message.
			xslt.Load(GetTemplateLocation());
			try
			{
				XmlTextWriter xmlWriter = new XmlTextWriter(tempFile,Encoding.Unicode);
				CreateXmlReport(xmlWriter);
				xmlWriter.Close();
				xslt.Transform(tempFile, filename, null);

				m_FileName = filename;

				return true;
			}
			catch (Exception exception)
			{
				string strMessage = ResourceStrings.Get(RESOURCES.REPORT_EXCEPTION, exception.Message);
				UiHelper.ShowError(strMessage);
				return false;
			}
			finally
			{
				File.Delete(tempFile);
			}
		}

		private bool SaveFormattedReport(string filename)
		{
			// If the file exists, check if we have read/write permissions on it 
			if (FileInUse(filename))
			{
				return false;
			}

			string keyCode	= "YOUR-WORDREPORTS-LICENSE-KEY";
			WordWriter w		= null;

			w = new WordWriter(keyCode);
			w.AssemblyLocation = Application.StartupPath;

			// First, actually write the report data to the native writer...
			try
			{
				Cursor.Current = Cursors.WaitCursor;
				CreateFormattedReport(w);
			}
			catch (Exception ex)
			{
				string strMessage = ResourceStrings.Get(RESOURCES.REPORT_EXCEPTION, ex.Message);
				UiHelper.ShowError(strMessage);
				return false;
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}

			// ... and then save it to the file.
			try
			{
				w.Save(filename);
				m_FileName = filename;
			}
			catch (Exception ex)
			{
				string strMessage = ResourceStrings.Get(RESOURCES.REPORT_SAVE_EXCEPTION, ex.Message);
				UiHelper.ShowError(strMessage);
				return false;
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}

			return true;
		}

		/// <summary>
		/// Opens the existing file for writing only to test access, then closes it at once. Returns
		/// true and shows the error when that fails. A missing file counts as not in use.
		/// </summary>
		private bool FileInUse(string filename)
		{
			if (!File.Exists(filename))
			{
				return false;
			}

			// See if we have write permissions on the file
			FileStream fileStream = null;
			try
			{
				fileStream = File.OpenWrite(filename);
			}
			catch (Exception ex)
			{
				string strMessage = ResourceStrings.Get(RESOURCES.REPORT_SAVE_EXCEPTION, ex.Message);
				UiHelper.ShowError(strMessage);
				return true;
			}
			finally
			{
				if (fileStream != null)
				{
					fileStream.Close();
				}
			}

			return false;
		}
		
		private void CreateFormattedReport(WordWriter w)
		{
			w.Clear();
			w.SetFont(FontFace.Arial, 22);
			w.StartParagraph(AlignmentType.Center);
			w.Bold = true;
			w.WriteLine(ProductInfo.ReportTitle);
			w.EndParagraph();
			w.FontSize = 14;
			w.WriteLine(ResourceStrings.Get(RESOURCES.REPORT_DATABASES));
			w.FontSize = 12;
			w.Break();

			string description1 = GetDescription1();
			w.WriteLine(description1);

			string description2 = GetDescription2();
			w.WriteLine(description2);
			string csTime = ResourceStrings.Get(RESOURCES.REPORT_TIME, CompareSession.Instance.DateA.ToString());
			w.WriteLine(csTime);
			w.Break();

			w.FontSize = 14;
			w.WriteLine(ResourceStrings.Get(RESOURCES.COMPARISON_SUMMARY));
			w.Break();
			w.Bold = false;
			w.FontSize = 12;
			// Column widths share the printable width. The middle column takes what is left after
			// the 3000 and 700 columns, so the margins and paper width decide the name column.
			int[] widths = new int[]{3000, (w.PaperWidth - w.MarginLeft - w.MarginRight - 3000 - 700), 700};
			
			FixedGrid grid = (FixedGrid)gridControl1.Grid;
			
			// Create AutoTable
			AutoTable atable = new Brilezo.WordReports.AutoTables.List4(widths, GetCheckedCount());
			// The heading and body font styles are captured from the writer's current font, so the
			// colour and bold state must be set before each CurrentFont read.
			w.FontColor = Color.White;
			w.Bold = true;
			ReportDom.FontStyle headingFontStyle = w.CurrentFont;
			w.FontColor = Color.Black;
			w.Bold = false;
			ReportDom.FontStyle normalText = w.CurrentFont;
			
			atable.Cell(0, 0).AddLabel(ResourceStrings.Get(RESOURCES.COLUMN_TYPE), headingFontStyle);
			atable.Cell(0, 1).AddLabel(ResourceStrings.Get(RESOURCES.COLUMN_NAME), headingFontStyle);
			atable.Cell(0, 2).AddLabel(ResourceStrings.Get(RESOURCES.COLUMN_STATUS), headingFontStyle);

			int r = 1;
			for (int i = 0 ; i < grid.RowCount ; i++)
			{
				CheckBoxCell checkbox = (CheckBoxCell)grid[3,i];
				if (!checkbox.Checked)
				{
					continue;
				}
				Difference diff = (Difference)grid[3, i].Tag;

				atable.Cell(r, 0).AddLabel(UiHelper.GetObjectTypeName(diff.DatabaseObjectType), normalText);
				// Bookmark names use the grid row index rather than the summary row, so they match
				// the bookmarks written in the per-object loop below, which skips the same
				// unchecked rows.
				atable.Cell(r, 1).AddHyperlink(("Object" + (i+1)), diff.Name, HyperlinkType.Bookmark, normalText);
				atable.Cell(r, 2).AddImage(GetDifferenceIcon(diff.Type));
				++r;
			}

			w.Table(atable.Table);

			w.Break();
			w.FontSize = 14;
			w.Bold = true;
			w.WriteLine(ResourceStrings.Get(RESOURCES.REPORT_OBJECTS));
			w.Bold = false;
			w.FontSize = 12;

			Work work = new Work();
			int actionWidth = 400;
			widths = new int[]{actionWidth, (w.PaperWidth - w.MarginLeft - w.MarginRight - actionWidth)};
			for (int i=0 ; i < grid.RowCount ; i++)
			{
				Difference diff = (Difference)grid[3, i].Tag;
				CheckBoxCell checkbox = (CheckBoxCell)grid[3,i];
				if (!checkbox.Checked)
				{
					continue;
				}

				w.Break();
				// The bookmark is the target of the summary hyperlink and has to use the same
				// "Object" + (i+1) name.
				w.Bookmark("Object" + (i+1));
				w.Bold = true;
				Regions regions1 = work.ScriptObject(diff.ObjectIn1, CompareSession.CurrentOptions);
				Regions regions2 = work.ScriptObject(diff.ObjectIn2, CompareSession.CurrentOptions);

				DiffHelper.ComparisonStrings comparisonStrings = CreateComparisonStrings(regions1, regions2);
				int strings = CountNumberOfStrings(comparisonStrings);

				Brilezo.WordReports.AutoTables.Simple3 objectListing = new Simple3(widths, strings);

				w.FontSize = 12;
				w.Bold = true;
				ReportDom.FontStyle eventType = w.CurrentFont;
				w.Bold = false;
				w.FontSize = 10;
				ReportDom.FontStyle eventText = w.CurrentFont;

				objectListing.Cell(0,0).AddImage(GetDifferenceIcon(diff.Type));
				objectListing.Cell(0,1).AddLabel(diff.DatabaseObjectType.ToString() + " " + diff.Name, eventType);

				int currentRow = 1;
				foreach(DiffHelper.ComparisonString cs in comparisonStrings)
				{
					ComparisonStringEntry entry = cs as ComparisonStringEntry;
					if (entry != null)
					{
						objectListing.Cell(currentRow, 0).AddImage(GetDifferenceIcon(entry.GetDifferenceType()));
						objectListing.Cell(currentRow, 1).AddLabel(entry.Text, eventType);
						++currentRow;
					}
						// Different strings
					else if (cs.Different)
					{
						// Both present
						if (cs.LeftStringPresent & cs.RightStringPresent)
						{
							objectListing.Cell(currentRow, 0).AddImage(GetDifferenceIcon(DifferenceType.Different));
							currentRow++;
						}
						if (cs.LeftStringPresent)
						{
							objectListing.Cell(currentRow, 0).AddImage(GetDifferenceIcon(DifferenceType.OnlyIn1));
							objectListing.Cell(currentRow, 1).AddLabel(cs.LeftString, eventText);
							currentRow++;
						}
						if (cs.RightStringPresent)
						{
							objectListing.Cell(currentRow, 0).AddImage(GetDifferenceIcon(DifferenceType.OnlyIn2));
							objectListing.Cell(currentRow, 1).AddLabel(cs.RightString, eventText);
							currentRow++;
						}
					}
						// Identical
					else
					{
						objectListing.Cell(currentRow, 0).AddImage(GetDifferenceIcon(DifferenceType.Equal));
						objectListing.Cell(currentRow, 1).AddLabel(cs.RightString, eventText);
						currentRow++;
					}
				}

				w.FontSize = 10;
				w.Table(objectListing.Table);
			}
		}

		private struct LineRange
		{
			public int StartLine;
			public int EndLine;
			public string RegionName;

			public LineRange(int startLine, int endLine, string name)
			{
				StartLine = startLine;
				EndLine = endLine;
				RegionName = name;
			}
		}

		/// <summary>
		/// The count sizes the summary table, so it includes the heading row as well as every
		/// checked row.
		/// </summary>
		private int GetCheckedCount()
		{
			FixedGrid grid = (FixedGrid)gridControl1.Grid;
			int count = 1; // One extra row for the table header
			for (int i = 0 ; i < grid.RowCount ; i++)
			{
				CheckBoxCell checkbox = (CheckBoxCell)grid[3,i];
				if (checkbox.Checked)
				{
					count++;
				}
			}
			return count;
		}
		
		/// <summary>
		/// Must match the number of rows CreateFormattedReport fills for each object, because the
		/// table is sized from this count before it is filled. Example: one header, one differing
		/// pair with both sides and one equal line gives 1 + 3 + 1 = 5 rows.
		/// </summary>
		private int CountNumberOfStrings(DiffHelper.ComparisonStrings comparisonStrings)
		{
			// We need an extra line for the title of the object
			int ret = 1;
			foreach (DiffHelper.ComparisonString cs in comparisonStrings)
			{
				ComparisonStringEntry entry = cs as ComparisonStringEntry;
				if (entry != null)
				{
					++ret;
				}
					// When there's a different string, we need both of the strings, and always one line for
					// the icon.
				else if (cs.Different)
				{
					if (cs.LeftStringPresent & cs.RightStringPresent)
					{
						++ret;
					}
					if (cs.LeftStringPresent)
					{
						++ret;
					}
					if (cs.RightStringPresent)
					{
						++ret;
					}
				}
					// When there are no difference we need one line for the normal string
				else
				{
					++ret;
				}
			}
			return ret;
		}

		/// <summary>
		/// Create comparison strings to for an object, ensure that linebreaks are correct
		/// </summary>
		private DiffHelper.ComparisonStrings CreateComparisonStrings(Regions regionsA, Regions regionsB)
		{
			// Combine the regions
			ArrayList listA = new ArrayList();
			ArrayList listB = new ArrayList();
			int i1 = 0;
			int i2 = 0;
			// Walks both region lists in step, pairing regions by name so the two scripts line up
			// side by side. Output lists always grow together, so listA and listB keep equal
			// length and a null marks a region missing on that side.
			while (i1 < regionsA.Count && i2 < regionsB.Count)
			{
				if (regionsA[i1].Name == regionsB[i2].Name)
				{
					listA.Add(regionsA[i1]);
					listB.Add(regionsB[i2]);
					++i1;
					++i2;
				}
				else
				{
					bool done = false;
					// Look for the i1 region in the rest of the i2 regions
					for (int j = i2 + 1 ; j < regionsB.Count; j++)
					{
						if (regionsA[i1].Name == regionsB[j].Name)
						{
							for (int k = i2; k < j; k++)
							{
								listB.Add(regionsB[k]);
								listA.Add(null);
							}
							i2 = j;
							done = true;
							break;
						}
					}
					if (!done)
					{
						// Look for the i2 region in the rest of the i1 regions
						for (int j = i1 + 1 ; j < regionsA.Count; j++)
						{
							if (regionsA[j].Name == regionsB[i2].Name)
							{
								for (int k = i1; k < j; k++)
								{
									listA.Add(regionsA[k]);
									listB.Add(null);
								}
								i1 = j;
								done = true;
								break;
							}
						}
					}
					// Neither name occurs further on, so the two regions are paired anyway and
					// their text is compared directly. Example: A = [x, y] and B = [z, y] pair x
					// with z, then y with y.
					if (!done)
					{
						listA.Add(regionsA[i1]);
						listB.Add(regionsB[i2]);
						++i1;
						++i2;
					}
				}
			}
            
			int i;
			// Dump any remaining regions from the actual object
			for (i=i1 ; i < regionsA.Count ; i++)
			{
				listA.Add(regionsA[i]);
				listB.Add(null);
			}
			// Dump any remaining regions from the compare object
			for ( i=i2 ; i < regionsB.Count ; i++)
			{
				listA.Add(null);
				listB.Add(regionsB[i]);
			}

			DiffHelper.ComparisonStrings comparisonStrings = new DiffHelper.ComparisonStrings();
            
			ArrayList displaySections = new ArrayList();

			// Each region pair becomes a header entry followed by the line-by-line comparison of
			// its text. The header is marked different when any compared line in the section
			// differs.
			for (int j=0 ; j < listA.Count ; j++)
			{
				int startLineNo = comparisonStrings.Count;

				ZalriLio.SQLCompare.Engine.Region regionA = (ZalriLio.SQLCompare.Engine.Region)listA[j];
				ZalriLio.SQLCompare.Engine.Region regionB = (ZalriLio.SQLCompare.Engine.Region)listB[j];
				
				string leftPartialString = null;
				string rightPartialString = null;

				string name = null;

				// When both regions exist the B name wins, but pairing by name means the two names
				// only differ in the fallback case above.
				if (regionA != null)
				{
					leftPartialString = regionA.ToString();
					name = regionA.Name;
				}
				if (regionB != null)
				{
					rightPartialString = regionB.ToString();
					name = regionB.Name;
				}

				//**************************************
				//* Now Compare the Strings 
				bool caseSensitive = (CompareSession.CurrentOptions & Options.CaseSensitiveObjectDefinition) != 0;
				bool ignoreWhiteSpace = (CompareSession.CurrentOptions & Options.IgnoreWhiteSpace) != 0;

				DiffHelper.ComparisonStrings comparisonStringsSection = DiffHelper.CompareStrings(leftPartialString, rightPartialString, caseSensitive, ignoreWhiteSpace);

				bool regionIsDifferent = false;
				foreach (DiffHelper.ComparisonString cs in comparisonStringsSection)
				{
					if (cs.Different)
					{
						regionIsDifferent = true;
						break;
					}
				}

				//******************************************
				//* Now pass out the regions as comparison strings
				if (regionA != null)
				{
					if (regionB != null)
					{
						if (regionIsDifferent)
						{
							comparisonStrings.Add(new ComparisonStringEntry("-- " + regionA.Name, "-- " + regionB.Name, true));
						}
						else
						{
							comparisonStrings.Add(new ComparisonStringEntry("-- " + regionA.Name, "-- " + regionB.Name, false));
						}
					}
					else
					{
						comparisonStrings.Add(new ComparisonStringEntry("-- " + regionA.Name, null));
					}
				}
				else
				{
					comparisonStrings.Add(new ComparisonStringEntry(null, "-- " + regionB.Name));
				}

				comparisonStrings.Append(comparisonStringsSection);

				int endLineNo = comparisonStrings.Count - 1;
				//********************************************

				// Regions can be empty, so the end line never precedes the start line
				if (endLineNo < startLineNo)
				{
					endLineNo = startLineNo;
				}
				displaySections.Add(new LineRange(startLineNo, endLineNo, name));
			}

			return comparisonStrings;
		}

		private void toolBar1_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			string tag = e.Button.Tag.ToString();
			switch (tag)
			{
				case "SelectAll":
					SelectAll(true);
					break;
				case "SelectNone":
					SelectAll(false);
					break;
				case "Identical":
				case "Different":
				case "Missing":
				case "Additional":
					// Store the sorting order and reset it, to make the sorting take over all rows
					// when having multiple sorting columns
					SortingObject so = gridControl1.SortingObject;
					PopulateGrid(FilterDifferences(CompareSession.Instance.Differences));
					gridControl1.SortingObject = so;
					break;
				default:
					// do nothing
					break;
			}
		}

		private void SelectAll(bool status)
		{
			FixedGrid grid = (FixedGrid)gridControl1.Grid;
			for (int i=0 ; i < grid.RowCount ; i++)
			{
				Difference difference = GetSelectedDifference(i);
				CheckBoxCell checkbox = (CheckBoxCell)grid[3,i];
				checkbox.Checked = status;
				// The cache is updated alongside the checkbox so the choice survives the next
				// filter rebuild.
				selectedCache[difference.Name] = status;
			}
			gridControl1.Invalidate();
		}

		private void SelectByType(DifferenceType type, bool status)
		{
			FixedGrid grid = (FixedGrid)gridControl1.Grid;
			for (int i=0 ; i < grid.RowCount ; i++)
			{
				Difference difference = (Difference)grid[3, i].Tag;
				if (difference.Type == type)
				{
					CheckBoxCell checkbox = (CheckBoxCell)grid[3,i];
					checkbox.Checked = status;
				}
			}
			gridControl1.Invalidate();
		}

		private Difference GetSelectedDifference(int index)
		{
			if (index == -1)
			{
				return null;
			}
			return (Difference)gridControl1.Grid[3, index].Tag;
		}

		private void gridControl1_GridCellSelected(object sender, System.EventArgs e)
		{
			GridCellSelectedEventArgs gcse = (GridCellSelectedEventArgs)e;
			Difference difference = GetSelectedDifference(gcse.Row);

			// Only clicks on the report column change the cached selection.
			if (gcse.Column == 3)
			{
				CheckBoxCell cbc = gcse.GridCell as CheckBoxCell;
				selectedCache[difference.Name] = cbc.Checked;
			}
		}

		/// <summary>
		/// Each toolbar toggle hides one difference type while it is not pushed: button 1 equal, 2
		/// different, 3 only in the first database, 4 only in the second.
		/// </summary>
		private ArrayList FilterDifferences(Differences needFiltering)
		{
			ArrayList filtered = new ArrayList();

			bool filteredIn;
			foreach (Difference diff in needFiltering)
			{
				filteredIn = true;
				if (diff.Type == DifferenceType.Different & !toolBarButton2.Pushed)
				{
					filteredIn = false;
				}

				if (diff.Type == DifferenceType.Equal & !toolBarButton1.Pushed)
				{
					filteredIn = false;
				}

				if (diff.Type == DifferenceType.OnlyIn1 & !toolBarButton3.Pushed)
				{
					filteredIn = false;
				}

				if (diff.Type == DifferenceType.OnlyIn2 & !toolBarButton4.Pushed)
				{
					filteredIn = false;
				}

				if (filteredIn)
				{
					filtered.Add(diff);
				}
			}

			return filtered;
		}

		/// <summary>
		/// Marks a region header line in the comparison output. Its Different flag comes from the
		/// constructor instead of the two strings, so a header shows whether any line in its region
		/// differs.
		/// </summary>
		private class ComparisonStringEntry : DiffHelper.ComparisonString
		{
			private bool isDifferent = false;

			public ComparisonStringEntry(string leftString, string rightString) : base(leftString, rightString)
			{
				// Intentionally left blank
			}

			public ComparisonStringEntry(string leftString, string rightString, bool different) : base(leftString, rightString)
			{
				this.isDifferent = different;
			}

			public override bool Different
			{
				get
				{
					return isDifferent;
				}
			}

			/// <summary>
			/// Different takes priority. Otherwise the type comes from which side has a string.
			/// </summary>
			public DifferenceType GetDifferenceType()
			{
				if (isDifferent)
				{
					return DifferenceType.Different;
				}

				if (LeftStringPresent & RightStringPresent)
				{
					return DifferenceType.Equal;
				}

				if (LeftStringPresent & !RightStringPresent)
				{
					return DifferenceType.OnlyIn1;
				}

				if (!LeftStringPresent & RightStringPresent)
				{
					return DifferenceType.OnlyIn2;
				}

				// Should never happen
				throw (new Exception("Unknown difference type"));
			}

			public string Text
			{
				get
				{
					if (LeftStringPresent)
					{
						return LeftString;
					}

					if (RightStringPresent)
					{
						return RightString;
					}

					// Should never happen
					throw (new Exception("No left or right string!"));
				}
			}
		}
	}
}
