using System;
using System.Resources;
using System.Runtime.InteropServices;
using ZalriLio.DtsCompare.Engine;

/// <summary>
/// Turns COM errors raised while loading a DTS package into the matching engine exception.
/// </summary>
internal class PackageErrorTranslator
{
	/// <summary>
	/// The COM error raised when a class string is invalid (the component is missing or not registered).
	/// </summary>
	private const int InvalidClassStringError = unchecked((int)0x800401F3);

	/// <summary>
	/// The bits that mark an interface specific error.
	/// </summary>
	private const long InterfaceErrorBits = 0x80040000L;

	/// <summary>
	/// The bits that must be clear for the error to come from the DTS package.
	/// </summary>
	private const int ReservedBits = 0x0FFB0000;

	/// <summary>
	/// The bits holding the DTS package error number.
	/// </summary>
	private const int ErrorNumberBits = 0xFFFF;

	/// <summary>
	/// The DTS package error number for an incorrect password.
	/// </summary>
	private const int IncorrectPasswordError = 1049;

	/// <summary>
	/// The DTS package error number for a missing password.
	/// </summary>
	private const int PasswordRequiredError = 1050;

	private PackageErrorTranslator()
	{
	}

	/// <summary>
	/// Throws the exception that matches a COM error raised while loading a package version.
	/// </summary>
	/// <param name="version">The package version that was being loaded.</param>
	/// <param name="exception">The COM error that was raised.</param>
	/// <param name="resources">The resources holding the error messages.</param>
	/// <returns>Never returns; an exception is always thrown.</returns>
	internal static object ThrowForLoadError(IPackageVersion version, COMException exception, ResourceManager resources)
	{
		int errorCode = exception.ErrorCode;
		// A missing or unregistered component is checked first, because its code carries no DTS
		// error number.
		if (InvalidClassStringError == errorCode)
		{
			throw new MissingOrUnregisteredComponentException(string.Format(resources.GetString("ERR_INVALIDCLASSSTRING"), version.Name, errorCode), exception, version, errorCode);
		}

		// The code is treated as a DTS error only when the interface bits are set and the reserved
		// bits are clear. The low 16 bits then give the DTS number. For example, 0x80040419 has
		// the low word 0x0419, which is 1049, an incorrect password.
		if ((errorCode & InterfaceErrorBits) == InterfaceErrorBits && (errorCode & ReservedBits) == 0)
		{
			// DTS numbers other than the two password errors fall through to the general loader
			// exception below.
			switch (errorCode & ErrorNumberBits)
			{
				case IncorrectPasswordError:
					throw new IncorrectPackagePasswordException(string.Format(resources.GetString("ERR_INCORRECTPASSWORD"), version.Name, errorCode), exception, version, errorCode);
				case PasswordRequiredError:
					throw new IncorrectPackagePasswordException(string.Format(resources.GetString("ERR_PASSWORDREQUIRED"), version.Name, errorCode), exception, version, errorCode);
			}
		}

		// Every path ends in a throw, so the object return type only lets callers write it as a
		// throw or return expression.
		throw new PackageLoaderException(string.Format(resources.GetString("ERR_LOADERROR"), errorCode, version.Name, exception.Message), exception, version, errorCode);
	}

	/// <summary>
	/// Throws the exception that matches a COM error raised while loading a package.
	/// </summary>
	/// <param name="packageName">The name of the package that was being loaded.</param>
	/// <param name="packageId">The id of the package.</param>
	/// <param name="versionId">The id of the package version.</param>
	/// <param name="exception">The COM error that was raised.</param>
	/// <param name="resources">The resources holding the error messages.</param>
	/// <returns>Never returns; an exception is always thrown.</returns>
	internal static object ThrowForLoadError(string packageName, Guid packageId, Guid versionId, COMException exception, ResourceManager resources)
	{
		// This overload follows the same mapping as the one above, for callers that have only the
		// name and ids and no package version.
		int errorCode = exception.ErrorCode;
		if (InvalidClassStringError == errorCode)
		{
			throw new MissingOrUnregisteredComponentException(string.Format(resources.GetString("ERR_INVALIDCLASSSTRING"), packageName, errorCode), exception, packageName, packageId, versionId, errorCode);
		}

		if ((errorCode & InterfaceErrorBits) == InterfaceErrorBits && (errorCode & ReservedBits) == 0)
		{
			switch (errorCode & ErrorNumberBits)
			{
				case IncorrectPasswordError:
					throw new IncorrectPackagePasswordException(string.Format(resources.GetString("ERR_INCORRECTPASSWORD"), packageName, errorCode), exception, packageName, packageId, versionId, errorCode);
				case PasswordRequiredError:
					throw new IncorrectPackagePasswordException(string.Format(resources.GetString("ERR_PASSWORDREQUIRED"), packageName, errorCode), exception, packageName, packageId, versionId, errorCode);
			}
		}

		throw new PackageLoaderException(string.Format(resources.GetString("ERR_LOADERROR"), errorCode, packageName, exception.Message), exception, packageName, packageId, versionId, errorCode);
	}
}
