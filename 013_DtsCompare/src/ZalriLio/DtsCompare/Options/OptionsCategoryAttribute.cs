using System;

namespace ZalriLio.DtsCompare.Options
{
	/// <summary>
	/// Names a category an engine option belongs to; an option may be in several. Categories are
	/// equal, and sort, by name.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
	public sealed class OptionsCategoryAttribute : Attribute, IComparable
	{
		private readonly string name;

		public OptionsCategoryAttribute(string name)
		{
			if (name == null)
			{
				throw new ArgumentNullException("name");
			}
			this.name = name;
		}

		public string Name
		{
			get { return name; }
		}

		public override bool Match(object obj)
		{
			OptionsCategoryAttribute other = obj as OptionsCategoryAttribute;
			return other != null && other.name == name;
		}

		public override bool Equals(object obj)
		{
			return Match(obj);
		}

		public override int GetHashCode()
		{
			return name.GetHashCode();
		}

		public int CompareTo(object obj)
		{
			return string.CompareOrdinal(name, ((OptionsCategoryAttribute)obj).name);
		}

		public override string ToString()
		{
			return name;
		}
	}
}
