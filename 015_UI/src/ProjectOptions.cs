/*
 * Holds per-project settings as private fields with defaults. The settings are exposed through
 * properties whose setters raise Changed. Reset restores the defaults and CopyFrom pushes the
 * values onto another instance. WriteXml and ReadXml persist six of the flags under a
 * projectOptions element. OptionsChangedEventArgs carries a hint, which is None unless one of the
 * mode setters supplies it.
 */
using System;
using System.Xml;
using ZalriLio.SQLTools.UI.MyComparisonProjects;
using ZalriLio.SQL.Controls;
using ZalriLio.SQL.Shared;

/// <summary>
/// The project specific configurations are configured through
/// an object model which can write itself to disk and respond to 
/// events which can be handled by the UI
/// </summary>
partial class ProjectOptions
{
	[ZalriLio.SQLTools.UI.MyComparisonProjects.OptionDescriptionAttribute(true, "m_bPerformBackgroundCompare")] private bool performBackgroundCompare;
	[ZalriLio.SQLTools.UI.MyComparisonProjects.OptionDescriptionAttribute(false, "m_bHideComparisonProgressDialog")] private bool hideComparisonProgressDialog;
	[ZalriLio.SQLTools.UI.MyComparisonProjects.OptionDescriptionAttribute(false, "m_bSavePasswords")] private bool  bSavePasswords;
	[ZalriLio.SQLTools.UI.MyComparisonProjects.OptionDescriptionAttribute(false, "m_bHideSnapshotProgressDialog")] private bool  hideSnapshotProgressDialog;
	[ZalriLio.SQLTools.UI.MyComparisonProjects.OptionDescriptionAttribute(true, "m_bRepeatBackgroundCompareWhenFilteringChanges")] private bool repeatBackgroundCompare;
	[ZalriLio.SQLTools.UI.MyComparisonProjects.OptionDescriptionAttribute(false, "m_bHideReportingProgressDialog")] private bool  hideReportingProgressDialog;
	/// <summary>
	/// These four fields carry no OptionDescriptionAttribute and are neither written by WriteXml
	/// nor read by ReadXml.
	/// </summary>
	private bool m_bValidateBeforeSync;
	private bool showIdenticalItems;
	[ZalriLio.SQLTools.UI.MyComparisonProjects.OptionDescriptionAttribute(false, "m_bStackTraceOnError")] private bool stackTraceOnError;
	private ComparisonMode comparisonMode;
	private DisplayMode displayMode;
	public event OptionsChangedHandler Changed;



	/// <summary>
	/// Constructs an default options collection
	/// </summary>
	public ProjectOptions()
	{
		SetDefaultSettings();
	}


	private void SetDefaultSettings()
	{
		// Called from the constructor and from Reset; assigning the fields directly raises no
		// events, so Reset raises a single Changed once all defaults are in place.
		m_bValidateBeforeSync = true;
		showIdenticalItems = false;
		performBackgroundCompare = true;
		hideComparisonProgressDialog = false;
		hideSnapshotProgressDialog = false;
		bSavePasswords = false;
		repeatBackgroundCompare = true;
		hideReportingProgressDialog = false;
		comparisonMode = (ComparisonMode)55;
		displayMode = (DisplayMode)1;
		stackTraceOnError = false;
	}

	/// <summary>
	/// Clone options.
	/// Each type of option should have its own place in this method
	/// </summary>
	/// <param name="opt">The ProjectOptions to assign to</param>
	internal void CopyFrom(ProjectOptions opt)
	{
		// Values flow from this instance into opt, and each assignment goes through opt's setter,
		// so opt raises one Changed event per option copied.
		opt.Sync_ValidateBeforeSync = this.Sync_ValidateBeforeSync;
		opt.ShowIdenticalItems = this.ShowIdenticalItems;
		opt.RunBackgroundCompare = this.RunBackgroundCompare;
		opt.HideComparisonProgress = this.HideComparisonProgress;
		opt.HideSnapshotProgress = this.HideSnapshotProgress;
		opt.SavePasswords = this.SavePasswords;
		opt.RepeatBackgroundCompare = this.RepeatBackgroundCompare;
		opt.ComparisonMode = this.ComparisonMode;
		opt.DisplayMode = this.DisplayMode;
		opt.HideReportingProgress = this.HideReportingProgress;
		opt.StackTraceOnError = this.stackTraceOnError;
	}


	public void Reset()
	{
		SetDefaultSettings();
		RaiseChanged();
	}


	/// <summary>
	/// Event called after any changes have been made to the options
	/// </summary>
	protected void RaiseChanged()
	{
		// Having no subscribers leaves Changed null, so the check avoids invoking an empty
		// delegate.
		if (Changed != null)
			Changed(this, new OptionsChangedEventArgs());
	}

	protected void RaiseChangedWithHint(OptionsChangeHint hint)
	{
		if (Changed != null)
			Changed(this, new OptionsChangedEventArgs(hint));
	}


	#region Sync/Compare specific Event calls
	public bool Sync_ValidateBeforeSync
	{
		get { return this.m_bValidateBeforeSync; }
		set 
		{
			this.m_bValidateBeforeSync = value;
			// The event is raised on every assignment, even when the value is unchanged.
			RaiseChanged();
		}
	}
	public bool ShowIdenticalItems
	{
		get { return showIdenticalItems; }
		set 
		{
			this.showIdenticalItems = value;
			RaiseChanged();
		}
	}


	public bool RunBackgroundCompare
	{
		get { return this.performBackgroundCompare; }
		set 
		{
			this.performBackgroundCompare = value;
			RaiseChanged();
		}
	}

	public bool HideComparisonProgress
	{
		get { return this.hideComparisonProgressDialog; }
		set 
		{
			this.hideComparisonProgressDialog = value;
			RaiseChanged();
		}
	}
	public bool HideSnapshotProgress
	{
		get { return this.hideSnapshotProgressDialog; }
		set 
		{
			this.hideSnapshotProgressDialog = value;
			RaiseChanged();
		}
	}
	public bool HideReportingProgress
	{
		get { return this.hideReportingProgressDialog; }
		set 
		{
			this.hideReportingProgressDialog = value;
			RaiseChanged();
		}
	}

	public bool RepeatBackgroundCompare
	{
		get { return this.repeatBackgroundCompare; }
		set 
		{
			this.repeatBackgroundCompare = value;
			RaiseChanged();
		}
	}



	public bool StackTraceOnError
	{
		get { return stackTraceOnError; }
		set 
		{
			stackTraceOnError = value;
			RaiseChanged();
		}
	}


	public bool SavePasswords
	{
		get { return this.bSavePasswords; }
		set 
		{
			bSavePasswords = value;
			RaiseChanged();
		}
	}
	#endregion


	#region Mode specific Event calls
	public ComparisonMode ComparisonMode
	{
		get { return comparisonMode; }
		set 
		{ 
			comparisonMode = value;
			// Only the two mode setters pass a hint, so handlers can tell a comparison-mode or
			// display-mode change apart from a general change, whose hint is None.
			RaiseChangedWithHint(OptionsChangeHint.ComparisonMode);
		}
	}
	public DisplayMode DisplayMode
	{
		get { return displayMode; }
		set 
		{ 
			displayMode = value;
			RaiseChangedWithHint(OptionsChangeHint.DisplayMode);
		}
	}
	#endregion

	#region Configuration Loadf/Save


	internal void WriteXml(XmlTextWriter writer)
	{
		
		// The version attribute is written alongside the six flag elements; ReadXml does not check
		// it.
		writer.WriteStartElement("projectOptions");
		writer.WriteAttributeString("version","1");
		
		writer.WriteElementString("performBackgroundCompare", performBackgroundCompare?"true":"false");
		writer.WriteElementString("hideComparisonProgressDialog", hideComparisonProgressDialog?"true":"false");
		writer.WriteElementString("hideSnapshotProgressDialog", hideSnapshotProgressDialog?"true":"false");
		writer.WriteElementString("hideReportingProgressDialog", hideReportingProgressDialog?"true":"false ");
		writer.WriteElementString("savePasswords", bSavePasswords?"true":"false");
		writer.WriteElementString("stackTraceOnError", stackTraceOnError?"true":"false");
		writer.WriteEndElement();

	}

	internal void ReadXml(XmlDocument doc)
	{
		// Looks up projectOptions as a child of the document's root element, matching where
		// OnSaveToDisk has WriteXml write it. Fields that are not persisted keep whatever values
		// they had before loading.
		XmlEasyElement projectElement = new XmlEasyElement(doc.DocumentElement);
		XmlEasyElement projectOptions = projectElement.Child("projectOptions");

		performBackgroundCompare = projectOptions.Child("performBackgroundCompare").BoolValue;
		hideComparisonProgressDialog = projectOptions.Child("hideComparisonProgressDialog").BoolValue;
		hideSnapshotProgressDialog = projectOptions.Child("hideSnapshotProgressDialog").BoolValue;
		hideReportingProgressDialog = projectOptions.Child("hideReportingProgressDialog").BoolValue;
		bSavePasswords = projectOptions.Child("savePasswords").BoolValue;
		stackTraceOnError = projectOptions.Child("stackTraceOnError").BoolValue;
	}
	#endregion
}


class OptionsChangedEventArgs : EventArgs
{
	private OptionsChangeHint hint;

	public OptionsChangedEventArgs()
	{
		// The parameterless form is what RaiseChanged uses, giving a hint of None.
		hint = OptionsChangeHint.None;
	}
	public OptionsChangedEventArgs(OptionsChangeHint hint)
	{
		this.hint = hint;
	}

	public OptionsChangeHint Hint { get { return hint; } }

}
