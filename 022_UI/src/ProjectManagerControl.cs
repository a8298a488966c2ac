/*
 * Shows a collection of comparison projects as a sorted, owner-drawn list with 70-pixel rows. Each
 * row shows when the project was last compared and its two data sources, with icons and arrows
 * that follow the synchronization direction. Populate fills the list and keeps the collection so
 * drawing can tell which project is current. For each row, OnDrawItem first offers the row to the
 * primary draw handlers, then paints the background and frame, then offers the row to the
 * secondary handlers, and only then draws the text and images itself. Item-info handlers may
 * change the images chosen for a row before they are drawn.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Data;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

using ZalriLio.SQLTools.UI.MyComparisonProjects;
using Resources=ZalriLio.SQLTools.UI.MyComparisonProjects.Resources;
using DrawItemEventArgs=ZalriLio.SQLTools.UI.MyComparisonProjects.DrawItemEventArgs;
using DrawItemEventHandler=ZalriLio.SQLTools.UI.MyComparisonProjects.DrawItemEventHandler;

#region ProjectManagerControl

internal sealed class ProjectManagerControl : ProjectListBaseControl
{
	private System.ComponentModel.IContainer components = null;

	/// <summary>
	/// Collection last passed to Populate. Drawing compares each row's project with its Current, so
	/// this must be set before any row is drawn.
	/// </summary>
	private IProjectCollection m_ProjectCollection;
	private GetItemInfoEventHandler m_GetItemInfo;
	private DrawItemEventHandler m_PrimaryDrawItem;
	private DrawItemEventHandler m_SecondaryDrawItem;

	private Color m_Background = Color.FromArgb(0xff, 0xff, 0x8e);
	private Color m_ForeColor = Color.White;
	private Font m_HeadingFont = new Font("Tahoma", 8.25f, FontStyle.Italic);
	private Font m_NameFont = new Font("Tahoma", 8.25f);
	private Font m_StampFont = new Font("Tahoma", 8.25f, FontStyle.Bold);
	private Font m_BoldFont = new Font("Tahoma", 8.25f, FontStyle.Bold);
	/// <summary>
	/// Inset in pixels between a row's bounds and its painted frame. With the default of 5, the
	/// frame starts 20 pixels in from the left and 5 from the top.
	/// </summary>
	private int m_BorderWidth = 5;

	public ProjectManagerControl()
	{
		// This call is required by the Windows Form Designer.
		InitializeComponent();
	}

	#region Handlers

	/// <summary>
	/// Synchronized locks the instance for each add or remove, so registrations made at the same
	/// time on different threads do not drop a delegate from the combined chain.
	/// </summary>
	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddItemInfo(GetItemInfoEventHandler handler)
	{
		m_GetItemInfo += handler;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveItemInfo(GetItemInfoEventHandler handler)
	{
		m_GetItemInfo -= handler;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddPrimaryDrawItem(DrawItemEventHandler handler)
	{
		m_PrimaryDrawItem += handler;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemovePrimaryDrawItem(DrawItemEventHandler handler)
	{
		m_PrimaryDrawItem -= handler;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddSecondaryDrawItem(DrawItemEventHandler handler)
	{
		m_SecondaryDrawItem += handler;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveSecondaryDrawItem(DrawItemEventHandler handler)
	{
		m_SecondaryDrawItem -= handler;
	}

	#endregion

	#region Properties

	/// <summary>
	/// Hides the base Padding with a single int that sets the row inset read by OnDrawItem each
	/// time a row is drawn.
	/// </summary>
	public new int Padding
	{
		get
		{
			return m_BorderWidth;
		}
		set
		{
			m_BorderWidth = value;
		}
	}

	/// <summary>
	/// Null when nothing is selected or when the selected value is not an IProject.
	/// </summary>
	public IProject SelectedProject
	{
		get
		{
			return listBox.SelectedValue as IProject;
		}
	}

	public int ItemCount
	{
		get
		{
			return listBox.Items.Count;
		}
	}

	public Color HighlightColor
	{
		get
		{
			return m_Background;
		}
		set
		{
			m_Background = value;
		}
	}

	public Color ItemBackColor
	{
		get
		{
			return m_ForeColor;
		}
		set
		{
			m_ForeColor = value;
		}
	}

	public Font ItalicFont
	{
		get
		{
			return m_HeadingFont;
		}
		set
		{
			m_HeadingFont = value;
		}
	}

	public Font RegularFont
	{
		get
		{
			return m_NameFont;
		}
		set
		{
			m_NameFont = value;
		}
	}

	public Font BoldFont
	{
		get
		{
			return m_StampFont;
		}
		set
		{
			m_StampFont = value;
		}
	}

	public Font EmphasisFont
	{
		get
		{
			return m_BoldFont;
		}
		set
		{
			m_BoldFont = value;
		}
	}

	#endregion

	#region Events

	/// <summary>
	/// Keeps the list box at least 435 pixels wide: if its display area shrinks below that, it is
	/// widened back to 435 and keeps its height.
	/// </summary>
	private void this_Resize(object sender, EventArgs e)
	{
		if (listBox.DisplayRectangle.Width < 435)
			listBox.Size = new Size(435, listBox.Height);

		base.OnResize(e);
	}
	#endregion

	#region IDisposable Members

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

	#endregion

	#region IProjectManager members
	public override void Populate(IProjectCollection projectCollection)
	{
		// BeginUpdate and SuspendLayout hold off repainting and layout until all items are in;
		// they are released in reverse order below.
		listBox.BeginUpdate();
		listBox.SuspendLayout();
        listBox.Items.Clear();
		m_ProjectCollection = projectCollection;

		// The array is sized from Count, so Count must match the number of projects enumerated.
		// Array.Sort then orders them by the projects' own IComparable comparison and throws
		// InvalidOperationException if they do not implement it.
		IProject[] projs = new IProject[projectCollection.Count];

		int index = 0;

		foreach(IProject project in projectCollection)
		{
			projs[index] = project;
			index++;
		}

		Array.Sort(projs);

		listBox.Items.AddRange(projs);

		listBox.ResumeLayout();
		listBox.EndUpdate();

		// An empty collection leaves nothing selected, so SelectedProject returns null.
		if (listBox.Items.Count > 0)
			listBox.SelectedIndex = 0;
	}
	#endregion

	#region Component Designer generated code
	/// <summary> 
	/// Required method for Designer support - do not modify 
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
		((System.ComponentModel.ISupportInitialize)(this.listBox)).BeginInit();
		// 
		// m_listbox
		// 
		this.listBox.Name = "m_listbox";
		this.listBox.Resize += new System.EventHandler(this.this_Resize);
		// 
		// ProjectManager
		// 
		this.Name = "ProjectManager";
		this.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.OnMeasureItem);
		this.DrawItem += new DevExpress.XtraEditors.ListBoxDrawItemEventHandler(this.OnDrawItem);
		((System.ComponentModel.ISupportInitialize)(this.listBox)).EndInit();

	}
	#endregion


	#region Drawing

	/// <summary>
	/// Every row is 70 pixels high. While the control is narrower than 800 pixels, the item width
	/// is set to 800 to match the fixed-width columns drawn in OnDrawItem.
	/// </summary>
	private void OnMeasureItem(object sender, MeasureItemEventArgs e)
	{
		e.ItemHeight = 70;

		if(this.Width < 800)
			e.ItemWidth = 800;
	}

	private void OnDrawItem( object sender, ListBoxDrawItemEventArgs e )
	{
		// Insets the row bounds by the border width, plus room on the left for the selection
		// arrow. With a border of 5 and bounds (0,0,800,70), the frame becomes (20,5,770,65).
		Rectangle r = e.Bounds;
		r.X += this.m_BorderWidth + 15;
		r.Y += this.m_BorderWidth;
		r.Width -= 20 + ( 2 * this.m_BorderWidth );
		r.Height -= ( this.m_BorderWidth);

		Rectangle rect = new Rectangle(r.X, r.Y,
			r.Width,
			r.Height);
		Graphics g = e.Graphics;

		ListBoxItemCollection items = listBox.Items;

		// Painting for an empty list is marked handled without drawing anything.
		if(items.Count == 0)
		{
			e.Handled = true;
			return;
		}

		IProject proj = items[e.Index] as IProject;
		if(proj == null)
			// This should never happen. All items handed to this
			// delegate should be of IProject type. However, just to make sure...
			throw new Exception("Project cannot be null");

		int ixPadding = 20;
		int ixColumn1Width = 200;
		int ixGap = 0;
		int ixColumn2Width = 200;
		int ixTinyGap = 0;
		int ixImageGap = 0;
		int ixX = rect.X;

		bool isProjectSelected = this.SelectedIndices.Contains(e.Index);

		bool handled,
			innerAreaHandled;

		// Primary handlers may claim the whole row (handled) or only the area inside the frame
		// (innerAreaHandled). With no handlers, both come back false.
		OnDrawItem(proj, e.Graphics, e.Bounds, isProjectSelected,
			out handled,
			out innerAreaHandled);

		if(!handled && !innerAreaHandled)
		{
			// Projects with no synchronization direction, or syncing From1To2, get a white to
			// light-blue gradient. Any other direction gets light green to white.
			if(!(proj is ISynchronizationDirection) ||
				((ISynchronizationDirection) proj).SynchronizationDirection == ProjectSynchronizationDirection.From1To2)
			{
				using(LinearGradientBrush brush = new LinearGradientBrush(e.Bounds,
						  Visuals.ProjectWhite, Visuals.ProjectLightBlue, 0f))
				{
					brush.Blend = Visuals.BrushBlend;
					g.FillRectangle(brush, rect);
				}
			}
			else
			{
				using(LinearGradientBrush brush = new LinearGradientBrush(e.Bounds,
						   Visuals.ProjectLightGreen, Visuals.ProjectWhite, 0f))
				{
					brush.Blend = Visuals.BrushBlend;
					g.FillRectangle(brush, rect);
				}
			}
		}

		// The frame is drawn unless a primary handler claimed the whole row, even when it claimed
		// only the inner area.
		if(!handled)
		{
			if(isProjectSelected)
			{
				// Gold selection
				using(Pen border = new Pen(Visuals.ProjectGold, 3))
				using(Pen shadow = new Pen(Visuals.ProjectGrey, 2))
				{
					// The grey shadow is drawn first and 2 pixels larger, so the gold border
					// covers its top and left edges and the shadow shows along the bottom and
					// right.
					g.DrawRectangle(shadow, new Rectangle(rect.Left, rect.Top, rect.Width + 2, rect.Height + 2));
					g.DrawRectangle(border, rect);
				}

				// Row selection arrow
				g.FillPolygon(new SolidBrush(SystemColors.ControlDarkDark),
					new Point[] {new Point(e.Bounds.X + 6, e.Bounds.Y + 5), new Point(e.Bounds.X + 6, e.Bounds.Bottom - 4),
									 new Point(e.Bounds.X + 36, (e.Bounds.Bottom + e.Bounds.Top + 2)/2)});

				// The gold triangle sits one pixel up and left of the dark one, leaving the dark
				// one as a drop shadow. Both point right, from about x+5 to x+35, centred
				// vertically.
				g.FillPolygon(new SolidBrush(Visuals.ProjectGold),
					new Point[] {new Point(e.Bounds.X + 5, e.Bounds.Y + 5), new Point(e.Bounds.X + 5, e.Bounds.Bottom - 5),
									 new Point(e.Bounds.X + 35, (e.Bounds.Bottom + e.Bounds.Top)/2)});
			}
			else
			{
				using(Pen p = new Pen(Visuals.ProjectGrey, 1))
					g.DrawRectangle(p, rect);
			}
		}

		// The secondary call's results replace the primary ones, so only the secondary handlers
		// decide whether the default text and images below are drawn. With no secondary handler,
		// both flags are false.
		OnDrawItemInnerArea(proj, e.Graphics, e.Bounds, isProjectSelected,
			out handled,
			out innerAreaHandled);

		if(handled || innerAreaHandled)
		{
			e.Handled = true;
			return;
		}

		StringFormat sfText = new StringFormat();
		sfText.Alignment = StringAlignment.Near;
		sfText.LineAlignment = StringAlignment.Center;


		// Last compared
		ixX = ixX + ixPadding;
		// Columns are laid out left to right by advancing ixX. With rect.X at 20, the
		// last-compared column spans 40 to 240 and the left data-source text spans 240 to 440,
		// right-aligned toward the icons.
		Rectangle rectLastCompared = new Rectangle(ixX, rect.Y, ixColumn1Width, rect.Height);
		ixX = ixX + ixColumn1Width;

		// The currently open project shows a fixed label in its own colour instead of a date.
		if(proj != m_ProjectCollection.Current)
		{
			Brush brush2 = new SolidBrush(this.ForeColor);
			try
			{
				// A default DateTime means the project was never compared. Otherwise the date uses
				// the full date and short time pattern.
				if(proj.LastCompared == new DateTime())
					g.DrawString(Resources.GetString("ProjectManager.NeverCompared"), m_BoldFont, brush2, rectLastCompared, sfText);
				else
					g.DrawString(proj.LastCompared.ToString("f"), m_BoldFont, brush2, rectLastCompared, sfText);
			}
			finally
			{
				brush2.Dispose();
			}
		}
		else
		{
			using(Brush brush2 = new SolidBrush(Visuals.ProjectCurrentlyOpenTextColor))
				g.DrawString(Resources.GetString("ProjectManager.CurrentlyOpen"), m_BoldFont, brush2, rectLastCompared, sfText);
		}

		// Images
		var iteminfo = new GetItemInfoEventArgs(proj);
		// Default texts and images are filled in first, then item-info handlers may change them.
		// The texts drawn below are recomputed from the data sources, so only the handlers' images
		// reach the screen.
		iteminfo.DisplayTextLeft = GetItemInfoDataSourceText(proj.DataSource1);
		iteminfo.DisplayTextRight = GetItemInfoDataSourceText(proj.DataSource2);
		GetItemInfoImages(iteminfo);
		OnGetItemInfo(iteminfo);

		// First image
		ixX = ixX + ixGap;
		Rectangle rectText1 = new Rectangle(ixX, rect.Y, ixColumn2Width, rect.Height);
		ixX = ixX + ixColumn2Width;

		StringFormat sf2 = new StringFormat();
		sf2.Alignment = StringAlignment.Far;
		sf2.LineAlignment = StringAlignment.Center;
		sf2.Trimming = StringTrimming.EllipsisCharacter;
		sf2.FormatFlags |= StringFormatFlags.NoWrap;
		using(Brush brush2 = new SolidBrush(this.ForeColor))
		{
			g.DrawString(GetItemInfoDataSourceText(proj.DataSource1), m_NameFont, brush2, rectText1, sf2);
		}
		ixX = ixX + ixTinyGap;


		// The left image is centred vertically, while the arrows and right image sit 20 pixels
		// below the row top. If each image were 32 pixels wide, they would land at 440, 472, 504
		// (second arrow) and 536, with the right text from 568 to 768. The left, first-arrow and
		// right images must be set.
		g.DrawImage(iteminfo.LeftImage,
			new Rectangle(ixX, e.Bounds.Y+e.Bounds.Height/2-iteminfo.LeftImage.Height/2,
			iteminfo.LeftImage.Width, iteminfo.LeftImage.Height),
			0, 0, iteminfo.LeftImage.Width, iteminfo.LeftImage.Height, GraphicsUnit.Pixel);

		ixX = ixX + iteminfo.LeftImage.Width;
		ixX = ixX + ixImageGap;



		g.DrawImage(iteminfo.Arrow1Image,
			new Rectangle(ixX, e.Bounds.Y + 20, iteminfo.Arrow1Image.Width, iteminfo.Arrow1Image.Height),
			0, 0, iteminfo.Arrow1Image.Width, iteminfo.Arrow1Image.Height, GraphicsUnit.Pixel);

		ixX = ixX + iteminfo.Arrow1Image.Width;
		ixX = ixX + ixImageGap;

		// Only the second arrow is optional; it is null for projects with a synchronization
		// direction.
		if(iteminfo.Arrow2Image != null)
		{
			g.DrawImage(iteminfo.Arrow2Image,
				new Rectangle(ixX, e.Bounds.Y + 20, iteminfo.Arrow2Image.Width, iteminfo.Arrow2Image.Height),
				0, 0, iteminfo.Arrow2Image.Width, iteminfo.Arrow2Image.Height, GraphicsUnit.Pixel);
			ixX = ixX + iteminfo.Arrow2Image.Width;
			ixX = ixX + ixImageGap;
		}



		g.DrawImage(iteminfo.RightImage,
			new Rectangle(ixX, e.Bounds.Y + 20, iteminfo.RightImage.Width, iteminfo.RightImage.Height),
			0, 0, iteminfo.RightImage.Width, iteminfo.RightImage.Height, GraphicsUnit.Pixel);

		ixX = ixX + iteminfo.RightImage.Width;
		ixX = ixX + ixTinyGap;

		Rectangle rectText2 = new Rectangle(ixX, rect.Y, ixColumn2Width, rect.Height);
		ixX = ixX + ixColumn2Width;

		StringFormat sf3 = new StringFormat();
		sf3.Alignment = StringAlignment.Near;
		sf3.LineAlignment = StringAlignment.Center;
		sf3.Trimming = StringTrimming.EllipsisCharacter;
		sf3.FormatFlags |= StringFormatFlags.NoWrap;
		using(Brush brush2 = new SolidBrush(this.ForeColor))
		{
			g.DrawString(GetItemInfoDataSourceText(proj.DataSource2), m_NameFont, brush2, rectText2, sf3);
		}

		e.Handled = true;
	}


	/// <summary>
	/// Builds the label for a data source from its Type, and the source must implement the matching
	/// interface, or the cast gives null and the member access throws. A database named Sales on
	/// server sql01 becomes "SQL01\nSALES". File-based sources return the file name unchanged, and
	/// null or other types return an empty string.
	/// </summary>
	private string GetItemInfoDataSourceText(IDataSource source)
	{
		if(source == null)
			return String.Empty;

		IDatabaseSource db = source as IDatabaseSource;
		IServerSource server = source as IServerSource;
		ISnapshotSource snapshot = source as ISnapshotSource;
		IBackupSource backup = source as IBackupSource;
		IScriptSource script = source as IScriptSource;

		switch(source.Type)
		{
			case DataSourceType.Database:
				return (db.ServerName.ToUpper() + "\n" + db.DatabaseName.ToUpper());
			case DataSourceType.Server:
				return (server.ServerName.ToUpper());
			case DataSourceType.Snapshot:
				return (snapshot.FileName);
			case DataSourceType.Backup:
				return (backup.FileName);
			case DataSourceType.Script:
				return (script.FileName);
		}
		return String.Empty;
	}

	/// <summary>
	/// With no synchronization direction, both databases are active with arrows both ways. From2To1
	/// greys out the left side and shows one right arrow; any other direction greys out the right
	/// side and shows one left arrow. A side that is a server but not a database then gets the
	/// server icon, even over an inactive image.
	/// </summary>
	private void GetItemInfoImages(GetItemInfoEventArgs info)
	{
		Image image1, arrow1;
		Image arrow2 = null;
		Image image2;

		if(!(info.Project is ISynchronizationDirection))
		{
			image1 = Visuals.Images.LeftDatabase32;
			arrow1 = Visuals.Images.LeftArrow32;
			arrow2 = Visuals.Images.RightArrow32;
			image2 = Visuals.Images.RightDatabase32;
		}
		else
		{
			if(((ISynchronizationDirection) info.Project).SynchronizationDirection == ProjectSynchronizationDirection.From2To1)
			{
				image1 = Visuals.Images.InactiveDatabase32;
				arrow1 = Visuals.Images.RightArrow32;
				image2 = Visuals.Images.RightDatabase32;
			}
			else
			{
				image1 = Visuals.Images.LeftDatabase32;
				arrow1 = Visuals.Images.LeftArrow32;
				image2 = Visuals.Images.InactiveDatabase32;
			}
		}

		// Use different images if server only is present instead of databases.
		if(!(info.DataSource1 is IDatabaseSource) && info.DataSource1 is IServerSource)
			image1 = Visuals.Images.Server;

		if(!(info.DataSource2 is IDatabaseSource) && info.DataSource2 is IServerSource)
			image2 = Visuals.Images.Server;

		info.LeftImage = image1;
		info.RightImage = image2;
		info.Arrow1Image = arrow1;
		info.Arrow2Image = arrow2;
	}

	#endregion


	#region Events
	//
	// Custom drawing support for projects
	// 

	private GetItemInfoEventArgs OnGetItemInfo(GetItemInfoEventArgs e)
	{
		// Handlers work on the same args object, so their changes reach the caller; the same
		// object is returned either way.
		if(m_GetItemInfo != null)
		{
			m_GetItemInfo(this, e);
			return e;
		}
		return e;
	}

	/// <summary>
	/// Raises the primary draw event with a flag telling handlers whether the project is the
	/// collection's Current one, which needs Populate to have run.
	/// </summary>
	private void OnDrawItem(IProject project, Graphics graphics, Rectangle bounds,
		bool isSelected,
		out bool handled,
		out bool innerAreaHandled)
	{
		if(m_PrimaryDrawItem != null)
		{
			var e = new DrawItemEventArgs(project, graphics, bounds,
				(m_ProjectCollection.Current == project),
				isSelected);

			m_PrimaryDrawItem(this, e);

			handled = e.Handled;
			innerAreaHandled = e.HandledInnerArea;

			return;
		}

		handled = false;
		innerAreaHandled = false;
	}
	/// <summary>
	/// Same as the primary path, but for the secondary handlers, raised after the background and
	/// frame are painted.
	/// </summary>
	private void OnDrawItemInnerArea(IProject project, Graphics graphics, Rectangle bounds,
		bool isSelected,
		out bool handled,
		out bool innerAreaHandled)
	{
		if(m_SecondaryDrawItem != null)
		{
			var e = new DrawItemEventArgs(project, graphics, bounds,
				(m_ProjectCollection.Current == project),
				isSelected);

			m_SecondaryDrawItem(this, e);

			handled = e.Handled;
			innerAreaHandled = e.HandledInnerArea;

			return;
		}

		handled = false;
		innerAreaHandled = false;
	}
	#endregion


}
#endregion
