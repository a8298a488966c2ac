using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using ActiproSoftware.Wizard;
using ZalriLio.SQL.Controls;
using ZalriLio.SQL.Shared;
using ZalriLio.SQLCompare.Engine;
using ZalriLio.SQLDataCompare.Engine;
using ZalriLio.SQLPackager.Common;
using ZalriLio.SQLPackager.Engine;
using ZalriLio.SQLPackager.UI;

// The page handlers the designer wires, the script generation behind the script page and the
// building of the package when the wizard finishes.
internal partial class PackageWizardForm : WizardDialogForm
{
	private partial class SessionHolder
	{
		private ComparisonSession il = null;
	}

	// Set when a Finish failed, so that the wizard stays open to put it right.
	private bool finishFailed = false;

	#region Holders of the comparison

	private void SetSourceDatabase(Database database)
	{
		if (sourceDatabase != null && sourceDatabase != database)
			sourceDatabase.Dispose();
		sourceDatabase = database;
	}

	private void SetTargetDatabase(Database database)
	{
		if (targetDatabase != null && targetDatabase != database)
			targetDatabase.Dispose();
		targetDatabase = database;
	}

	private void SetDataComparisonSession(ComparisonSession session)
	{
		dataComparisonSession = session;
	}

	// The schema script.
	private void SetSourceExecution(ExecutionBlock block)
	{
		if (sourceExecution != null && sourceExecution != block)
			sourceExecution.Dispose();
		sourceExecution = block;
	}

	// The data script.
	private void SetTargetExecution(ExecutionBlock block)
	{
		if (targetExecution != null && targetExecution != block)
			targetExecution.Dispose();
		targetExecution = block;
	}

	#endregion

	#region Scripts

	// Drops what the last generation left, so that a failed or cancelled one leaves no old script
	// to be packaged.
	private void RaiseEscapePressed()
	{
		originalDatabaseObjects = null;
		previewTextBox.ExecutionBlock = null;
		outputTextBox.ExecutionBlock = null;
		messageBox.Text = string.Empty;
		SetSourceExecution(null);
		SetTargetExecution(null);
		SetDataComparisonSession(null);
	}

	// Writes the schema script of the selected objects and the data script of the tables whose
	// data is included, and shows them with a summary on the script page.
	private void RetrieveScriptWithWaitForm()
	{
		SchemaGenerator schemaGenerator = new SchemaGenerator(comparisonResult);
		schemaGenerator.GenerateSchemaWithProgress();
		SetSourceExecution(schemaGenerator.GetExecutionBlock());

		string dataSummary = string.Empty;
		ComparisonSession session = CompareDataWithProgress();
		if (session != null)
		{
			SetDataComparisonSession(session);
			DataGenerator dataGenerator = new DataGenerator(session);
			dataGenerator.GenerateDataWithProgress();
			SetTargetExecution(dataGenerator.GetMigrationBlock());
			dataSummary = dataGenerator.GetSelectedTableSummary();
		}
		else
			SetTargetExecution(new ExecutionBlock());

		// What the schema script does, e.g. "Create Table [dbo].[Orders]", then the engine's messages.
		string schemaSummary = string.Empty;
		foreach (DatabaseObject dobj in packageProject.DatabaseObjects)
		{
			if (dobj.IncludeInPackage && dobj.DifferenceType != ZalriLio.SQLPackager.Common.DifferenceType.Equal)
				schemaSummary += HelpUtilities.GetDifferenceTypeName(dobj.DifferenceType) + " " + HelpUtilities.GetObjectTypeName(dobj.ObjectType) + " " + dobj.Name + Environment.NewLine;
		}
		previewTextBox.ExecutionBlock = sourceExecution;
		outputTextBox.ExecutionBlock = targetExecution;
		messageBox.Text = Localizer.GetString(RESOURCES.SCHEMA_SUMMARY) + Environment.NewLine + schemaSummary + schemaGenerator.GetMessagesText()
			+ Environment.NewLine + Localizer.GetString(RESOURCES.DATA_SUMMARY) + Environment.NewLine + dataSummary;
		originalDatabaseObjects = (DatabaseObjects) packageProject.DatabaseObjects.Clone();
	}

	// Compares the rows of the tables whose data is included (those the data page lists) with the
	// database the package upgrades, or with none for a new database, so that the rows of a table
	// that database lacks are all inserted; null when no table is chosen.
	private ComparisonSession CompareDataWithProgress()
	{
		ComparisonSession session = new ComparisonSession(ToDataConnection(packageProject.ConnectionProperties1), packageProject.UpgradeExistingDatabase ? ToDataConnection(packageProject.ConnectionProperties2) : null);
		foreach (DatabaseObject dobj in packageProject.DatabaseObjects)
		{
			if (dobj.ObjectType == ObjectType.Table && dobj.IncludeDataInPackage && (dobj.DifferenceType == ZalriLio.SQLPackager.Common.DifferenceType.Equal || dobj.DifferenceType == ZalriLio.SQLPackager.Common.DifferenceType.Create && dobj.IncludeInPackage))
				session.TableComparisonSettings.Add(new TableComparisonSetting(dobj.Name));
		}
		if (session.TableComparisonSettings.Count == 0)
			return null;

		ProgressDialog progressDialog = CurrentProject.MyProgDlg;
		try
		{
			progressDialog.StartedText = Localizer.GetString(RESOURCES.COMPARING_DATA);
			progressDialog.ProgressText = Localizer.GetString(RESOURCES.PERCENTAGE_DATA);
			progressDialog.CancellingText = Localizer.GetString(RESOURCES.CANCELLING_DATA);
			progressDialog.CanceledText = Localizer.GetString(RESOURCES.DATA_CANCELLED);
			progressDialog.Run(session, new ProgressDialogStart(session.Compare));
		}
		catch (OperationCancelledException oce)
		{
			throw new PackagerExceptionInformation(progressDialog.CanceledText, oce);
		}
		foreach (TableDifference tableDifference in session.TableDifferences)
			tableDifference.Selected = true;
		return session;
	}

	private static IConnectionProperties ToDataConnection(ConnectionProperties connectionProperties)
	{
		if (connectionProperties.IntegratedSecurity)
			return new SqlConnectionProperties(connectionProperties.ServerName, connectionProperties.DatabaseName);
		return new SqlConnectionProperties(connectionProperties.ServerName, connectionProperties.DatabaseName, connectionProperties.UserName, connectionProperties.Password);
	}

	#endregion

	#region Building the package

	// Builds the executable package, asking first before it replaces one.
	private void CheckExistenceOfInstallerAndExit(WizardPage errorPage)
	{
		string location = dotNetExeLocationComboBox.Text.Trim();
		string fileName = Path.Combine(location, dotNetExeNameTextBox.Text.Trim() + ".exe");
		CheckLocation(location);
		if (File.Exists(fileName) && !Confirm(Localizer.GetString(RESOURCES.PACKAGE_EXISTS, fileName)))
			throw new PackagerExceptionInvisible(fileName);
		BuildPackage(location, dotNetExeNameTextBox.Text.Trim(), OutputType.Executable);
		if (overwriteCheckBox.Checked)
			Launch(fileName);
	}

	// Builds the package as a C# project, asking first before it writes into an existing folder.
	private void CheckExistenceOfIntegratedInstallerAndExit()
	{
		string location = csharpProjectLocationComboBox.Text.Trim();
		string name = csharpProjectNameTextBox.Text.Trim();
		CheckLocation(location);
		if (Directory.Exists(Path.Combine(location, name)) && !Confirm(Localizer.GetString(RESOURCES.FOLDER_FOUND, Path.Combine(location, name))))
			throw new PackagerExceptionInvisible(name);
		BuildPackage(location, name, OutputType.CsProject);
		if (openProjectCheckBox.Checked)
			Launch(Path.Combine(Path.Combine(location, name), name + ".csproj"));
	}

	// A missing folder is made when the user agrees.
	private void CheckLocation(string location)
	{
		if (Directory.Exists(location))
			return;
		if (!Confirm(Localizer.GetString(RESOURCES.FOLDER_NOT_FOUND, location)))
			throw new PackagerExceptionInvisible(location);
		try
		{
			Directory.CreateDirectory(location);
		}
		catch (Exception ex)
		{
			throw new PackagerExceptionWarning(Localizer.GetString(RESOURCES.CANNOT_CREATE_FOLDER, location), ex);
		}
	}

	private bool Confirm(string message)
	{
		return MessageBox.Show(this, message, AppInfo.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
	}

	// Builds the package from the scripts of the script page and the package info.
	private void BuildPackage(string location, string name, OutputType outputType)
	{
		ExecutionBlock schemaBlock = sourceExecution ?? new ExecutionBlock();
		ExecutionBlock dataBlock = targetExecution ?? new ExecutionBlock();
		ProgressDialog progressDialog = CurrentProject.MyProgDlg;
		using (PackagerEngine engine = new PackagerEngine(HelpUtilities.TemplatesPath, location, name, schemaBlock, dataBlock, outputType, packageProject.UseCompression))
		{
			engine.AddProperty("PACKAGE_UPGRADE_DATABASE", packageProject.UpgradeExistingDatabase.ToString());
			engine.AddProperty("PACKAGE_DATABASE_NAME", packageProject.PackageInfoDefaultDatabaseName);
			if (!string.IsNullOrEmpty(packageProject.PackageInfoNewDatabaseSize))
				engine.AddProperty("PACKAGE_NEW_DATABASE_SIZE", packageProject.PackageInfoNewDatabaseSize);
			engine.AddProperty("PACKAGE_NEW_DATABASE_LOCATION", packageProject.PackageInfoNewDatabaseLocation);
			engine.AddProperty("PACKAGE_NEW_LOG_LOCATION", packageProject.PackageInfoNewLogLocation);
			engine.AddProperty("PACKAGE_NEW_COLLATION", packageProject.PackageInfoNewCollation);
			if (!string.IsNullOrEmpty(packageProject.PackageInfoNewRecoveryMode))
				engine.AddProperty("PACKAGE_NEW_RECOVERY_MODE", packageProject.PackageInfoNewRecoveryMode);
			engine.AddProperty("PACKAGE_NOTES", packageProject.PackageInfoNotes);
			engine.Status = new StatusEventHandler(progressDialog.Update);
			try
			{
				progressDialog.StartedText = Localizer.GetString(RESOURCES.GENERATING_PACKAGE, name);
				progressDialog.ProgressText = Localizer.GetString(RESOURCES.PERCENTAGE_GENERATED);
				progressDialog.CancellingText = Localizer.GetString(RESOURCES.CANCELLING_GENERATION);
				progressDialog.CanceledText = Localizer.GetString(RESOURCES.GENERATION_CANCELLED);
				progressDialog.Run(engine, new ProgressDialogStart(engine.Package));
			}
			finally
			{
				progressDialog.HideNow();
			}
		}
	}

	// Runs the executable or opens the project the package became; a failure is only shown.
	private void Launch(string path)
	{
		try
		{
			Process.Start(path);
		}
		catch (Exception ex)
		{
			HelpUtilities.ShowError(ex);
		}
	}

	// Processes the pages from the given one to the last with what they hold, which builds the
	// package; on a failure the wizard shows it and stays on the page to put it right.
	private void FinishFrom(int pageIndex)
	{
		finishFailed = false;
		Cursor.Current = Cursors.WaitCursor;
		try
		{
			for (int i = pageIndex; i <= 6; i++)
				ProcessPageChange(i, null);
		}
		catch (Exception ex)
		{
			finishFailed = true;
			HelpUtilities.ShowError(ex);
		}
		finally
		{
			Cursor.Current = Cursors.Default;
		}
	}

	// Processes the page left by Next; a failure is shown and keeps the wizard on the page.
	private void NextFrom(int pageIndex, WizardPageCancelEventArgs e)
	{
		Cursor.Current = Cursors.WaitCursor;
		try
		{
			ProcessPageChange(pageIndex, e);
		}
		catch (Exception ex)
		{
			HelpUtilities.ShowError(ex);
		}
		finally
		{
			Cursor.Current = Cursors.Default;
		}
	}

	#endregion

	#region Page handlers

	private void OnFirstPageLoad(object sender, EventArgs e)
	{
		targetConnectionPanel.Enabled = includeCheckBox.Checked;
	}

	private void OnFirstPageFinish(object sender, EventArgs e)
	{
		FinishFrom(1);
	}

	private void OnObjectsPageNext(object sender, WizardPageCancelEventArgs e)
	{
		NextFrom(2, e);
	}

	private void OnObjectsPageFinish(object sender, EventArgs e)
	{
		FinishFrom(2);
	}

	// Keeps the data ticks when going back to the objects.
	private void OnComparePageBack(object sender, WizardPageCancelEventArgs e)
	{
		ApplyDataSelections();
	}

	private void OnComparePageNext(object sender, WizardPageCancelEventArgs e)
	{
		NextFrom(3, e);
	}

	private void OnComparePageFinish(object sender, EventArgs e)
	{
		FinishFrom(3);
	}

	private void OnScriptPageBack(object sender, WizardPageCancelEventArgs e)
	{
		bottomButtonLower.Visible = false;
	}

	private void OnScriptPageNext(object sender, WizardPageCancelEventArgs e)
	{
		NextFrom(4, e);
	}

	private void OnScriptPageFinish(object sender, EventArgs e)
	{
		FinishFrom(4);
	}

	// A C# project skips the executable's page.
	private void OnOutputTypePageNext(object sender, WizardPageCancelEventArgs e)
	{
		NextFrom(5, e);
		if (!e.Cancel && csharpProjectRadio.Checked)
		{
			e.Cancel = true;
			Wizard.SelectedPage = csharpProjectPage;
		}
	}

	private void OnOutputTypePageFinish(object sender, EventArgs e)
	{
		FinishFrom(5);
	}

	private void OnOutputTypeChanged(object sender, EventArgs e)
	{
		packageProject.PackageType = csharpProjectRadio.Checked ? PackageType.DotNetCSharpLibrary : PackageType.DotNetExecutable;
	}

	private void OnConnectionPageBack(object sender, WizardPageCancelEventArgs e)
	{
		e.Cancel = true;
		Wizard.SelectedPage = outputTypePage;
	}

	private void OnConnectionPageFinish(object sender, EventArgs e)
	{
		FinishFrom(6);
	}

	// The C# project's page follows the output type page, past the executable's.
	private void OnCSharpProjectPageBack(object sender, WizardPageCancelEventArgs e)
	{
		e.Cancel = true;
		Wizard.SelectedPage = outputTypePage;
	}

	private void OnCSharpProjectPageFinish(object sender, EventArgs e)
	{
		FinishFrom(6);
	}

	// Both output pages offer compression; they show one setting.
	private void OnCompressionToggled(object sender, EventArgs e)
	{
		packageProject.UseCompression = compressionCheckBox.Checked;
		compressionExeCheckBox.Checked = compressionCheckBox.Checked;
	}

	private void OnCompressionExeToggled(object sender, EventArgs e)
	{
		packageProject.UseCompression = compressionExeCheckBox.Checked;
		compressionCheckBox.Checked = compressionExeCheckBox.Checked;
	}

	// The "Package info" buttons of both output pages.
	private void OnBrowseButtonClicked(object sender, EventArgs e)
	{
		using (PackageInfoForm form = new PackageInfoForm(packageProject))
			form.ShowDialog(this);
	}

	private void OnRemoveButtonClicked(object sender, EventArgs e)
	{
		OnBrowseButtonClicked(sender, e);
	}

	// The "Browse" buttons of the locations.
	private void OnAddButtonClicked(object sender, EventArgs e)
	{
		ChooseFolder(dotNetExeLocationComboBox, RESOURCES.CHOOSE_FOLDER);
	}

	private void OnRefreshButtonClicked(object sender, EventArgs e)
	{
		ChooseFolder(csharpProjectLocationComboBox, RESOURCES.CHOOSE_FOLDER_2);
	}

	private void ChooseFolder(ComboBox location, RESOURCES description)
	{
		using (FolderBrowserDialog dialog = new FolderBrowserDialog())
		{
			dialog.Description = Localizer.GetString(description);
			if (Directory.Exists(location.Text))
				dialog.SelectedPath = location.Text;
			if (dialog.ShowDialog(this) == DialogResult.OK)
				location.Text = dialog.SelectedPath;
		}
	}

	// The location lists offer the folders of the history that still exist.
	private void OnDotNetExeLocationDropDown(object sender, EventArgs e)
	{
		FillLocations(dotNetExeLocationComboBox);
	}

	private void OnCSharpProjectLocationDropDown(object sender, EventArgs e)
	{
		FillLocations(csharpProjectLocationComboBox);
	}

	private void FillLocations(ComboBox location)
	{
		string text = location.Text;
		location.Items.Clear();
		for (int i = 0; i < CurrentProject.RecentPackageNames.Count; i++)
		{
			if (Directory.Exists(CurrentProject.RecentPackageNames[i]))
				location.Items.Add(CurrentProject.RecentPackageNames[i]);
		}
		location.Text = text;
	}

	// The script views' context menu.
	private void OnCopyMenuClicked(object sender, EventArgs e)
	{
		Control control = contextMenu.SourceControl;
		if (control is BaseTextBox)
			((BaseTextBox) control).Copy();
		else if (control is RichTextBox)
			((RichTextBox) control).Copy();
	}

	private void OnSelectAllMenuClicked(object sender, EventArgs e)
	{
		Control control = contextMenu.SourceControl;
		if (control is BaseTextBox)
			((BaseTextBox) control).SelectAll();
		else if (control is RichTextBox)
			((RichTextBox) control).SelectAll();
	}

	// "Save" on the script page: the script or summary of the tab shown.
	private void OnLowerButtonClicked(object sender, EventArgs e)
	{
		int tab = tabPanel.SelectedIndex;
		using (SaveFileDialog dialog = new SaveFileDialog())
		{
			dialog.Filter = Localizer.GetString(tab == 2 ? RESOURCES.TEXT_FILESPEC : RESOURCES.SQL_FILESPEC);
			dialog.FileName = Localizer.GetString(tab == 0 ? RESOURCES.SCHEMA_FILENAME : tab == 1 ? RESOURCES.DATA_FILENAME : RESOURCES.SUMMARY_FILENAME);
			// A summary is asked about by SaveTextFile.
			dialog.OverwritePrompt = tab != 2;
			if (dialog.ShowDialog(this) != DialogResult.OK)
				return;
			try
			{
				if (tab == 2)
					HelpUtilities.SaveTextFile(dialog.FileName, messageBox.Text);
				else
					new HelpUtilities.ScriptSaveOperation((tab == 0 ? sourceExecution : targetExecution) ?? new ExecutionBlock(), dialog.FileName, EncodingType.UTF8).RunWithProgress();
			}
			catch (Exception ex)
			{
				HelpUtilities.ShowError(ex);
			}
		}
	}

	#endregion
}
