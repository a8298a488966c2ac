namespace ZalriLio.SQLCompare.Engine
{
	/// <summary>
	/// Where a live database is: server, database and login. With integrated security the user
	/// name and password are not used.
	/// </summary>
	public class ConnectionProperties
	{
		public string ServerName { get; set; }
		public string DatabaseName { get; set; }
		public string UserName { get; set; }
		public string Password { get; set; }
		public bool IntegratedSecurity { get; set; }
	}
}
