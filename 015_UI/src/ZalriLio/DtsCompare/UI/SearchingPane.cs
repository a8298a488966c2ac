using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZalriLio.DtsCompare.UI
{
	/// <summary>
	/// Pane that shows a centred image while searching.
	/// </summary>
	public class SearchingPane : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.PictureBox pictureBox;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public SearchingPane() {
			this.InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SearchingPane));
			this.pictureBox = new PictureBox();
			this.SuspendLayout();
			// 
			// pictureBox
			// 
			this.pictureBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom)
				| AnchorStyles.Left)
				| AnchorStyles.Right));
			this.pictureBox.Image = ((Image)(resources.GetObject("pictureBox.Image")));
			this.pictureBox.Location = new Point(40, 48);
			this.pictureBox.Name = "pictureBox";
			this.pictureBox.Size = new Size(80, 50);
			this.pictureBox.SizeMode = PictureBoxSizeMode.AutoSize;
			this.pictureBox.TabIndex = 0;
			this.pictureBox.TabStop = false;
			// 
			// SearchingPane
			// 
			this.BackColor = System.Drawing.SystemColors.ControlLight;
			this.Controls.Add(this.pictureBox);
			this.Name = "SearchingPane";
			this.Size = new System.Drawing.Size(168, 144);
			this.Resize += new System.EventHandler(this.SearchingPane_Resize);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Handles window resizing
		/// </summary>
		private void SearchingPane_Resize(object sender, System.EventArgs e) {
			// Centres the image on every resize; the designer anchors would otherwise stretch its
			// position rather than centre it.
			this.pictureBox.Left = ((this.Width / 2) - (this.pictureBox.Width / 2));
			this.pictureBox.Top = ((this.Height / 2) - (this.pictureBox.Height / 2));
		}
	}
}
