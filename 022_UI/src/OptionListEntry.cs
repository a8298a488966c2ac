using System.Collections;
using ZalriLio.SQLTools.UI.MyComparisonProjects;

/// <summary>
/// One row of the options page. Selected is the option's value as ticked in the page
/// (IOption.UnsavedValue); MainType and SubType group the rows.
/// </summary>
internal class OptionListEntry {
	private IOption option;

	public OptionListEntry(IOption option) {
		this.option = option;
	}

	public string Title {
		get { return option.FriendlyName; }
	}

	public string Description {
		get { return option.HelpText; }
	}

	public bool Selected {
		get { return option.UnsavedValue; }
		set { option.UnsavedValue = value; }
	}

	public string MainType {
		get { return option.Category; }
	}

	public string SubType {
		get { return option.SubCategory; }
	}
}

/// <summary>
/// Orders options page rows by MainType, then SubType, then Title.
/// </summary>
internal class OptionListEntryComparer : IComparer {
	public int Compare(object x, object y) {
		OptionListEntry a = (OptionListEntry)x;
		OptionListEntry b = (OptionListEntry)y;
		int result = string.Compare(a.MainType, b.MainType);
		if (result == 0) {
			result = string.Compare(a.SubType, b.SubType);
		}
		if (result == 0) {
			result = string.Compare(a.Title, b.Title);
		}
		return result;
	}
}
