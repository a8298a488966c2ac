/*
 * Draws a label as five parts laid out left to right: the base Text, an optional first image,
 * FirstText, an optional second image, and SecondText. Each part is vertically centered. After
 * each part drawn, the X position advances by that part's measured width plus Spacing. Every
 * property setter invalidates the control, so each change causes a full repaint of the layout.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

internal class ImageTextLabel : Label
{
    private string m_strText1 = "Text1";
    private string m_strText2 = "Text2";
    private Image m_imgImage1 = null;
    private Image m_imgImage2 = null;
    // space between the parts of the control:
    //  text, image1, text1, image2, text2

    private int grabWidth = 10;

    #region Getters/Setter
    /// <summary>
    /// Each setter calls Invalidate so the next paint lays out all five parts again with the new
    /// value.
    /// </summary>
    public String FirstText
    {
        get
        {
            return this.m_strText1;
        }
        set
        {
            this.m_strText1 = value;
            this.Invalidate();
        }
    }

    public String SecondText
    {
        get
        {
            return this.m_strText2;
        }
        set
        {
            this.m_strText2 = value;
            this.Invalidate();
        }
    }

    public Image FirstImage
    {
        get
        {
            return this.m_imgImage1;
        }
        set
        {
            this.m_imgImage1 = value;
            this.Invalidate();
        }
    }

    public Image SecondImage
    {
        get
        {
            return this.m_imgImage2;
        }
        set
        {
            this.m_imgImage2 = value;
            this.Invalidate();
        }
    }

    /// <summary>
    /// Exposes grabWidth, the gap added after each part; it starts at 10 pixels.
    /// </summary>
    public int Spacing
    {
        get
        {
            return this.grabWidth;
        }
        set
        {
            this.grabWidth = value;
            this.Invalidate();
        }
    }
    #endregion
    protected override void OnPaint(PaintEventArgs pe)
    {
        StringFormat strFormat = new StringFormat();
        strFormat.LineAlignment = StringAlignment.Center;
        strFormat.Alignment = StringAlignment.Near;
        // to keep things simple I'll process each part separately, draw something, 
        //  move the X point, draw an image, move again and draw the other text. 
        RectangleF r = new RectangleF(0, 0, this.Width, this.Height);

        // base.OnPaint is not called, so this layout replaces the label's own drawing. r keeps the
        // full control width while X grows, so late parts simply run past the right edge.
        pe.Graphics.DrawString(this.Text, this.Font, new SolidBrush(this.ForeColor), r, strFormat);
        // Example: if Text measures 40 pixels, Spacing is 10 and FirstImage is 16 wide, the image
        // is drawn at X 50 and FirstText at X 76.
        r.X += pe.Graphics.MeasureString(this.Text, this.Font).Width;
        r.X += this.Spacing;

        if (this.FirstImage != null)
        {
            // The top is found by integer division, e.g. height 21 and an image 16 high give Y 2.
            // Images are drawn at their natural size.
            RectangleF imgRect1 = new RectangleF(r.Location.X, (this.Height - this.FirstImage.Height) / 2, this.FirstImage.Width, this.FirstImage.Height);
            pe.Graphics.DrawImage(this.FirstImage, imgRect1);
            r.X += this.FirstImage.Width;
            r.X += this.Spacing;
        }

        // FirstText is drawn even when there is no first image; it then sits one Spacing after
        // Text.
        pe.Graphics.DrawString(this.FirstText, this.Font, new SolidBrush(this.ForeColor), r, strFormat);
        r.X += pe.Graphics.MeasureString(this.FirstText, this.Font).Width;
        r.X += this.Spacing;

        if (this.SecondImage != null)
        {
            RectangleF imgRect2 = new RectangleF(r.Location.X, (this.Height - this.SecondImage.Height) / 2, this.SecondImage.Width, this.SecondImage.Height);
            pe.Graphics.DrawImage(this.SecondImage, imgRect2);
            r.X += this.SecondImage.Width;
            r.X += this.Spacing;
        }

        pe.Graphics.DrawString(this.SecondText, this.Font, new SolidBrush(this.ForeColor), r, strFormat);
    }
}
