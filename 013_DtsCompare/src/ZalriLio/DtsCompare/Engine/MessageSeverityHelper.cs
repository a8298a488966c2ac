using System;
using System.ComponentModel;
using System.Resources;

namespace ZalriLio.DtsCompare.Engine
{
	/// <summary>
	/// This class is provided to support any need you may have for localizing
	/// <see cref="MessageSeverity">MessageSeverity</see> values
	/// into text.  You should use it rather than implementing your own mapping
	/// in order to ensure consistency with the DtsCompare engine.
	/// </summary>
	/// <exclude />
	[EditorBrowsable( EditorBrowsableState.Never )]
	public class MessageSeverityHelper
	{
		// prohibit creation
		private MessageSeverityHelper() {}
		/// <summary>
		/// Strings come from the current UI culture's resources. GetString returns null for a
		/// missing key.
		/// </summary>
		static readonly ResourceManager rm = new ResourceManager(typeof(MessageSeverityHelper));

		/// <summary>
		/// Returns a string that represents the <see cref="MessageSeverity"/>.
		/// </summary>
		/// <param name="severity">The <see cref="MessageSeverity"/> to be represented by text.</param>
		/// <returns>Returns a <see cref="string"/> that represents the <see cref="MessageSeverity"/>.</returns>
		public static string GetLocalizedString(MessageSeverity severity)
		{
			// Any value outside the five named severities, including an integer cast to the enum,
			// throws ArgumentOutOfRangeException. Keep this switch and the one below in step.
			switch (severity)
			{
				case MessageSeverity.ExtraInformation:
					return rm.GetString("SEVERITY_EXTRAINFO");
				case MessageSeverity.Information:
					return rm.GetString("SEVERITY_INFO");
				case MessageSeverity.Warning:
					return rm.GetString("SEVERITY_WARNING");
				case MessageSeverity.NonCriticalError:
					return rm.GetString("SEVERITY_NONCRITICALERROR");
				case MessageSeverity.CriticalError:
					return rm.GetString("SEVERITY_CRITICALERROR");
				default:
					throw new ArgumentOutOfRangeException("severity");
			}
		}

		/// <summary>
		/// Returns a string that describes the <see cref="MessageSeverity"/> in more detail.
		/// </summary>
		/// <param name="severity">The description is given for this <see cref="MessageSeverity"/>.</param>
		/// <returns>Returns a <see cref="string"/> that describes the <see cref="MessageSeverity"/> in more detail.</returns>
		public static string GetLocalizedVerboseDescription(MessageSeverity severity)
		{
			switch (severity)
			{
				case MessageSeverity.ExtraInformation:
					return rm.GetString("DESCRIPTION_EXTRAINFO");
				case MessageSeverity.Information:
					return rm.GetString("DESCRIPTION_INFO");
				case MessageSeverity.Warning:
					return rm.GetString("DESCRIPTION_WARNING");
				case MessageSeverity.NonCriticalError:
					return rm.GetString("DESCRIPTION_NONCRITICALERROR");
				case MessageSeverity.CriticalError:
					return rm.GetString("DESCRIPTION_CRITICALERROR");
				default:
					throw new ArgumentOutOfRangeException("severity");
			}
		}
	}
}
