using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZalriLio.SQLTools.UI.MyComparisonProjects;

namespace ZalriLio.SQLTools.UI
{
	/// <summary>
	/// A list of files and folders, with buttons to add files (through an open-file dialog that uses
	/// Filter), add a folder and remove the selected entries. SupportFiles and SupportFolders show or
	/// hide the add buttons.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class SelectFilesFoldersControlBase : UserControl
	{
		private ListBox m_List;
		private FlowLayoutPanel m_ButtonPanel;
		private Button m_AddFile;
		private Button m_AddFolder;
		private Button m_Remove;
		private string m_Filter;
		private bool m_SupportFiles = true;
		private bool m_SupportFolders = true;

		public SelectFilesFoldersControlBase()
		{
			m_ButtonPanel = new FlowLayoutPanel();
			m_ButtonPanel.Dock = DockStyle.Top;
			m_ButtonPanel.AutoSize = true;
			m_AddFile = AddButton(Visuals.Images.AddFile16, "SelectFilesFolders.AddFile", new EventHandler(this.OnAddFile));
			m_AddFolder = AddButton(Visuals.Images.AddFolder16, "SelectFilesFolders.AddFolder", new EventHandler(this.OnAddFolder));
			m_Remove = AddButton(Visuals.Images.RemoveFileOrFolder16, "SelectFilesFolders.Remove", new EventHandler(this.OnRemove));
			m_List = new ListBox();
			m_List.Dock = DockStyle.Fill;
			m_List.IntegralHeight = false;
			m_List.HorizontalScrollbar = true;
			m_List.SelectionMode = SelectionMode.MultiExtended;
			Controls.Add(m_List);
			Controls.Add(m_ButtonPanel);
		}

		private Button AddButton(Image image, string textKey, EventHandler click)
		{
			Button button = new Button();
			button.Image = image;
			button.Text = Resources.GetString(textKey);
			button.TextImageRelation = TextImageRelation.ImageBeforeText;
			button.AutoSize = true;
			button.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			button.Click += click;
			m_ButtonPanel.Controls.Add(button);
			return button;
		}

		/// <summary>
		/// The filter of the open-file dialog.
		/// </summary>
		public string Filter
		{
			get { return m_Filter; }
			set { m_Filter = value; }
		}

		public bool SupportFiles
		{
			get { return m_SupportFiles; }
			set { m_SupportFiles = value; m_AddFile.Visible = value; }
		}

		public bool SupportFolders
		{
			get { return m_SupportFolders; }
			set { m_SupportFolders = value; m_AddFolder.Visible = value; }
		}

		/// <summary>
		/// The paths in the list, as strings.
		/// </summary>
		public ListBox.ObjectCollection Items
		{
			get { return m_List.Items; }
		}

		private void AddPath(string path)
		{
			if (!m_List.Items.Contains(path))
				m_List.Items.Add(path);
		}

		private void OnAddFile(object sender, EventArgs e)
		{
			using (OpenFileDialog dialog = new OpenFileDialog())
			{
				dialog.Filter = m_Filter;
				dialog.Multiselect = true;
				if (dialog.ShowDialog(this) == DialogResult.OK)
				{
					foreach (string fileName in dialog.FileNames)
						AddPath(fileName);
				}
			}
		}

		private void OnAddFolder(object sender, EventArgs e)
		{
			using (FolderBrowserDialog dialog = new FolderBrowserDialog())
			{
				if (dialog.ShowDialog(this) == DialogResult.OK)
					AddPath(dialog.SelectedPath);
			}
		}

		private void OnRemove(object sender, EventArgs e)
		{
			object[] selected = new object[m_List.SelectedItems.Count];
			m_List.SelectedItems.CopyTo(selected, 0);
			foreach (object path in selected)
				m_List.Items.Remove(path);
		}
	}
}
