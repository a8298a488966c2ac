/*
 * A dock panel that installs a CaptionedDockLayout so its caption can be switched on and off.
 */
using DevExpress.XtraBars.Docking;
using DevExpress.XtraBars.Docking.Helpers;

internal class CaptionedDockPanel : DockPanel
{
	public CaptionedDockPanel() : base() 
	{
		// The new layout keeps the dock style of the layout the base constructor made.
		DockLayout = new CaptionedDockLayout(DockLayout.Dock, this);
	}
	public bool GetShowCaption()
	{
		return ((CaptionedDockLayout)DockLayout).ShowCaption;
	}
	public void SetShowCaption(bool show)
	{
		((CaptionedDockLayout)DockLayout).ShowCaption = show;
	}
}
