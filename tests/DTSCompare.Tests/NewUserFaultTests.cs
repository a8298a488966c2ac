using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using ZalriLio.DtsCompare.Engine;
using ZalriLio.Licensing.Client;
using Xunit;

/// <summary>
/// Faults seen when the program was tried as a new user would (issue 26).
/// </summary>
public class NewUserFaultTests : IDisposable
{
	private readonly string folder = App.WritePackages();

	public void Dispose()
	{
		Directory.Delete(folder, true);
	}

	private static object Field(object owner, string name)
	{
		return owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
	}

	private static object Call(object owner, string name, params object[] args)
	{
		return owner.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, args);
	}

	private static void Select(ComparisonItem pair)
	{
		ComparisonApp.SelectionState state = ComparisonApp.SaveSelectionState();
		ComparisonApp.SetLeftPackage(pair);
		ComparisonApp.SetRightPackage(pair);
		ComparisonApp.ResetLeftSelection();
		ComparisonApp.EndSelectionChange(state);
	}

	/// <summary>
	/// "Secret" on both sides, opened only with the password "pw".
	/// </summary>
	private void OpenWithSecret()
	{
		foreach (string side in new string[] { "left", "right" })
		{
			File.WriteAllText(Path.Combine(folder, side + "/secret.dts"), "<DtsPackageFile><Package Name=\"Secret\" ID=\"{41111111-1111-1111-1111-111111111111}\" CreationDate=\"2020-01-01T00:00:00\"><Version ID=\"{" + Guid.NewGuid() + "}\" SaveDate=\"2020-01-02T00:00:00\" Password=\"pw\"><Step Name=\"S1\" /></Version></Package></DtsPackageFile>");
		}
		App.OpenAndCompare(App.SaveProject(folder));
	}

	[Fact]
	public void AReportOpenedWhenWrittenLeavesTheProgramRunning()
	{
		App.OpenAndCompare(App.SaveProject(folder));
		string file = Path.Combine(folder, "report.xml");
		ReportRunner runner = new ReportRunner();
		App.Do(delegate { runner.StartReport(App.Form, ReportWriterBase.ReportFormat.OutputXml, ReportWriterBase.ReportScope.AllComparisons, file, true); });
		App.WaitFor(delegate { return (bool)Field(runner, "completed"); });
		// OK on "Report written" opens the report; no program can open it here.
		App.Do(delegate { Call(runner, "dialog_OKClick", null, EventArgs.Empty); });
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
				Call(form, "BuyNow_Click", null, EventArgs.Empty);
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
				((CheckBox)Field(form, "chkUseAllServers")).Checked = true;
				((ComboBox)Field(form, "cboPassword")).Text = "pw";
				Call(form, "btnOK_Click", null, EventArgs.Empty);
			}
		});
		Assert.True(App.Do(delegate { return ComparisonApp.UsePassword(secret, secret.RightPackage, secret.GetRightVersion(ComparisonMode.None)); }));
	}

	[Fact]
	public void PropertiesShownButNotComparedAreListed()
	{
		App.OpenAndCompare(App.SaveProject(folder));
		App.Do(delegate { Select(App.Pair("Load")); });
		App.WaitFor(delegate { return ComparisonApp.GetSelectedResult() != null; });
		ComparisonTreeView details = (ComparisonTreeView)Field(App.Form.GetPackageView().GetPackageContents(), "detailsTree");
		// By default the engine shows the package's CreationDate but does not compare it.
		Assert.True(App.Do(delegate { return Find(((TreeList)Field(details, "tree")).Nodes, "CreationDate"); }));
	}

	private static bool Find(TreeListNodes nodes, string text)
	{
		foreach (TreeListNode node in nodes)
		{
			if ((string)node.GetValue(0) == text || Find(node.Nodes, text))
			{
				return true;
			}
		}
		return false;
	}

	[Fact]
	public void TheHeaderTellsWhenTheVersionWasSaved()
	{
		App.OpenAndCompare(App.SaveProject(folder));
		App.Do(delegate { Select(App.Pair("Load")); });
		Control subtitle = (Control)Field(Field(App.Form.GetPackageView(), "headerControl"), "subtitleComponent");
		Assert.StartsWith("Saved " + new DateTime(2020, 1, 2, 3, 4, 5), App.Do(delegate { return subtitle.Text; }));
	}

	[Fact]
	public void ARefusedPasswordLeavesThePairUnselected()
	{
		OpenWithSecret();
		int asked = 0;
		EventHandler cancel = delegate
		{
			foreach (Form open in new System.Collections.ArrayList(Application.OpenForms))
			{
				if (open is PackagePasswordForm && open.DialogResult == DialogResult.None)
				{
					asked++;
					open.DialogResult = DialogResult.Cancel;
				}
			}
		};
		App.Do(delegate { Application.Idle += cancel; });
		try
		{
			App.Do(delegate { Select(App.Pair("Secret")); });
		}
		finally
		{
			App.Do(delegate { Application.Idle -= cancel; });
		}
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
				return ((TextBox)typeof(ComboBox).GetField("textbox_ctrl", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Field(form, "cboPassword"))).PasswordChar;
			}
		});
		Assert.Equal('*', mask);
	}

	[Fact]
	public void EveryPrintPreviewDrawsItsPage()
	{
		App.OpenAndCompare(App.SaveProject(folder));
		int[] drawn = new int[2];
		int shown = 0;
		EventHandler look = delegate
		{
			foreach (Form open in new System.Collections.ArrayList(Application.OpenForms))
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
			}
		};
		App.Do(delegate { Application.Idle += look; });
		try
		{
			App.Do(delegate { DocumentPrinter.PrintPackage(ComparisonApp.GetCurrentResult(), new PrintSettings(), App.Form); });
			App.Do(delegate { DocumentPrinter.PrintPackage(ComparisonApp.GetCurrentResult(), new PrintSettings(), App.Form); });
		}
		finally
		{
			App.Do(delegate { Application.Idle -= look; });
		}
		Assert.Equal(new int[] { Color.White.ToArgb(), Color.White.ToArgb() }, drawn);
	}
}
