/*
 * Defines a label control made of a TransparentRichTextBox that fills it and a transparent Label
 * that receives focus handed on from the text box. It also defines the TextFormat settings and the
 * FormatCollection that holds them. Setting Text stores the value, marks needsUpdate and calls
 * RefreshDisplay at once. Setting Formats only marks needsUpdate, and a visibility change of the
 * text box also calls RefreshDisplay. GetFormat finds a TextFormat in Formats by name.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


internal partial class FormattableLabel : System.Windows.Forms.UserControl
{

    /// <summary>
    /// A span of text, given by a start index and a character count, paired with the TextFormat for
    /// it.
    /// </summary>
    internal struct FormatRun
    {
        public TextFormat Format;
        public int Start;
        public int Length;
    }

    private TransparentRichTextBox innerRtfBox;
    private System.Windows.Forms.Label transparentLabel;
    private FormatCollection formats;
    /// <summary>
    /// Set whenever Text or Formats changes.
    /// </summary>
    private bool needsUpdate;
    private System.ComponentModel.Container components = null;
    private string text = "";
    /// <summary>
    /// Set to Left in the constructor.
    /// </summary>
    private System.Windows.Forms.HorizontalAlignment alignment;


    public FormattableLabel()
    {
        //This call is required by the Windows.Forms Form Designer.
        InitializeComponent();
        // Lets BackColor be set to Color.Transparent on this control.
        this.SetStyle(System.Windows.Forms.ControlStyles.SupportsTransparentBackColor, true);
        alignment = HorizontalAlignment.Left;

    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            if (components != null)
            {
                components.Dispose();
            }
        }
        base.Dispose(disposing);
    }

    //NOTE: The following procedure is required by the Windows.Forms Designer
    //It can be modified using the Windows.Forms Designer.
    //Do not modify it using the code editor.
    private void InitializeComponent()
    {
        this.innerRtfBox = new TransparentRichTextBox();
        this.transparentLabel = new System.Windows.Forms.Label();
        this.SuspendLayout();
        // 
        // m_InnerRTFBox
        // 
        this.innerRtfBox.Dock = System.Windows.Forms.DockStyle.Fill;
        this.innerRtfBox.Location = new System.Drawing.Point(0, 0);
        this.innerRtfBox.Name = "m_InnerTransparentRTFBox";
        this.innerRtfBox.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
        this.innerRtfBox.Size = new System.Drawing.Size(150, 150);
        this.innerRtfBox.TabIndex = 0;
        this.innerRtfBox.Text = "";
        this.innerRtfBox.Enter += new System.EventHandler(this.m_InnerRTFBox_Enter);
        this.innerRtfBox.VisibleChanged += new System.EventHandler(this.controls_VisibleChanged);
        // 
        // m_TransparentLabel
        // 
        this.transparentLabel.BackColor = System.Drawing.Color.Transparent;
        this.transparentLabel.Location = new System.Drawing.Point(48, 128);
        this.transparentLabel.Name = "m_TransparentLabel";
        this.transparentLabel.TabIndex = 1;
        // 
        // FormattableLabel
        // 
        this.Controls.Add(this.innerRtfBox);
        this.Controls.Add(this.transparentLabel);
        this.Name = "FormattableLabel";
        this.ResumeLayout(false);

    }

    //When the inner rich text box gets the focus, pass it on to the transparent label,
    //or back to the previous control if this is the last control on the form.
    private void m_InnerRTFBox_Enter(object sender, System.EventArgs e)
    {
        if (GetNextControl(this, true) != null)
        {
            transparentLabel.Focus();
        }
        else
        {
            // force cycle
            GetNextControl(this, false).Focus();
        }
    }


    /// <summary>
    /// Assigning Text redraws at once. The value is kept in the text field and is not passed to the
    /// base control.
    /// </summary>
    public override string Text
    {
        get
        {
            return text;
        }
        set
        {
            text = value;
            needsUpdate = true;
            this.RefreshDisplay();
        }
    }


    /// <summary>
    /// Returns the first format whose FormatName equals strName exactly, and throws when none does.
    /// Formats must be assigned first, and each item must be a TextFormat, because the foreach
    /// casts every item.
    /// </summary>
    private TextFormat GetFormat(string strName)
    {
        foreach (TextFormat fmt in this.Formats)
        {
            if (fmt.FormatName == strName)
            {
                return fmt;
            }
        }

        throw new System.Exception("Could not find format " + strName);

    }

    public FormatCollection Formats
    {
        get
        {
            return formats;
        }
        // Does not redraw by itself; the new formats appear on the next RefreshDisplay, such as
        // after the next Text assignment.
        set
        {
            formats = value;
            needsUpdate = true;
        }
    }

    public HorizontalAlignment Alignment
    {
        get
        {
            return alignment;
        }
        // Changing Alignment neither marks needsUpdate nor redraws.
        set
        {
            alignment = value;
        }
    }


    /// <summary>
    /// Redraws when the text box's visibility changes.
    /// </summary>
    private void controls_VisibleChanged(object sender, System.EventArgs e)
    {
        this.RefreshDisplay();
    }

}

internal partial class TextFormat
{

    private System.Drawing.Font textFont;
    private System.Drawing.FontStyle style;
    private string formatName;
    private System.Drawing.Color textColor;

    public string FormatName
    {
        get
        {
            return formatName;
        }
        set
        {
            formatName = value;
        }
    }

    public Color TextColor
    {
        get
        {
            return textColor;
        }
        set
        {
            textColor = value;
        }
    }

    public System.Drawing.Font TextFont
    {
        get
        {
            return textFont;
        }
        set
        {
            textFont = value;
        }
    }

    public System.Drawing.FontStyle Style
    {
        get
        {
            return style;
        }
        set
        {
            style = value;
        }
    }

    public FormatMode Mode
    {
        get
        {
            return mode;
        }
        set
        {
            mode = value;
        }
    }

    /// <summary>
    /// The defaults are Tahoma 8.25 pt, regular style, Left mode, an empty name and the system
    /// control-text color.
    /// </summary>
    public TextFormat()
    {
        textFont = new System.Drawing.Font("Tahoma", 8.25f);
        style = System.Drawing.FontStyle.Regular;
        mode = FormatMode.Left;
        formatName = "";
        textColor = System.Drawing.SystemColors.ControlText;
    }
}

/// <summary>
/// IList wrapper that passes every call straight to a private ArrayList. It accepts any object, so
/// nothing here checks that items are TextFormat instances.
/// </summary>
internal class FormatCollection : System.Collections.IList
{
    private System.Collections.ArrayList items;

    #region Construction

    /// <summary>
    /// Internal, so only code in this assembly can create a collection.
    /// </summary>
    internal FormatCollection()
    {
        this.items = new System.Collections.ArrayList();
    }

    #endregion



    #region ICollection

    public bool IsSynchronized
    {
        get
        {
            return this.items.IsSynchronized;

        }
    }

    public int Count
    {
        get
        {
            return this.items.Count;

        }
    }

    public void CopyTo(System.Array array, int index)
    {
        this.items.CopyTo(array, index);

    }

    public object SyncRoot
    {
        get
        {
            return this.items.SyncRoot;

        }
    }

    #endregion

    #region IEnumerable

    public System.Collections.IEnumerator GetEnumerator()
    {
        return this.items.GetEnumerator();

    }

    #endregion

    #region IList

    /// <summary>
    /// A list made by the default ArrayList constructor is not read-only, not fixed-size and not
    /// synchronized, so these properties report false.
    /// </summary>
    public bool IsReadOnly
    {
        get
        {
            return this.items.IsReadOnly;

        }
    }

    public object this[int index]
    {
        get
        {
            return this.items[index];
        }
        set
        {
            this.items[index] = value;
        }
    }

    public void RemoveAt(int index)
    {
        this.items.RemoveAt(index);

    }

    public void Insert(int index, object value)
    {
        this.items.Insert(index, value);
    }

    public void Remove(object value)
    {
        this.items.Remove(value);

    }

    public bool Contains(object value)
    {
        return this.items.Contains(value);

    }

    public void Clear()
    {
        this.items.Clear();

    }

    public int IndexOf(object value)
    {
        return this.items.IndexOf(value);
    }

    public int Add(object value)
    {
        return this.items.Add(value);
    }

    public bool IsFixedSize
    {
        get
        {
            return this.items.IsFixedSize;
        }
    }




    #endregion



}
