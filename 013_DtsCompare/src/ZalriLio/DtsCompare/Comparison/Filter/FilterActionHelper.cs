using System;
using System.Resources;


namespace ZalriLio.DtsCompare.Comparison.Filter
{
	/// <summary>
	/// Class that facilitates automatic conversion from filter actions to showable text.
	/// </summary>
	public sealed class FilterActionHelper
	{
		private static readonly ResourceManager s_ResourceManager =
			new ResourceManager(typeof(FilterActionHelper));

		private FilterActionHelper ()
		{
		}

		/// <summary>
		/// Returns a string representation of the given filter action,
		/// throwing an <see cref="ArgumentOutOfRangeException"/> if the filter action is not recognized.
		/// </summary>
		public static string GetDisplayableString (FilterAction action)
		{
			// Each action maps to a resource key; adding a FilterAction value needs a new case or
			// it falls through to the exception.
			switch (action)
			{
				case FilterAction.AlwaysShow:
					return s_ResourceManager.GetString ("ACTION_ALWAYSSHOW");

				case FilterAction.ShowButDoNotCompare:
					return s_ResourceManager.GetString ("ACTION_SHOWBUTDONOTCOMPARE");

				case FilterAction.AlwaysHide:
					return s_ResourceManager.GetString ("ACTION_ALWAYSHIDE");

				case FilterAction.HideIfIdentical:
					return s_ResourceManager.GetString ("ACTION_HIDEIFIDENTICAL");

				case FilterAction.NeverLoad:
					return s_ResourceManager.GetString ("ACTION_NEVERLOAD");

				default:
					// The ERR_INVALID resource is expected to hold a format placeholder for the
					// action value.
					throw new ArgumentOutOfRangeException ("action", action,
						string.Format (s_ResourceManager.GetString ("ERR_INVALID"), action));
			}
		}
	}
}
