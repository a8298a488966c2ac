using System;
using System.ComponentModel;
using System.Globalization;

namespace ZalriLio.DtsCompare.Engine
{
	/// <summary>
	/// Class representing a message, the contents of which
	/// are determined by the task from which the message is
	/// generated
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	[Serializable]
	public class Message
	{
		#region variables declarations
		// category of this message
		private MessageCategory mCategory;

		// time at which this message was generated
		private DateTime mTime;
    
		// severity level of this message (info, warning, error)
		private MessageSeverity mSeverity;
    
		// short description of the message
		private string mShortText;

		// longer description of the message, optional
		private string mAdditionalInformation;

		// the exception that triggered the message, optional
		private Exception mException;
		#endregion
		#region constructors

		/// <summary>
		/// Create a message (no additional information and no exception).
		/// </summary>
		/// <param name="category"></param>
		/// <param name="severity"></param>
		/// <param name="shortText"></param>
		public Message(MessageCategory category, MessageSeverity severity, string shortText) : this(category, severity, shortText, null)
		{
		}

		/// <summary>
		/// Create a message (no exception).
		/// </summary>
		/// <param name="category"></param>
		/// <param name="severity"></param>
		/// <param name="shortText"></param>
		/// <param name="additionalInformation"></param>
		public Message(MessageCategory category, MessageSeverity severity, string shortText, string additionalInformation) : this(category, severity, shortText, additionalInformation, null)
		{
		}

		/// <summary>
		/// Create a message.
		/// </summary>
		/// <param name="category"></param>
		/// <param name="severity"></param>
		/// <param name="shortText"></param>
		/// <param name="additionalInformation"></param>
		/// <param name="exception"></param>
		public Message(MessageCategory category, MessageSeverity severity, string shortText, string additionalInformation, Exception exception)
		{
			// shortText is required; additionalInformation and exception may be null. The
			// exception-only constructor reads exception.Message first, so a null exception fails
			// before these checks.
			if (shortText == null)
			{
				throw new ArgumentNullException("shortText");
			}
			// don't allow none, and all is quite useless, so that doesn't count either
			if (MessageCategory.None == category || MessageCategory.All == category)
			{
				// Any other flag combination is accepted, including ones that mix several
				// categories.
				throw new ArgumentOutOfRangeException("category");
			}
		
			// This is local time at construction, not the time of whatever caused the message.
			mTime = DateTime.Now;

			mCategory = category;
			mSeverity = severity;
			mShortText = shortText;
			mAdditionalInformation = additionalInformation;

			mException = exception;
		}

		/// <summary>
		/// Create a message from an exception.
		/// </summary>
		/// <param name="category"></param>
		/// <param name="severity"></param>
		/// <param name="exception"></param>
		public Message(MessageCategory category, MessageSeverity severity, Exception exception) : this(category, severity, exception.Message, null, exception)
		{
		}
		#endregion
		#region properties

		/// <summary>
		/// Get time of message as a DateTime
		/// </summary>
		public DateTime Time
		{
			get { return mTime; }
		}

		/// <summary>
		/// Get category of message, as MessageCategory bitmask
		/// </summary>
		public MessageCategory Category
		{
			get { return mCategory; }
		}

		/// <summary>
		/// Does message match specified category.
		/// </summary>
		/// <param name="category"></param>
		/// <returns></returns>
		public bool MatchesCategory(MessageCategory category)
		{
			// All matches every message and None matches none. Otherwise every bit of the filter
			// must be set on the message, so a SnapshotCreation message does not match
			// SnapshotCreation combined with PackageXmlReporting.
			return MessageCategory.All == category || (MessageCategory.None != category && ((mCategory & category) == category));
		}

		/// <summary>
		/// Get severity of message, as MessageSeverity
		/// </summary>
		public MessageSeverity Severity
		{
			get { return mSeverity; }
		}

		/// <summary>
		/// Get the severity as a string.
		/// </summary>
		public string SeverityString
		{
			get { return MessageSeverityHelper.GetLocalizedString(mSeverity); }
		}

		/// <summary>
		/// Get the severity's verbose description.
		/// </summary>
		public string SeverityVerboseDescription
		{
			get { return MessageSeverityHelper.GetLocalizedVerboseDescription(mSeverity); }
		}

		/// <summary>
		/// Get short text description of message
		/// </summary>
		public string ShortText
		{
			get { return mShortText; }
		}

		/// <summary>
		/// Get additional information of message, which may not exist
		/// </summary>
		public string AdditionalInformation
		{
			get { return mAdditionalInformation; }
		}

		/// <summary>
		/// Get the exception of the message that may not exist, if it does not exist, null is returned
		/// </summary>
		public Exception Exception
		{
			get { return mException; }
		}
		#endregion
		/// <summary>
		/// Get the message as a string.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			// The result takes the form "time (severity): short text (additional)". The bracketed
			// part is dropped when additionalInformation is null, and the time uses the UI
			// culture's format.
			return String.Format("{0} ({1}): {2}", mTime.ToString(System.Globalization.CultureInfo.CurrentUICulture.DateTimeFormat), MessageSeverityHelper.GetLocalizedString(mSeverity), mAdditionalInformation == null ? mShortText : String.Format("{0} ({1})", mShortText, mAdditionalInformation));
		}
	}
}
