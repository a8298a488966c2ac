using System.Windows.Forms;

/// <summary>
/// Rich text box that paints transparently and has no client edge.
/// </summary>
internal class TransparentRichTextBox : System.Windows.Forms.RichTextBox
{
	private System.ComponentModel.Container components = null;

	public TransparentRichTextBox()
	{
		this.InitializeComponent();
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

	protected override System.Windows.Forms.CreateParams CreateParams
	{
		get
		{
			System.Windows.Forms.CreateParams cp = base.CreateParams;
			// Same style changes as LinkTextBox, but this box keeps its scrollbars.
			cp.ExStyle |= 0x20; // WS_EX_TRANSPARENT - Paints transparent
			cp.ExStyle = cp.ExStyle & ~0x200; // Remove client edge
			return cp;
		}
	}

	private void InitializeComponent()
	{
		components = new System.ComponentModel.Container();
	}
}
