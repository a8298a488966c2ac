using System;
namespace Brilezo.WordReports {
/// <summary>Represents a Word report table exception</summary>
public sealed class TableException : ApplicationException {
#region Constructors
/// <summary>Instantiates a new instance of the class</summary>
public TableException () : base() {
}
/// <summary>Instantiates a new instance of the class</summary>
/// <param name="message">Message string for the exception</param>
public TableException (string message) : base(message) {
}
#endregion
}
}
