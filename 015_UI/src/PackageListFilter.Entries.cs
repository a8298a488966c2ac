using System;
using System.Drawing;

/// <summary>
/// The other half of PackageListFilter: its entries, and showing the project's choice.
/// </summary>
internal partial class PackageListFilter
{
	/// <summary>
	/// An entry of the filter: the ComparisonMode it sets, its image and its text.
	/// </summary>
	private class FilterItem
	{
		private int mode;
		private Image icon;
		private string text;

		public FilterItem(int mode, Image icon)
		{
			this.mode = mode;
			this.icon = icon;
			text = filterResources.GetString("Filter." + mode);
		}

		public Image Icon { get { return icon; } }
		public string Text { get { return text; } }
		public int Enum { get { return mode; } }

		public override string ToString()
		{
			return text;
		}
	}

	private static System.Resources.ResourceManager filterResources = ComparisonApp.CreateResourceManager("PackageListFilter");

	private void UpdateCompareSummary(object sender, OptionsChangedEventArgs e)
	{
		UpdateFilterDisplay();
	}

	/// <summary>
	/// Selects the entry of the project's comparison mode, without writing it back.
	/// </summary>
	private void UpdateFilterDisplay()
	{
		iDisabled_++;
		int index = -1;
		if (ComparisonApp.GetCurrentProject() != null)
		{
			int mode = (int)ComparisonApp.GetCurrentProject().Filter.GetObjectType();
			for (int i = 0; i < comboBox_.Items.Count; i++)
			{
				if (((FilterItem)comboBox_.Items[i]).Enum == mode)
				{
					index = i;
				}
			}
		}
		comboBox_.SelectedIndex = index;
		comboBox_.Enabled = ComparisonApp.GetCurrentProject() != null;
		iDisabled_--;
	}
}
