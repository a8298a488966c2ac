using System;
using System.Windows.Forms;

/// <summary>
/// Rich text box that renders simple inline markup and raises an event when its link is clicked.
/// </summary>
internal class LinkTextBox : System.Windows.Forms.RichTextBox
{
	#region Variables

	private System.EventHandler linkClick;

	/// <summary>
	/// -1 marks "no link". Both bounds are inclusive character indices, and the Text setter resets
	/// them.
	/// </summary>
	private int linkStart = -1;
	private int linkEnd = -1;
	private bool linkUnderlined = false;
	private System.Drawing.Color forecolor1 = System.Drawing.SystemColors.WindowText;
	private System.Drawing.Font font1 = new System.Drawing.Font("Tahoma", 8.5f, System.Drawing.FontStyle.Bold);
	private System.Drawing.Color forecolor2 = System.Drawing.Color.Blue;
	private System.Drawing.Font font2 = new System.Drawing.Font("Tahoma", 8.5f, System.Drawing.FontStyle.Underline);

	#endregion

	// Handler for clicking (used by parent)

	public void AddLinkClicked(System.EventHandler handler)
	{
		this.linkClick += handler;
	}

	public void RemoveLinkClicked(System.EventHandler handler)
	{
		this.linkClick -= handler;
	}

	#region Constructor

	public LinkTextBox()
	{
		// Scrollbars are also stripped from the window style in CreateParams; this setting keeps
		// the managed property consistent with that.
		this.ScrollBars = RichTextBoxScrollBars.None;
		this.Click += new System.EventHandler(this.AttemptClick);
		this.MouseMove += new MouseEventHandler(this.MouseMoved);
	}

	#endregion

	#region Overloaded methods

	/// <summary>
	/// Overridden to paint transparently and not show scrollbars.
	/// </summary>
	protected override System.Windows.Forms.CreateParams CreateParams
	{
		get
		{
			System.Windows.Forms.CreateParams cp = base.CreateParams;
			// 0x200 is WS_EX_CLIENTEDGE. 0xC40000 clears WS_VSCROLL (0x200000), WS_HSCROLL
			// (0x100000) and WS_THICKFRAME (0x40000).
			cp.ExStyle |= 0x20; // WS_EX_TRANSPARENT - Paints transparent
			cp.ExStyle &= ~0x200; // Remove client edge
			cp.Style &= ~0xC40000; // Remove vertical and horizontal scrollbars
			return cp;
		}
	}

	/// <summary>
	/// Overridden to raise mouse events for left mouse button messages.
	/// </summary>
	/// <param name="m"></param>
	protected override void WndProc(ref Message m)
	{
		// The position is read from the cursor, not from lParam, so synthesized events use the
		// current pointer location.
		System.Drawing.Point mousePt = this.PointToClient(System.Windows.Forms.Cursor.Position);

		switch (m.Msg)
		{
			// WM_LBUTTONUP, WM_LBUTTONDOWN and WM_LBUTTONDBLCLK are handled here and never reach
			// the base control, so the box does not select text or move the caret on click. Click
			// comes only from the button-up message.
			case 0x0202: // button up
				this.OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, mousePt.X, mousePt.Y, 0));
				this.OnClick(new EventArgs());
				break;
			case 0x0201: // button down
				this.OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, mousePt.X, mousePt.Y, 0));
				break;
			case 0x0203: // double-click
				this.OnDoubleClick(new EventArgs());
				break;
			default:
				base.WndProc(ref m);
				break;
		}
	}

	#endregion

	// Handler for user moving mouse

	#region Event handlers

	private void MouseMoved(object sender, MouseEventArgs e)
	{
		System.Drawing.Point mousePt = this.PointToClient(System.Windows.Forms.Cursor.Position);
		int pos = this.GetCharIndexFromPosition(mousePt);

		// The check is inclusive at both ends, so the character just past the link, at index
		// linkEnd, also shows the hand cursor.
		if ((pos >= this.linkStart) && (pos <= this.linkEnd))
			this.Cursor = Cursors.Hand;
		else
			this.Cursor = Cursors.Arrow;
	}

	private void AttemptClick(Object sender, EventArgs e)
	{
		System.Drawing.Point mousePt = this.PointToClient(System.Windows.Forms.Cursor.Position);
		int pos = this.GetCharIndexFromPosition(mousePt);

		if ((pos >= this.linkStart) && (pos <= this.linkEnd))
		{
			if (this.linkClick != null)
				this.linkClick(this, EventArgs.Empty);
		}
	}

	#endregion

	#region Accessors

	/// <summary>
	/// Override base setter to clear link offsets first.
	/// </summary>
	public override string Text
	{
		set
		{
			this.linkStart = -1;
			this.linkEnd = -1;
			// Clearing the text loses paragraph alignment, so the alignment is saved and restored
			// around the reset.
			HorizontalAlignment hz = this.SelectionAlignment;
			base.Text = "";
			this.SelectionAlignment = hz;
			this.AppendMarkup(value);
		}
		get { return base.Text; }
	}

	/// <summary>
	/// Accessor for link emphasis.
	/// </summary>
	public bool GetEmphasisEnabled()
	{
		return this.linkUnderlined;
	}

	public void SetEmphasisEnabled(bool value)
	{
		this.linkUnderlined = value;
	}

	/// <summary>
	/// Accessor for bold text forecolor.
	/// </summary>
	public System.Drawing.Color GetBoldColor()
	{
		return this.forecolor1;
	}

	public void SetBoldColor(System.Drawing.Color value)
	{
		this.forecolor1 = value;
	}

	/// <summary>
	/// Accessor for bold text font.
	/// </summary>
	public System.Drawing.Font GetBoldFont()
	{
		return this.font1;
	}

	public void SetBoldFont(System.Drawing.Font value)
	{
		this.font1 = value;
	}

	/// <summary>
	/// Accessor for link forecolor.
	/// </summary>
	public System.Drawing.Color GetLinkColor()
	{
		return this.forecolor2;
	}

	public void SetLinkColor(System.Drawing.Color value)
	{
		this.forecolor2 = value;
	}

	/// <summary>
	/// Accessor for link font.
	/// </summary>
	public System.Drawing.Font GetLinkFont()
	{
		return this.font2;
	}

	public void SetLinkFont(System.Drawing.Font value)
	{
		this.font2 = value;
	}

	#endregion

	#region Methods for drawing text to the RichTextBox

	/// <summary>
	/// Appends text to the end of the RichTextBox and draws it.
	/// </summary>
	public void AppendMarkup(string str)
	{
		if (str == null || str.Length == 0)
			return;
		// The caret is placed at the end so the appended runs take the selection colour and font
		// set in _SetText.
		this.SelectionStart = this.Text.Length;
		this.SelectionLength = 0;
		this._SetText(str);
		// Scrolls back to the top after appending, so long markup opens at its start.
		this.SelectionStart = 0;
		this.ScrollToCaret();
	}

	#endregion

	/// <summary>
	/// Appends text to the box and interprets inline html elements.
	/// Usage:
	///  "Text<br/>More text" prints "Text" newline "More text".
	///  "Text <u>more</u> text" prints "Text " as a link "more" " text".
	///  "Text <b>more</b> text" prints "Text " bold "more" " text".
	/// </summary>
	/// <param name="str"></param>
	private void _SetText(string str)
	{
		if (str == null || str.Length == 0)
			return;

		System.Windows.Forms.RichTextBox rbox = this;
		{
			// Only the first <br/> is split off here; the rest of the string continues below and
			// may contain more breaks, which are handled by recursion through aftsTrans.
			int brPos = str.IndexOf("<br/>");
			if (brPos != -1)
			{
				string subs = str.Substring(0, brPos);
				str = str.Substring(brPos + "<br/>".Length);
				this._SetText(subs);
				rbox.AppendText("\n");
			}
		}

		string befosTrans = str;
		string colTrans = null;
		string aftsTrans = null;
		int ulinPos = str.IndexOf("<u>");
		int ulinEnd = (ulinPos != -1 ? str.IndexOf("</u>", ulinPos) : -1);
		int boldPos = str.IndexOf("<b>");
		// The search for </b> starts at the beginning of the string, not at <b>, so a stray </b>
		// before <b> gives a negative length and Substring throws.
		int boldEnd = str.IndexOf("</b>");
		if (boldPos != -1)
		{
			// Whichever of <u> and <b> comes first is rendered. The end index reuses the ulin
			// variables, and boldPos stays set only when bold won.
			if ((ulinPos == -1) || (ulinPos > boldPos))
			{
				ulinPos = boldPos;
				ulinEnd = boldEnd;
			}
			else
				boldPos = -1;
		}
		if (ulinPos != -1)
		{
			if (ulinEnd < 0) // no close, default to end of string
				ulinEnd = str.Length;
			befosTrans = str.Substring(0, ulinPos);
			// Both tags are three characters long, so "<u>".Length and "</u>".Length also fit <b>
			// and </b>. Example: "a<b>x</b>c" gives before "a", inner "x", after "c".
			colTrans = str.Substring(ulinPos + "<u>".Length, ulinEnd - ulinPos - "<u>".Length);
			if (ulinEnd < str.Length)
				aftsTrans = str.Substring(ulinEnd + "</u>".Length, str.Length - ulinEnd - "</u>".Length);
		}

		// Plain text goes back to the control's own colour and font before each run, so styling
		// does not bleed from the previous segment.
		rbox.SelectionColor = this.ForeColor;
		rbox.SelectionFont = this.Font;
		if (befosTrans != null && befosTrans.Length > 0)
			rbox.AppendText(befosTrans);

		if (colTrans != null && colTrans.Length > 0)
		{
			if (boldPos != -1)
			{
				rbox.SelectionColor = this.GetBoldColor();
				rbox.SelectionFont = (this.GetBoldFont() != null ? this.GetBoldFont() : this.Font);
			}
			else
			{
				// Only one link range is kept; a later <u> section overwrites linkStart and
				// linkEnd.
				this.linkStart = rbox.TextLength;
				rbox.SelectionColor = this.GetLinkColor();
				rbox.SelectionFont = (this.GetLinkFont() != null ? this.GetLinkFont() : this.Font);
			}
			rbox.AppendText(colTrans);
			if (boldPos == -1)
				this.linkEnd = rbox.TextLength;
		}

		if (aftsTrans != null)
			this._SetText(aftsTrans);
	}
}
