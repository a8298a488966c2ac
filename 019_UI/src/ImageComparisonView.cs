/*
 * Shows two images side by side in equal-width picture boxes that stretch their images. LoadImages
 * decodes each byte array and assigns the results, and the Layout event splits the width again
 * whenever the control is resized. LoadImages returns false if either array fails to decode.
 */
using System.Drawing;
using System.Windows.Forms;

internal class ImageComparisonView : System.Windows.Forms.UserControl
{
    private System.Windows.Forms.PictureBox leftPic;
    private System.Windows.Forms.PictureBox rightPic;
    private System.ComponentModel.Container components = null;

    public ImageComparisonView()
    {
        this.InitializeComponent();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.leftPic = new System.Windows.Forms.PictureBox();
        this.rightPic = new System.Windows.Forms.PictureBox();
        base.SuspendLayout();
        this.leftPic.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.leftPic.Location = new System.Drawing.Point(0, 0);
        this.leftPic.Name = "leftPic";
        this.leftPic.Size = new System.Drawing.Size(0xc0, 400);
        this.leftPic.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
        this.leftPic.TabIndex = 0;
        this.leftPic.TabStop = false;
        this.rightPic.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.rightPic.Location = new System.Drawing.Point(0xd0, 0);
        this.rightPic.Name = "rightPic";
        this.rightPic.Size = new System.Drawing.Size(0xc0, 400);
        this.rightPic.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
        this.rightPic.TabIndex = 0;
        this.rightPic.TabStop = false;
        base.Controls.Add(this.leftPic);
        base.Controls.Add(this.rightPic);
        base.Name = "ImageComparison";
        base.Size = new System.Drawing.Size(0x188, 400);
        base.Layout += new System.Windows.Forms.LayoutEventHandler(this.ImageComparisonView_Layout);
        base.ResumeLayout(false);
    }

    private void ArrangePictures()
    {
        // Each box gets half the client width, at least 16 pixels. A 392-wide control gives 196
        // per box, with the right box starting at x 196; a 20-wide one gives 10, which is raised
        // to 16.
        int width = base.ClientSize.Width / 2;
        if (width < 0x10)
        {
            width = 0x10;
        }
        this.leftPic.Size = new System.Drawing.Size(width, base.ClientSize.Height);
        this.rightPic.Bounds = new System.Drawing.Rectangle(width, 0, width, base.ClientSize.Height);
    }

    private void ImageComparisonView_Layout(object s, LayoutEventArgs e)
    {
        this.ArrangePictures();
    }

    public bool LoadImages(byte[] left, byte[] right)
    {
        this.ArrangePictures();
        System.Drawing.Image leftImage = null;
        System.Drawing.Image rightImage = null;
        bool leftFailed = false;
        bool rightFailed = false;
        // Null or empty input does not count as a failure; that side simply shows no image.
        if ((left != null) && (left.Length > 0))
        {
            // The stream is left open once an image loads, since an image read with
            // Image.FromStream needs its stream for its whole lifetime; it is closed only when
            // decoding fails.
            System.IO.MemoryStream stream = new System.IO.MemoryStream(left, 0, left.Length, false, false);
            try
            {
                leftImage = System.Drawing.Image.FromStream(stream);
            }
            catch
            {
                // Any decoding exception is swallowed and reported only through the return value.
                leftFailed = true;
            }
            if (leftImage == null)
            {
                stream.Close();
            }
        }
        if ((right != null) && (right.Length > 0))
        {
            System.IO.MemoryStream stream2 = new System.IO.MemoryStream(right, 0, right.Length, false, false);
            try
            {
                rightImage = System.Drawing.Image.FromStream(stream2);
            }
            catch
            {
                rightFailed = true;
            }
            if (rightImage == null)
            {
                stream2.Close();
            }
        }
        // Assigning null clears a side whose data was missing or could not be decoded.
        this.leftPic.Image = leftImage;
        this.rightPic.Image = rightImage;
        if (leftFailed || rightFailed)
        {
            return false;
        }
        return true;
    }
}
