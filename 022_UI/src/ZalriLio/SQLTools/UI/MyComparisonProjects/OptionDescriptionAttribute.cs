using System;

namespace ZalriLio.SQLTools.UI.MyComparisonProjects
{
	/// <summary>
	/// Marks a bool field as an option that OptionsBase lists: its default value and its name, from
	/// which the option's texts are found.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class OptionDescriptionAttribute : Attribute
	{
		private bool m_DefaultValue;
		private string m_Name;

		public OptionDescriptionAttribute(bool defaultValue, string name)
		{
			m_DefaultValue = defaultValue;
			m_Name = name;
		}

		public bool DefaultValue
		{
			get { return m_DefaultValue; }
		}

		public string Name
		{
			get { return m_Name; }
		}
	}
}
