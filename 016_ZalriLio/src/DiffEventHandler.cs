/// <summary>
/// Signature for handlers that receive a sender and a DiffEventArgs.
/// </summary>
internal delegate void DiffEventHandler(object sender, DiffEventArgs e);
