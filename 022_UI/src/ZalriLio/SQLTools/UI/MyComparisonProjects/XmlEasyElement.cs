using System;
using System.Xml;
using System.Collections;
using System.ComponentModel;
namespace ZalriLio.SQLTools.UI.MyComparisonProjects
{
	///--<summary>
	/// Wrapper for an XmlElement providing easier access to children and values, including native datatypes.
	///</summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class XmlEasyElement
	{
		private XmlElement Element;
		/// <summary>
		/// Maps a child's local name to the child element; with duplicate names the last one read
		/// wins, and Child always returns that one.
		/// </summary>
		private Hashtable qElements = new Hashtable();
		///--<summary>
		/// Construct with a concrete node. Children are accessed via this constructor when reading from a file.
		///</summary>
		public XmlEasyElement(XmlElement el)
		{
			// The parameterless constructor leaves Element null, so every member except Inner's
			// setter throws until Inner is assigned.
			Inner = el;
		}

		///--<summary>
		/// Default to creating a new element.
		///</summary>
		public XmlEasyElement()
		{
		}

		///--<summary>
		/// The name of this element, as an alias for LocalName.
		///</summary>
		public string LocalName
		{
			get { return Element.LocalName; }
		}

		///--<summary>
		/// Gets or sets the inner text of the wrapped element.
		///</summary>
		public string Value
		{
			get { return Element.InnerText; }
			set { Element.InnerText = value; }
		}

		///--<summary>
		/// Gets or set the actual element being wrapped with this instance.
		///</summary>
		public XmlElement Inner
		{
			set {
				Element = value;
				// The child index is rebuilt on every assignment so it only ever describes the
				// element now wrapped; only direct element children count, not text or comments.
				qElements.Clear();
				foreach(XmlNode x in Element.ChildNodes)
				{
					if (x.NodeType == XmlNodeType.Element)
					{
						qElements[x.LocalName] = (XmlElement)x;
					}
				}
			}
			get { return Element; }
		}

		///--<summary>
		/// An XML List of children nodes.
		///</summary>
		public XmlNodeList ChildNodes
		{
			get
			{ 
				return Element.ChildNodes;
			}
		}

		///--<summary>
		/// Reads the value as boolean.
		///</summary>
		public bool BoolValue
		{
			get {
				// Matching ignores case and is otherwise exact, so " true" with a space, or "1",
				// reads as false.
				string x = this.Value.ToLower();
				if (x == "true" || x == "yes" || x == "on" || x == "y" || x == "t")
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			set{
				// Always writes the lowercase words true and false, which the getter reads back
				// the same.
				this.Value = value ? "true" : "false";
			}
		}

		///--<summary>
		/// Sets a datetime value using the standard xml formatting. 
		/// Can throw a runtime exception if the node doesn't contain a datetime.
		///</summary>
		public DateTime DateTimeValue
		{
			get{
				// Throws FormatException on empty or badly formed text, unlike
				// AttributeToDateTime, which falls back quietly.
				return XmlConvert.ToDateTime(this.Value);
			}
			set{
				this.Value = XmlConvert.ToString(value);
			}
		}

		private bool HasSingleChildNode(string name)
		{
			XmlElement x = (XmlElement)qElements[name];
			if (x == null)
			{
				return false;
			}
			else
			{
				return true;
			}
		}

		///--<summary>
		/// Gets or creates a child element with the given name.
		///</summary>
		public XmlEasyElement Child(string name)
		{
			XmlElement x = (XmlElement)qElements[name];
			if (x == null)
			{
				// The new child is created in the owning document and cached, so a second call
				// with the same name returns the same element instead of adding a duplicate.
				x = Element.OwnerDocument.CreateElement(name);
				Element.AppendChild(x);
				qElements[name] = x;
			}
			return new XmlEasyElement(x);
		}

		///--<summary>
		/// Determines if a given attribute name exists on this element.
		///</summary>
		public bool HasAttribute(string name)
		{
			return Element.HasAttribute(name);
		}

		///--<summary>
		/// Reads or creates the text attribute with this name.
		///</summary>
		public string this[ string name ]
		{
			get
			{
				if (Element.HasAttribute(name))
				{
					return Element.GetAttribute(name);
				}
				else
				{
					// A missing attribute and an empty one both read as an empty string; use
					// HasAttribute to tell them apart.
					return String.Empty;
				}
			}
			set
			{
				Element.SetAttribute(name, value);
			}
		}

		///--<summary>
		/// Parses the given attribute as a datetime.
		///</summary>
		public DateTime AttributeToDateTime(string name)
		{
			if (!Element.HasAttribute(name))
			{
				// A missing attribute and an unparsable one both return DateTime.MinValue.
				return new DateTime();
			}
			string startYMD = Element.GetAttribute(name);
			try
			{
				// Parses with the current culture, unlike the XmlConvert format DateTimeValue
				// uses, so the same text may read differently on different machines.
				return Convert.ToDateTime(startYMD);
			}
			catch(Exception)
			{
				return new DateTime();
			}
		}
	}
}
