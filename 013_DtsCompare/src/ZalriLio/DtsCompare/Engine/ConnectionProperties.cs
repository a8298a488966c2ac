using System;
using System.Data.SqlClient;
using System.Globalization;
using System.Resources;
using System.Xml;

namespace ZalriLio.DtsCompare.Engine
{
	/// <summary>
	/// Defines a set of SQL Server connection properties.
	/// </summary>
	[Serializable, System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class ConnectionProperties : IXmlSpitter
	{
        #region Constructors
		/// <summary>
		/// Constructs an empty instance of ConnectionProperties.
		/// </summary>
		public ConnectionProperties()
		{

		}

		/// <summary>
		/// Constructs a new instance of ConnectionProperties using Windows Integrated Security.
		/// </summary>
		/// <param name="server">Server name</param>
		/// <param name="database">Database name</param>
		public ConnectionProperties(string server, string database)
			: this(server, database, null, null)
		{

		}

		/// <summary>
		/// Constructs a new instance of ConnectionProperties. Windows Integrated Security is used if no username is given.
		/// </summary>
		/// <param name="server">Server name</param>
		/// <param name="database">Database name</param>
		/// <param name="username">SQL Username</param>
		/// <param name="password">SQL Password</param>
		public ConnectionProperties(string server, string database, string username, string password)
			: this(server, database, username, password, (null == username))
		{

		}
        #endregion

        /// <summary>
		/// Constructs a new instance of ConnectionProperties using connection parameters.
		/// </summary>
		/// <param name="server">Server name.</param>
		/// <param name="database">Database name.</param>
		/// <param name="username">SQL Username. Is ignored if <paramref name="useIntegratedSecurity"/> is true.</param>
		/// <param name="password">SQL Password. Is ignored if <paramref name="useIntegratedSecurity"/> is true.</param>
        /// <param name="useIntegratedSecurity">Should use Windows Integrated Security.</param>
        public ConnectionProperties(string server, string database, string username, string password, bool useIntegratedSecurity)
		{												 
			// All five values are stored as given; username and password are kept even when
			// integrated security is on, and only ignored when the connection string is built.
			this.server = server;
			this.database = database;
			this.username = username;
			this.password = password;
			this.useIntegratedSecurity = useIntegratedSecurity;
		}

		/// <summary>
		/// Constructs a new instance of ConnectionProperties from XML, using the given XmlReader.
		/// </summary>
		/// <param name="reader">XmlReader.</param>
		public ConnectionProperties(XmlReader reader)
		{
			// Elements are read strictly in the order ToXml writes them, so adding, removing or
			// reordering an element in one place breaks reading in the other.
			reader.ReadStartElement("ConnectionProperties");
			
			server = reader.ReadElementString("Server");
			database = reader.ReadElementString("Database");

			username = reader.ReadElementString("Username");
			password = reader.ReadElementString("Password");
			// PersistPassword counts as true only when it matches "Yes" ignoring case; "No", any
			// other text or an empty element all give false.
			string persistPassword = reader.ReadElementString("PersistPassword");
			if ((null == persistPassword) || persistPassword.ToLower(CultureInfo.CurrentUICulture)!=YES.ToLower(CultureInfo.CurrentUICulture))
				this.persistPassword = false;
			else
				this.persistPassword = true;

			// The persistPassword local is reused here to hold the UseIntegratedSecurity text,
			// with the same "Yes" test.
			persistPassword = reader.ReadElementString("UseIntegratedSecurity");
			if ((null == persistPassword) || persistPassword.ToLower(CultureInfo.CurrentUICulture)!=YES.ToLower(CultureInfo.CurrentUICulture))
				useIntegratedSecurity = false;
			else
				useIntegratedSecurity = true;

			// Enum.Parse throws if the stored name is not a SqlServerVersion member, so a saved
			// file only loads if its names still exist in the enum.
			serverVersion = (SqlServerVersion)Enum.Parse(typeof(SqlServerVersion),reader.ReadElementString("SqlServerVersion"));

			reader.ReadEndElement();
		}

		static readonly ResourceManager resources = new ResourceManager(typeof(ConnectionProperties));
		
		#region Private Fields
		const string YES = "Yes";
		const string NO = "No";
		string server;
		string database;
		string username;
		string password;
		bool persistPassword;
		/// <summary>
		/// Defaults to true, so the parameterless constructor gives integrated security until a
		/// caller turns it off.
		/// </summary>
		bool useIntegratedSecurity = true;
		SqlServerVersion serverVersion = SqlServerVersion.Unknown;
        /// <summary>
        /// Culture starts as the current UI culture and is only changed by RetrieveServerDetails.
        /// </summary>
        CultureInfo culture = System.Globalization.CultureInfo.CurrentUICulture;
		#endregion
		#region Public Properties
		/// <summary>
        /// The name of the server to use in this connection.
		/// </summary>
		public string Server
		{
			get{ return server; }
			set{ server = value; }
		}

        /// <summary>
        /// The name of the database to connect to.
        /// </summary>
        /// <remarks>
        /// To use nonstandard ports, set 
        /// the <see cref="Server"/> property to include the port, separated by a comma ",", in the following format:
        /// 
        /// Server=localhost,1567
        /// 
        /// where 1567 is the port number to use.
        /// </remarks>
		public string Database
		{
			get{ return database; }
			set{ database = value; }
		}

		/// <summary>
		/// The username to use when connecting to SQL Server.
		/// </summary>
		public string Username
		{
			get{ return username; }
			set{ username = value; }
		}
		/// <summary>
		/// The password to use when connecting to SQL Server.
		/// </summary>
		public string Password
		{
			get{ return password; }
			set{ password = value; }

		}

		/// <summary>
		/// Password should be stored in connection strings. Defaults to false - you need to make sure you
		/// know what the risks are before setting this to true.
		/// </summary>
		public bool PersistPassword
		{
			get
			{
				return persistPassword;
			}
			// The value being set is stored as given, so ToXml writes the password in clear text
			// only when it is true.
			set
			{
                // Stores the caller's choice
                persistPassword = value;
			}
		}

		/// <summary>
		/// Gets or sets whether Windows integrated security should be used.
		/// </summary>
		public bool UseIntegratedSecurity
		{
			get{ return useIntegratedSecurity; }
			set{ useIntegratedSecurity = value; }
		}

        /// <summary>
        /// Gets or sets whether SQL Server authentication should be used. True is equivalent to setting the <see cref="UseIntegratedSecurity"/> flag to false.
        /// </summary>
        /// <remarks>
        /// Equivalent to <see cref="UseIntegratedSecurity"/> except reversed.
        /// </remarks>
        public bool UseSqlServerAuthentication
        {
            get { return !useIntegratedSecurity; }
            set { useIntegratedSecurity = !value; }
        }

		/// <summary>
		/// Gets the version of SQL Server this instance connects to.
		/// </summary>
		/// <remarks>
		/// Will return <see cref="SqlServerVersion.Unknown"/> unless <see cref="RetrieveServerDetails"/> is called.
		/// </remarks>
		public SqlServerVersion ServerVersion
		{
			get{ return serverVersion; }
		}

        /// <summary>
        /// Gets the culture to apply to comparisons relating to this server.
        /// </summary>
        public CultureInfo Culture
        {
            get
            {
                return culture;
            }
        }
		#endregion

		/// <summary>
		/// Looks for the version text anywhere in ServerVersion, for example "08.00.2039" contains
		/// "8.00" and maps to Sql2000. The checks run in order and the first match wins; any other
		/// version throws.
		/// </summary>
		void SetServerVersionFromConnection(SqlConnection conn)
		{
			string serverVersion = conn.ServerVersion;
			if (-1!=serverVersion.IndexOf("7.00"))
				this.serverVersion = SqlServerVersion.Sql70;
			else if (-1!=serverVersion.IndexOf("8.00"))
				this.serverVersion = SqlServerVersion.Sql2000;
			else if (-1!=serverVersion.IndexOf("9.00"))
				this.serverVersion = SqlServerVersion.Sql2005;
			else
				throw new ConnectionPropertiesException(String.Format(resources.GetString("ERR_UNSUPPORTEDSERVERVERSION"),serverVersion),this);
		}

        void SetCultureFromCollationName(string collation)
        {
            // Expects space separated key=value tokens; only the first token starting with
            // "collation=" is used, and if none is found the culture stays unchanged.
            string[] tokens = collation.Split(new char[] {' '});

            foreach(string token in tokens)
            {
                if (token.StartsWith("collation="))
                {
                    // 10 is the length of "collation=", so only the collation name after it is
                    // passed on.
                    this.culture = CollationCultures.GetInstance(this)[token.Substring(10)];
                    return;
                }
            }
        }

        void SetServerCultureFromConnection(SqlConnection conn)
        {
            // Resets to the current UI culture first, so a server that gives no collation never
            // keeps the culture of an earlier call.
            this.culture = System.Globalization.CultureInfo.CurrentUICulture;

            // The collation query only runs for SQL Server 2000; other versions keep the default
            // culture.
            if (SqlServerVersion.Sql2000!=this.serverVersion)
                return;

            SqlCommand cmd = null;

            try
            {
                cmd  = conn.CreateCommand();
                cmd.CommandText = "exec sp_server_info @attribute_id = 18";
                SqlDataReader dr = null;

                try
                {
                    dr = cmd.ExecuteReader();

                    if (dr.Read())
                    {
                        int attribute_value_col_index = -1;
                        // Stops at the first column named "attribute_value"; if there is none, the
                        // culture is left unchanged.
                        for (int i=0,l=dr.FieldCount;(-1==attribute_value_col_index)&&(i<l);i++)
                        {
                            if (dr.GetName(i)=="attribute_value")
                            {
                                attribute_value_col_index = i;
                            }
                        }

                        if (attribute_value_col_index>=0)
                        {
                            // Concatenating with "" turns a null result into an empty string
                            // before it is split.
                            SetCultureFromCollationName("" + dr.GetString(attribute_value_col_index));
                        }
                    }
                }
                finally
                {
                    if (null!=dr)
                        dr.Close();
                }

            }
            finally
            {
                if (null!=cmd)
                    cmd.Dispose();
            }
        }

		static string EscapeValue(string value)
		{
			// Doubles single quotes so a value cannot end its quoted part of the connection
			// string; null becomes empty.
			return (null == value) ? String.Empty : value.Replace("'", "''");
		}

		/// <summary>
		/// Given a set of server connection properties, will retrieve the serverVersion.
		/// Note that this will invoke a trip to the server.
		/// </summary>
		public void RetrieveServerDetails()
		{
			
			SqlConnection conn = null;
			try
			{
				// PersistSecurityInfo=False keeps the password out of the ConnectionString once
				// the connection is open. Only integrated security decides between SQL login and
				// SSPI.
				conn = new SqlConnection("PersistSecurityInfo=False;"+((false==useIntegratedSecurity)?"User ID='"+EscapeValue(username)+"';Password='"+EscapeValue(password)+"';":"Integrated Security=SSPI;")+"database='"+EscapeValue(database)+"';server='"+EscapeValue(server)+"'");
				conn.Open();
				// The version must be set before the culture, because the culture lookup depends
				// on serverVersion.
				SetServerVersionFromConnection(conn);
				SetServerCultureFromConnection(conn);
			}
			finally
			{
				if (null != conn)
					conn.Dispose();
			}
		}

		#region IXmlSpitter Members

		/// <summary>
		/// Outputs this ConnectionProperties as XML from its public properties.
		/// </summary>
		/// <param name="writer">XmlWriter</param>
        public void ToXml(XmlWriter writer)
		{
			writer.WriteStartElement("ConnectionProperties");

			writer.WriteElementString("Server",server);
			writer.WriteElementString("Database",database);

			writer.WriteElementString("Username",username);
			// The password element is written only when persistPassword is true; otherwise it is
			// written with no value.
			writer.WriteElementString("Password",(persistPassword)?password:null);
			writer.WriteElementString("PersistPassword",(persistPassword)?YES:NO);
			writer.WriteElementString("UseIntegratedSecurity",(useIntegratedSecurity)?YES:NO);
			
			writer.WriteElementString("SqlServerVersion",serverVersion.ToString());
			writer.WriteEndElement();
		}

		/// <summary>
		/// Gets the XML for this <see cref="ConnectionProperties"/> instance as a string.
		/// </summary>
		/// <returns>String containing XML.</returns>
        public string ToXml()
            {
            return ConnectionPropertiesXmlSerializer.WriteToString(this);
		}

		/// <summary>
		/// Constructs a new instance of ConnectionProperties from XML, using the given XmlReader.
		/// </summary>
		/// <param name="reader">XmlReader containing XML for one ConnectionProperties instance.</param>
		/// <returns>ConnectionProperties</returns>
		public static ConnectionProperties FromXml(XmlReader reader)
		{
			return new ConnectionProperties(reader);
		}
		#endregion
	}
}
