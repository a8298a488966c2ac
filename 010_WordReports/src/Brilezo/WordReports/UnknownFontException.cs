using System;
namespace Brilezo.WordReports {
/// <summary>Represents an unknown font exception</summary>
public sealed class UnknownFontException : ApplicationException {
#region Constructors
/// <summary>Instantiates a new instance of the class</summary>
public UnknownFontException () : base() {
}
/// <summary>Instantiates a new instance of the class</summary>
/// <param name="message">Message string for the exception</param>
public UnknownFontException (string message) : base(message) {
}
#endregion
}
}
