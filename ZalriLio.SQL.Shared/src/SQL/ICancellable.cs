namespace ZalriLio.SQL.Shared
{
	/// <summary>
	/// A long operation that reports its progress through <see cref="Status"/> and can be asked to stop.
	/// </summary>
	public interface ICancellable
	{
		/// <summary>
		/// Asks the operation to stop; it stops at its next check.
		/// </summary>
		void CancelOperation();

		/// <summary>
		/// The handler the operation reports its progress to.
		/// </summary>
		StatusEventHandler Status { get; set; }
	}
}
