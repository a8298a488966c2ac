/*
 * Holds a comparison project: two data sources, a file name and the time of the last comparison,
 * and writes them as XML to a file or writer. Subclasses add their own XML through OnSaveToDisk
 * and their own type through Create. The Clone property lazily builds and caches one copy by
 * reflecting over fields. The copy is filled with fresh data-source clones, and SynchronizeClone
 * copies that copy back into this project. Sorting through CompareTo puts the most recently
 * compared projects first.
 */
using System;
using System.Xml;
using System.Text;
using System.ComponentModel;

namespace ZalriLio.SQLTools.UI.MyComparisonProjects
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	public partial class ProjectBase : IProject, IComparable, IPersistProjectXML
	{
		public ProjectBase()
		{
		}

		/// <summary>
		/// A project counts as new until a file name is set, since the field starts as
		/// string.Empty.
		/// </summary>
		public bool IsNewProject
		{
			get { return m_FileName.Length == 0; }
		}

		public virtual void SaveToDisk(string fileName)
		{
			XmlTextWriter writer = new XmlTextWriter(fileName, Encoding.UTF8);

			// Writes the XML declaration with standalone set to true before the project element.
			writer.WriteStartDocument (true);
			SaveToDisk(writer);
			writer.WriteEndDocument ();
			writer.Close();
		}

		/// <summary>
		/// Writes a project element with version "1", then the subclass content, then lastCompared.
		/// A dataSource element follows for each data source that is set, with index "0" or "1".
		/// </summary>
		public virtual void SaveToDisk(XmlTextWriter writer)
		{
			writer.WriteStartElement("project");
			writer.WriteAttributeString("version", "1");

			OnSaveToDisk (writer);
			
			writer.WriteStartElement("lastCompared");
			// Date and time are stored as separate long-format strings, so their text follows the
			// current culture.
			writer.WriteAttributeString("date", m_LastCompared.ToLongDateString());
			writer.WriteAttributeString("time", m_LastCompared.ToLongTimeString());
			writer.WriteEndElement();

			if (m_DataSource1 != null)
			{
				writer.WriteStartElement ("dataSource");
				writer.WriteAttributeString("index", "0");
				SaveDataSource(m_DataSource1, writer);
				writer.WriteEndElement();
			}

			if (m_DataSource2 != null)
			{
				writer.WriteStartElement ("dataSource");
				writer.WriteAttributeString("index", "1");
				SaveDataSource(m_DataSource2, writer);
				writer.WriteEndElement();
			}
			
			writer.WriteEndElement();
		}

		/// <summary>
		/// A data source that does not implement IPersistDataSourceXML cannot be written, so it
		/// raises InvalidOperationException.
		/// </summary>
		protected virtual void SaveDataSource(IDataSource dataSource, XmlTextWriter writer)
		{
			IPersistDataSourceXML persist = dataSource as IPersistDataSourceXML;

			if (persist == null)
				throw new InvalidOperationException();

			persist.Save(writer);
		}
		
		public string FileName
		{
			get { return m_FileName; }
			set { m_FileName = value; }
		}

		public DateTime LastCompared
		{
			get { return m_LastCompared; }
			set { m_LastCompared = value; }
		}

		/// <summary>
		/// The first read builds the copy, and later reads return that same cached object.
		/// </summary>
		public IProject Clone
		{
			get 
			{
				if (m_Clone != null)
					return m_Clone;

				m_Clone = CloneSelf();
				return m_Clone;
			}
		}

		/// <summary>
		/// Subclasses return their own type here, so CopyTo sees the same fields on both objects.
		/// An object that is not a ProjectBase fails the cast in CloneSelf.
		/// </summary>
		protected virtual IProject Create()
		{
			return new ProjectBase();
		}

		protected virtual IProject CloneSelf()
		{
			IProject project = Create();
			ProjectBase projectBase = (ProjectBase)project;

			CopyTo(projectBase);

			return project;
		}
		
		/// <summary>
		/// Pulls the values of the cached copy back into this project, including fresh clones of
		/// its data sources.
		/// </summary>
		public virtual void SynchronizeClone()
		{
			if (Clone != null)
				((ProjectBase)Clone).CopyTo(this);
		}

		/// <summary>
		/// Walks from the runtime type up through each base type and copies every declared field
		/// not marked Unclonable. These are shallow reference copies.
		/// </summary>
		protected virtual void CopyTo(ProjectBase project)
		{
			System.Reflection.BindingFlags flags = System.Reflection.BindingFlags.Public |
				System.Reflection.BindingFlags.Instance |
				System.Reflection.BindingFlags.NonPublic;

			for (Type type = this.GetType(); type != null; type = type.BaseType)
			{
				System.Reflection.FieldInfo[] fields = type.GetFields(flags | System.Reflection.BindingFlags.DeclaredOnly);
			
				foreach (System.Reflection.FieldInfo field in fields)
				{
					object[] attributes = field.GetCustomAttributes(typeof(UnclonableAttribute), false);
				
					if (attributes.Length == 0)
						field.SetValue(project, field.GetValue(this));
				}
			}


			// Data sources are skipped by the field loop, so each one gets its own Clone instead
			// of a shared reference.
			project.DataSource1 = null;
			if (m_DataSource1 != null)
				project.DataSource1 = m_DataSource1.Clone();

			project.DataSource2 = null;
			if (m_DataSource2 != null)
				project.DataSource2 = m_DataSource2.Clone ();
		}
		
		public IDataSource DataSource1
		{
			get { return m_DataSource1; }
			set { m_DataSource1 = value; }
		}

		public IDataSource DataSource2
		{
			get { return m_DataSource2; }
			set { m_DataSource2 = value; }
		}

		public virtual int CompareToAscending(object other)
		{
			IProject project = other as IProject;

			if (project == null)
				throw new System.ArgumentException();

			// Dates are compared first, and file names only break ties. For example, equal dates
			// with "a.xml" and "b.xml" give a negative result.
			int compareValue = m_LastCompared.CompareTo(project.LastCompared);
			if (compareValue != 0)
			{
			    // Trap for zero (no compare dates.)
				DateTime dtTest = new DateTime();
				// A project never compared (default DateTime) sorts before the other one in
				// ascending order.
				if (m_LastCompared == dtTest)
					return -1;
				
				if (project.LastCompared == dtTest)
					return +1;

				return compareValue;
			}

			compareValue = m_FileName.CompareTo(project.FileName);

			if (compareValue != 0)
				return compareValue;

			return 0;
		}

		public virtual int CompareToDescending(object other)
		{
			return -CompareToAscending(other);
		}

		/// <summary>
		/// The default order is descending, so the latest LastCompared comes first.
		/// </summary>
		public virtual int CompareTo(object other)
		{
			return CompareToDescending(other);
		}

		protected virtual void OnLoadFromDisk(XmlDocument doc)
		{}

		protected virtual void OnSaveToDisk(XmlTextWriter writer)
		{}

		/// <summary>
		/// These are excluded from the reflective copy because CopyTo assigns clones of them
		/// instead.
		/// </summary>
		[Unclonable]
		IDataSource m_DataSource1;
		[Unclonable]
		IDataSource m_DataSource2;
		string m_FileName = string.Empty;
		DateTime m_LastCompared = new DateTime();
		/// <summary>
		/// Not copied, so a new copy starts with no cached clone of its own.
		/// </summary>
		[Unclonable]
		IProject m_Clone = null;
	}
}
