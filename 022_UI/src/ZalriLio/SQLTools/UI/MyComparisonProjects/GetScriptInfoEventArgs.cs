using System;

namespace ZalriLio.SQLTools.UI.MyComparisonProjects
{
	/// <summary>
	/// Asks for the server and database a script or snapshot file was made from.
	/// </summary>
	public class GetScriptInfoEventArgs : EventArgs
	{
		private string m_FileName;
		private string m_Server;
		private string m_Database;

		public GetScriptInfoEventArgs(string fileName)
		{
			m_FileName = fileName;
		}

		public string FileName
		{
			get { return m_FileName; }
		}

		public string Server
		{
			get { return m_Server; }
			set { m_Server = value; }
		}

		public string Database
		{
			get { return m_Database; }
			set { m_Database = value; }
		}
	}
}
