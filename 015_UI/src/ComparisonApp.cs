/*
 * Acts as the static hub of a package comparison UI. Main builds the resources, the engine object
 * held in activityLog, projects, settings, licence and main form, then runs the message loop and
 * saves settings on exit. The rest of the class holds the shared state: the current project, the
 * result list, the left and right package and version, and the selected result. It routes work to
 * activityLog, whose loads and comparisons report back through HandleLeftSelection and
 * HandleRightSelection. UI code learns of changes only through the static events, each raised with
 * a null sender, and the selection setters stay quiet while a SaveSelectionState batch is open.
 */
using System;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Xml;
using ZalriLio.Licensing.Client;
using ZalriLio.SQL.Shared;
using ZalriLio.SQLTools.UI.MyComparisonProjects;
using ZalriLio.DtsCompare.Engine;
using ZalriLio.DtsCompare.Comparison;
using ZalriLio.DtsCompare.UI.SqlControls;

internal partial class ComparisonApp
{
	//types
	public delegate void ComparisonStateHandler(object sender, BoolPairEventArgs e);
	public delegate void PackageSelectedHandler(object sender, PackageEventArgs e);
	public delegate void PackageLocatedHandler(object sender, PackageLocatedEventArgs e);
	/// <summary>
	/// Snapshot of the four selection values, taken by SaveSelectionState and later compared one by
	/// one by RestoreSelectionState.
	/// </summary>
	public struct SelectionState
	{
		public ComparisonItem LeftPackage;
		public ComparisonItem RightPackage;
		public IPackageVersion LeftVersion;
		public IPackageVersion RightVersion;
	};

	//fields
	private static SnapshotStatistics activityLog;
	/// <summary>
	/// Captured in Main so IsUiThread can tell whether code runs on the thread that runs
	/// Application.Run.
	/// </summary>
	private static Thread uiThread;
	private static ResourceManager resources;
	private static Licence licence;
	private static MainForm mainForm;
	private static FileVersionInfo versionInfo;
	/// <summary>
	/// Shared by the comparison-state and package-state events; the first BoolPairEventArgs flag
	/// marks the left side as changed and the second the right side.
	/// </summary>
	private static ComparisonApp.ComparisonStateHandler comparisonStateChanged;
	private static ComparisonApp.ComparisonStateHandler packageStateChanged;
	private static EventHandler comparisonReset;
	private static EventHandler resultsUpdated;
	private static ComparisonApp.PackageSelectedHandler packageSelected;
	private static EventHandler dataChanged;
	private static EventHandler currentProjectChanged;
	private static EventHandler comparisonCompleted;
	private static ComparisonApp.PackageLocatedHandler leftPackageLocated;
	private static ComparisonApp.PackageLocatedHandler rightPackageLocated;

	//events
	[MethodImpl(MethodImplOptions.Synchronized)]
	public static void AddComparisonStateChanged(ComparisonApp.ComparisonStateHandler handler)
	{
		// Like every Add/Remove pair below, this runs under MethodImplOptions.Synchronized, which
		// for a static method locks on the type, so subscriptions are serialised; the Raise
		// methods read the fields without that lock.
		comparisonStateChanged += handler;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public static void RemoveComparisonStateChanged(ComparisonApp.ComparisonStateHandler handler)
	{
		comparisonStateChanged -= handler;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public static void AddPackageStateChanged(ComparisonApp.ComparisonStateHandler handler)
	{
		packageStateChanged += handler;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public static void RemovePackageStateChanged(ComparisonApp.ComparisonStateHandler handler)
	{
		packageStateChanged -= handler;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public static void AddComparisonReset(EventHandler handler)
	{
		comparisonReset += handler;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public static void RemoveComparisonReset(EventHandler handler)
	{
		comparisonReset -= handler;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public static void AddResultsUpdated(EventHandler handler)
	{
		resultsUpdated += handler;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public static void RemoveResultsUpdated(EventHandler handler)
	{
		resultsUpdated -= handler;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public static void AddPackageSelected(ComparisonApp.PackageSelectedHandler handler)
	{
		packageSelected += handler;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public static void RemovePackageSelected(ComparisonApp.PackageSelectedHandler handler)
	{
		packageSelected -= handler;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public static void AddDataChanged(EventHandler handler)
	{
		dataChanged += handler;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public static void RemoveDataChanged(EventHandler handler)
	{
		dataChanged -= handler;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public static void AddCurrentProjectChanged(EventHandler handler)
	{
		currentProjectChanged += handler;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public static void RemoveCurrentProjectChanged(EventHandler handler)
	{
		currentProjectChanged -= handler;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public static void AddComparisonCompleted(EventHandler handler)
	{
		comparisonCompleted += handler;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public static void RemoveComparisonCompleted(EventHandler handler)
	{
		comparisonCompleted -= handler;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public static void AddLeftPackageLocated(ComparisonApp.PackageLocatedHandler handler)
	{
		leftPackageLocated += handler;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public static void RemoveLeftPackageLocated(ComparisonApp.PackageLocatedHandler handler)
	{
		leftPackageLocated -= handler;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public static void AddRightPackageLocated(ComparisonApp.PackageLocatedHandler handler)
	{
		rightPackageLocated += handler;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public static void RemoveRightPackageLocated(ComparisonApp.PackageLocatedHandler handler)
	{
		rightPackageLocated -= handler;
	}

	// methods
	private static void RaiseComparisonStateChanged(bool left, bool right)
	{
		// Each Raise method checks for subscribers first, since invoking a null delegate throws;
		// all of them pass a null sender, so handlers must read state through the static getters.
		if (comparisonStateChanged != null)
		{
			comparisonStateChanged(null, new BoolPairEventArgs(left, right));
		}
	}

	private static void RaisePackageStateChanged(bool left, bool right)
	{
		if (packageStateChanged != null)
		{
			packageStateChanged(null, new BoolPairEventArgs(left, right));
		}
	}

	private static void RaiseComparisonReset()
	{
		if(comparisonReset != null)
		{
			comparisonReset(null, new EventArgs());
		}
	}

	private static void RaiseResultsUpdated()
	{
		if(resultsUpdated != null)
		{
			resultsUpdated(null, new EventArgs());
		}
	}

	private static void RaisePackageSelected(ComparisonItem package)
	{
		if (packageSelected != null)
		{
			packageSelected(null, new PackageEventArgs(package));
		}
	}

	private static void RaiseDataChanged()
	{
		if(dataChanged != null)
		{
			dataChanged(null, new EventArgs());
		}
	}

	/// <summary>
	/// STAThread is needed for Windows Forms. Resources come first because GetApplicationName reads
	/// them for the error box, and the engine is initialised before anything else loads, so a
	/// failure can return early.
	/// </summary>
	[STAThread]
	private static void Main()
	{
		//initialise resources
		resources = new ResourceManager(GetResourceName("DtsCompare_Resources"), GetAssembly());

		//initialise version information
		versionInfo = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);

		//create and show splash screen
		SplashScreen s = new SplashScreen();
		s.ShowSplash();
		s.SetProgress(1);

		//create the engine
		activityLog = new SnapshotStatistics();
		themeResources = new ThemeResources();

		//get the UI thread
		uiThread = Thread.CurrentThread;

		//initialise the engine
		s.SetProgress(2);
		// An EngineInitializationException ends the program here: the error is shown over the
		// splash screen, which is then disposed, and no project, settings, licence or main form is
		// loaded.
		try
		{
			activityLog.Initialize();
		}
		catch(EngineInitializationException x)
		{
			MessageBox.Show(s, x.Message, GetApplicationName(), MessageBoxButtons.OK, MessageBoxIcon.Error);
			s.Dispose();
			// themeResources is created before the engine starts, so it already exists here and must
			// be released on this early exit too.
			themeResources.Dispose();
			return;
		}

		//Try loading user projects
		projectFactory.LoadProjects(projects, dataSourceFactory);
		
		//load settings
		settings.LoadSettings();
		
		//load project to open from command line args
		LoadCommandLineProject(Environment.GetCommandLineArgs());

		//get licence
		licence = Licence.GetLicence(3, licenceProductName, 2, 0);

		//create the main window
		mainForm = new MainForm();
		// The engine object is used through its EngineHost view, first to bind it to the main form
		// and, after the message loop ends, to dispose of it.
		EngineHost host = activityLog;
		host.SetTargetControl(mainForm);

		//Tidy up and show form
		s.HideSplash();
		s.Dispose();
		// Application.Run blocks until the main form closes; settings are saved only after that,
		// so changes made during the session are written out once on exit.
		Application.Run(mainForm);
		
		//save settings
		settings.SaveSettings();
		host.Dispose();
		
		//release theme resources
		themeResources.Dispose();
	}

	/// <summary>
	/// Opens at most one file named on the command line, chosen by its extension: a project file is
	/// opened, a snapshot file starts a new project, and anything else is ignored.
	/// </summary>
	private static void LoadCommandLineProject(string[] sArgs)
	{
		// GetCommandLineArgs puts the program path at index 0, so a file argument needs at least
		// two entries; only index 1 is read.
		if(sArgs.Length < 2)
		{
			return;
		}
	
		string sFile = sArgs[1];

		//Check extension to find out what kind of file it is
		string sExt = Path.GetExtension(sFile);
		
		// A file name with no extension yields an empty string, so nothing is opened for it.
		if(sExt == null || sExt.Length == 0)
		{
			return;
		}

		// Both sides go through ToUpper, so the extension matches whatever its letter case.
		if(sExt.ToUpper() == projectFactory.FileExtension.ToUpper())
		{
			projectFactory.OpenProject(sFile, dataSourceFactory, projects);
		}
		else if(sExt.ToUpper() == DataSource.SnapshotFileExtension.ToUpper())
		{
			projectFactory.CreateProject(sFile, projects);
		}
	}

	/// <summary>
	/// SetCurrentProject clears all state first; NotifyProjectOpened then applies the saved window
	/// layout only if a project ended up current.
	/// </summary>
	public static void OpenProject(ComparisonProject project)
	{
		SetCurrentProject(project);
		NotifyProjectOpened();
	}

	public static void ShowError(string message)
	{
		MessageBox.Show(mainForm, message, GetApplicationName(), MessageBoxButtons.OK, MessageBoxIcon.Error);
	}

	public static void ShowWarning(string message)
	{
		MessageBox.Show(mainForm, message, GetApplicationName(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
	}

	private static void NotifyProjectOpened()
	{
		if (GetCurrentProject() != null)
		{
			projectWindowLayout.Apply(mainForm);
		}
	}

	/// <summary>
	/// Reopening the same project runs the full clear-and-set cycle again, so the current result
	/// and selection are discarded.
	/// </summary>
	public static void ReloadCurrentProject()
	{
		OpenProject(GetCurrentProject());
	}

	internal static void RunComparison()
	{
		activityLog.Refresh();
	}

	/// <summary>
	/// Hands the current project's left and right sources to the engine; a current project must
	/// exist, as it is dereferenced here.
	/// </summary>
	internal static void CompareSelectedPackages()
	{
		activityLog.SetDataSources(GetCurrentProject().LeftSource, GetCurrentProject().RightSource);
	}
	
	// updates controls to display comparison result
	internal static void ApplyComparisonResult()
	{
		// Builds the result list from the engine's two package sources, filtered by the project's
		// selection and options; SetCurrentResult raises ResultsUpdated, then DataChanged follows.
		SetCurrentResult(PackageBindingList.CreateFromSources(
			activityLog.GetLeftPackageSource(),
			activityLog.GetRightPackageSource(),
			GetCurrentProject().Filter.GetSelection(),
			GetCurrentProject().Filter.GetOptions()
			));
		RaiseDataChanged();
	}

	// clears all loaded/specified data
	// invalidates the comparison result
	private static void ClearAll()
	{
		// The running comparison is cancelled before sources, selection, result, errors and log
		// are cleared; listeners get DataChanged, the state events and ResultsUpdated along the
		// way.
		ResetComparison();                  //invalidate the comparison result
		activityLog.SetDataSources(null, null);     //clear data sources
		ClearPackages();
		SetCurrentResult((PackageBindingList)null);             //clear comparison result
		activityLog.ClearErrors();              //clear the error list
		activityLog.SetComparisonLog((XmlDocument)null);  //clear comparison log
	}

	private static void ClearPackages()
	{
		// Versions are cleared before packages; each setter raises its state event when no
		// selection batch is open, so up to four events fire here.
		SetRightVersion((IPackageVersion)null);	//clear right version
		SetLeftVersion((IPackageVersion)null);	//clear left version
		SetRightPackage((ComparisonItem)null);				//clear right package
		SetLeftPackage((ComparisonItem)null);				//clear left package
	}

	// invalidates the comparison result
	public static void ResetComparison()
	{
		// Clears the done flag and cancels any engine comparison; DataChanged is raised even when
		// nothing was running.
		comparisonDone = false;
		activityLog.CancelComparison();
		RaiseDataChanged();
	}

	// performs a new comparison
	public static void StartComparison()
	{
		// The previous comparison is always reset first; a new one starts only when a project
		// exists and its filter reports complete, yet DataChanged is raised either way.
		ResetComparison();
		
		//do the comparison
		if (GetCurrentProject() != null && GetCurrentProject().Filter.IsComplete())
		{
			// The engine compares over a list built by CreateFiltered from the current result, and
			// reports each finished item to HandleRightSelection.
			PackageBindingList x = PackageBindingList.CreateFiltered(GetCurrentResult(), 0, GetCurrentProject().Filter.GetSelection(), GetCurrentProject().Filter.GetOptions());
			activityLog.Compare(x, GetCurrentProject().Filter.GetOptions(), new CallbackHandler(HandleRightSelection), GetCurrentProject().Filter);
			// comparisonDone turns true as soon as Compare has been called, not when it finishes;
			// HandleRightSelection can set it back to false.
			comparisonDone = true;
		}
		RaiseDataChanged();
	}

	// clears results cached in packages and performs a new comparison
	public static void RecompareAll()
	{
		ResetComparison();
		
		// Needs a current result: its SelectedIndex goes back to 0 and every item loses its alert
		// count and cached result, so the following StartComparison recomputes them all.
		currentResult.SelectedIndex = 0;
		foreach(ComparisonItem item in GetCurrentResult())
		{
			item.SetAlertCount(0);
			item.SetCachedResult(null);
		}
		RaiseResultsUpdated();
		
		//recompare
		StartComparison();
	}

	// updates comparison options
	public static void NotifyResultsUpdated()
	{
		RaiseResultsUpdated();
	}

	// properties
	public static bool IsComparisonDone()
	{
		return comparisonDone;
	}

	public static SnapshotStatistics GetActivityLog()
	{
		return activityLog;
	}

	public static CombinedPackageList GetPackageList()
	{
		return packageList;
	}

	public static PackageBindingList GetCurrentResult()
	{
		return currentResult;
	}

	/// <summary>
	/// Every assignment, including the null from ClearAll, raises ResultsUpdated.
	/// </summary>
	public static void SetCurrentResult(PackageBindingList result)
	{
		currentResult = result;
		RaiseResultsUpdated();
	}

	// get/set the current project
	public static ComparisonProject GetCurrentProject()
	{
		// The current project lives in the project collection, so this returns null whenever
		// projects.Current is null, as in the middle of SetCurrentProject.
		return (ComparisonProject)projects.Current;
	}

	/// <summary>
	/// Switching project turns the wait cursor on, clears all state, sets Current to null and
	/// raises currentProjectChanged; for a non-null project it then sets Current, applies the
	/// filter XML and raises the event a second time.
	/// </summary>
	public static void SetCurrentProject(ComparisonProject project)
	{
		SetWaitCursor(true);
		// The finally pairs SetWaitCursor(true) with SetWaitCursor(false) even when a step throws,
		// keeping the wait-cursor count balanced.
		try
		{
			ClearAll();
			projects.Current = null;
			
			if(currentProjectChanged != null)
			{
				currentProjectChanged(null, new EventArgs());
			}
			
			if(project != null)
			{
				projects.Current = project;
				project.ApplyFilterXml();
				{
					// An options change on this project's filter then reselects the current pair
					// through SelectComparisonResult(-1).
					GetCurrentProject().Filter.AddOptionsChanged(delegate(object sender, OptionsChangedEventArgs e) { SelectComparisonResult(-1); });
				}
				if(currentProjectChanged != null)
				{
					currentProjectChanged(null, new EventArgs());
				}
			}
		}
		finally
		{
			SetWaitCursor(false);
		}
	}

	// collection of all projects known to the app
	public static IProjectCollection GetProjects()
	{
		return projects;
	}

	// factory that creates the right kind of project object
	public static IProjectFactory GetProjectFactory()
	{
		return projectFactory;
	}

	public static IDataSourceFactory GetDataSourceFactory()
	{
		return dataSourceFactory;
	}

	public static ComparisonItem GetLeftPackage()
	{
		return leftPackage;
	}
		
	/// <summary>
	/// Setting a package also derives its left version from the project's filter options; any
	/// exception there, including one from a null package or a missing project, leaves leftVersion
	/// null.
	/// </summary>
	public static void SetLeftPackage(ComparisonItem package)
	{
		leftPackage = package;
		try
		{
			leftVersion = leftPackage.GetLeftVersion(GetCurrentProject().Filter.GetOptions());
		}
		catch
		{
			leftVersion = null;
		}
		
		// Any new selection drops the selected result until a load callback supplies a fresh one.
		selectedResult = null;
		
		// While a SaveSelectionState batch is open the event is held back; EndSelectionChange
		// reports both sides at once.
		if(selectionChangeDepth == 0)
		{
			RaiseComparisonStateChanged(true, false);
		}
	}
	
	public static ComparisonItem GetRightPackage()
	{
		return rightPackage;
	}
	
	/// <summary>
	/// Mirrors SetLeftPackage for the right side, raising the comparison-state event with only the
	/// right flag set.
	/// </summary>
	public static void SetRightPackage(ComparisonItem package)
	{
		rightPackage = package;
		try
		{
			rightVersion = rightPackage.GetRightVersion(GetCurrentProject().Filter.GetOptions());
		}
		catch
		{
			rightVersion = null;
		}
		
		selectedResult = null;
		
		if(selectionChangeDepth == 0)
		{
			RaiseComparisonStateChanged(false, true);
		}
	}

	public static IPackageVersion GetLeftVersion()
	{
		return leftVersion;
	}

	/// <summary>
	/// Sets the version without touching the package and reports it through the package-state event
	/// rather than the comparison-state one.
	/// </summary>
	public static void SetLeftVersion(IPackageVersion version)
	{
		leftVersion = version;
		selectedResult = null;
		
		if(selectionChangeDepth == 0)
		{
			RaisePackageStateChanged(true, false);
		}
	}

	public static IPackageVersion GetRightVersion()
	{
		return rightVersion;
	}

	public static void SetRightVersion(IPackageVersion version)
	{
		rightVersion = version;
		selectedResult = null;

		if(selectionChangeDepth == 0)
		{
			RaisePackageStateChanged(false, true);
		}
	}

	public static Icons GetIcons()
	{
		return icons;
	}

	public static MainFormSettings GetSettings()
	{
		return settings;
	}

	//package loading operations
	// batch the setting of package versions
	public static ComparisonApp.SelectionState SaveSelectionState()
	{
		// Opens a selection batch: the depth counter silences the setters' events until
		// EndSelectionChange or RestoreSelectionState closes it; batches nest, so two saves need
		// two closes before the setters raise events again.
		selectionChangeDepth++;
		
		ComparisonApp.SelectionState z;
		z.LeftPackage = GetLeftPackage();
		z.RightPackage = GetRightPackage();
		z.LeftVersion = GetLeftVersion();
		z.RightVersion = GetRightVersion();
		
		return z;
	}

	public static void EndSelectionChange(ComparisonApp.SelectionState state)
	{
		// Math.Max keeps the depth at 0 when closes outnumber saves; both events are then raised
		// with both flags true whatever the depth, so listeners refresh the left and right sides
		// together.
		selectionChangeDepth = System.Math.Max(0, selectionChangeDepth - 1);
		RaiseComparisonStateChanged(true, true);
		RaisePackageStateChanged(true, true);
	}

	public static void RestoreSelectionState(ComparisonApp.SelectionState state)
	{
		// Closing the batch first lets each setter below raise its event once depth is 0; only
		// values that differ from the snapshot by reference are written back.
		selectionChangeDepth = System.Math.Max(0, selectionChangeDepth - 1);
		
		if(GetLeftPackage() != state.LeftPackage)
		{
			SetLeftPackage(state.LeftPackage);
		}
		if(GetRightPackage() != state.RightPackage)
		{
			SetRightPackage(state.RightPackage);
		}
		if(GetLeftVersion() != state.LeftVersion)
		{
			SetLeftVersion(state.LeftVersion);
		}
		if(GetRightVersion() != state.RightVersion)
		{
			SetRightVersion(state.RightVersion);
		}
	}
	
	public static void ResetLeftSelection()
	{
		if(IsSelectionLocked())
		{
			return;
		}
		// The reselect runs only while no result is selected, which is the case after any
		// selection setter has cleared it.
		if (selectedResult == null)
		{
			SelectComparisonResult(-1);
		}
	}

	public static void ResetRightSelection()
	{
		if(IsSelectionLocked())
		{
			return;
		}
		// Unlike ResetLeftSelection this calls ApplySelection directly, so no package-state event
		// is raised first and a self-comparison's stored result is kept.
		if (selectedResult == null)
		{
			ApplySelection(-1);
		}
	}
	
	private static bool IsSelectionLocked()
	{
		return false;
	}

	public static void ClearSelection()
	{
		SelectComparisonResult(-1);
	}

	public static void SelectComparisonResult(int index)
	{
		// Needs at least one package; when both sides are the same item, its stored result is
		// dropped so the following load counts as a change.
		if (GetLeftPackage() != null || GetRightPackage() != null)
		{
			//force change notification when comparing a package to itself
			if(GetLeftPackage() == GetRightPackage() && GetLeftPackage().GetComparisonResult() != null)
			{
				GetLeftPackage().SetComparisonResult((IComparisonResult)null);
			}

			//comparison needs to be discarded if it is stale, even if it is up to date with one of the inputs
			RaisePackageStateChanged(true, true);

			ApplySelection(index);
		}
	}

	public static void ApplySelection(int index)
	{
		// Nothing is loaded when neither version is known; otherwise the engine loads both sides,
		// using the current project's filter, and reports to HandleLeftSelection.
		if (GetLeftVersion() != null || GetRightVersion() != null)
		{
			// A version whose password is not given loads nothing: the pair is no longer selected
			// (so the searching pane goes, and a click on it selects it and asks again).
			if (!EnsurePasswords())
			{
				SetLeftPackage(null);
				SetRightPackage(null);
				RaiseComparisonReset();
				return;
			}
			activityLog.LoadPackages(GetLeftPackage(), GetLeftVersion(), GetRightPackage(), GetRightVersion(), GetCurrentProject().Filter, new CallbackHandler(HandleLeftSelection), index);
		}
	}

	/// <summary>
	/// Compares an item's own left and right versions as chosen by the project's filter options;
	/// returns null when the item has neither version or both resolve to null.
	/// </summary>
	public static IComparisonResult CompareLocatedPackage(ComparisonItem package)
	{
		if (package.HasLeftVersion() || package.HasRightVersion())
		{
			IPackageVersion sourceVersion = package.HasLeftVersion() ? package.GetLeftVersion(GetCurrentProject().Filter.GetOptions()) : null;
			IPackageVersion targetVersion = package.HasRightVersion() ? package.GetRightVersion(GetCurrentProject().Filter.GetOptions()) : null;
			if (sourceVersion != null || targetVersion != null)
			{
				return activityLog.ComparePackages(package, sourceVersion, package, targetVersion, GetCurrentProject().Filter);
			}
		}
		return null;
	}

	public static void HandleLeftSelection(object state, System.Exception error)
	{
		// The callback may arrive after the project or result was cleared; it is then dropped.
		if (GetCurrentProject() == null || GetCurrentResult() == null)
		{
			return;
		}
		
		ComparisonRequest request = (ComparisonRequest)state;
		if (request.LeftPackage != null)
		{
			RaisePackageSelected(request.LeftPackage);
			// The result is stored on the package only for a self-comparison with both versions,
			// no stored result yet, and at least one version still equal to what the package gives
			// under the current options.
			if (request.Result != null && request.LeftPackage == request.RightPackage && request.LeftVersion != null && request.RightVersion != null && request.LeftPackage.GetComparisonResult() == null)
			{
				if (request.LeftVersion == request.LeftPackage.GetLeftVersion(GetCurrentProject().Filter.GetOptions()) || request.RightVersion == request.LeftPackage.GetRightVersion(GetCurrentProject().Filter.GetOptions()))
				{
					request.LeftPackage.SetComparisonResult(request.Result);
					request.LeftPackage.SetLeftVersion(request.LeftVersion);
					request.LeftPackage.SetRightVersion(request.RightVersion);
				}
			}
		}
		// For a self-comparison PackageSelected fires twice for the same item, once per side.
		if (request.RightPackage != null)
		{
			RaisePackageSelected(request.RightPackage);
		}

		// selectedResult is taken from the request even when it no longer matches the selection;
		// the check below decides only between the reset notice and a log message.
		selectedResult = request.Result;
		if (request.LeftPackage == GetLeftPackage() && request.RightPackage == GetRightPackage() && request.LeftVersion == GetLeftVersion() && request.RightVersion == GetRightVersion())
		{
			RaiseComparisonReset();
		}
		else
		{
			// A stale request, whose packages or versions differ from the current selection, is
			// only logged as an information message.
			GetActivityLog().ReportMessage(MessageCategory.Custom2, MessageSeverity.Information, resources.GetString("Debug.Info.ComparisonResultSelectionMismatch"), null);
		}
	}

	/// <summary>
	/// Completion callback for the engine run started by StartComparison.
	/// </summary>
	public static void HandleRightSelection(object state, System.Exception error)
	{
		if (GetCurrentProject() == null || GetCurrentResult() == null)
		{
			return;
		}
		
		ComparisonRequest request = (ComparisonRequest)state;
		// Unlike HandleLeftSelection, a null request is tolerated here.
		if(request == null)
		{
			return;
		}
		
		// Only a self-comparison updates the item; other requests go straight to the replacement
		// check.
		if (request.LeftPackage != null && request.LeftPackage == request.RightPackage)
		{
			if(error != null)	//if something went wrong
			{
				// A SqlServerConnectException also invalidates the whole comparison; other errors
				// are surfaced only for realtime requests.
				if (error is SqlServerConnectException)	//if it was a real db error
				{
					ResetComparison();
				}

				//if it was realtime compare
				if (request.IsRealtime)
				{
					RaisePackageSelected(request.LeftPackage);
					
					//broadcast that there is a new result (this will cause the error to be displayed)
					GetCurrentResult().SelectedIndex = GetCurrentResult().SelectedIndex + 1;
					// Raising SelectedIndex by one is how listeners are told a new result exists;
					// DataChanged follows.
					RaiseDataChanged();
				}
			}
			else if (request.LeftPackage.GetCachedResult() == null)	//...it has just been successfully loaded by this thread so set the fields of the model from the package
			{
				// Only the first successful result is cached; an item that already holds one is
				// left unchanged.
				request.LeftPackage.SetCachedResult(request.Result);
				request.LeftPackage.SetLeftVersion(request.LeftVersion);
				request.LeftPackage.SetRightVersion(request.RightVersion);

				RaisePackageSelected(request.LeftPackage);
				
				//broadcast that there is a new result (this will cause the error to be displayed)
				GetCurrentResult().SelectedIndex = GetCurrentResult().SelectedIndex + 1;
				RaiseDataChanged();
			}
		}

		// A replacement request clears the done flag and moves SelectedIndex to the list count,
		// one past the last index.
		if (request.IsReplacement)
		{
			comparisonDone = false;
			GetCurrentResult().SelectedIndex = currentResult.Count;

			//broadcast that the result has changed
			RaiseDataChanged();
		}
	}

	// export the current result
	public static void ExecuteOperation(SnapshotScope scope, SnapshotCallback callback)
	{
		//without a project there is nothing to do
		if (GetCurrentProject() == null)
		{
			return;
		}

		PackageBindingList.CreateFiltered(GetCurrentResult(), 55);
		// The export runs over the current result list with the project's filter; the callback is
		// handed to the engine as given.
		GetActivityLog().Execute(scope, currentResult, GetCurrentProject().Filter, callback);
	}

	public static void ExecuteOnSide(DataSource source, string path, ExtractionCallback callback, StatusEventHandler status)
	{
		// The side is chosen by reference identity against the project's sources, 0 for left and 1
		// for right; any other source throws ArgumentException.
		if (source == GetCurrentProject().LeftSource)
		{
			GetActivityLog().ExecuteOnSide(0, path, callback, status);
		}
		else if (source == GetCurrentProject().RightSource)
		{
			GetActivityLog().ExecuteOnSide(1, path, callback, status);
		}
		else
		{
			throw new ArgumentException();
		}
	}

	public static void ShowDialogFor(DataSource source, string path)
	{
		snapshotOperation.Run(mainForm, source, path);
	}

	//app programming helpers
	public static bool IsBusy()
	{
		// True while at least one SetWaitCursor(true) is still unmatched.
		return waitCursorDepth > 0;
	}

	public static void SetWaitCursor(bool wait)
	{
		if (wait)
		{
			waitCursorDepth++;
		}
		else
		{
			// Counted, so nested callers compose: two true calls and then one false leave depth 1
			// and the wait cursor on; Math.Max stops an extra false from going below 0.
			waitCursorDepth = System.Math.Max(0, waitCursorDepth - 1);;
		}

		// The main form must exist, since its Cursor is set on every call.
		if (waitCursorDepth > 0)
		{
			GetMainForm().Cursor = Cursors.WaitCursor;
		}
		else
		{
			GetMainForm().Cursor = Cursors.Default;
		}
	}

	/// <summary>
	/// Compares with the thread that ran Main, which is also the one running the message loop.
	/// </summary>
	public static bool IsUiThread()
	{
		return Thread.CurrentThread == uiThread;
	}

	public static void RaiseComparisonCompleted()
	{
		if(comparisonCompleted != null)
		{
			comparisonCompleted(null, new EventArgs());
		}
	}

	/// <summary>
	/// The event arguments carry the matched comparison item together with the package and version
	/// that were found for it.
	/// </summary>
	public static void RaiseLeftPackageLocated(ComparisonItem located, IPackage package, IPackageVersion version)
	{
		if (leftPackageLocated != null)
		{
			leftPackageLocated(null, new PackageLocatedEventArgs(located, package, version));
		}
	}

	public static void RaiseRightPackageLocated(ComparisonItem located, IPackage package, IPackageVersion version)
	{
		if (rightPackageLocated != null)
		{
			rightPackageLocated(null, new PackageLocatedEventArgs(located, package, version));
		}
	}
	
	public static IComparisonResult GetSelectedResult()
	{
		return selectedResult;
	}
	
	public static void SetSelectedResult(IComparisonResult result)
	{
		selectedResult = result;
	}

	public static MainForm GetMainForm()
	{
		return mainForm;
	}

	//licensing
	public static Licence GetLicence()
	{
		return licence;
	}

	public static bool EnsureLicensed(Form owner)
	{
		// An activated licence passes at once; otherwise the trial dialog is shown modally over
		// owner, using its icon.
		if (!licence.Activated)
		{
			TrialForm w = new TrialForm();
			w.Icon = owner.Icon;
			w.ActiveLicence = licence;
			w.StartPosition = FormStartPosition.CenterParent;
			w.ShowInTaskbar = false;
			DialogResult h = w.ShowDialog(owner);
			// The dialog is disposed before its result is checked; the result is already held in
			// h.
			w.Dispose();
			// Only Cancel refuses; any other dialog result, such as OK, lets the caller go on.
			if (h == DialogResult.Cancel)
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Uses the fixed bundle and product names from the fields below.
	/// </summary>
	public static void CheckForUpdates()
	{
		ZalriLio.Update.Client x = new ZalriLio.Update.Client();
		x.CheckForUpdates(updateBundleName, updateProductName);
	}
		
	public static ThemeResources GetThemeResources()
	{
		return themeResources;
	}

	// About box
	public static Assembly GetAssembly()
	{
		return Assembly.GetExecutingAssembly();
	}

	/// <summary>
	/// Reads the name from resources, so Main must have created the ResourceManager first.
	/// </summary>
	public static string GetApplicationName()
	{
		return resources.GetString("Application.Name");
	}

	/// <summary>
	/// The resource string is a format filled with the major, minor and build parts as arguments 0,
	/// 1 and 2.
	/// </summary>
	public static string GetVersionText()
	{
		return string.Format(resources.GetString("Version"), GetMajorVersion(), GetMinorVersion(), GetBuildVersion());
	}

	public static string GetCopyright()
	{
		return versionInfo.LegalCopyright;
	}

	public static string GetNamespaceRoot()
	{
		return "ZalriLio.DtsCompare.UI";
	}

	// Resource management
	public static string GetResourceName(string name)
	{
		// For example, "DtsCompare_Resources" becomes
		// "ZalriLio.DtsCompare.UI.DtsCompare_Resources". This must match the embedded resource
		// name.
		return string.Format("{0}.{1}", GetNamespaceRoot(), name);
	}
	
	/// <summary>
	/// For example, group "Forms" and name "Main" give "ZalriLio.DtsCompare.UI.Forms.Main".
	/// </summary>
	public static string GetQualifiedName(string group, string name)
	{
		return string.Format("{0}.{1}.{2}", GetNamespaceRoot(), group, name);
	}

	/// <summary>
	/// Appends "_Resources" before qualifying, so name "Options" gives
	/// "ZalriLio.DtsCompare.UI.Options_Resources", the same pattern Main uses for its own
	/// resources.
	/// </summary>
	public static ResourceManager CreateResourceManager(string name)
	{
		return new ResourceManager(GetResourceName(string.Concat(name, "_Resources")), GetAssembly());
	}

	// version
	public static int GetMajorVersion()
	{
		// The version parts come from the running assembly's file version, read once in Main.
		return versionInfo.FileMajorPart;
	}

	public static int GetMinorVersion()
	{
		return versionInfo.FileMinorPart;
	}

	public static int GetBuildVersion()
	{
		return versionInfo.FileBuildPart;
	}

	//fields
	//*project fields
	private static ProjectCollectionBase projects = new ProjectCollectionBase();
	/// <summary>
	/// The project factory and data-source factory are passed together to load, open and create
	/// projects.
	/// </summary>
	private static ComparisonProjectFactory projectFactory = new ComparisonProjectFactory();
	private static ComparisonDataSourceFactory dataSourceFactory = new ComparisonDataSourceFactory();

	//*comparison result fields
	private static CombinedPackageList packageList = new CombinedPackageList();
	/// <summary>
	/// Null until a comparison result is applied and again after ClearAll; methods that dereference
	/// it, such as RecompareAll, need it set.
	/// </summary>
	private static PackageBindingList currentResult = null;

	//*package fields
	private static ComparisonItem leftPackage = null;
	/// <summary>
	/// The current left and right selection; SetLeftPackage and SetRightPackage also overwrite the
	/// matching version field.
	/// </summary>
	private static ComparisonItem rightPackage = null;
	private static IPackageVersion leftVersion = null;
	private static IPackageVersion rightVersion = null;

	//*comparison result field
	private static IComparisonResult selectedResult = null;
	
	//*comparison state fields
	private static bool comparisonDone = false;

	//*window fields
	private static ProjectWindowLayout projectWindowLayout = new ProjectWindowLayout();
	private static SnapshotOperation snapshotOperation = new SnapshotOperation();

	//*icon fields
	private static ThemeResources themeResources;
	private static Icons icons = new Icons();

	//*settings
	private static MainFormSettings settings = new MainFormSettings();

	//*licence fields
	private static readonly string licenceProductName = "DTS Compare";
	
	//*update register fields
	private static readonly string updateBundleName = "SQL Bundle";
	/// <summary>
	/// Names passed to the update client; the licence product name above goes to Licence.GetLicence
	/// in Main.
	/// </summary>
	private static readonly string updateProductName = "DTS Compare";

	//*package fields
	private static int selectionChangeDepth = 0;
	
	//*app fields
	private static int waitCursorDepth = 0;
}
