/*
 * Pairs a name with a SQL text, and collects these pairs in an indexable list.
 */
using System.Drawing;

namespace ZalriLio.SQLCompare.Engine
{
	/// <exclude/>
	[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
	public class Region
	{
		private string sql;
		private string name;
		internal Region(string name, string sql)
		{
			this.sql = sql;
			this.name = name;
		}

		/// <summary>
		/// Returns the SQL text, not the name.
		/// </summary>
		public string ToString()
		{
			return SQL;
		}

		public string SQL
		{
			get
			{
				return sql;
			}
		}

		public string Name
		{
			get
			{
				return name;
			}
		}
	}

	/// <exclude/>
	[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
	public class Regions : InternalCollectionBase
	{
		internal Regions()
		{
		}

		internal void AddRegion(Region region)
		{
			InnerList.Add(region);
		}

		public Region this[int index]
		{
			get
			{
				return (Region)InnerList[index];
			}
		}

		/// <summary>
		/// Joins the SQL of every region in order, with no separator between them.
		/// </summary>
		public override string ToString()
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			foreach(Region region in this)
			{
				sb.Append(region.SQL);
			}
			return sb.ToString();
		}

	}
}
