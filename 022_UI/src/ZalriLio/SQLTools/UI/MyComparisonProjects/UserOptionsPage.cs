/*
 * A page for a multi-pane options dialog whose only content is a caption bar docked across its
 * top. The caption's text is read and written through Caption.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ZalriLio.SQLTools.UI.MyComparisonProjects
{
	/// <summary>
	/// Hidden from editor member lists; the attribute does not change how the class behaves at run
	/// time.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class UserOptionsPage : MultiPanePage
	{
		private System.Windows.Forms.Label caption;
		private System.ComponentModel.IContainer components = null;

		public UserOptionsPage()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Setting Caption replaces the label text, whose designer default is the class name.
		/// </summary>
		public string Caption
		{
			get
			{
				return this.caption.Text;
			}
			set
			{
				this.caption.Text = value;
			}
		}

		#region IDisposable Members

		///<summary>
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

		#endregion

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.caption = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// caption
			// 
			this.caption.BackColor = System.Drawing.SystemColors.Desktop;
			this.caption.Dock = System.Windows.Forms.DockStyle.Top;
			this.caption.ForeColor = System.Drawing.SystemColors.Window;
			this.caption.Location = new System.Drawing.Point(0, 0);
			this.caption.Name = "caption";
			this.caption.Size = new System.Drawing.Size(408, 34);
			this.caption.TabIndex = 1;
			this.caption.Text = "UserOptionsPage";
			this.caption.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// UserOptionsPage
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.caption);
			this.Name = "UserOptionsPage";
			this.Size = new System.Drawing.Size(408, 400);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.UserOptionsPage_Paint);
			this.ResumeLayout(false);

		}
		#endregion


		private void UserOptionsPage_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
		}

	}
}
