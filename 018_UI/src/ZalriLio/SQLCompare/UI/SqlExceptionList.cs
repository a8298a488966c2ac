/*
 * A dialog showing error details in a read-only rich text box with a transaction label, a picture
 * and two labels; its layout and text come from resources.
 */
namespace ZalriLio.SQLCompare.UI
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Resources;
    using System.Windows.Forms;

    public class SqlExceptionList : Form
    {
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.PictureBox pictureBox1;
        /// <summary>
        /// Internal so code in the same assembly can fill in the details and transaction text.
        /// </summary>
        internal RichTextBox detailsTextBox;
        internal System.Windows.Forms.Label transactionLabel;
        private System.Windows.Forms.Label label2;
        private System.ComponentModel.Container components = null;

        public SqlExceptionList()
        {
            this.InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Button1 returns Cancel and is both the accept and the cancel button, so Enter or Esc
        /// closes the dialog.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager manager = new System.Resources.ResourceManager(typeof(SqlExceptionList));
            this.detailsTextBox = new System.Windows.Forms.RichTextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.transactionLabel = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            base.SuspendLayout();
            this.detailsTextBox.AccessibleDescription = manager.GetString("txtDetails.AccessibleDescription");
            this.detailsTextBox.AccessibleName = manager.GetString("txtDetails.AccessibleName");
            this.detailsTextBox.Anchor = (System.Windows.Forms.AnchorStyles)manager.GetObject("txtDetails.Anchor");
            this.detailsTextBox.AutoSize = (bool)manager.GetObject("txtDetails.AutoSize");
            this.detailsTextBox.BackgroundImage = (System.Drawing.Image)manager.GetObject("txtDetails.BackgroundImage");
            this.detailsTextBox.BulletIndent = (int)manager.GetObject("txtDetails.BulletIndent");
            this.detailsTextBox.Dock = (System.Windows.Forms.DockStyle)manager.GetObject("txtDetails.Dock");
            this.detailsTextBox.Enabled = (bool)manager.GetObject("txtDetails.Enabled");
            this.detailsTextBox.Font = (System.Drawing.Font)manager.GetObject("txtDetails.Font");
            this.detailsTextBox.ImeMode = (System.Windows.Forms.ImeMode)manager.GetObject("txtDetails.ImeMode");
            this.detailsTextBox.Location = (System.Drawing.Point)manager.GetObject("txtDetails.Location");
            this.detailsTextBox.MaxLength = (int)manager.GetObject("txtDetails.MaxLength");
            this.detailsTextBox.Multiline = (bool)manager.GetObject("txtDetails.Multiline");
            this.detailsTextBox.Name = "txtDetails";
            this.detailsTextBox.ReadOnly = true;
            this.detailsTextBox.RightMargin = (int)manager.GetObject("txtDetails.RightMargin");
            this.detailsTextBox.RightToLeft = (System.Windows.Forms.RightToLeft)manager.GetObject("txtDetails.RightToLeft");
            this.detailsTextBox.ScrollBars = (System.Windows.Forms.RichTextBoxScrollBars)manager.GetObject("txtDetails.ScrollBars");
            this.detailsTextBox.Size = (System.Drawing.Size)manager.GetObject("txtDetails.Size");
            this.detailsTextBox.TabIndex = (int)manager.GetObject("txtDetails.TabIndex");
            this.detailsTextBox.Text = manager.GetString("txtDetails.Text");
            this.detailsTextBox.Visible = (bool)manager.GetObject("txtDetails.Visible");
            this.detailsTextBox.WordWrap = (bool)manager.GetObject("txtDetails.WordWrap");
            this.detailsTextBox.ZoomFactor = (float)manager.GetObject("txtDetails.ZoomFactor");
            this.button1.AccessibleDescription = manager.GetString("button1.AccessibleDescription");
            this.button1.AccessibleName = manager.GetString("button1.AccessibleName");
            this.button1.Anchor = (System.Windows.Forms.AnchorStyles)manager.GetObject("button1.Anchor");
            this.button1.BackgroundImage = (System.Drawing.Image)manager.GetObject("button1.BackgroundImage");
            this.button1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button1.Dock = (System.Windows.Forms.DockStyle)manager.GetObject("button1.Dock");
            this.button1.Enabled = (bool)manager.GetObject("button1.Enabled");
            this.button1.FlatStyle = (System.Windows.Forms.FlatStyle)manager.GetObject("button1.FlatStyle");
            this.button1.Font = (System.Drawing.Font)manager.GetObject("button1.Font");
            this.button1.Image = (System.Drawing.Image)manager.GetObject("button1.Image");
            this.button1.ImageAlign = (System.Drawing.ContentAlignment)manager.GetObject("button1.ImageAlign");
            this.button1.ImageIndex = (int)manager.GetObject("button1.ImageIndex");
            this.button1.ImeMode = (System.Windows.Forms.ImeMode)manager.GetObject("button1.ImeMode");
            this.button1.Location = (System.Drawing.Point)manager.GetObject("button1.Location");
            this.button1.Name = "button1";
            this.button1.RightToLeft = (System.Windows.Forms.RightToLeft)manager.GetObject("button1.RightToLeft");
            this.button1.Size = (System.Drawing.Size)manager.GetObject("button1.Size");
            this.button1.TabIndex = (int)manager.GetObject("button1.TabIndex");
            this.button1.Text = manager.GetString("button1.Text");
            this.button1.TextAlign = (System.Drawing.ContentAlignment)manager.GetObject("button1.TextAlign");
            this.button1.Visible = (bool)manager.GetObject("button1.Visible");
            this.label1.AccessibleDescription = manager.GetString("label1.AccessibleDescription");
            this.label1.AccessibleName = manager.GetString("label1.AccessibleName");
            this.label1.Anchor = (System.Windows.Forms.AnchorStyles)manager.GetObject("label1.Anchor");
            this.label1.AutoSize = (bool)manager.GetObject("label1.AutoSize");
            this.label1.Dock = (System.Windows.Forms.DockStyle)manager.GetObject("label1.Dock");
            this.label1.Enabled = (bool)manager.GetObject("label1.Enabled");
            this.label1.Font = (System.Drawing.Font)manager.GetObject("label1.Font");
            this.label1.Image = (System.Drawing.Image)manager.GetObject("label1.Image");
            this.label1.ImageAlign = (System.Drawing.ContentAlignment)manager.GetObject("label1.ImageAlign");
            this.label1.ImageIndex = (int)manager.GetObject("label1.ImageIndex");
            this.label1.ImeMode = (System.Windows.Forms.ImeMode)manager.GetObject("label1.ImeMode");
            this.label1.Location = (System.Drawing.Point)manager.GetObject("label1.Location");
            this.label1.Name = "label1";
            this.label1.RightToLeft = (System.Windows.Forms.RightToLeft)manager.GetObject("label1.RightToLeft");
            this.label1.Size = (System.Drawing.Size)manager.GetObject("label1.Size");
            this.label1.TabIndex = (int)manager.GetObject("label1.TabIndex");
            this.label1.Text = manager.GetString("label1.Text");
            this.label1.TextAlign = (System.Drawing.ContentAlignment)manager.GetObject("label1.TextAlign");
            this.label1.Visible = (bool)manager.GetObject("label1.Visible");
            this.pictureBox1.AccessibleDescription = manager.GetString("pictureBox1.AccessibleDescription");
            this.pictureBox1.AccessibleName = manager.GetString("pictureBox1.AccessibleName");
            this.pictureBox1.Anchor = (System.Windows.Forms.AnchorStyles)manager.GetObject("pictureBox1.Anchor");
            this.pictureBox1.BackgroundImage = (System.Drawing.Image)manager.GetObject("pictureBox1.BackgroundImage");
            this.pictureBox1.Dock = (System.Windows.Forms.DockStyle)manager.GetObject("pictureBox1.Dock");
            this.pictureBox1.Enabled = (bool)manager.GetObject("pictureBox1.Enabled");
            this.pictureBox1.Font = (System.Drawing.Font)manager.GetObject("pictureBox1.Font");
            this.pictureBox1.Image = (System.Drawing.Image)manager.GetObject("pictureBox1.Image");
            this.pictureBox1.ImeMode = (System.Windows.Forms.ImeMode)manager.GetObject("pictureBox1.ImeMode");
            this.pictureBox1.Location = (System.Drawing.Point)manager.GetObject("pictureBox1.Location");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.RightToLeft = (System.Windows.Forms.RightToLeft)manager.GetObject("pictureBox1.RightToLeft");
            this.pictureBox1.Size = (System.Drawing.Size)manager.GetObject("pictureBox1.Size");
            this.pictureBox1.SizeMode = (System.Windows.Forms.PictureBoxSizeMode)manager.GetObject("pictureBox1.SizeMode");
            this.pictureBox1.TabIndex = (int)manager.GetObject("pictureBox1.TabIndex");
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Text = manager.GetString("pictureBox1.Text");
            this.pictureBox1.Visible = (bool)manager.GetObject("pictureBox1.Visible");
            this.transactionLabel.AccessibleDescription = manager.GetString("lblTransaction.AccessibleDescription");
            this.transactionLabel.AccessibleName = manager.GetString("lblTransaction.AccessibleName");
            this.transactionLabel.Anchor = (System.Windows.Forms.AnchorStyles)manager.GetObject("lblTransaction.Anchor");
            this.transactionLabel.AutoSize = (bool)manager.GetObject("lblTransaction.AutoSize");
            this.transactionLabel.Dock = (System.Windows.Forms.DockStyle)manager.GetObject("lblTransaction.Dock");
            this.transactionLabel.Enabled = (bool)manager.GetObject("lblTransaction.Enabled");
            this.transactionLabel.Font = (System.Drawing.Font)manager.GetObject("lblTransaction.Font");
            this.transactionLabel.Image = (System.Drawing.Image)manager.GetObject("lblTransaction.Image");
            this.transactionLabel.ImageAlign = (System.Drawing.ContentAlignment)manager.GetObject("lblTransaction.ImageAlign");
            this.transactionLabel.ImageIndex = (int)manager.GetObject("lblTransaction.ImageIndex");
            this.transactionLabel.ImeMode = (System.Windows.Forms.ImeMode)manager.GetObject("lblTransaction.ImeMode");
            this.transactionLabel.Location = (System.Drawing.Point)manager.GetObject("lblTransaction.Location");
            this.transactionLabel.Name = "lblTransaction";
            this.transactionLabel.RightToLeft = (System.Windows.Forms.RightToLeft)manager.GetObject("lblTransaction.RightToLeft");
            this.transactionLabel.Size = (System.Drawing.Size)manager.GetObject("lblTransaction.Size");
            this.transactionLabel.TabIndex = (int)manager.GetObject("lblTransaction.TabIndex");
            this.transactionLabel.Text = manager.GetString("lblTransaction.Text");
            this.transactionLabel.TextAlign = (System.Drawing.ContentAlignment)manager.GetObject("lblTransaction.TextAlign");
            this.transactionLabel.Visible = (bool)manager.GetObject("lblTransaction.Visible");
            this.label2.AccessibleDescription = manager.GetString("label2.AccessibleDescription");
            this.label2.AccessibleName = manager.GetString("label2.AccessibleName");
            this.label2.Anchor = (System.Windows.Forms.AnchorStyles)manager.GetObject("label2.Anchor");
            this.label2.AutoSize = (bool)manager.GetObject("label2.AutoSize");
            this.label2.Dock = (System.Windows.Forms.DockStyle)manager.GetObject("label2.Dock");
            this.label2.Enabled = (bool)manager.GetObject("label2.Enabled");
            this.label2.Font = (System.Drawing.Font)manager.GetObject("label2.Font");
            this.label2.Image = (System.Drawing.Image)manager.GetObject("label2.Image");
            this.label2.ImageAlign = (System.Drawing.ContentAlignment)manager.GetObject("label2.ImageAlign");
            this.label2.ImageIndex = (int)manager.GetObject("label2.ImageIndex");
            this.label2.ImeMode = (System.Windows.Forms.ImeMode)manager.GetObject("label2.ImeMode");
            this.label2.Location = (System.Drawing.Point)manager.GetObject("label2.Location");
            this.label2.Name = "label2";
            this.label2.RightToLeft = (System.Windows.Forms.RightToLeft)manager.GetObject("label2.RightToLeft");
            this.label2.Size = (System.Drawing.Size)manager.GetObject("label2.Size");
            this.label2.TabIndex = (int)manager.GetObject("label2.TabIndex");
            this.label2.Text = manager.GetString("label2.Text");
            this.label2.TextAlign = (System.Drawing.ContentAlignment)manager.GetObject("label2.TextAlign");
            this.label2.Visible = (bool)manager.GetObject("label2.Visible");
            base.AcceptButton = this.button1;
            base.AccessibleDescription = manager.GetString("$this.AccessibleDescription");
            base.AccessibleName = manager.GetString("$this.AccessibleName");
            base.AutoScaleBaseSize = (System.Drawing.Size)manager.GetObject("$this.AutoScaleBaseSize");
            this.AutoScroll = (bool)manager.GetObject("$this.AutoScroll");
            base.AutoScrollMargin = (System.Drawing.Size)manager.GetObject("$this.AutoScrollMargin");
            base.AutoScrollMinSize = (System.Drawing.Size)manager.GetObject("$this.AutoScrollMinSize");
            this.BackgroundImage = (System.Drawing.Image)manager.GetObject("$this.BackgroundImage");
            base.CancelButton = this.button1;
            base.ClientSize = (System.Drawing.Size)manager.GetObject("$this.ClientSize");
            base.Controls.Add(this.label2);
            base.Controls.Add(this.transactionLabel);
            base.Controls.Add(this.pictureBox1);
            base.Controls.Add(this.label1);
            base.Controls.Add(this.button1);
            base.Controls.Add(this.detailsTextBox);
            base.Enabled = (bool)manager.GetObject("$this.Enabled");
            this.Font = (System.Drawing.Font)manager.GetObject("$this.Font");
            base.Icon = (System.Drawing.Icon)manager.GetObject("$this.Icon");
            base.ImeMode = (System.Windows.Forms.ImeMode)manager.GetObject("$this.ImeMode");
            base.Location = (System.Drawing.Point)manager.GetObject("$this.Location");
            base.MaximumSize = (System.Drawing.Size)manager.GetObject("$this.MaximumSize");
            base.MinimizeBox = false;
            base.MinimumSize = (System.Drawing.Size)manager.GetObject("$this.MinimumSize");
            base.Name = "SqlExceptionList";
            this.RightToLeft = (System.Windows.Forms.RightToLeft)manager.GetObject("$this.RightToLeft");
            base.StartPosition = (System.Windows.Forms.FormStartPosition)manager.GetObject("$this.StartPosition");
            this.Text = manager.GetString("$this.Text");
            base.ResumeLayout(false);
        }
    }
}
