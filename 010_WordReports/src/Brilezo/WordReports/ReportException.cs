using System;
namespace Brilezo.WordReports {
/// <summary>Represents a Word report error</summary>
public sealed class ReportException : ApplicationException {
#region Constructors
/// <summary>Instantiates a new instance of the class</summary>
public ReportException () : base() {
}
/// <summary>Instantiates a new instance of the class</summary>
/// <param name="message">Message string for the exception</param>
public ReportException (string message) : base(message) {
}
#endregion
}
}
