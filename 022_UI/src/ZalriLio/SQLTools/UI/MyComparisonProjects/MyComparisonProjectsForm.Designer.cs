using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Columns;

namespace ZalriLio.SQLTools.UI.MyComparisonProjects
{
	/// <summary>
	/// Summary description for MyComparisonProjectsForm.
	/// </summary>
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class MyComparisonProjectsForm : BaseForm
	{

		#region designer stuff

		#region [ controls ]

		private DevExpress.XtraEditors.PanelControl m_panelTop;
		private DevExpress.XtraEditors.PanelControl panelControl2;
		private DevExpress.XtraEditors.PanelControl panelControl3;
		private DevExpress.XtraEditors.PanelControl panelControl4;
		private DevExpress.XtraEditors.PanelControl panelControl5;
		private DevExpress.XtraEditors.PanelControl m_panelLeft;
		private DevExpress.XtraEditors.PanelControl panelControl8;
		private ProjectListView m_Projects;

		#endregion

		#region [ event handling ]

		public event ProjectEventHandler CompareNow;
		public event GetItemInfoEventHandler GetItemInfo;
		public event DrawItemEventHandler DrawItem;
		public event DrawItemEventHandler DrawItemBackground;
		public event GetScriptInfoEventHandler GetScriptInfo;
		public event ProjectEventHandler EditClick;
		public event ProjectEventHandler DeleteClick;
		public event ProjectEventHandler NewClick;


		#endregion

		#endregion


		private SimpleButton m_btnDelete;
		private SimpleButton m_btnEdit;
		private SimpleButton m_btnCompareNow;
		private SimpleButton m_btnNew;
		private IProjectCollection m_projects;
		private IProjectFactory m_projectFactory;
		private SimpleButton m_btnClose;
		private PictureBox pictureBox1;
		private IDataSourceFactory m_dataSourceFactory;

		private System.ComponentModel.Container components = null;



		/// <summary>
		/// Initialises the comparison project form.
		/// </summary>
		/// <param name="projects">A collection of IProject objects.</param>
		/// <param name="projectFactory">A class that implements IProjectFactory.</param>
		/// <param name="dataSourceFactory">A class that implements IDataSourceFactory.</param>
		public MyComparisonProjectsForm(IProjectCollection projects,
			IProjectFactory projectFactory,
			IDataSourceFactory dataSourceFactory
			)
		{
			InitializeComponent();

			LoadStrings();

			// we want a matching back color to draw behind the new project title.
			m_Projects.BackColor = Visuals.ProjectDialogBackColor;
			m_Projects.ListBoxBgColor		= Visuals.ProjectBackColor;
			m_Projects.ProjectColor			= Visuals.ProjectColor;
			m_Projects.SelectedColor		= Visuals.ProjectSelectedColor;

			m_btnNew.Image		= Visuals.Images.NewProject;
			m_btnDelete.Image	= this.CreateCompatibleBitmap(Visuals.Images.DeleteProject);

			m_projects = projects;
			m_projectFactory = projectFactory;
			m_dataSourceFactory = dataSourceFactory;

			this.m_Projects.DrawItemEx += new DrawItemEventHandler(this.MyComparisonProjectsForm_DrawItem);
			this.m_Projects.GetItemInfo += new GetItemInfoEventHandler(this.MyComparisonProjectsForm_GetItemInfo);
			
			this.m_Projects.DrawItemBackground +=new DrawItemEventHandler(m_Projects_DrawItemBackground);

			m_Projects.Populate(projects);

		}

		protected Image CreateCompatibleBitmap(Image image)
		{
			Graphics graph = Graphics.FromHwnd(this.Handle);
			Image newImage = new Bitmap(image.Width, image.Height, graph);

			graph.Dispose();
			
			graph = Graphics.FromImage(newImage);
			
			graph.DrawImage(image, new Rectangle(0,0,image.Width,image.Height));
			graph.Dispose();
			
			return newImage;
		}
		

		protected virtual void LoadStrings()
		{
			this.Text = Resources.GetString("Caption");

			this.m_btnCompareNow.Text = Resources.GetString("btnCompareNow.Text");
			this.m_btnEdit.Text = Resources.GetString("btnEdit.Text");
			this.m_btnDelete.Text = Resources.GetString("btnDelete.Text");
			this.m_btnNew.Text = Resources.GetString("btnNew.Text");
			this.m_btnClose.Text = Resources.GetString("btnClose.Text");
		}


		/// <summary>
		/// Cleanup any resources being used.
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_panelTop = new DevExpress.XtraEditors.PanelControl();
			this.m_panelLeft = new DevExpress.XtraEditors.PanelControl();
			this.m_Projects = new ProjectListView();
			this.panelControl5 = new DevExpress.XtraEditors.PanelControl();
			this.m_btnClose = new DevExpress.XtraEditors.SimpleButton();
			this.m_btnCompareNow = new DevExpress.XtraEditors.SimpleButton();
			this.panelControl4 = new DevExpress.XtraEditors.PanelControl();
			this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
			this.panelControl3 = new DevExpress.XtraEditors.PanelControl();
			this.panelControl8 = new DevExpress.XtraEditors.PanelControl();
			this.m_btnDelete = new DevExpress.XtraEditors.SimpleButton();
			this.m_btnEdit = new DevExpress.XtraEditors.SimpleButton();
			this.m_btnNew = new DevExpress.XtraEditors.SimpleButton();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.m_panelTop)).BeginInit();
			this.m_panelTop.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_panelLeft)).BeginInit();
			this.m_panelLeft.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelControl5)).BeginInit();
			this.panelControl5.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelControl4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl3)).BeginInit();
			this.panelControl3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelControl8)).BeginInit();
			this.panelControl8.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_panelTop
			// 
			this.m_panelTop.Appearance.BackColor = System.Drawing.SystemColors.Control;
			this.m_panelTop.Appearance.BackColor2 = System.Drawing.SystemColors.Control;
			this.m_panelTop.Appearance.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			this.m_panelTop.Appearance.Options.UseBackColor = true;
			this.m_panelTop.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
			this.m_panelTop.Controls.Add(this.m_panelLeft);
			this.m_panelTop.Controls.Add(this.panelControl5);
			this.m_panelTop.Controls.Add(this.panelControl4);
			this.m_panelTop.Controls.Add(this.panelControl2);
			this.m_panelTop.Controls.Add(this.panelControl3);
			this.m_panelTop.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_panelTop.Location = new System.Drawing.Point(0, 0);
			this.m_panelTop.Name = "panelControl1";
			this.m_panelTop.Size = new System.Drawing.Size(832, 470);
			this.m_panelTop.TabIndex = 0;
			this.m_panelTop.Text = "panelControl1";
			// 
			// m_panelLeft
			// 
			this.m_panelLeft.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
			this.m_panelLeft.Controls.Add(this.m_Projects);
			this.m_panelLeft.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_panelLeft.Location = new System.Drawing.Point(17, 65);
			this.m_panelLeft.Name = "panelControl6";
			this.m_panelLeft.Size = new System.Drawing.Size(798, 356);
			this.m_panelLeft.TabIndex = 6;
			this.m_panelLeft.Text = "panelControl6";
			// 
			// m_Projects
			// 
			this.m_Projects.BackColor = System.Drawing.Color.Silver;
			this.m_Projects.DatabaseFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.m_Projects.DateTimeFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.m_Projects.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_Projects.LeftHandTitleText = "";
			this.m_Projects.ListBoxBgColor = System.Drawing.Color.FromArgb(((System.Byte)(221)), ((System.Byte)(221)), ((System.Byte)(221)));
			this.m_Projects.Location = new System.Drawing.Point(1, 1);
			this.m_Projects.Name = "m_ProjectManager";
			this.m_Projects.NewProjectFont = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_Projects.ProjectColor = System.Drawing.Color.White;
			this.m_Projects.RightHandTitleText = "";
			this.m_Projects.SelectedColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(142)));
			this.m_Projects.ServerFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_Projects.Size = new System.Drawing.Size(796, 354);
			this.m_Projects.SubControlPadding = 0;
			this.m_Projects.TabIndex = 1;
			this.m_Projects.ProjectDoubleClicked += new ProjectEventHandler(m_ProjectManager_DoubleClick);
			this.m_Projects.ListChanged += new System.ComponentModel.ListChangedEventHandler(m_ProjectManager_ProjectsChanged);
			// 
			// panelControl5
			// 
			this.panelControl5.Appearance.BackColor = System.Drawing.SystemColors.Control;
			this.panelControl5.Appearance.Options.UseBackColor = true;
			this.panelControl5.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.panelControl5.Controls.Add(this.m_btnClose);
			this.panelControl5.Controls.Add(this.m_btnCompareNow);
			this.panelControl5.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelControl5.Location = new System.Drawing.Point(17, 421);
			this.panelControl5.Name = "panelControl5";
			this.panelControl5.Size = new System.Drawing.Size(798, 48);
			this.panelControl5.TabIndex = 5;
			this.panelControl5.Text = "panelControl5";
			// 
			// m_btnClose
			// 
			this.m_btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.m_btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_btnClose.Location = new System.Drawing.Point(701, 8);
			this.m_btnClose.Name = "m_btnCancel";
			this.m_btnClose.Size = new System.Drawing.Size(96, 32);
			this.m_btnClose.TabIndex = 2;
			this.m_btnClose.Text = "btnCancel.Text";
			this.m_btnClose.Click += new System.EventHandler(this.m_btnClose_Click);
			// 
			// m_btnCompareNow
			// 
			this.m_btnCompareNow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.m_btnCompareNow.Location = new System.Drawing.Point(597, 8);
			this.m_btnCompareNow.Name = "m_btnCompareNow";
			this.m_btnCompareNow.Size = new System.Drawing.Size(96, 32);
			this.m_btnCompareNow.TabIndex = 1;
			this.m_btnCompareNow.Text = "btnCompareNow.Text";
			this.m_btnCompareNow.Click += new System.EventHandler(this.m_btnCompareNow_Click);
			// 
			// panelControl4
			// 
			this.panelControl4.Appearance.BackColor = System.Drawing.SystemColors.Control;
			this.panelControl4.Appearance.BackColor2 = System.Drawing.SystemColors.Control;
			this.panelControl4.Appearance.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			this.panelControl4.Appearance.Options.UseBackColor = true;
			this.panelControl4.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.panelControl4.Dock = System.Windows.Forms.DockStyle.Right;
			this.panelControl4.Location = new System.Drawing.Point(815, 65);
			this.panelControl4.Name = "panelControl4";
			this.panelControl4.Size = new System.Drawing.Size(16, 404);
			this.panelControl4.TabIndex = 4;
			this.panelControl4.Text = "panelControl4";
			// 
			// panelControl2
			// 
			this.panelControl2.Appearance.BackColor = System.Drawing.SystemColors.Control;
			this.panelControl2.Appearance.BackColor2 = System.Drawing.SystemColors.Control;
			this.panelControl2.Appearance.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			this.panelControl2.Appearance.Options.UseBackColor = true;
			this.panelControl2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.panelControl2.Dock = System.Windows.Forms.DockStyle.Left;
			this.panelControl2.Location = new System.Drawing.Point(1, 65);
			this.panelControl2.Name = "panelControl2";
			this.panelControl2.Size = new System.Drawing.Size(16, 404);
			this.panelControl2.TabIndex = 2;
			this.panelControl2.Text = "panelControl2";
			// 
			// panelControl3
			// 
			this.panelControl3.Appearance.BackColor = System.Drawing.SystemColors.Control;
			this.panelControl3.Appearance.BackColor2 = System.Drawing.SystemColors.Control;
			this.panelControl3.Appearance.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			this.panelControl3.Appearance.Options.UseBackColor = true;
			this.panelControl3.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.panelControl3.Controls.Add(this.panelControl8);
			this.panelControl3.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelControl3.Location = new System.Drawing.Point(1, 1);
			this.panelControl3.Name = "panelControl3";
			this.panelControl3.Size = new System.Drawing.Size(830, 64);
			this.panelControl3.TabIndex = 3;
			this.panelControl3.Text = "panelControl3";
			// 
			// panelControl8
			// 
			this.panelControl8.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.panelControl8.Appearance.Options.UseBackColor = true;
			this.panelControl8.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.panelControl8.Controls.Add(this.m_btnDelete);
			this.panelControl8.Controls.Add(this.m_btnEdit);
			this.panelControl8.Controls.Add(this.m_btnNew);
			this.panelControl8.Controls.Add(this.pictureBox1);
			this.panelControl8.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelControl8.Location = new System.Drawing.Point(0, 0);
			this.panelControl8.Name = "panelControl8";
			this.panelControl8.Size = new System.Drawing.Size(830, 64);
			this.panelControl8.TabIndex = 2;
			// 
			// m_btnDelete
			// 
			this.m_btnDelete.Location = new System.Drawing.Point(232, 16);
			this.m_btnDelete.Name = "m_btnDelete";
			this.m_btnDelete.Size = new System.Drawing.Size(96, 32);
			this.m_btnDelete.TabIndex = 3;
			this.m_btnDelete.Text = "btnDelete.Text";
			this.m_btnDelete.Click += new System.EventHandler(this.m_btnDelete_Click);
			// 
			// m_btnEdit
			// 
			this.m_btnEdit.Location = new System.Drawing.Point(120, 16);
			this.m_btnEdit.Name = "m_btnEdit";
			this.m_btnEdit.Size = new System.Drawing.Size(96, 32);
			this.m_btnEdit.TabIndex = 2;
			this.m_btnEdit.Text = "btnEdit.Text";
			this.m_btnEdit.Click += new System.EventHandler(this.m_btnEdit_Click);
			// 
			// m_btnNew
			// 
			this.m_btnNew.Location = new System.Drawing.Point(16, 16);
			this.m_btnNew.Name = "m_btnNew";
			this.m_btnNew.Size = new System.Drawing.Size(96, 32);
			this.m_btnNew.TabIndex = 4;
			this.m_btnNew.Text = "btnNew.Text";
			this.m_btnNew.Click += new System.EventHandler(this.m_btnNew_Click);
			// 
			// pictureBox1
			// 
			this.pictureBox1.BackColor = System.Drawing.Color.DimGray;
			this.pictureBox1.Location = new System.Drawing.Point(224, 16);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(1, 32);
			this.pictureBox1.TabIndex = 3;
			this.pictureBox1.TabStop = false;
			// 
			// MyComparisonProjectsForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.CancelButton = this.m_btnClose;
			this.ClientSize = new System.Drawing.Size(832, 470);
			this.Controls.Add(this.m_panelTop);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.MinimizeBox = false;
			this.Name = "MyComparisonProjectsForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Caption";
			((System.ComponentModel.ISupportInitialize)(this.m_panelTop)).EndInit();
			this.m_panelTop.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.m_panelLeft)).EndInit();
			this.m_panelLeft.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.panelControl5)).EndInit();
			this.panelControl5.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.panelControl4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl3)).EndInit();
			this.panelControl3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.panelControl8)).EndInit();
			this.panelControl8.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The m_btnNew_Click event handler.
		/// 
		/// Here we raise NewClick (which may cancel or supply the project),
		/// otherwise ask the project factory for a new project, and call EditProject.
		/// </summary>
		private void m_btnNew_Click(object sender, System.EventArgs e)
		{
			bool cancelled;
			IProject currentProject = this.OnNewClick(out cancelled);
			
			if (cancelled)
				return;
			
			if (currentProject == null)
				currentProject = this.m_projectFactory.Create();
			
			this.EditProject(currentProject);
		}

		private void m_btnCompareNow_Click(object sender, System.EventArgs e)
		{
			this.PublishAndExit(m_Projects.SelectedProject);
		}

		private void m_btnEdit_Click(object sender, System.EventArgs e)
		{

			IProject preEditProject = m_Projects.SelectedProject;

			if ( !OnEditClick(preEditProject) )
				return;

			
			this.EditProject(preEditProject);
		}

		private void EditProject(IProject project)
		{


			ProjectConfigurationForm f = new ProjectConfigurationForm(project, this.m_dataSourceFactory);

			f.AddScriptInfoHandler(new GetScriptInfoEventHandler(f_GetScriptInfo));

			DialogResult result = f.ShowDialog( this );
			if ( DialogResult.OK == result )
			{
				// accepted
				project = f.GetProject();

				if ( !this.m_projects.Contains( project ) )
					this.m_projects.Add( project );

				// save new project to disk.
				this.SaveToDisk( project );
				this.PublishAndExit( project );
			}
			else if ( DialogResult.Yes == result )
			{
				// accepted. 
				project = f.GetProject();

				// save new project to disk.
				this.SaveToDisk( project );

				if ( !this.m_projects.Contains( project ) )
					this.m_projects.Add( project );

				this.m_Projects.Populate( this.m_projects );
			}

			f.Dispose();
		}


		/// <summary>
		/// Saves a project to disk, correctly naming it.
		/// </summary>
		/// <param name="project">The project to save to disk.</param>
		private void SaveToDisk( IProject project )
		{
			string correctFilename = this.m_projectFactory.GetNewProjectFileName( project );

			if ( project.IsNewProject )
				project.FileName = correctFilename;
			else
			{
				// the filename may have changed in the UI.
				if ( project.FileName != correctFilename )
				{
					try
					{
						if( System.IO.File.Exists( project.FileName ) )
							System.IO.File.Delete( project.FileName );
						
						project.FileName = correctFilename;
					}
					catch(Exception)
					{
					}
				}
			}

			try
			{
				project.SaveToDisk( project.FileName );
			}
			catch( Exception ex )
			{
				UiHelper.ShowError( string.Format( Resources.GetString( "Error.SavingProject" ), project.FileName, ex.Message ) );
			}
		}


		private void m_btnDelete_Click(object sender, System.EventArgs e)
		{
			IProject selectedProject = m_Projects.SelectedProject;

			if ( !OnDeleteClick(selectedProject) )
				return;

			if ( !selectedProject.IsNewProject )
				System.IO.File.Delete( selectedProject.FileName );

			m_projects.Remove( selectedProject );
			
			m_Projects.SelectedIndex = -1;
			m_Projects.Populate( this.m_projects );
		}


		/// <summary>
		/// Saves, exits and publishes the project (called when the 
		/// user selects compare and the project is saved on exit).
		/// </summary>
		/// <param name="project"></param>
		private void PublishAndExit( IProject project )
		{
			if ( !this.PreCompare(project) )
				return;

			project.LastCompared = DateTime.Now;
			this.SaveToDisk( project );
			this.DialogResult = DialogResult.OK;
			this.Close();
		}


		private void m_ProjectManager_ProjectsChanged(object sender, System.ComponentModel.ListChangedEventArgs e)
		{
			if ( this.m_projects.Count == 0 )
			{
				this.m_btnDelete.Enabled = false;
				this.m_btnCompareNow.Enabled = false;
				this.m_btnEdit.Enabled = false;
			}
			else
			{
				this.m_btnDelete.Enabled = true;
				this.m_btnCompareNow.Enabled = true;
				this.m_btnEdit.Enabled = true;
			}
		}

		private void m_ProjectManager_DoubleClick(object sender, ProjectEventArgs e)
		{
			this.m_Projects.SelectedValue = e.Project;
			this.EditProject( this.m_Projects.SelectedProject );
		}

		private bool PreCompare(IProject project)
		{
			if ( this.CompareNow != null )
			{
				ProjectEventArgs ev = new ProjectEventArgs( project );
				this.CompareNow( this, ev );
				return !ev.Cancel;
			}

			return true; // no event handler, so nothing vetoed 
		}
		
		private bool OnDeleteClick(IProject project)
		{
			if ( this.DeleteClick != null )
			{
				ProjectEventArgs ev = new ProjectEventArgs( project );
				this.DeleteClick(this,ev);
				return !ev.Cancel;
			}

			return true; // no event handler, so nothing vetoed 
		}

		private bool OnEditClick(IProject project)
		{
			if ( this.EditClick != null )
			{
				ProjectEventArgs ev = new ProjectEventArgs( project );
				this.EditClick(this,ev);
				return !ev.Cancel;
			}

			return true; // no event handler, so nothing vetoed 
		}

		private IProject OnNewClick(out bool cancelled)
		{
			if ( this.NewClick != null )
			{
				ProjectEventArgs ev = new ProjectEventArgs( null );
				this.NewClick(this,ev);
				cancelled = ev.Cancel;
				return ev.Project;
			}

			cancelled= false;
			return null;
		}

		private void MyComparisonProjectsForm_DrawItem(object sender, DrawItemEventArgs e)
		{
			if(this.DrawItem!=null)
				this.DrawItem(this,e);
		}

		private void MyComparisonProjectsForm_GetItemInfo(object sender, GetItemInfoEventArgs e)
		{
			if(this.GetItemInfo!=null)
				this.GetItemInfo(this,e);
		}

		private void m_Projects_DrawItemBackground(object sender, DrawItemEventArgs e)
		{
			if(this.DrawItemBackground!=null)
				this.DrawItemBackground(this,e);
		}

		private void f_GetScriptInfo(object sender, GetScriptInfoEventArgs e)
		{
			if(this.GetScriptInfo!=null)
				this.GetScriptInfo(this,e);
		}

		private void m_btnClose_Click(object sender, EventArgs e)
		{
			
		}

	}

	/// <summary>
	/// Used by ProjectEventHandler.
	/// </summary>
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class ProjectEventArgs : EventArgs
	{
		private IProject m_project;
		private bool m_cancel;

		public ProjectEventArgs( IProject project )
		{
			m_project = project;
		}

		public IProject Project { get { return m_project; } set { m_project = value; } }
		public bool Cancel { get { return m_cancel; } set { m_cancel = value; } }
	}
}
