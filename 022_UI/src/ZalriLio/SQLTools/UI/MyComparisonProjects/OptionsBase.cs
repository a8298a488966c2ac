using System;
using System.Collections;
using System.ComponentModel;
using System.Reflection;
using System.Resources;

namespace ZalriLio.SQLTools.UI.MyComparisonProjects
{
	/// <summary>
	/// The options of some objects: every bool field marked with OptionDescriptionAttribute is one
	/// option, whose Value reads and writes the field. With OptionDescriptionStringType.BaseName the
	/// texts come from the resources under the option's name followed by ".FriendlyName",
	/// ".HelpText", ".Category" and ".SubCategory".
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class OptionsBase : IOptions
	{
		private ArrayList m_Options = new ArrayList();

		public OptionsBase(object[] optionObjects, OptionDescriptionStringType stringType, ResourceManager resources)
		{
			if (stringType != OptionDescriptionStringType.BaseName)
				throw new NotSupportedException();

			foreach (object owner in optionObjects)
			{
				foreach (FieldInfo field in owner.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					object[] attributes = field.GetCustomAttributes(typeof(OptionDescriptionAttribute), false);
					if (attributes.Length > 0)
						m_Options.Add(new FieldOption(owner, field, (OptionDescriptionAttribute)attributes[0], resources));
				}
			}
		}

		public IEnumerator GetEnumerator()
		{
			return m_Options.GetEnumerator();
		}

		private class FieldOption : IOption
		{
			private object m_Owner;
			private FieldInfo m_Field;
			private OptionDescriptionAttribute m_Description;
			private ResourceManager m_Resources;
			private bool m_UnsavedValue;

			public FieldOption(object owner, FieldInfo field, OptionDescriptionAttribute description, ResourceManager resources)
			{
				m_Owner = owner;
				m_Field = field;
				m_Description = description;
				m_Resources = resources;
				m_UnsavedValue = Value;
			}

			public string Name
			{
				get { return m_Description.Name; }
			}

			public bool Value
			{
				get { return (bool)m_Field.GetValue(m_Owner); }
				set { m_Field.SetValue(m_Owner, value); }
			}

			public bool UnsavedValue
			{
				get { return m_UnsavedValue; }
				set { m_UnsavedValue = value; }
			}

			public bool DefaultValue
			{
				get { return m_Description.DefaultValue; }
			}

			public string FriendlyName
			{
				get { return m_Resources.GetString(Name + ".FriendlyName"); }
			}

			public string HelpText
			{
				get { return m_Resources.GetString(Name + ".HelpText"); }
			}

			public string Category
			{
				get { return m_Resources.GetString(Name + ".Category"); }
			}

			public string SubCategory
			{
				get { return m_Resources.GetString(Name + ".SubCategory"); }
			}
		}
	}
}
