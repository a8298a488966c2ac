using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using ZalriLio.DtsCompare.Engine;
using ZalriLio.Licensing.Client;
using Xunit;

/// <summary>
/// More of the screens: the report's "Report written" box, the trial's Buy now, the password
/// prompt, the package's details and header, and the print preview.
/// </summary>
public partial class ScreenTests
{
	[Fact]
	public void AReportOpenedWhenWrittenLeavesTheProgramRunning()
	{
		Compare();
		string file = Path.Combine(folder, "report.xml");
		ReportRunner runner = new ReportRunner();
		App.Do(delegate { runner.StartReport(App.Form, ReportWriterBase.ReportFormat.OutputXml, ReportWriterBase.ReportScope.AllComparisons, file, true); });
		App.WaitFor(delegate { return (bool)App.Field(runner, "completed"); });
		// OK on "Report written" opens the report; no program can open it here.
		App.Do(delegate { App.Click(runner, "dialog_OKClick"); });
		Assert.True(File.Exists(file));
	}

	[Fact]
	public void BuyNowOnTheTrialDialogLeavesItOpen()
	{
		App.Do(delegate
		{
			using (TrialForm form = new TrialForm())
			{
				form.ActiveLicence = Licence.GetLicence(3, "DTS Compare", 2, 0);
				App.Click(form, "BuyNow_Click");
			}
		});
	}

	[Fact]
	public void APasswordForAllSourcesOpensTheOtherSideOfThatPackage()
	{
		OpenWithSecret();
		ComparisonItem secret = App.Pair("Secret");
		App.Do(delegate
		{
			using (PackagePasswordForm form = new PackagePasswordForm())
			{
				form.ShowForPackage(secret, secret.LeftPackage, secret.GetLeftVersion(ComparisonMode.None), ComparisonApp.GetCurrentProject().PasswordCollection);
				((CheckBox)App.Field(form, "chkUseAllServers")).Checked = true;
				((ComboBox)App.Field(form, "cboPassword")).Text = "pw";
				App.Click(form, "btnOK_Click");
			}
		});
		Assert.True(App.Do(delegate { return ComparisonApp.UsePassword(secret, secret.RightPackage, secret.GetRightVersion(ComparisonMode.None)); }));
	}

	[Fact]
	public void PropertiesShownButNotComparedAreListed()
	{
		Compare();
		App.Show(App.Pair("Load"));
		ComparisonTreeView details = (ComparisonTreeView)App.Field(App.Form.GetPackageView().GetPackageContents(), "detailsTree");
		// By default the engine shows the package's CreationDate but does not compare it.
		Assert.True(App.Do(delegate { return App.Find(((TreeList)App.Field(details, "tree")).Nodes, "CreationDate") != null; }));
	}

	[Fact]
	public void TheHeaderTellsWhenTheVersionWasSaved()
	{
		Compare();
		App.Do(delegate { App.Select(App.Pair("Load")); });
		Control subtitle = (Control)App.Field(App.Field(App.Form.GetPackageView(), "headerControl"), "subtitleComponent");
		Assert.StartsWith("Saved " + new DateTime(2020, 1, 2, 3, 4, 5), App.Do(delegate { return subtitle.Text; }));
	}

	[Fact]
	public void ARefusedPasswordLeavesThePairUnselected()
	{
		OpenWithSecret();
		int asked = 0;
		Action<Form> cancel = delegate(Form open)
		{
			if (open is PackagePasswordForm && open.DialogResult == DialogResult.None)
			{
				asked++;
				open.DialogResult = DialogResult.Cancel;
			}
		};
		App.WhileIdle(cancel, delegate { App.Select(App.Pair("Secret")); });
		Assert.Equal(1, asked);
		// Nothing loads, so the searching pane is not shown and a click on the pair selects it again.
		Assert.Null(App.Do(delegate { return ComparisonApp.GetLeftVersion(); }));
	}

	[Fact]
	public void ATypedPackagePasswordIsMasked()
	{
		char mask = App.Do(delegate
		{
			using (PackagePasswordForm form = new PackagePasswordForm())
			{
				// Mono's combo box edits in a TextBox of its own.
				return ((TextBox)App.Field(App.Field(form, "cboPassword"), "textbox_ctrl")).PasswordChar;
			}
		});
		Assert.Equal('*', mask);
	}

	[Fact]
	public void EveryPrintPreviewDrawsItsPage()
	{
		Compare();
		int[] drawn = new int[2];
		int shown = 0;
		Action<Form> look = delegate(Form open)
		{
			PrintPreviewDialog preview = open as PrintPreviewDialog;
			if (preview != null && preview.Visible)
			{
				// The preview draws its page white on grey.
				using (Bitmap picture = new Bitmap(preview.PrintPreviewControl.Width, preview.PrintPreviewControl.Height))
				{
					preview.PrintPreviewControl.DrawToBitmap(picture, new Rectangle(Point.Empty, picture.Size));
					drawn[shown++] = picture.GetPixel(picture.Width / 2, picture.Height / 4).ToArgb();
				}
				preview.Close();
			}
		};
		App.WhileIdle(look, delegate
		{
			for (int i = 0; i < drawn.Length; i++)
			{
				DocumentPrinter.PrintPackage(ComparisonApp.GetCurrentResult(), new PrintSettings(), App.Form);
			}
		});
		Assert.Equal(new int[] { Color.White.ToArgb(), Color.White.ToArgb() }, drawn);
	}
}
