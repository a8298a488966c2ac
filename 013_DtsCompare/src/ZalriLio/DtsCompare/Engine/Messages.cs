using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace ZalriLio.DtsCompare.Engine
{
	/// <summary>
	/// A collection of <see cref="Message"/> objects.
	/// You can either specify a <see cref="Threshold">severity threshold</see> to automatically prune the
	/// messages, or you can filter the messages after they've been created by using the
	/// <see cref="GetMessagesInCategory"/> property.  You can enumerate the collection in C# using foreach.
	/// </summary>
	/// <exclude />
	[EditorBrowsable( EditorBrowsableState.Never )]
	[Serializable]
	public class Messages : IMessageHandler, ICollection
	{
		/// <summary>
		/// m_messages keeps every added message regardless of threshold. m_thresholdMessages is the
		/// view at or above the threshold that the indexer, Count, CopyTo and enumeration expose.
		/// </summary>
		private ArrayList m_messages;
		private ArrayList m_thresholdMessages;

		/// <summary>
		/// Creates a collection of messages in a specific category.
		/// </summary>
		/// <exclude />
		public Messages GetMessagesInCategory(MessageCategory category)
		{
			// None is rejected. All returns this same instance, so additions to the result appear
			// in the original.
			if (category == MessageCategory.None)
			{
				throw new ArgumentOutOfRangeException("category");
			}
			if (MessageCategory.All == category)
			{
				return this; // same object for 'all' messages
			}

			Messages messagesInCategory = new Messages();
			// The copy is a snapshot with the same threshold but no event handlers. Later
			// additions to this collection do not reach it.
			messagesInCategory.m_threshold = m_threshold;
			foreach (Message message in m_messages)
			{
				if (message.MatchesCategory(category))
				{
					messagesInCategory.m_messages.Add(message);
				}
			}
			// m_threshold must be set first, because the cache filters on it.
			messagesInCategory.CacheMessagesAboveThreshhold();
			return messagesInCategory;
		}

		/// <summary>
		/// Fired whenever a new <see cref="Message"/> has been created and added
		/// to this <see cref="Messages"/> collection.
		/// </summary>
		public event MessageEventHandler MessageReceived;
		/// <summary>
		/// Fired after messages are cleared from this collection with the <see cref="Clear"/> method.
		/// </summary>
		public event System.EventHandler Cleared;
		/// <summary>
		/// Fired after the <see cref="Threshold"/> has changed
		/// </summary>
		/// <remarks>
		/// Using the <see cref="Threshold"/> property to change <see cref="Threshold"/> to match its old value will not cause this event to fire.
		/// </remarks>
		public event System.EventHandler ThresholdChanged;

		internal Messages()
		{
			m_messages = new ArrayList();
			m_thresholdMessages = new ArrayList();
		}

		private void OnMessageReceived(Message message)
		{
			if (MessageReceived != null)
			{
				// Raised synchronously on the adding thread while m_syncRoot is held.
				MessageReceived(this, new MessageEventArgs(message));
			}
		}

		private void OnCleared()
		{
			if (Cleared != null)
			{
				Cleared(this, EventArgs.Empty);
			}
		}

		private void OnThresholdChanged()
		{
			if (ThresholdChanged != null)
			{
				ThresholdChanged(this, EventArgs.Empty);
			}
		}

		private readonly object m_syncRoot = new object();
		/// <summary>
		/// Comparisons use the numeric order of MessageSeverity.
		/// </summary>
		private MessageSeverity m_threshold = MessageSeverity.Information;
		/// <seealso cref="System.Collections.ICollection.SyncRoot"/>
		public object SyncRoot
		{
			get { return m_syncRoot; }
		}

		/// <seealso cref="System.Collections.ICollection.IsSynchronized"/>
		public bool IsSynchronized
		{
			// Reports true because the mutating and reading members lock m_syncRoot.
			get { return true; }
		}

		/// <summary>
		/// The current threshold.  If this threshold is changed, all <see cref="Message">messages</see>
		/// below the threshold are removed and cannot be recovered.  All new
		/// <see cref="Message">messages</see> that are added to the <see cref="Messages">message collection</see>
		/// which are below this threshold will not be added to the collection.
		/// </summary>
		public MessageSeverity Threshold
		{
			get
			{
				return m_threshold;
			}
			set
			{
				// An unchanged value returns before any work, so ThresholdChanged does not fire.
				if (value == m_threshold)
				{
					// sometimes the object supporting these messages needs to go and modify
					// the threshold because somebody upstream has turned on more verbosity
					// turning it on again could cause unnecessary work
					return;
				}

				lock (m_syncRoot)
				{
					// Lowering rebuilds from m_messages, so messages hidden by the old threshold
					// reappear. Raising only prunes the current view.
					bool lowered = value < m_threshold;
					m_threshold = value;
					if (lowered)
					{
						CacheMessagesAboveThreshhold();
					}
					else
					{
						// Walks backward so RemoveAt does not shift entries that are still to be
						// checked.
						for (int i = m_thresholdMessages.Count - 1; i >= 0; i--)
						{
							if ((m_thresholdMessages[i] as Message).Severity < m_threshold)
							{
								m_thresholdMessages.RemoveAt(i);
							}
						}
					}
					// Handlers run while the lock is held.
					OnThresholdChanged();
				}
			}
		}

		private void CacheMessagesAboveThreshhold()
		{
			m_thresholdMessages.Clear();
			foreach (Message message in m_messages)
			{
				if (message.Severity >= m_threshold)
				{
					m_thresholdMessages.Add(message);
				}
			}
		}

		public Message this[int index]
		{
			get
			{
				lock (m_syncRoot)
				{
					return m_thresholdMessages[index] as Message;
				}
			}
		}

		public void CopyTo(Array array, int index)
		{
			lock (m_syncRoot)
			{
				m_thresholdMessages.CopyTo(array, index);
			}
		}


		/// <summary>
		/// All of the messages in this collection with a severity equal to or above the current <see cref="Threshold"/>.
		/// </summary>
		public int Count
		{
			get
			{
				return m_thresholdMessages.Count;
			}
		}

		/// <summary>
		/// Removes all accumulated <see cref="Message">messages</see> and sends the <see cref="Cleared"/> event.
		/// </summary>
		public void Clear()
		{
			lock (m_syncRoot)
			{
				// Clearing an empty collection raises no Cleared event.
				if (m_messages.Count > 0)
				{
					m_messages.Clear();
					m_thresholdMessages.Clear();
					OnCleared();
				}
			}
		}

		/// <summary>
		/// GetEnumerator gets an enumerator for <see cref="Message">messages</see> with a <see cref="Message.Severity"/> equal to or above the current <see cref="Threshold"/>.
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			lock (m_syncRoot)
			{
				// Enumerates a clone, so messages added during a foreach do not invalidate the
				// enumerator.
				return (m_thresholdMessages.Clone() as ArrayList).GetEnumerator();
			}
		}

		/// <summary>
		/// Adds a message to the collection
		/// </summary>
		/// <param name="category">The <see cref="Message.Category"/> of the messages</param>
		/// <param name="severity">The <see cref="Message.Severity"/> of the messages</param>
		/// <param name="shortText">The <see cref="Message.Text"/> of the messages</param>
		public void AddMessage(MessageCategory category, MessageSeverity severity, string shortText)
		{
			((IMessageHandler)this).AddMessage(category, severity, shortText, null);
		}

		/// <summary>
		/// Adds a message to the collection
		/// </summary>
		/// <param name="category">The <see cref="Message.Category"/> of the messages</param>
		/// <param name="severity">The <see cref="Message.Severity"/> of the messages</param>
		/// <param name="shortText">The <see cref="Message.Text"/> of the messages</param>
		/// <param name="additionalDescription">Additional description of the messages</param>
		public void AddMessage(MessageCategory category, MessageSeverity severity, string shortText, string additionalDescription)
		{
			((IMessageHandler)this).AddMessage(new Message(category, severity, shortText, additionalDescription));
		}

		/// <summary>
		/// Add a message, which is then passed up to anyone who is listening to this 
		/// message collection (through MessageReceived event). 
		/// </summary>
		/// <param name="message">The message to add.</param>
		public void AddMessage(Message message)
		{
			lock (m_syncRoot)
			{
				m_messages.Add(message);
				// Every message is stored, but MessageReceived fires only for those at or above
				// the threshold.
				if (message.Severity >= Threshold)
				{
					m_thresholdMessages.Add(message);
					OnMessageReceived(message);
				}
			}
		}
	}
}
