using System;
namespace Brilezo.WordReports {
/// <summary>Represents an error from an invalid license key</summary>
public sealed class LicenseException : ApplicationException {
#region Constructors
/// <summary>Instantiates a new instance of the class</summary>
public LicenseException() : base() {
}
/// <summary>Instantiates a new instance of the class</summary>
/// <param name="message">Message string for the exception</param>
public LicenseException(string message) : base(message) {
}
#endregion
}
}
