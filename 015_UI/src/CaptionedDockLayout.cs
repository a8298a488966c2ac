/*
 * A DevExpress dock layout whose caption can be switched off: HasCaption reports the ShowCaption
 * flag, which starts true.
 */
using System.Drawing;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraBars.Docking.Helpers;

internal class CaptionedDockLayout : DockLayout
{
	// fields
	private bool showCaption = true;

	//constructors
	public CaptionedDockLayout(DockingStyle dock, Size size, DockPanel panel) : base(dock, size, panel)
	{
	}
	public CaptionedDockLayout(DockingStyle dock, DockPanel panel) : base(dock, panel)
	{
	}
	
	// properties
	protected override bool HasCaption
	{
		// Overriding HasCaption lets the flag replace the base layout's own answer.
		get
		{
			return showCaption;
		}
	}
	
	public virtual bool ShowCaption
	{
		get
		{
			return showCaption;
		}
		set
		{
			showCaption = value;
		}
	}
}
