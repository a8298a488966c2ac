/*
 * Builds a WinForms control for choosing a SQL server, an authentication mode with optional user
 * name and password, and a database. The server and database combo boxes load lazily when opened,
 * on the Up/Down arrow keys, or from their context menus, through the overridable GetServerNames
 * and GetDatabaseNames. Each loaded list puts a shared refresh entry at index 0, and choosing that
 * entry forces a reload. After nearly every user change, UpdateControlsEnableState recomputes
 * which inputs are usable, and the change is reported through one of five events. Paired ignore
 * flags and last-selection fields coordinate a repopulation with the SelectedIndexChanged
 * handlers.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Resources;
using ZalriLio.SQLTools.UI.MyComparisonProjects;

namespace ZalriLio.SQLTools.UI
{
	/// <summary>
	/// Summary description for SelectDatabaseControlBase.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class SelectDatabaseControlBase : System.Windows.Forms.UserControl
	{
		protected TextBox txtUserName1;
		protected RadioButton optWindowsAuthentication1;
		protected ImageComboBox cboServer1;
		protected RadioButton optSQLAuthentication1;
		protected TextBox txtPassword1;
		protected ImageComboBox cboDatabase1;
        private ImageList imageList1;
		private System.ComponentModel.IContainer components;
        /// <summary>
        /// Database names from the last load that repopulated the list. Null means nothing has been
        /// loaded yet, or a load failed, so the next comparison always counts as a change.
        /// </summary>
        private string[] m_DatabaseNames = null;
		private ContextMenu contextMenu1;
		private MenuItem menuItem1;
        private MenuItem menuItem2;
		private ContextMenu contextMenu2;
        private MenuItem menuItem3;
        /// <summary>
        /// Server names from the last load that repopulated the list. Null forces the next
        /// GetServers call to repopulate.
        /// </summary>
        private string[] m_ServerNames = null;
        private ToolTip toolTip1;

        public event EventHandler ServerChanged = null;
        public event EventHandler AuthenticationModeChanged = null;
        public event EventHandler UsernameChanged = null;
        public event EventHandler PasswordChanged = null;
        public event EventHandler DatabaseChanged = null;

        /// <summary>
        /// One sentinel instance, wrapped in an ImageItem, sits at index 0 of both combo boxes. The
        /// code recognises it by type with "is RefreshItem", not by reference.
        /// </summary>
        private static readonly RefreshItem c_RefreshItem = new RefreshItem();

        private Label m_UsernameLabel;
        private Label m_PasswordLabel;
        /// <summary>
        /// Set to true only around Populate. If a SelectedIndexChanged event fires during the
        /// refill, its handler does not start another forced reload.
        /// </summary>
        private bool m_IgnoreServerChanged = false;
        private bool m_IgnoreDatabaseChanged = false;
        /// <summary>
        /// The last server item picked that was not the refresh entry. It is reselected after the
        /// refresh entry has triggered a reload.
        /// </summary>
        private object m_LastSelectedServer = null;
        private PictureBox m_ServerPictureBox;
        protected PictureBox m_DatabasePictureBox;
        private object m_LastSelectedDatabase = null;


        /// <summary>
        /// When false, the database combo and its picture are hidden, and State no longer requires
        /// a database name.
        /// </summary>
        private bool m_AllowSelectDatabase = true;
        public SelectDatabaseControlBase()
        {

            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            // Runs after InitializeComponent, so these localized texts replace whatever the
            // resources assigned to the two labels and two radio buttons.
            InitializeLocalizedText();
            // Each picture box is sized to exactly fit its shared image, overriding the size
            // loaded from resources.
            m_ServerPictureBox.Image = Visuals.Images.Server;
            m_ServerPictureBox.Width = Visuals.Images.Server.Width;
            m_ServerPictureBox.Height = Visuals.Images.Server.Height;
            m_DatabasePictureBox.Image = Visuals.Images.Database;
            m_DatabasePictureBox.Width = Visuals.Images.Database.Width;
            m_DatabasePictureBox.Height = Visuals.Images.Database.Height;
            
            // Enable / Disable controls
            UpdateControlsEnableState();
        }

        private void InitializeLocalizedText()
        {
            this.m_UsernameLabel.Text = Resources.GetString("SelectDatabaseControlBase.UserNameLabel.Text");
            this.m_PasswordLabel.Text = Resources.GetString("SelectDatabaseControlBase.PasswordLabel.Text");
            this.optWindowsAuthentication1.Text = Resources.GetString("SelectDatabaseControlBase.optWindowsAuthentication.Text");
            this.optSQLAuthentication1.Text = Resources.GetString("SelectDatabaseControlBase.optSQLAuthentication.Text");
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SelectDatabaseControlBase));
            this.txtUserName1 = new System.Windows.Forms.TextBox();
            this.m_UsernameLabel = new System.Windows.Forms.Label();
            this.optWindowsAuthentication1 = new System.Windows.Forms.RadioButton();
            this.cboServer1 = new ZalriLio.SQLTools.UI.ImageComboBox();
            this.contextMenu1 = new System.Windows.Forms.ContextMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.optSQLAuthentication1 = new System.Windows.Forms.RadioButton();
            this.txtPassword1 = new System.Windows.Forms.TextBox();
            this.m_PasswordLabel = new System.Windows.Forms.Label();
            this.cboDatabase1 = new ZalriLio.SQLTools.UI.ImageComboBox();
            this.contextMenu2 = new System.Windows.Forms.ContextMenu();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.m_ServerPictureBox = new System.Windows.Forms.PictureBox();
            this.m_DatabasePictureBox = new System.Windows.Forms.PictureBox();
            this.SuspendLayout();
            // 
            // txtUserName1
            // 
            this.txtUserName1.AccessibleDescription = resources.GetString("txtUserName1.AccessibleDescription");
            this.txtUserName1.AccessibleName = resources.GetString("txtUserName1.AccessibleName");
            this.txtUserName1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("txtUserName1.Anchor")));
            this.txtUserName1.AutoSize = ((bool)(resources.GetObject("txtUserName1.AutoSize")));
            this.txtUserName1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("txtUserName1.BackgroundImage")));
            this.txtUserName1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("txtUserName1.Dock")));
            this.txtUserName1.Enabled = ((bool)(resources.GetObject("txtUserName1.Enabled")));
            this.txtUserName1.Font = ((System.Drawing.Font)(resources.GetObject("txtUserName1.Font")));
            this.txtUserName1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("txtUserName1.ImeMode")));
            this.txtUserName1.Location = ((System.Drawing.Point)(resources.GetObject("txtUserName1.Location")));
            this.txtUserName1.MaxLength = ((int)(resources.GetObject("txtUserName1.MaxLength")));
            this.txtUserName1.Multiline = ((bool)(resources.GetObject("txtUserName1.Multiline")));
            this.txtUserName1.Name = "txtUserName1";
            this.txtUserName1.PasswordChar = ((char)(resources.GetObject("txtUserName1.PasswordChar")));
            this.txtUserName1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("txtUserName1.RightToLeft")));
            this.txtUserName1.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("txtUserName1.ScrollBars")));
            this.txtUserName1.Size = ((System.Drawing.Size)(resources.GetObject("txtUserName1.Size")));
            this.txtUserName1.TabIndex = ((int)(resources.GetObject("txtUserName1.TabIndex")));
            this.txtUserName1.Text = resources.GetString("txtUserName1.Text");
            this.txtUserName1.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("txtUserName1.TextAlign")));
            this.toolTip1.SetToolTip(this.txtUserName1, resources.GetString("txtUserName1.ToolTip"));
            this.txtUserName1.Visible = ((bool)(resources.GetObject("txtUserName1.Visible")));
            this.txtUserName1.WordWrap = ((bool)(resources.GetObject("txtUserName1.WordWrap")));
            this.txtUserName1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtUserName1_KeyUp);
            // 
            // m_UsernameLabel
            // 
            this.m_UsernameLabel.AccessibleDescription = resources.GetString("m_UsernameLabel.AccessibleDescription");
            this.m_UsernameLabel.AccessibleName = resources.GetString("m_UsernameLabel.AccessibleName");
            this.m_UsernameLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_UsernameLabel.Anchor")));
            this.m_UsernameLabel.AutoSize = ((bool)(resources.GetObject("m_UsernameLabel.AutoSize")));
            this.m_UsernameLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_UsernameLabel.Dock")));
            this.m_UsernameLabel.Enabled = ((bool)(resources.GetObject("m_UsernameLabel.Enabled")));
            this.m_UsernameLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_UsernameLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_UsernameLabel.Font")));
            this.m_UsernameLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_UsernameLabel.Image")));
            this.m_UsernameLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_UsernameLabel.ImageAlign")));
            this.m_UsernameLabel.ImageIndex = ((int)(resources.GetObject("m_UsernameLabel.ImageIndex")));
            this.m_UsernameLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_UsernameLabel.ImeMode")));
            this.m_UsernameLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_UsernameLabel.Location")));
            this.m_UsernameLabel.Name = "m_UsernameLabel";
            this.m_UsernameLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_UsernameLabel.RightToLeft")));
            this.m_UsernameLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_UsernameLabel.Size")));
            this.m_UsernameLabel.TabIndex = ((int)(resources.GetObject("m_UsernameLabel.TabIndex")));
            this.m_UsernameLabel.Text = resources.GetString("m_UsernameLabel.Text");
            this.m_UsernameLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_UsernameLabel.TextAlign")));
            this.toolTip1.SetToolTip(this.m_UsernameLabel, resources.GetString("m_UsernameLabel.ToolTip"));
            this.m_UsernameLabel.Visible = ((bool)(resources.GetObject("m_UsernameLabel.Visible")));
            // 
            // optWindowsAuthentication1
            // 
            this.optWindowsAuthentication1.AccessibleDescription = resources.GetString("optWindowsAuthentication1.AccessibleDescription");
            this.optWindowsAuthentication1.AccessibleName = resources.GetString("optWindowsAuthentication1.AccessibleName");
            this.optWindowsAuthentication1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("optWindowsAuthentication1.Anchor")));
            this.optWindowsAuthentication1.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("optWindowsAuthentication1.Appearance")));
            this.optWindowsAuthentication1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("optWindowsAuthentication1.BackgroundImage")));
            this.optWindowsAuthentication1.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("optWindowsAuthentication1.CheckAlign")));
            this.optWindowsAuthentication1.Checked = true;
            this.optWindowsAuthentication1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("optWindowsAuthentication1.Dock")));
            this.optWindowsAuthentication1.Enabled = ((bool)(resources.GetObject("optWindowsAuthentication1.Enabled")));
            this.optWindowsAuthentication1.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("optWindowsAuthentication1.FlatStyle")));
            this.optWindowsAuthentication1.Font = ((System.Drawing.Font)(resources.GetObject("optWindowsAuthentication1.Font")));
            this.optWindowsAuthentication1.Image = ((System.Drawing.Image)(resources.GetObject("optWindowsAuthentication1.Image")));
            this.optWindowsAuthentication1.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("optWindowsAuthentication1.ImageAlign")));
            this.optWindowsAuthentication1.ImageIndex = ((int)(resources.GetObject("optWindowsAuthentication1.ImageIndex")));
            this.optWindowsAuthentication1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("optWindowsAuthentication1.ImeMode")));
            this.optWindowsAuthentication1.Location = ((System.Drawing.Point)(resources.GetObject("optWindowsAuthentication1.Location")));
            this.optWindowsAuthentication1.Name = "optWindowsAuthentication1";
            this.optWindowsAuthentication1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("optWindowsAuthentication1.RightToLeft")));
            this.optWindowsAuthentication1.Size = ((System.Drawing.Size)(resources.GetObject("optWindowsAuthentication1.Size")));
            this.optWindowsAuthentication1.TabIndex = ((int)(resources.GetObject("optWindowsAuthentication1.TabIndex")));
            this.optWindowsAuthentication1.TabStop = true;
            this.optWindowsAuthentication1.Text = resources.GetString("optWindowsAuthentication1.Text");
            this.optWindowsAuthentication1.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("optWindowsAuthentication1.TextAlign")));
            this.toolTip1.SetToolTip(this.optWindowsAuthentication1, resources.GetString("optWindowsAuthentication1.ToolTip"));
            this.optWindowsAuthentication1.Visible = ((bool)(resources.GetObject("optWindowsAuthentication1.Visible")));
            this.optWindowsAuthentication1.CheckedChanged += new System.EventHandler(this.optWindowsAuthentication1_CheckedChanged);
            // 
            // cboServer1
            // 
            this.cboServer1.AccessibleDescription = resources.GetString("cboServer1.AccessibleDescription");
            this.cboServer1.AccessibleName = resources.GetString("cboServer1.AccessibleName");
            this.cboServer1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("cboServer1.Anchor")));
            this.cboServer1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cboServer1.BackgroundImage")));
            this.cboServer1.ContextMenu = this.contextMenu1;
            this.cboServer1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("cboServer1.Dock")));
            this.cboServer1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cboServer1.Enabled = ((bool)(resources.GetObject("cboServer1.Enabled")));
            this.cboServer1.Font = ((System.Drawing.Font)(resources.GetObject("cboServer1.Font")));
            this.cboServer1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("cboServer1.ImeMode")));
            this.cboServer1.IntegralHeight = ((bool)(resources.GetObject("cboServer1.IntegralHeight")));
            this.cboServer1.ItemHeight = ((int)(resources.GetObject("cboServer1.ItemHeight")));
            this.cboServer1.Location = ((System.Drawing.Point)(resources.GetObject("cboServer1.Location")));
            this.cboServer1.MaxDropDownItems = ((int)(resources.GetObject("cboServer1.MaxDropDownItems")));
            this.cboServer1.MaxDropDownWidth = 350;
            this.cboServer1.MaxLength = ((int)(resources.GetObject("cboServer1.MaxLength")));
            this.cboServer1.Name = "cboServer1";
            this.cboServer1.Padding = 3;
            this.cboServer1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("cboServer1.RightToLeft")));
            this.cboServer1.Size = ((System.Drawing.Size)(resources.GetObject("cboServer1.Size")));
            this.cboServer1.TabIndex = ((int)(resources.GetObject("cboServer1.TabIndex")));
            this.cboServer1.Text = resources.GetString("cboServer1.Text");
            this.toolTip1.SetToolTip(this.cboServer1, resources.GetString("cboServer1.ToolTip"));
            this.cboServer1.Visible = ((bool)(resources.GetObject("cboServer1.Visible")));
            this.cboServer1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cboServer1_KeyDown);
            this.cboServer1.DropDown += new System.EventHandler(this.cboServer1_DropDown);
            this.cboServer1.TextChanged += new System.EventHandler(this.cboServer1_TextChanged);
            this.cboServer1.SelectedIndexChanged += new System.EventHandler(this.cboServer1_SelectedIndexChanged);
            // 
            // contextMenu1
            // 
            this.contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                this.menuItem1});
            this.contextMenu1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("contextMenu1.RightToLeft")));
            // 
            // menuItem1
            // 
            this.menuItem1.Enabled = ((bool)(resources.GetObject("menuItem1.Enabled")));
            this.menuItem1.Index = 0;
            this.menuItem1.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem1.Shortcut")));
            this.menuItem1.ShowShortcut = ((bool)(resources.GetObject("menuItem1.ShowShortcut")));
            this.menuItem1.Text = resources.GetString("menuItem1.Text");
            this.menuItem1.Visible = ((bool)(resources.GetObject("menuItem1.Visible")));
            this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
            // 
            // optSQLAuthentication1
            // 
            this.optSQLAuthentication1.AccessibleDescription = resources.GetString("optSQLAuthentication1.AccessibleDescription");
            this.optSQLAuthentication1.AccessibleName = resources.GetString("optSQLAuthentication1.AccessibleName");
            this.optSQLAuthentication1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("optSQLAuthentication1.Anchor")));
            this.optSQLAuthentication1.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("optSQLAuthentication1.Appearance")));
            this.optSQLAuthentication1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("optSQLAuthentication1.BackgroundImage")));
            this.optSQLAuthentication1.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("optSQLAuthentication1.CheckAlign")));
            this.optSQLAuthentication1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("optSQLAuthentication1.Dock")));
            this.optSQLAuthentication1.Enabled = ((bool)(resources.GetObject("optSQLAuthentication1.Enabled")));
            this.optSQLAuthentication1.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("optSQLAuthentication1.FlatStyle")));
            this.optSQLAuthentication1.Font = ((System.Drawing.Font)(resources.GetObject("optSQLAuthentication1.Font")));
            this.optSQLAuthentication1.Image = ((System.Drawing.Image)(resources.GetObject("optSQLAuthentication1.Image")));
            this.optSQLAuthentication1.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("optSQLAuthentication1.ImageAlign")));
            this.optSQLAuthentication1.ImageIndex = ((int)(resources.GetObject("optSQLAuthentication1.ImageIndex")));
            this.optSQLAuthentication1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("optSQLAuthentication1.ImeMode")));
            this.optSQLAuthentication1.Location = ((System.Drawing.Point)(resources.GetObject("optSQLAuthentication1.Location")));
            this.optSQLAuthentication1.Name = "optSQLAuthentication1";
            this.optSQLAuthentication1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("optSQLAuthentication1.RightToLeft")));
            this.optSQLAuthentication1.Size = ((System.Drawing.Size)(resources.GetObject("optSQLAuthentication1.Size")));
            this.optSQLAuthentication1.TabIndex = ((int)(resources.GetObject("optSQLAuthentication1.TabIndex")));
            this.optSQLAuthentication1.Text = resources.GetString("optSQLAuthentication1.Text");
            this.optSQLAuthentication1.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("optSQLAuthentication1.TextAlign")));
            this.toolTip1.SetToolTip(this.optSQLAuthentication1, resources.GetString("optSQLAuthentication1.ToolTip"));
            this.optSQLAuthentication1.Visible = ((bool)(resources.GetObject("optSQLAuthentication1.Visible")));
            // 
            // txtPassword1
            // 
            this.txtPassword1.AccessibleDescription = resources.GetString("txtPassword1.AccessibleDescription");
            this.txtPassword1.AccessibleName = resources.GetString("txtPassword1.AccessibleName");
            this.txtPassword1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("txtPassword1.Anchor")));
            this.txtPassword1.AutoSize = ((bool)(resources.GetObject("txtPassword1.AutoSize")));
            this.txtPassword1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("txtPassword1.BackgroundImage")));
            this.txtPassword1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("txtPassword1.Dock")));
            this.txtPassword1.Enabled = ((bool)(resources.GetObject("txtPassword1.Enabled")));
            this.txtPassword1.Font = ((System.Drawing.Font)(resources.GetObject("txtPassword1.Font")));
            this.txtPassword1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("txtPassword1.ImeMode")));
            this.txtPassword1.Location = ((System.Drawing.Point)(resources.GetObject("txtPassword1.Location")));
            this.txtPassword1.MaxLength = ((int)(resources.GetObject("txtPassword1.MaxLength")));
            this.txtPassword1.Multiline = ((bool)(resources.GetObject("txtPassword1.Multiline")));
            this.txtPassword1.Name = "txtPassword1";
            this.txtPassword1.PasswordChar = ((char)(resources.GetObject("txtPassword1.PasswordChar")));
            this.txtPassword1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("txtPassword1.RightToLeft")));
            this.txtPassword1.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("txtPassword1.ScrollBars")));
            this.txtPassword1.Size = ((System.Drawing.Size)(resources.GetObject("txtPassword1.Size")));
            this.txtPassword1.TabIndex = ((int)(resources.GetObject("txtPassword1.TabIndex")));
            this.txtPassword1.Text = resources.GetString("txtPassword1.Text");
            this.txtPassword1.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("txtPassword1.TextAlign")));
            this.toolTip1.SetToolTip(this.txtPassword1, resources.GetString("txtPassword1.ToolTip"));
            this.txtPassword1.Visible = ((bool)(resources.GetObject("txtPassword1.Visible")));
            this.txtPassword1.WordWrap = ((bool)(resources.GetObject("txtPassword1.WordWrap")));
            this.txtPassword1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtPassword1_KeyUp);
            // 
            // m_PasswordLabel
            // 
            this.m_PasswordLabel.AccessibleDescription = resources.GetString("m_PasswordLabel.AccessibleDescription");
            this.m_PasswordLabel.AccessibleName = resources.GetString("m_PasswordLabel.AccessibleName");
            this.m_PasswordLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_PasswordLabel.Anchor")));
            this.m_PasswordLabel.AutoSize = ((bool)(resources.GetObject("m_PasswordLabel.AutoSize")));
            this.m_PasswordLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_PasswordLabel.Dock")));
            this.m_PasswordLabel.Enabled = ((bool)(resources.GetObject("m_PasswordLabel.Enabled")));
            this.m_PasswordLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_PasswordLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_PasswordLabel.Font")));
            this.m_PasswordLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_PasswordLabel.Image")));
            this.m_PasswordLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_PasswordLabel.ImageAlign")));
            this.m_PasswordLabel.ImageIndex = ((int)(resources.GetObject("m_PasswordLabel.ImageIndex")));
            this.m_PasswordLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_PasswordLabel.ImeMode")));
            this.m_PasswordLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_PasswordLabel.Location")));
            this.m_PasswordLabel.Name = "m_PasswordLabel";
            this.m_PasswordLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_PasswordLabel.RightToLeft")));
            this.m_PasswordLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_PasswordLabel.Size")));
            this.m_PasswordLabel.TabIndex = ((int)(resources.GetObject("m_PasswordLabel.TabIndex")));
            this.m_PasswordLabel.Text = resources.GetString("m_PasswordLabel.Text");
            this.m_PasswordLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_PasswordLabel.TextAlign")));
            this.toolTip1.SetToolTip(this.m_PasswordLabel, resources.GetString("m_PasswordLabel.ToolTip"));
            this.m_PasswordLabel.Visible = ((bool)(resources.GetObject("m_PasswordLabel.Visible")));
            // 
            // cboDatabase1
            // 
            this.cboDatabase1.AccessibleDescription = resources.GetString("cboDatabase1.AccessibleDescription");
            this.cboDatabase1.AccessibleName = resources.GetString("cboDatabase1.AccessibleName");
            this.cboDatabase1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("cboDatabase1.Anchor")));
            this.cboDatabase1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cboDatabase1.BackgroundImage")));
            this.cboDatabase1.ContextMenu = this.contextMenu2;
            this.cboDatabase1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("cboDatabase1.Dock")));
            this.cboDatabase1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cboDatabase1.Enabled = ((bool)(resources.GetObject("cboDatabase1.Enabled")));
            this.cboDatabase1.Font = ((System.Drawing.Font)(resources.GetObject("cboDatabase1.Font")));
            this.cboDatabase1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("cboDatabase1.ImeMode")));
            this.cboDatabase1.IntegralHeight = ((bool)(resources.GetObject("cboDatabase1.IntegralHeight")));
            this.cboDatabase1.ItemHeight = ((int)(resources.GetObject("cboDatabase1.ItemHeight")));
            this.cboDatabase1.Location = ((System.Drawing.Point)(resources.GetObject("cboDatabase1.Location")));
            this.cboDatabase1.MaxDropDownItems = ((int)(resources.GetObject("cboDatabase1.MaxDropDownItems")));
            this.cboDatabase1.MaxDropDownWidth = 350;
            this.cboDatabase1.MaxLength = ((int)(resources.GetObject("cboDatabase1.MaxLength")));
            this.cboDatabase1.Name = "cboDatabase1";
            this.cboDatabase1.Padding = 3;
            this.cboDatabase1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("cboDatabase1.RightToLeft")));
            this.cboDatabase1.Size = ((System.Drawing.Size)(resources.GetObject("cboDatabase1.Size")));
            this.cboDatabase1.TabIndex = ((int)(resources.GetObject("cboDatabase1.TabIndex")));
            this.cboDatabase1.Text = resources.GetString("cboDatabase1.Text");
            this.toolTip1.SetToolTip(this.cboDatabase1, resources.GetString("cboDatabase1.ToolTip"));
            this.cboDatabase1.Visible = ((bool)(resources.GetObject("cboDatabase1.Visible")));
            this.cboDatabase1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cboDatabase1_KeyDown);
            this.cboDatabase1.DropDown += new System.EventHandler(this.cboDatabase1_DropDown);
            this.cboDatabase1.TextChanged += new System.EventHandler(this.cboDatabase1_TextChanged);
            this.cboDatabase1.SelectedIndexChanged += new System.EventHandler(this.cboDatabase1_SelectedIndexChanged);
            this.cboDatabase1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.cboDatabase1_KeyUp);
            // 
            // contextMenu2
            // 
            this.contextMenu2.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                this.menuItem3});
            this.contextMenu2.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("contextMenu2.RightToLeft")));
            // 
            // menuItem3
            // 
            this.menuItem3.Enabled = ((bool)(resources.GetObject("menuItem3.Enabled")));
            this.menuItem3.Index = 0;
            this.menuItem3.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem3.Shortcut")));
            this.menuItem3.ShowShortcut = ((bool)(resources.GetObject("menuItem3.ShowShortcut")));
            this.menuItem3.Text = resources.GetString("menuItem3.Text");
            this.menuItem3.Visible = ((bool)(resources.GetObject("menuItem3.Visible")));
            this.menuItem3.Click += new System.EventHandler(this.menuItem3_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageSize = ((System.Drawing.Size)(resources.GetObject("imageList1.ImageSize")));
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // menuItem2
            // 
            this.menuItem2.Enabled = ((bool)(resources.GetObject("menuItem2.Enabled")));
            this.menuItem2.Index = -1;
            this.menuItem2.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem2.Shortcut")));
            this.menuItem2.ShowShortcut = ((bool)(resources.GetObject("menuItem2.ShowShortcut")));
            this.menuItem2.Text = resources.GetString("menuItem2.Text");
            this.menuItem2.Visible = ((bool)(resources.GetObject("menuItem2.Visible")));
            // 
            // m_ServerPictureBox
            // 
            this.m_ServerPictureBox.AccessibleDescription = resources.GetString("m_ServerPictureBox.AccessibleDescription");
            this.m_ServerPictureBox.AccessibleName = resources.GetString("m_ServerPictureBox.AccessibleName");
            this.m_ServerPictureBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_ServerPictureBox.Anchor")));
            this.m_ServerPictureBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_ServerPictureBox.BackgroundImage")));
            this.m_ServerPictureBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_ServerPictureBox.Dock")));
            this.m_ServerPictureBox.Enabled = ((bool)(resources.GetObject("m_ServerPictureBox.Enabled")));
            this.m_ServerPictureBox.Font = ((System.Drawing.Font)(resources.GetObject("m_ServerPictureBox.Font")));
            this.m_ServerPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("m_ServerPictureBox.Image")));
            this.m_ServerPictureBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_ServerPictureBox.ImeMode")));
            this.m_ServerPictureBox.Location = ((System.Drawing.Point)(resources.GetObject("m_ServerPictureBox.Location")));
            this.m_ServerPictureBox.Name = "m_ServerPictureBox";
            this.m_ServerPictureBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_ServerPictureBox.RightToLeft")));
            this.m_ServerPictureBox.Size = ((System.Drawing.Size)(resources.GetObject("m_ServerPictureBox.Size")));
            this.m_ServerPictureBox.SizeMode = ((System.Windows.Forms.PictureBoxSizeMode)(resources.GetObject("m_ServerPictureBox.SizeMode")));
            this.m_ServerPictureBox.TabIndex = ((int)(resources.GetObject("m_ServerPictureBox.TabIndex")));
            this.m_ServerPictureBox.TabStop = false;
            this.m_ServerPictureBox.Text = resources.GetString("m_ServerPictureBox.Text");
            this.toolTip1.SetToolTip(this.m_ServerPictureBox, resources.GetString("m_ServerPictureBox.ToolTip"));
            this.m_ServerPictureBox.Visible = ((bool)(resources.GetObject("m_ServerPictureBox.Visible")));
            // 
            // m_DatabasePictureBox
            // 
            this.m_DatabasePictureBox.AccessibleDescription = resources.GetString("m_DatabasePictureBox.AccessibleDescription");
            this.m_DatabasePictureBox.AccessibleName = resources.GetString("m_DatabasePictureBox.AccessibleName");
            this.m_DatabasePictureBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_DatabasePictureBox.Anchor")));
            this.m_DatabasePictureBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_DatabasePictureBox.BackgroundImage")));
            this.m_DatabasePictureBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_DatabasePictureBox.Dock")));
            this.m_DatabasePictureBox.Enabled = ((bool)(resources.GetObject("m_DatabasePictureBox.Enabled")));
            this.m_DatabasePictureBox.Font = ((System.Drawing.Font)(resources.GetObject("m_DatabasePictureBox.Font")));
            this.m_DatabasePictureBox.Image = ((System.Drawing.Image)(resources.GetObject("m_DatabasePictureBox.Image")));
            this.m_DatabasePictureBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_DatabasePictureBox.ImeMode")));
            this.m_DatabasePictureBox.Location = ((System.Drawing.Point)(resources.GetObject("m_DatabasePictureBox.Location")));
            this.m_DatabasePictureBox.Name = "m_DatabasePictureBox";
            this.m_DatabasePictureBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_DatabasePictureBox.RightToLeft")));
            this.m_DatabasePictureBox.Size = ((System.Drawing.Size)(resources.GetObject("m_DatabasePictureBox.Size")));
            this.m_DatabasePictureBox.SizeMode = ((System.Windows.Forms.PictureBoxSizeMode)(resources.GetObject("m_DatabasePictureBox.SizeMode")));
            this.m_DatabasePictureBox.TabIndex = ((int)(resources.GetObject("m_DatabasePictureBox.TabIndex")));
            this.m_DatabasePictureBox.TabStop = false;
            this.m_DatabasePictureBox.Text = resources.GetString("m_DatabasePictureBox.Text");
            this.toolTip1.SetToolTip(this.m_DatabasePictureBox, resources.GetString("m_DatabasePictureBox.ToolTip"));
            this.m_DatabasePictureBox.Visible = ((bool)(resources.GetObject("m_DatabasePictureBox.Visible")));
            // 
            // SelectDatabaseControlBase
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.m_DatabasePictureBox);
            this.Controls.Add(this.m_ServerPictureBox);
            this.Controls.Add(this.txtUserName1);
            this.Controls.Add(this.m_UsernameLabel);
            this.Controls.Add(this.optWindowsAuthentication1);
            this.Controls.Add(this.cboServer1);
            this.Controls.Add(this.optSQLAuthentication1);
            this.Controls.Add(this.txtPassword1);
            this.Controls.Add(this.m_PasswordLabel);
            this.Controls.Add(this.cboDatabase1);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "SelectDatabaseControlBase";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            this.toolTip1.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.ResumeLayout(false);

        }
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the designer's components container (image list and tool tip) is disposed here.
			// Child controls are left to base.Dispose.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
            }
			base.Dispose( disposing );
		}

        /// <summary>
        /// The servers ZalriLio.SQL.Shared finds; override this function to get others
        /// </summary>
        public virtual string[] GetServerNames(bool forceRefresh)
        {
            // The cache behaviour comes from the forceRefresh flag passed to the shared utility.
            // The menu and refresh-entry paths pass true; drop-down and arrow keys pass false.
            return ZalriLio.SQL.Shared.Utils.GetAvailableServers(forceRefresh);
        }

        /// <summary>
        /// The databases of the server through ZalriLio.SQL.Shared; a refused login throws
        /// </summary>
        public virtual string[] GetDatabaseNames(bool forceRefresh)
        {
            // Reads ServerName, UseIntegratedSecurity, UserName and Password from the controls at
            // the time of the call.
            return ZalriLio.SQL.Shared.Utils.GetDatabases(ServerName, UseIntegratedSecurity, UserName, Password, forceRefresh);
        }

        /// <summary>
        /// The database text is set first. Setting the server text then raises ServerChanged, and
        /// any subscriber already sees the new database name.
        /// </summary>
        public void Init(string serverName, string databaseName)
        {
            cboDatabase1.Text = databaseName;
            cboServer1.Text = serverName;            

            // Recomputes the enabled state once both values are in place. Setting
            // cboDatabase1.Text alone does not trigger this.
            UpdateControlsEnableState();
        }


        #region NewAccessors
        /// <summary>
        /// Validates the current state of the control
        /// </summary>
        public ValidState State
        {
            // Checks run in a fixed order and the first failure is returned: server, then database
            // (only if allowed), then user name (only under SQL authentication). The password is
            // never checked. For example, with SQL authentication, server "A", no database and no
            // user, the database check decides the result.
            get
            {
                if (ServerName.Length == 0)
                {
                    return ValidState.InvalidServerName;
                }
                else if (AllowSelectDatabase && DatabaseName.Length == 0)
                {
                    return ValidState.InvalidServerName;
                }
                else if (UsingSQLAuthentication && UserName.Length == 0)
                {
                    return ValidState.InvalidUsernamePassword;
                }

                return ValidState.Valid;
            }
        }
        #endregion

        #region Old Accessors
        public string ServerName
        {
            get
            {
                // The typed text is used when nothing is selected or when the refresh entry is
                // selected. Otherwise, text edited after picking wins. For example, picking "SRV1"
                // and then typing "SRV1\X" returns "SRV1\X".
                if ((cboServer1.SelectedItem == null) || (((ImageItem)cboServer1.SelectedItem).Value is RefreshItem))
                    return cboServer1.Text.Trim();
                else
                {
                    string serverName = cboServer1.SelectedItem.ToString().Trim();
                    string typedServerName = cboServer1.Text.Trim();
                    if (serverName != typedServerName)
                        return typedServerName;
                    return serverName;
                }
            }
        }

        public string UserName
        {
            get
            {
                return txtUserName1.Text.Trim();
            }
        }

        public string Password
        {
            get
            {
                // The password is trimmed like the other fields, so leading and trailing spaces
                // are never passed on.
                return txtPassword1.Text.Trim();
            }
        }

        public string DatabaseName
        {
            get
            {
                // Unlike ServerName, a real selected item takes priority over any differing typed
                // text.
                if ((cboDatabase1.SelectedItem == null) || (((ImageItem)cboDatabase1.SelectedItem).Value is RefreshItem))
                    return cboDatabase1.Text.Trim();
                else
                {
                    return cboDatabase1.SelectedItem.ToString().Trim();
                }
            }
        }

        public bool UseIntegratedSecurity
        {
            get
            {
                return optWindowsAuthentication1.Checked;
            }
        }
        public bool UsingSQLAuthentication
        {
            get
            {
                return optSQLAuthentication1.Checked;
            }
        }
        public bool AllowSelectDatabase
        {
            get
            {
                return m_AllowSelectDatabase;
            }
            set
            {
                m_AllowSelectDatabase = value;
                // This only hides the controls. The database combo can still be enabled by
                // UpdateControlsEnableState.
                cboDatabase1.Visible = m_AllowSelectDatabase;
                m_DatabasePictureBox.Visible = m_AllowSelectDatabase;
            }
        }

        /// <summary>
        /// The name of the program the control serves (SQL Compare, SQL Packager, ...).
        /// </summary>
        public string SQLProductName { get; set; }

        
        #endregion



        #region Control Changes

        private void UpdateControlsEnableState()
        {
            // Every input except the server combo also depends on a server being specified.
            bool controlEnabled = base.Enabled;
            bool userPassEnabled = (!optWindowsAuthentication1.Checked);
            cboServer1.Enabled = base.Enabled;

            bool serverSpecified = false;
            // A server counts as specified when a real item is selected, or, with no selection,
            // when the text is not blank. A selected refresh entry counts as no server.
            if (cboServer1.SelectedItem != null)
            {
                ImageItem imageItem = cboServer1.SelectedItem as ImageItem;
                if (imageItem.Value is RefreshItem == false)
                {
                    serverSpecified = true;
                }

            }
            else
            {
                serverSpecified = (cboServer1.Text != null) && (cboServer1.Text.Trim().Length > 0);
            }

            optWindowsAuthentication1.Enabled = controlEnabled && serverSpecified;
            optSQLAuthentication1.Enabled = controlEnabled && serverSpecified;

            m_UsernameLabel.Enabled = controlEnabled && userPassEnabled && serverSpecified;
            m_PasswordLabel.Enabled = controlEnabled && userPassEnabled && serverSpecified;
            txtUserName1.Enabled = controlEnabled && userPassEnabled && serverSpecified; 
            // The password box needs a non-blank user name. The database combo is enabled under
            // Windows authentication whenever a server is specified. Under SQL authentication it
            // is enabled only once a user name is typed, for example "sa".
            bool enablePassword = (txtUserName1.Text != null) && (txtUserName1.Text.Trim().Length > 0);
            txtPassword1.Enabled = controlEnabled && userPassEnabled && enablePassword && serverSpecified;
            cboDatabase1.Enabled = controlEnabled && serverSpecified && (!userPassEnabled || enablePassword);
        }

        private void RadioButtonCheckedChanged()
        {
            UpdateControlsEnableState();
            OnAuthenticationModeChanged();            
        }

        /// <summary>
        /// The comparison is element by element and order-sensitive, so the same names in a
        /// different order count as changed and cause a repopulation.
        /// </summary>
        bool IsServerNamesChanged(string[] newNames)
        {
            if (m_ServerNames == null) return true;
            if (m_ServerNames.Length != newNames.Length) return true;

            for(int i=0;i<m_ServerNames.Length;i++)
            {
                if (m_ServerNames[i] != newNames[i]) return true;
            }

            return false;
        }

        bool IsDatabaseNamesChanged(string[] newNames)
        {
            if (m_DatabaseNames == null) return true;
            if (m_DatabaseNames.Length != newNames.Length) return true;

            for(int i=0;i<m_DatabaseNames.Length;i++)
            {
                if (m_DatabaseNames[i] != newNames[i]) return true;
            }

            return false;
        }


        /// <summary>
        /// A blank server name makes the method return before any lookup. The typed text and
        /// selected index are captured before Populate can replace them.
        /// </summary>
        private void GetDatabases(bool forceRefresh)
        {
            try
            {
                if ((ServerName == null) || (ServerName.Trim().Length == 0))
                    return;
                
                string typedDatabaseName = cboDatabase1.Text;
                int currentDatabaseIndex = cboDatabase1.SelectedIndex;
                Cursor.Current = Cursors.WaitCursor;

                string[] databaseNames = GetDatabaseNames(forceRefresh);
                // Without a forced refresh, an identical list leaves the combo untouched, which
                // keeps the user's current selection and text.
                if (forceRefresh || IsDatabaseNamesChanged(databaseNames))
                {
                    ArrayList databaseList = new ArrayList(databaseNames);
                    // The refresh entry is always placed at index 0. The index checks below depend
                    // on this position.
                    databaseList.Insert(0, new ImageItem(c_RefreshItem, null));

                    m_IgnoreDatabaseChanged = true;
                    // Image slot 1 of imageList1 is the fallback when no shared 16-pixel database
                    // image is available.
                    Image databaseImage = imageList1.Images[1];
                    if (Visuals.Images.Database16 != null)
                    {
                        databaseImage = Visuals.Images.Database16;
                    }
                    cboDatabase1.Populate(databaseList, databaseImage);
                    m_IgnoreDatabaseChanged = false;
                    m_DatabaseNames = databaseNames;
                    // Index 0 means the refresh entry was active, so the first real database is
                    // selected if one exists. Otherwise typed text survives: index -1 with "Sales"
                    // typed ends with no selection and the text "Sales".
                    if (currentDatabaseIndex == 0)
                    {
                        if (cboDatabase1.Items.Count > 1) cboDatabase1.SelectedIndex = 1;                                                
                    }
                    else
                    {
                        cboDatabase1.SelectedItem = null;
                        cboDatabase1.Text = typedDatabaseName;
                    }
                }
            }
            catch (System.Data.Common.DbException ex)
            {
                // On a database error the list is reduced to the refresh entry alone. The cache is
                // cleared, so the next load always repopulates.
                cboDatabase1.Items.Clear();
                m_DatabaseNames = null;
                cboDatabase1.Items.Add(new ImageItem(c_RefreshItem, null));
                MessageBox.Show(this, ex.Message,  Resources.GetString("Error.Caption"), MessageBoxButtons.OK, MessageBoxIcon.Error);                
                UpdateControlsEnableState();
            }
            finally {
                // The cursor is reset on every exit path, including the early return for a blank
                // server.
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Same scheme as GetDatabases, for servers. On a DbException the existing list is left
        /// unchanged and only the message is shown.
        /// </summary>
        private void GetServers(bool forceRefresh)
        {
            try
            {
                string typedServerName = cboServer1.Text;
                int currentServerIndex = cboServer1.SelectedIndex;
                Cursor.Current = Cursors.WaitCursor;

                string[] serverNames = GetServerNames(forceRefresh);   
                if (forceRefresh || IsServerNamesChanged(serverNames))
                {
                    ArrayList serverList = new ArrayList(serverNames);
                    serverList.Insert(0, new ImageItem(c_RefreshItem, null));

                    m_IgnoreServerChanged = true;
                    // Image slot 0 of imageList1 is the fallback server image.
                    Image serverImage = imageList1.Images[0];
                    if (Visuals.Images.Server16 != null)
                    {
                        serverImage = Visuals.Images.Server16;
                    }
                    cboServer1.Populate(serverList, serverImage);
                    m_IgnoreServerChanged = false;

                    m_ServerNames = serverNames;

                    // This matches the database logic: leaving the refresh entry moves to the
                    // first real server, and any other state restores the typed text.
                    if (currentServerIndex == 0)
                    {
                        if (cboServer1.Items.Count > 1) cboServer1.SelectedIndex = 1;
                                              
                    }
                    else
                    {
                        cboServer1.SelectedItem = null;
                        cboServer1.Text = typedServerName;
                    }
                }
            }
            catch (System.Data.Common.DbException ex)
            {
                MessageBox.Show( this, ex.Message, Resources.GetString("Error.Caption"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        private void cboServer1_DropDown(object sender, System.EventArgs e)
        {
            // Opening the list asks for servers without forcing a refresh. The combo is refilled
            // only if the returned names differ.
            GetServers(false);
        }

        /// <summary>
        /// Up and Down change the selection without opening the list, so the list is loaded first.
        /// </summary>
        private void cboServer1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if ((e.KeyCode == Keys.Up) || (e.KeyCode == Keys.Down))
            {
                GetServers(false);
            }
        }

        private void cboDatabase1_DropDown(object sender, System.EventArgs e)
        {
            GetDatabases(false);
        }

        private void cboDatabase1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if ((e.KeyCode == Keys.Up) || (e.KeyCode == Keys.Down))
            {
                GetDatabases(false);
            }
        }

        /// <summary>
        /// This context-menu item on the server combo always forces a refresh and repopulation.
        /// </summary>
        private void menuItem1_Click(object sender, System.EventArgs e)
        {
            GetServers(true);
        }

        private void menuItem3_Click(object sender, System.EventArgs e)
        {
            GetDatabases(true);
        }

        /// <summary>
        /// Choosing the refresh entry reloads the servers and then reselects the previous real
        /// item, if there was one. ServerChanged is raised only for real selections.
        /// </summary>
        private void cboServer1_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            object selectedItem = cboServer1.SelectedItem;
            if ((selectedItem != null) && ((ImageItem)selectedItem).Value is RefreshItem)
            {                
                if (m_IgnoreServerChanged == false)
                {
                    GetServers(true);   
                    if (m_LastSelectedServer != null)
                    {
                        cboServer1.SelectedItem = m_LastSelectedServer;
                    }
                }
            }
            else
            {
                m_LastSelectedServer = cboServer1.SelectedItem;
                OnServerChanged();
            }
            
            UpdateControlsEnableState();
        }


        /// <summary>
        /// The enabled state and UsernameChanged follow key releases in this box. Its TextChanged
        /// event is not handled.
        /// </summary>
        private void txtUserName1_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            UpdateControlsEnableState();            
            OnUsernameChanged();
        }

        private void txtPassword1_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            UpdateControlsEnableState();
            OnPasswordChanged();
        }

        private void cboDatabase1_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            object selectedItem = cboDatabase1.SelectedItem;
            if ((selectedItem != null) && ((ImageItem)selectedItem).Value is RefreshItem)
            {
                if (m_IgnoreDatabaseChanged == false)
                {
                    GetDatabases(true);
                    if (m_LastSelectedDatabase != null)
                    {
                        cboDatabase1.SelectedItem = m_LastSelectedDatabase;
                    }
                }
            }
            else
            {
                m_LastSelectedDatabase = cboDatabase1.SelectedItem;
                OnDatabaseChanged();
            }
            UpdateControlsEnableState();
        }

        /// <summary>
        /// Raises DatabaseChanged for any text change, including typing and programmatic sets.
        /// Unlike the server box, the enabled state is not recomputed here.
        /// </summary>
        private void cboDatabase1_TextChanged(object sender, System.EventArgs e)
        {
            OnDatabaseChanged();
        }

        private void cboDatabase1_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {

        }

        /// <summary>
        /// Only the Windows radio button is hooked up. The two buttons share one container, so any
        /// switch of mode unchecks or checks this one, and the handler runs on every switch.
        /// </summary>
        private void optWindowsAuthentication1_CheckedChanged(object sender, EventArgs e)
        {
            RadioButtonCheckedChanged();
        }

        #endregion

        #region change event handlers

        /// <summary>
        /// Each On* method raises its event with this control as sender and EventArgs.Empty, only
        /// when there are subscribers.
        /// </summary>
        protected void OnServerChanged()
        {
            if (ServerChanged != null)
            {                
                ServerChanged(this, EventArgs.Empty);
            }
        }

        protected void OnAuthenticationModeChanged()
        {
            if (AuthenticationModeChanged != null)
            {
                AuthenticationModeChanged(this, EventArgs.Empty);
            }
        }

        protected void OnUsernameChanged()
        {
            if (UsernameChanged != null)
            {
                UsernameChanged(this, EventArgs.Empty);
            }
        }

        protected void OnPasswordChanged()
        {
            if (PasswordChanged != null)
            {
                PasswordChanged(this, EventArgs.Empty);
            }
        }

        protected void OnDatabaseChanged()
        {
            if (DatabaseChanged != null)
            {
                DatabaseChanged(this, EventArgs.Empty);
            }
        }
        #endregion

        /// <summary>
        /// Also fires when code sets Text, as Init and GetServers do, so those paths raise
        /// ServerChanged too.
        /// </summary>
        private void cboServer1_TextChanged(object sender, System.EventArgs e)
        {
            UpdateControlsEnableState();
            OnServerChanged();
        }

        
        /// <summary>
        /// Marker type for the refresh entry. Its ToString returns the localized refresh caption.
        /// </summary>
        private class RefreshItem
        {            
            public override string ToString()
            {
                return Resources.GetString("SelectDatabaseControlBase.Refresh.Text");
            }
        }

    }
}
