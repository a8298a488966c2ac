using System.Security.Cryptography;

namespace ZalriLio.SQLTools.UI
{
	///--<summary>
	/// Used to validate the state of connection objects.
	///</summary>
	public enum ValidState
	{
		/// <summary>
		/// Valid
		/// </summary>
		Valid = 0,
		/// <summary>
		/// Invalid server name
		/// </summary>
		InvalidServerName = 1,
		/// <summary>
		/// Invalid user name or password
		/// </summary>
		InvalidUsernamePassword = 2,
	}
}
