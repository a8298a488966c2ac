using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZalriLio.SQLTools.UI.MyComparisonProjects
{
	/// <summary>
	/// The project list of the My comparison projects dialog: the owner-drawn ProjectManagerControl
	/// under the names the dialog uses. DrawItemBackground is raised before a row's frame is drawn,
	/// DrawItemEx after it.
	/// </summary>
	internal class ProjectListView : UserControl
	{
		private ProjectManagerControl m_List;
		private string m_LeftHandTitleText = string.Empty;
		private string m_RightHandTitleText = string.Empty;

		public ProjectListView()
		{
			m_List = new ProjectManagerControl();
			m_List.Dock = DockStyle.Fill;
			Controls.Add(m_List);
		}

		public event DrawItemEventHandler DrawItemEx
		{
			add { m_List.AddSecondaryDrawItem(value); }
			remove { m_List.RemoveSecondaryDrawItem(value); }
		}

		public event DrawItemEventHandler DrawItemBackground
		{
			add { m_List.AddPrimaryDrawItem(value); }
			remove { m_List.RemovePrimaryDrawItem(value); }
		}

		public event GetItemInfoEventHandler GetItemInfo
		{
			add { m_List.AddItemInfo(value); }
			remove { m_List.RemoveItemInfo(value); }
		}

		public event ProjectEventHandler ProjectDoubleClicked
		{
			add { m_List.ProjectSelected += value; }
			remove { m_List.ProjectSelected -= value; }
		}

		public event ListChangedEventHandler ListChanged
		{
			add { m_List.ListChanged += value; }
			remove { m_List.ListChanged -= value; }
		}

		/// <summary>
		/// Lists the projects, newest comparison first, and selects the first.
		/// </summary>
		public void Populate(IProjectCollection projects)
		{
			m_List.Populate(projects);
		}

		public IProject SelectedProject
		{
			get { return m_List.SelectedProject; }
		}

		public int SelectedIndex
		{
			get { return m_List.SelectedIndex; }
			set { m_List.SelectedIndex = value; }
		}

		public object SelectedValue
		{
			get { return m_List.SelectedValue; }
			set { m_List.SelectedValue = value; }
		}

		public Color ListBoxBgColor
		{
			get { return m_List.ListBackColor; }
			set { m_List.ListBackColor = value; }
		}

		public Color ProjectColor
		{
			get { return m_List.ItemBackColor; }
			set { m_List.ItemBackColor = value; }
		}

		public Color SelectedColor
		{
			get { return m_List.HighlightColor; }
			set { m_List.HighlightColor = value; }
		}

		public Font DatabaseFont
		{
			get { return m_List.RegularFont; }
			set { m_List.RegularFont = value; }
		}

		public Font DateTimeFont
		{
			get { return m_List.EmphasisFont; }
			set { m_List.EmphasisFont = value; }
		}

		public Font NewProjectFont
		{
			get { return m_List.ItalicFont; }
			set { m_List.ItalicFont = value; }
		}

		public Font ServerFont
		{
			get { return m_List.BoldFont; }
			set { m_List.BoldFont = value; }
		}

		public string LeftHandTitleText
		{
			get { return m_LeftHandTitleText; }
			set { m_LeftHandTitleText = value; }
		}

		public string RightHandTitleText
		{
			get { return m_RightHandTitleText; }
			set { m_RightHandTitleText = value; }
		}

		/// <summary>
		/// The inset of each row's frame.
		/// </summary>
		public int SubControlPadding
		{
			get { return m_List.Padding; }
			set { m_List.Padding = value; }
		}
	}
}
