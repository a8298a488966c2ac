using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalriLio.SQLPackager.UI
{
	/// <summary>
	/// The page the main window shows behind the package wizard: what the program does and links to
	/// start a new package, edit the current one or open a saved project.
	/// </summary>
	internal class StartPageForm : UserControl
	{
		private Label titleLabel = new Label();
		private Label textLabel = new Label();
		private FlowLayoutPanel linkPanel = new FlowLayoutPanel();

		public StartPageForm()
		{
			titleLabel.Font = new Font("Arial", 18, FontStyle.Bold);
			titleLabel.Location = new Point(30, 30);
			titleLabel.Size = new Size(500, 36);
			textLabel.Location = new Point(30, 80);
			textLabel.Size = new Size(500, 40);
			linkPanel.FlowDirection = FlowDirection.TopDown;
			linkPanel.Location = new Point(30, 130);
			linkPanel.Size = new Size(500, 120);
			Controls.Add(titleLabel);
			Controls.Add(textLabel);
			Controls.Add(linkPanel);
		}

		/// <summary>
		/// Fills the page; the links act on the main window of the running program.
		/// </summary>
		public void LoadPage()
		{
			titleLabel.Text = AppInfo.ProductName;
			textLabel.Text = "Packages the schema and data of a database as a program that creates or upgrades it.";
			linkPanel.Controls.Clear();
			AddLink("New package project", delegate { CurrentProject.Form.NewProject(); });
			AddLink("Edit the current project", delegate { CurrentProject.Form.EditProject(); });
			AddLink("Open a project", delegate { CurrentProject.Form.OpenProject(); });
		}

		private void AddLink(string text, EventHandler action)
		{
			LinkLabel link = new LinkLabel();
			link.AutoSize = true;
			link.Text = text;
			link.LinkClicked += delegate { action(this, EventArgs.Empty); };
			linkPanel.Controls.Add(link);
		}
	}
}
