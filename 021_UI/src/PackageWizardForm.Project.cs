using System;
using System.Collections;
using System.Diagnostics;
using System.Windows.Forms;
using System.IO;
using System.Text;
using DevExpress.XtraBars;
using ZalriLio.SQLPackager.Common;
using ZalriLio.SQL.Grids;
using ZalriLio.SQL.Controls;
using ZalriLio.SQLCompare.Engine;
using ZalriLio.SQLPackager.Engine;
using ZalriLio.SQLPackager.UI;
using ZalriLio.SQLTools.UI;
using ZalriLio.Licensing.Client;
using Microsoft.Win32;
using ActiproSoftware.Wizard;
using ActiproSoftware.TabStripPanel;
using Difference = ZalriLio.SQLCompare.Engine.Difference;
using DifferenceType = ZalriLio.SQLPackager.Common.DifferenceType;
using Utilities = ZalriLio.SQLPackager.Common.Utilities;
using View = ZalriLio.SQLCompare.Engine.View;
using Project = ZalriLio.SQLPackager.Common.Project;

// Wizard used to create a new package, or upgrade an existing package.
// The wizard builds a Project object defining the project options.
internal partial class PackageWizardForm : ActiproSoftware.Wizard.WizardDialogForm
{
	// Fills the wizard controls from the current project.
	private void PopulateControls()
	{
		if (isNewProject)
		{
			packageProject = new Project();
		}
		else
		{
			packageProject = (Project) CurrentProject.Project.Clone();
			// A cloned project that matches a freshly constructed one has no real settings, so it
			// is treated as new. This matters later, when the Finish button is disabled and when
			// the project is marked dirty on save.
			if (packageProject.IsEqualToProject(new Project()))
				isNewProject = true;
		}

		tabPanel.SelectedIndex = 0;

		// Suggest names that do not clash with existing files and folders.
		if (Directory.Exists(packageProject.DotNetExeLocation))
		{
			// The suggested executable name is changed only when the folder exists, so that the
			// first wizard run does not overwrite an earlier package of the same name.
			string uniqueFileName = Utilities.GetUniqueFileName(packageProject.DotNetExeLocation, packageProject.DotNetExeName + ".exe");
			packageProject.DotNetExeName = Path.GetFileNameWithoutExtension(uniqueFileName);
		}
		if (Directory.Exists(packageProject.CSharpProjectLocation))
		{
			// The project name is used as a folder name here, so the uniqueness check is against
			// folders, not files.
			string uniqueFolderName = Utilities.GetUniqueFolderName(packageProject.CSharpProjectLocation, packageProject.CSharpProjectName);
			packageProject.CSharpProjectName = uniqueFolderName;
		}

		compressionExeCheckBox.Checked = packageProject.UseCompression;
		compressionCheckBox.Checked = packageProject.UseCompression;

		// Fill the location lists from the history.
		dotNetExeLocationComboBox.Text = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
		// The Personal folder is added to the root history before the list is copied, so it is
		// always one of the offered locations.
		CurrentProject.RecentPackageNames.AddIfMissing(dotNetExeLocationComboBox.Text);
		for (int i = 0; i < CurrentProject.RecentPackageNames.Count; i++)
			dotNetExeLocationComboBox.Items.Add(CurrentProject.RecentPackageNames[i]);

		csharpProjectLocationComboBox.Text = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
		CurrentProject.RecentPackageNames.AddIfMissing(csharpProjectLocationComboBox.Text);
		for (int i = 0; i < CurrentProject.RecentPackageNames.Count; i++)
			csharpProjectLocationComboBox.Items.Add(CurrentProject.RecentPackageNames[i]);

		// Connection settings.
		sourceConnectionPanel.LoadFrom(packageProject.ConnectionProperties1);
		targetConnectionPanel.LoadFrom(packageProject.ConnectionProperties2);
		excludeGroup.Enabled = packageProject.UpgradeExistingDatabase;
		includeCheckBox.Checked = packageProject.UpgradeExistingDatabase;

		// Output type.
		if (packageProject.PackageType == PackageType.DotNetExecutable)
			dotNetExeRadio.Checked = true;
		else if (packageProject.PackageType == PackageType.DotNetCSharpLibrary)
			csharpProjectRadio.Checked = true;

		dotNetExeNameTextBox.Text = packageProject.DotNetExeName;
		// This overwrites the Personal folder default set above. That default survives only as an
		// entry in the drop-down list.
		dotNetExeLocationComboBox.Text = packageProject.DotNetExeLocation;
		overwriteCheckBox.Checked = packageProject.DotNetExeRun;
		csharpProjectNameTextBox.Text = packageProject.CSharpProjectName;
		csharpProjectLocationComboBox.Text = packageProject.CSharpProjectLocation;
		openProjectCheckBox.Checked = packageProject.CSharpProjectOpen;
	}

	// Checks that the connection details on the connection page are usable.
	private void ValidateConnections()
	{
		ValidState sourceState = sourceConnectionPanel.State;
		ValidState targetState = targetConnectionPanel.State;

		if (sourceState == ValidState.InvalidServerName)
			throw new PackagerExceptionWarning(Localizer.GetString(RESOURCES.INVALID_SERVER));
		if (sourceState == ValidState.InvalidUsernamePassword)
			throw new PackagerExceptionWarning(Localizer.GetString(RESOURCES.INVALID_USER));

		// Target connection errors matter only when upgrading an existing database. While the
		// group is disabled, an invalid target is ignored.
		if (excludeGroup.Enabled)
		{
			if (targetState == ValidState.InvalidServerName)
				throw new PackagerExceptionWarning(Localizer.GetString(RESOURCES.INVALID_SERVER_2));
			if (targetState == ValidState.InvalidUsernamePassword)
				throw new PackagerExceptionWarning(Localizer.GetString(RESOURCES.INVALID_USER_2));
		}
	}

	private void OnOkClicked(object sender, EventArgs e)
	{
		// A Finish that failed keeps the wizard open.
		if (finishFailed)
			return;
		DialogResult = DialogResult.OK;
		Close();
	}

	// Stores the wizard's project as the current project.
	private void SaveProject()
	{
		CurrentProject.Project = packageProject;
		if (isNewProject)
			CurrentProject.Project.Dirty = true;
		CurrentProject.Project.NotifyChanged();
	}

	// Copies the 'include in package' ticks from the objects grid into the project.
	private void ApplyIncludedObjects()
	{
		if (packageProject.DatabaseObjects == null)
			return;

		// Every flag is cleared first, because rows hidden from the grid (equivalent objects) have
		// no check box. After this loop they always end up excluded.
		foreach (DatabaseObject dobj in packageProject.DatabaseObjects)
			dobj.IncludeInPackage = false;

		for (int r = 0; r < objectsGrid.Grid.RowCount; r++)
		{
			string name = objectsGrid.Grid[1, r].ToString();
			// Column 0 holds the ObjectType in its Tag, set by BuildObjectsGrid. The name alone is
			// not unique across object types.
			ObjectType objectType = (ObjectType) objectsGrid.Grid[0, r].Tag;
			DatabaseObject dobj = packageProject.DatabaseObjects[objectType, name];
			if (dobj != null)
			{
				CheckBoxCell cell = objectsGrid.Grid[3, r] as CheckBoxCell;
				if (cell != null && cell.Checked)
					dobj.IncludeInPackage = true;
			}
		}
	}

	// Copies the 'include data' ticks from the data grid into the project.
	private void ApplyDataSelections()
	{
		if (packageProject.DatabaseObjects == null)
			return;

		// Every data flag is cleared first, so tables that are not listed in the data grid never
		// carry data into the package.
		foreach (DatabaseObject dobj in packageProject.DatabaseObjects)
			dobj.IncludeDataInPackage = false;

		for (int r = 0; r < dataGrid.Grid.RowCount; r++)
		{
			string name = dataGrid.Grid[0, r].ToString();
			// The data grid lists only tables, so the lookup is by name without an object type.
			DatabaseObject dobj = packageProject.DatabaseObjects[name];
			if (dobj != null)
			{
				CheckBoxCell cell = dataGrid.Grid[1, r] as CheckBoxCell;
				if (cell != null && cell.Checked)
					dobj.IncludeDataInPackage = true;
			}
		}
	}

	// Ticks the rows of the objects grid that are included in 'databaseObjects'.
	private void ApplyObjectSelectionsToGrid(DatabaseObjects databaseObjects)
	{
		if (packageProject.DatabaseObjects == null)
			return;

		for (int r = 0; r < objectsGrid.Grid.RowCount; r++)
		{
			string name = objectsGrid.Grid[1, r].ToString();
			ObjectType objectType = (ObjectType) objectsGrid.Grid[0, r].Tag;
			DatabaseObject dobj = databaseObjects[objectType, name];
			if (dobj != null)
			{
				CheckBoxCell cell = objectsGrid.Grid[3, r] as CheckBoxCell;
				// A row is ticked only when the object exists in the given snapshot and is
				// included there.
				if (cell != null && dobj.IncludeInPackage)
					cell.Checked = true;
				else
					cell.Checked = false;
			}
		}
	}

	// Ticks the rows of the data grid whose data is included in 'databaseObjects'.
	private void SyncDataGridFromObjects(DatabaseObjects databaseObjects)
	{
		// A null snapshot leaves the current ticks untouched.
		if (databaseObjects == null)
			return;

		for (int r = 0; r < dataGrid.Grid.RowCount; r++)
		{
			string name = dataGrid.Grid[0, r].ToString();
			DatabaseObject dobj = databaseObjects[name];
			if (dobj != null)
			{
				CheckBoxCell cell = dataGrid.Grid[1, r] as CheckBoxCell;
				if (cell != null && dobj.IncludeDataInPackage)
					cell.Checked = true;
				else
					cell.Checked = false;
			}
		}
	}

	private ConnectionProperties ReadSourceConnection()
	{
		ConnectionProperties connectionProperties = new ConnectionProperties();
		sourceConnectionPanel.ApplyTo(connectionProperties);
		return connectionProperties;
	}

	private ConnectionProperties ReadTargetConnection()
	{
		ConnectionProperties connectionProperties = new ConnectionProperties();
		targetConnectionPanel.ApplyTo(connectionProperties);
		return connectionProperties;
	}

	private void OnCancelClicked(object sender, EventArgs e)
	{
		DialogResult = DialogResult.Cancel;
		Close();
	}

	private void OnWebsiteLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
	{
		try
		{
			Process.Start("www.packagetools.example");
		}
		catch
		{
		}
	}

	// Shows the licence dialog and, once activated, moves to the first page.
	private void OnActivateLicence(object sender, System.EventArgs e)
	{
		if (licence.DisplayUI())
		{
			CurrentProject.SetSerialNumber(licence.SerialNumber);
			firstPage.BackButtonVisible = false;
			Wizard.SelectedPage = firstPage;
			TitleBarText = Localizer.GetString(RESOURCES.PACKAGE_WIZARD);
		}
	}
	
	// Updates the wizard when the selected page changes.
	private void OnSelectedPageChanged(object sender, System.EventArgs e)
	{
		// Set the title of the wizard.
		if (Wizard.SelectedPage == welcomeIntroPage)
			TitleBarText = defaultTitle;

		// Show the selection buttons on the object and data pages only.
		if (Wizard.SelectedPage == objectsPage || Wizard.SelectedPage == comparePage)
			SetSelectionButtonsVisible(true);
		else
			SetSelectionButtonsVisible(false);

		// Show the lower button on the script page only.
		if (Wizard.SelectedPage == scriptPage)
			bottomButtonLower.Visible = true;
		else
			bottomButtonLower.Visible = false;
        
        // Disable the Finish button for a new project while Next is still available.
        if (packageProject != null && isNewProject && Wizard.FinishButtonEnabled && Wizard.NextButtonEnabled)
            Wizard.FinishButtonEnabled = false;

        // Set focus on a page.
        for (int i = 0, controlCount = Wizard.Controls.Count; i < controlCount; i++)
        {
            // The button is found by its caption text, including the mnemonic ampersand. A changed
            // or localised caption means no button gets focus. Only the first enabled match is
            // focused.
            Control control = Wizard.Controls[i];
            if (control.Enabled)
            {
                switch (control.Text)
                {
                    case "&Next >":
                    case "&Finish":
                        control.Focus();
                        return;
                }
            }
        }
	}

	// Processes the page with the given index before the wizard leaves it.
	private void ProcessPageChange(int pageIndex, WizardPageCancelEventArgs e)
	{
        // This records the page to return to if processing fails. The catch block then selects
        // that page, cancels the navigation and rethrows, so the caller still sees the error.
        ActiproSoftware.Wizard.WizardPage errWP = null;

		try
		{
			if (pageIndex == 1)	// Connection Info.
			{
                errWP = firstPage;
				ValidateConnections();

                try
                {
                    // Loading may show a wait form. HideNow sits in a finally block so the form is
                    // closed even when loading throws.
                    LoadSourceDatabases();
                }
                finally
                {
                    CurrentProject.MyProgDlg.HideNow();
                }

				// If server info has been retrieved, re-populate the select objects page with the retrieved objects.
				if (canProceed)
				{
					objectsGrid.Grid = BuildObjectsGrid();
					canProceed = false;

					// Sort by name on first load.
					SortingObject so = new SortingObject();
					// This sorts by name first and then by object type.
					so.Add(new SortItem(1));
					so.Add(new SortItem(0));
					objectsGrid.SortingObject = so;
				}
			}
			else if (pageIndex == 2)	// Select Items.
			{
                errWP = objectsPage;
				ApplyIncludedObjects();

				// The data grid is rebuilt every time because which tables it offers depends on
				// the object ticks just applied.
				dataGrid.Grid = BuildDataGrid();
				SortingObject so = new SortingObject();
				so.Add(new SortItem(0));
				dataGrid.SortingObject = so;
			}
			else if (pageIndex == 3)	// Select Data.
			{
                errWP = comparePage;
				ApplyDataSelections();

				// If the package contents have changed, compare the two databases again.
				if (!DatabaseObjects.AreEquivalent(originalDatabaseObjects, packageProject.DatabaseObjects))
                {
                    try
                    {
                        RaiseEscapePressed();
                        // The comparison's Selected flags must mirror the package ticks before the
                        // script is generated.
                        RestoreSelectionState();
                        RetrieveScriptWithWaitForm();
                    }
                    finally
                    {
                        CurrentProject.MyProgDlg.HideNow();
                    }
			    }
			}
			else if (pageIndex == 4)	// Other Options -- nothing special.
			{
                errWP = scriptPage;
			}
			else if (pageIndex == 5)	// New or Upgrade
			{
                errWP = outputTypePage;
				if (dotNetExeRadio.Checked)
					packageProject.PackageType = PackageType.DotNetExecutable;
				else if (csharpProjectRadio.Checked)
					packageProject.PackageType = PackageType.DotNetCSharpLibrary;
			}
			else if (pageIndex == 6)	// Save Locations.
			{
				if (dotNetExeRadio.Checked)	// Standalone
				{
                    errWP = connectionPage;
					// The name is checked trimmed, but the untrimmed text is what gets stored
					// below.
					string packageName = dotNetExeNameTextBox.Text.Trim();
					if (packageName.Length == 0)
						throw new PackagerExceptionWarning(Localizer.GetString(RESOURCES.MISSING_NAME));
					if (packageName.IndexOf(' ') != -1)
						throw new PackagerExceptionWarning(Localizer.GetString(RESOURCES.DIFFERENT_NAME));
					if (!PackagerEngine.IsValidPackageName(packageName))
						throw new PackagerExceptionWarning(Localizer.GetString(RESOURCES.BAD_NAME));

					string saveLocationStandalone = dotNetExeLocationComboBox.Text.Trim();
					if (saveLocationStandalone.Length == 0)
						throw new PackagerExceptionWarning(Localizer.GetString(RESOURCES.ENTER_LOCATION));

					packageProject.DotNetExeName = dotNetExeNameTextBox.Text;
					packageProject.DotNetExeLocation = dotNetExeLocationComboBox.Text;
					packageProject.DotNetExeRun = overwriteCheckBox.Checked;

					// Save history after successful OK button.
					CurrentProject.RecentPackageNames.RemoveAll();	// save the MRU list for the root
					// The saved root history is rebuilt from the combo box entries, plus the typed
					// location, so a new location is remembered.
					foreach (object o in dotNetExeLocationComboBox.Items)
						CurrentProject.RecentPackageNames.AddIfMissing(o.ToString());
					if (dotNetExeLocationComboBox.Text != String.Empty)
						CurrentProject.RecentPackageNames.AddIfMissing(dotNetExeLocationComboBox.Text.Trim());

					// Check if the installation is a new one.
                    CheckExistenceOfInstallerAndExit(errWP);
				}
				else if (csharpProjectRadio.Checked)	// Integrated
				{
                    errWP = csharpProjectPage;
					string packageName = csharpProjectNameTextBox.Text.Trim();
					if (packageName.Length == 0)
						throw new PackagerExceptionWarning(Localizer.GetString(RESOURCES.MISSING_NAME));
					if (packageName.IndexOf(' ') != -1)
						throw new PackagerExceptionWarning(Localizer.GetString(RESOURCES.DIFFERENT_NAME));
					if (!PackagerEngine.IsValidPackageName(packageName))
						throw new PackagerExceptionWarning(Localizer.GetString(RESOURCES.BAD_NAME));
				
					string saveLocationIntegrated = csharpProjectLocationComboBox.Text.Trim();
					if (saveLocationIntegrated.Length == 0)
						throw new PackagerExceptionWarning(Localizer.GetString(RESOURCES.ENTER_LOCATION));

					packageProject.CSharpProjectName = csharpProjectNameTextBox.Text;
					packageProject.CSharpProjectLocation = csharpProjectLocationComboBox.Text;
					packageProject.CSharpProjectOpen = openProjectCheckBox.Checked;
                         
					// Save history after successful OK button.
					CurrentProject.RecentPackageNames.RemoveAll();	// save the MRU list for the root
					foreach (object o in csharpProjectLocationComboBox.Items)
						CurrentProject.RecentPackageNames.AddIfMissing(o.ToString());
					if (csharpProjectLocationComboBox.Text != String.Empty)
						CurrentProject.RecentPackageNames.AddIfMissing(csharpProjectLocationComboBox.Text.Trim());
					
					// Check if the installation is a new one.
					CheckExistenceOfIntegratedInstallerAndExit();
				}
			
				// This runs only after the branch checks above have passed, because any failed
				// check throws before this point.
				SaveProject();
			}
		}
		catch
		{
            if(errWP != null)
			    Wizard.SelectedPage = errWP;
			if (e != null)
				e.Cancel = true;
			throw;
		}
	}

	// Processes the connection page before the wizard moves on.
    private void OnWizardBeforeNext(object sender, WizardPageCancelEventArgs e)
    {
        try
        {
            Cursor.Current = Cursors.WaitCursor;
            // Only the connection page is processed from this handler. Errors are shown here
            // rather than thrown, so the wizard stays on the page because e.Cancel was set.
            ProcessPageChange(1, e);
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

	private void LoadSourceDatabases()
	{
        // The locals start as the current state. Whatever is not reloaded carries over unchanged.
        // The catch block disposes only objects that differ from the stored ones, meaning those
        // created during this call.
        Database BDAord = sourceDatabase;
        Database BDAtar = targetDatabase;
        Differences difference = comparisonResult;
        DatabaseObjects objs = packageProject.DatabaseObjects;
   
		bool differentServer, differentTarget, differentUpgrade, differentUpgradeExisting;
        ConnectionProperties connPropOrig = ReadSourceConnection();
        ConnectionProperties connPropDest = ReadTargetConnection();
        
		try
		{
			differentServer = false;
			differentTarget = false;

			// Check if the original server connection options have changed.
			if (connPropOrig.ServerName != packageProject.ConnectionProperties1.ServerName ||
				connPropOrig.DatabaseName != packageProject.ConnectionProperties1.DatabaseName ||
				connPropOrig.IntegratedSecurity != packageProject.ConnectionProperties1.IntegratedSecurity ||
				connPropOrig.UserName != packageProject.ConnectionProperties1.UserName ||
				connPropOrig.Password != packageProject.ConnectionProperties1.Password)
			{
				// A change to the source connection forces the source to reload. differentServer
				// also stops the previous selections from being copied into the new object list.
				differentServer = true;
				differentTarget = true;
			}
			else if (BDAord == null)		// Only refresh BDAord if the connection options are different or we do not have Differences yet.
				differentTarget = true;

			// Check if the upgrade server connection options have changed.
			differentUpgrade = false;
			if (includeCheckBox.Checked)
			{
				if (connPropDest.ServerName != packageProject.ConnectionProperties2.ServerName ||
					connPropDest.DatabaseName != packageProject.ConnectionProperties2.DatabaseName ||
					connPropDest.IntegratedSecurity != packageProject.ConnectionProperties2.IntegratedSecurity ||
					connPropDest.UserName != packageProject.ConnectionProperties2.UserName ||
					connPropDest.Password != packageProject.ConnectionProperties2.Password)
				{
					differentServer = true;
					differentUpgrade = true;
				}
                //Check if we SHOULD be comparing, but we don't have BDAtar and the connection settings are the same. This can happen if the project is saved when upgrading and then reloaded.
				else if (BDAtar == null) 
                {
                    differentUpgrade = true;
                }
			}

			// Refresh upgrade database if the check has toggled from being off.
			differentUpgradeExisting = false;
			// Turning the upgrade option on is handled by the differentUpgrade check above.
			// Turning it off drops the target, so the source is compared against nothing.
			if (includeCheckBox.Checked != packageProject.UpgradeExistingDatabase)
			{
				differentServer = true;
				if (!includeCheckBox.Checked)
					differentUpgradeExisting = true;
			}

			if (differentTarget || differentUpgrade || differentUpgradeExisting)
			{
				canProceed = true;
                // Clearing the snapshot makes the Select Data page regenerate the script after any
                // reload.
                originalDatabaseObjects = null;
				
				// Refresh original database.
				if (differentTarget)
				{
					BDAord = new Database();
					SourceDatabaseLoader dataObj = new SourceDatabaseLoader(BDAord, connPropOrig, CurrentProject.SchemaOptions);
					dataObj.RegisterWithProgress();
				}

				// Refresh upgrade database.
				if (differentUpgrade)
				{
					BDAtar = new Database();
					SourceDatabaseLoader dataObj = new SourceDatabaseLoader(BDAtar, connPropDest, CurrentProject.SchemaOptions);
					dataObj.RegisterWithProgress();
				}

				if (differentUpgradeExisting)
					BDAtar = null;

				// Compare databases.
				DatabaseComparer comparer = new DatabaseComparer(BDAord, BDAtar);
				comparer.Compare();
				difference = comparer.GetDifferences();	// Store the Differences object for comparisons in the select objects grid on OK button.

				// Store the result of the comparision in DatabaseObjects, and preselect the included objects.
				objs = BuildPackageObjects(difference);

				// Set default 'include in package' selections.
				// Occurs when we inspect two new databases.
				if (sourceDatabase == null &&
					!differentServer)
				{
					foreach (DatabaseObject dobj in objs)
					{
						DatabaseObject currentDobj = packageProject.DatabaseObjects[dobj.ObjectType, dobj.Name];
						if (currentDobj != null)
						{
							dobj.IncludeInPackage = currentDobj.IncludeInPackage;
							dobj.IncludeDataInPackage = currentDobj.IncludeDataInPackage;
						}
						else
						{
							dobj.IncludeInPackage = false;
							dobj.IncludeDataInPackage = false;
						}
					}
				}
			}

			// Store the original database and Differences object.
			SetSourceDatabase(BDAord);
			SetTargetDatabase(BDAtar);
			comparisonResult = difference;
            packageProject.DatabaseObjects = objs;

            // Store the connection properties from this page into the member variable.
			packageProject.ConnectionProperties1 = connPropOrig;
			packageProject.ConnectionProperties2 = connPropDest;
			packageProject.UpgradeExistingDatabase = includeCheckBox.Checked;
		}
		catch
		{
            // Dispose of newly created objects.
            if (BDAord != null && BDAord != sourceDatabase)
                BDAord.Dispose();
            if (BDAtar != null && BDAtar != targetDatabase)
                BDAtar.Dispose();

			throw;
		}
	}

    // Determines whether the object is one of the built-in users or roles,
    // which are not shown in the Select Objects page
	private bool IsSystemRole(DatabaseObject dobj)
	{
        // Null and non-role objects are not filtered.
        if (dobj == null)
            return false;

        if (dobj.ObjectType != ObjectType.Role)
            return false;

        // The check is exact and case-sensitive, so differently cased names are shown in the grid.
        switch (dobj.Name)
        {
            case "public": return true;
            case "dbo": return true;
            case "guest": return true;
            case "db_owner": return true;
            case "db_accessadmin": return true;
            case "db_securityadmin": return true;
            case "db_ddladmin": return true;
            case "db_backupoperator": return true;
            case "db_datareader": return true;
            case "db_datawriter": return true;
            case "db_denydatareader": return true;
            case "db_denydatawriter": return true;
            default: return false;
        }
	}

	// Builds a DatabaseObjects object from the information contained in 'differences'.
	private DatabaseObjects BuildPackageObjects(Differences differences)
	{
		DatabaseObjects objs = new DatabaseObjects();

		// The source database is required; without it the result is empty and both grids show no
		// rows. Without a database to upgrade (Database2) every object is created.
		if (differences != null && differences.Database1 != null)
		{
			Hashtable viewTable = new Hashtable();
			// Hashtable.Add throws on a duplicate key, so two views with the same fully qualified
			// name abort the build.
			if (differences.Database2 != null)
			foreach (View view in differences.Database2.Views)
				viewTable.Add(view.FullyQualifiedName, null);

			bool isUpgradeExisting = includeCheckBox.Checked;
            foreach (Difference diff in differences)
			{
				DatabaseObject dbObj = new DatabaseObject(diff, isUpgradeExisting);
                // Every difference starts as included, with its data. Callers overwrite these
                // flags from saved ticks or grid ticks where they apply.
                dbObj.IncludeInPackage = true;
                dbObj.IncludeDataInPackage = true;
				if (!IsSystemRole(dbObj))
				{ 
					 // Discard tables that share their name with a view.
					if (!(dbObj.ObjectType == ObjectType.Table && viewTable.ContainsKey(dbObj.Name)))
						objs.Add(dbObj);
				}
			}	
		}

		return objs;
	}

	// Build the grid for the 'Select Objects' page.
	private Grid BuildObjectsGrid()
	{
		// Calculate the number of rows.
		int rowCount = 0;
		// This count must match the filter in the fill loop below, because FixedGrid is sized
		// once. Equivalent objects get no row and cannot be ticked.
		if (packageProject.DatabaseObjects != null)
		{
			foreach (DatabaseObject dbObj in packageProject.DatabaseObjects)
			{
				if (dbObj.DifferenceType != DifferenceType.Equal)
					rowCount++;
			}
		}

		ColumnCollection cc = new ColumnCollection();
		cc.Add(new Column(Localizer.GetString(RESOURCES.COLUMN_TYPE), 180));
		cc.Add(new Column(Localizer.GetString(RESOURCES.COLUMN_NAME), 218));
		cc.Add(new Column(Localizer.GetString(RESOURCES.COLUMN_ACTION), 80));
		cc.Add(new Column(Localizer.GetString(RESOURCES.COLUMN_PACKAGE), 100));
		FixedGrid grid = new FixedGrid(cc, rowCount);

		if (packageProject.DatabaseObjects != null)
		{
			int c = 0;
			foreach (DatabaseObject dbObj in packageProject.DatabaseObjects)
			{
				if (dbObj.DifferenceType != DifferenceType.Equal)
				{
					GridCell image = new ImageTextCell(HelpUtilities.GetObjectTypeImage(dbObj.ObjectType), HelpUtilities.GetObjectTypeName(dbObj.ObjectType));
					image.CustomComparisonObject = HelpUtilities.GetObjectTypeSortOrder(dbObj.ObjectType);
					// ApplyIncludedObjects and ApplyObjectSelectionsToGrid read the ObjectType
					// back from this Tag.
					image.Tag = dbObj.ObjectType;

					grid.SetGridCell(0, c, image);
					grid.SetGridCell(1, c, new GridCell(dbObj.Name));
					grid.SetGridCell(2, c, new GridCell(HelpUtilities.GetDifferenceTypeName(dbObj.DifferenceType)));
					grid.SetGridCell(3, c, new CheckBoxCell(dbObj.IncludeInPackage));
					c++;
				}
			}
		}

		return grid;
	}

	// Build the grid for the 'Select Data' page.
	private Grid BuildDataGrid()
	{
        int rowCount = 0;
		if (packageProject.DatabaseObjects != null)
		{
			foreach (DatabaseObject dbObj in packageProject.DatabaseObjects)
			{
				// Rows are new tables that are being packaged, or unchanged tables whose data may
				// be copied. The same condition is repeated in the fill loop and both copies must
				// stay identical.
				if (dbObj.ObjectType == ObjectType.Table)
				{ 
					if ((dbObj.DifferenceType == DifferenceType.Create && dbObj.IncludeInPackage) || (dbObj.DifferenceType == DifferenceType.Equal && dbObj.IsDataCopyAllowed))
						rowCount++;
				}
			}
		}

		ColumnCollection cc = new ColumnCollection();
		cc.Add(new Column(Localizer.GetString(RESOURCES.COLUMN_NAME), 418));
		cc.Add(new Column(Localizer.GetString(RESOURCES.COLUMN_DATA), 100));
		FixedGrid grid = new FixedGrid(cc, rowCount);

		if (packageProject.DatabaseObjects != null)
		{
			int c = 0;
            foreach (DatabaseObject dbObj in packageProject.DatabaseObjects)
			{
				if (dbObj.ObjectType == ObjectType.Table)
                {
                    if ((dbObj.DifferenceType == DifferenceType.Create && dbObj.IncludeInPackage) || ( dbObj.DifferenceType == DifferenceType.Equal && dbObj.IsDataCopyAllowed))
                    {
                        grid.SetGridCell(0, c, new GridCell(dbObj.Name));

                        grid.SetGridCell(1, c, new CheckBoxCell(dbObj.IncludeDataInPackage));
                        c++;
                    }
                }
			}
		}

		return grid;
	}

	// Set the visibility of the selection buttons.
	private void SetSelectionButtonsVisible(bool visible)
	{
		bottomButtonLeft.Visible = visible;
		bottomButtonMiddle.Visible = visible;
		bottomButtonRight.Visible = visible;
	}

	// Event handler for check box for 'Upgrade pre-existing database'.
    private void OnUpgradeToggled(object sender, System.EventArgs e)
	{
        excludeGroup.Enabled = includeCheckBox.Checked;
        // The panel is enabled together with its group, so a disabled target cannot be edited.
        targetConnectionPanel.Enabled = includeCheckBox.Checked;
	}

	// Event handler to check all tick boxes in the grid.
	private void OnSelectAllClicked(object sender, EventArgs e)
	{
		SetAllRowsChecked(true);
	}

	// Event handler to uncheck all tick boxes in the grid.
	private void OnSelectNoneClicked(object sender, EventArgs e)
	{
		SetAllRowsChecked(false);
	}

    // Forces a refresh of the current grid
    // Sets all checkboxes to either true or false according to parameter.
    private void SetAllRowsChecked(bool ticked)
    {
        Grid grid;
        GridControl gridControl;
        int checkBoxColumn;
        if (Wizard.SelectedPage == objectsPage)
        {
            grid = objectsGrid.Grid;
            gridControl = objectsGrid;
            checkBoxColumn = 3;
        }
        else if (Wizard.SelectedPage == comparePage)
        {
            grid = dataGrid.Grid;
            gridControl = dataGrid;
            checkBoxColumn = 1;
        }
        else
        {
            // Other pages have no check box grid, so the buttons do nothing there.
            return; // This sub is not really designed to be used outside the above two pages.
        }

        for (int r = 0; r < grid.RowCount; r++)
        {
            // This direct cast throws if the column holds a different cell type. Only a missing
            // cell is skipped.
            CheckBoxCell cell = (CheckBoxCell)grid[checkBoxColumn, r];
            if (cell != null)
                cell.Checked = ticked;
        }

        // Changing the cells does not repaint the control, so it is invalidated explicitly.
        gridControl.Invalidate();
    }

	// Event handler that refreshes the comparison and the grids.
	private void OnFinishWizard(object sender, System.EventArgs e)
	{
		// Set the cursor to wait.
		Cursor.Current = Cursors.WaitCursor;

		try
		{
			if (Wizard.SelectedPage == objectsPage)
				ProcessPageChange(2, null);

			// Update include in package fields in DatabaseObjects.
			ApplyIncludedObjects();
			ApplyDataSelections();

			// The selections are snapshotted before reloading, because LoadSourceDatabases
			// replaces the project's object list.
			DatabaseObjects databaseObjects = (DatabaseObjects) packageProject.DatabaseObjects.Clone();
				
			// Ignore server connections for comparison, refresh regardless if needed.
            packageProject.ConnectionProperties1 = new ConnectionProperties();
            packageProject.ConnectionProperties2 = new ConnectionProperties();

            try
            {
                LoadSourceDatabases();
            }
            finally
            {
                CurrentProject.MyProgDlg.HideNow();
            }

			if (canProceed)
			{
				// Store sorting state.
				SortingObject so = objectsGrid.SortingObject;

				// Refresh and sort.
				objectsGrid.Grid = BuildObjectsGrid();
				canProceed = false;
				objectsGrid.SortingObject = so;
				
				// Refreshed selections based on database object lists.
				ApplyObjectSelectionsToGrid(databaseObjects);

				// Update stored object checks.
				ApplyIncludedObjects();

				so = dataGrid.SortingObject;
				// The data grid is rebuilt after the object ticks are applied, because the tables
				// it offers depend on them.
				dataGrid.Grid = BuildDataGrid();
				dataGrid.SortingObject = so;
				SyncDataGridFromObjects(databaseObjects);
				ApplyDataSelections();
			}
		}
		catch (Exception ex)
		{
			HelpUtilities.ShowError(ex);
		}
		finally
		{
			// Restore the cursor.
			Cursor.Current = Cursors.Default;
		}
	}
     
    // Selects the differences whose objects are included in the package.
    private void RestoreSelectionState()
    {
        // Each Selected flag is reset before it is set, so differences without a matching included
        // object end up deselected.
        foreach (Difference dif in comparisonResult)
        {
            dif.Selected = false;
            DatabaseObject dobj = packageProject.DatabaseObjects[dif.DatabaseObjectType, dif.Name];
            if ((dobj != null) && (dobj.IncludeInPackage))
            {
                dif.Selected = true;
            }
        }
    }
}
