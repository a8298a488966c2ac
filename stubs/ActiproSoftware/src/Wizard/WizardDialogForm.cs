// Stand-in for the third-party wizard control (ActiproSoftware.Wizard), which no registry here
// serves: a dialog form that holds a wizard. Its caption is TitleBarText, followed by the selected
// page's title bar text when that page has one.
using System.Windows.Forms;

namespace ActiproSoftware.Wizard
{
	public class WizardDialogForm : Form
	{
		private readonly Wizard wizard = new Wizard();
		private string titleBarText = string.Empty;

		public WizardDialogForm()
		{
			wizard.Dock = DockStyle.Fill;
			Controls.Add(wizard);
		}

		public Wizard Wizard
		{
			get { return wizard; }
		}

		public string TitleBarText
		{
			get { return titleBarText; }
			set { titleBarText = value ?? string.Empty; UpdateTitle(); }
		}

		internal void UpdateTitle()
		{
			WizardPage page = wizard.SelectedPage;
			Text = page == null || page.PageTitleBarText.Length == 0 ? titleBarText : titleBarText + " - " + page.PageTitleBarText;
		}
	}
}
