using System;
namespace Brilezo.WordReports {
/// <summary>Represents an error from invalid document metadata</summary>
public sealed class InvalidMetadataException : System.ApplicationException {
#region Constructors
/// <summary>Instantiates a new instance of the class</summary>
public InvalidMetadataException() : base() {
}
/// <summary>Instantiates a new instance of the class</summary>
/// <param name="message">Message string for the exception</param>
public InvalidMetadataException(string message) : base(message) {
}
#endregion
}
}
