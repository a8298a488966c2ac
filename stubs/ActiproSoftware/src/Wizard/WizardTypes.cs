// Stand-in for the third-party wizard control (ActiproSoftware.Wizard), which no registry here
// serves: the enums and event types its callers use.
using System.ComponentModel;

namespace ActiproSoftware.Wizard
{
	// A page's button state: Default lets the wizard decide from the page's place in the order.
	public enum WizardButtonEnabledDefault
	{
		Default,
		True,
		False
	}

	// Which wizard button the form's Enter key presses.
	public enum WizardAcceptButtonDefault
	{
		False,
		Finish
	}

	// Whether the wizard's Cancel button is the form's cancel button (Esc, and closing the form).
	public enum WizardCancelButtonDefault
	{
		False,
		Cancel
	}

	// Raised before the wizard leaves a page; Cancel keeps it on the page.
	public class WizardPageCancelEventArgs : CancelEventArgs
	{
	}

	public delegate void WizardPageCancelEventHandler(object sender, WizardPageCancelEventArgs e);
}
