using System;
using System.ComponentModel;
using System.Collections;
using System.Drawing;

namespace Brilezo.WordReports.ReportDom
{
	/// <summary>
	/// Provides indexed forward enumerator over content and methods to add new document model elements.
	/// </summary>
	public class DomElements : IEnumerable
	{
		/// <summary>
		/// Elements are kept in insertion order, and duplicates are allowed.
		/// </summary>
		private ArrayList _Content = new ArrayList();
		private DomElements _Parent = null;
		private DomElement _ParentElement = null;

		/// <summary>
		/// Creates a new <see cref="DomElements"/> collection instance.
		/// </summary>
		/// <param name="parent">Parent collection.</param>
		/// <param name="parentElement">Parent element.</param>
		public DomElements(DomElements parent, DomElement parentElement)
		{
			_Parent = parent;
			_ParentElement = parentElement;
		}

		/// <summary>
		/// <see cref="IEnumerable.GetEnumerator">IEnumerable.GetEnumerator</see> implementation.
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			return new DomElementsEnumerator(this);
		}
		/// <summary>
		/// Adds an element to collection.
		/// </summary>
		/// <param name="element">Added element.</param>
		public void Add(DomElement element)
		{
			_Content.Add(element);
		}
		/// <summary>
		/// Adds all elements from a collection to present collection.
		/// </summary>
		/// <param name="elements">Added elements.</param>
		public void Add(DomElements elements)
		{
			// Adding a collection to itself makes the enumerator see the new elements as they are
			// added, so the loop never ends.
			foreach (DomElement e in elements)
				Add(e);
		}
		/// <summary>
		/// Adds a line break.
		/// </summary>
		/// <param name="font">Font style.</param>
		/// <returns><see cref="LineBreak"/> instance.</returns>
		public LineBreak AddBreak(FontStyle font)
		{
			LineBreak l = new LineBreak(font);
			Add(l);
			return l;
		}
		/// <summary>
		/// Adds a paragraph.
		/// </summary>
		/// <param name="font">Font style.</param>
		/// <returns><see cref="Paragraph"/> instance.</returns>
		public Paragraph AddParagraph(FontStyle font)
		{
			Paragraph p = new Paragraph(this, font);
			Add(p);
			return p;
		}
		/// <summary>
		/// Adds a tab.
		/// </summary>
		/// <param name="font">Font style.</param>
		/// <returns><see cref="Tab"/> instance.</returns>
		public Tab AddTab(FontStyle font)
		{
			Tab t = new Tab(font);
			Add(t);
			return t;
		}
		/// <summary>
		/// Adds text.
		/// </summary>
		/// <remarks>Successive additions using the same options will append text to previously added <see cref="Label"/>.</remarks>
		/// <param name="text">String to be added.</param>
		/// <param name="font">Font style.</param>
		public Label AddLabel(string text, FontStyle font)
		{
			// Null or empty text adds nothing and returns null, so callers must check the result.
			if (text == null || ""==text)
				return null;

			int n = _Content.Count;
			if (n > 0)
			{
				// The text merges into the previous element only when that element is a Label with
				// an equal font. Any other element in between starts a new Label. The merged text
				// goes into the existing Label, so the font passed in this call is not kept.
				Label l = _Content[n-1] as Label;
				if (l != null && l.Font.Compare(font))
				{
					l.Text += text;
					return l;
				}
			}

			Label t = new Label(text, font);
			Add(t);
			return t;
		}
		/// <summary>
		/// Adds a bookmark.
		/// </summary>
		/// <remarks>Bookmarks represent named positions that can be referenced by hyperlinks.</remarks>
		/// <param name="name">Bookmark name.</param>
		/// <returns><see cref="Bookmark"/> instance.</returns>
		public Bookmark AddBookmark(string name)
		{
			Bookmark b = new Bookmark(name);
			Add(b);
			return b;
		}
		/// <summary>
		/// Adds a special character.
		/// </summary>
		/// <param name="type"><see cref="SpecialCharacter"/> type.</param>
		/// <param name="font">Font style.</param>
		/// <returns><see cref="SpecialCharacter"/> instance.</returns>
		public SpecialCharacter AddSpecialCharacter(SpecialCharacterType type, FontStyle font)
		{
			SpecialCharacter c = new SpecialCharacter(type, font);
			Add(c);
			return c;
		}
		/// <summary>
		/// Adds dynamic page number field.
		/// </summary>
		/// <param name="type"><see cref="PageNumberField"/> type.</param>
		/// <param name="font">Font style.</param>
		/// <returns><see cref="PageNumberField"/> instance.</returns>
		public PageNumberField AddPageNumberField(PageNumberFieldType type, FontStyle font)
		{
			PageNumberField f = new PageNumberField(type, font);
			Add(f);
			return f;
		}
		/// <summary>
		/// Adds a hyperlink (<see cref="Hyperlink"/>).
		/// </summary>
		/// <remarks>URL destinations, range from simple web page hyperlinks to mailto and file links. 'Internal' hyperlinks jump to a 'bookmarked' position within the same document (use <see cref="AddBookmark"/> to add bookmarks at specific positions).</remarks>
		/// <param name="destination">Link destination according to <see cref="HyperlinkType">type</see>.</param>
		/// <param name="text">Display text.</param>
		/// <param name="type">Hyperlink type.</param>
		/// <param name="font">Font style.</param>
		/// <returns><see cref="Hyperlink"/> instance.</returns>
		public Hyperlink AddHyperlink(string destination, string text, HyperlinkType type, FontStyle font)
		{
			Hyperlink h = new Hyperlink(destination, text, type, font);
			Add(h);
			return h;
		}
		/// <summary>
		/// Adds an image to the document.
		/// </summary>
		/// <remarks>Please refer to .NET <see cref="Image">Image</see> class for specific image details (e.g. <see cref="Image.Width"/>, <see cref="Image.Height"/>, <see cref="Image.RawFormat">RawFormat</see> etc).</remarks>
		/// <param name="image">Image object - Graphics, Bitmap, MetaFile etc).</param>
		/// <returns><see cref="ImageElement"/> instance.</returns>
		public ImageElement AddImage(Image image)
		{
			ImageElement i = new ImageElement(image);
			Add(i);
			return i;
		}
		/// <summary>
		/// Adds an image to the document.
		/// </summary>
		/// <remarks>Image file stored in PNG, Jpeg, Bitmap or MetaFile formats are supported. Use <see cref="AddImage(Image)"/> for uncommon file formats.</remarks>
		/// <param name="filename">Image filename - BMP, EMF, JPEG and PNG files are accepted.</param>
		/// <returns><see cref="ImageElement"/> instance.</returns>
		public ImageElement AddImage(string filename)
		{
			ImageElement i = new ImageElement(filename);
			Add(i);
			return i;
		}
		/// <summary>
		/// Adds an image (stored in a file) to the document and resizes it to a specific size.
		/// </summary>
		/// <param name="filename">Image filename - BMP, EMF, JPEG and PNG files are accepted.</param>
		/// <param name="width">Image width in twips (1/1440 of inch).</param>
		/// <param name="height">Image height in twips (1/1440 of inch).</param>
		/// <param name="orientation"><see cref="ImageOrientationType"/> flags (e.g. <see cref="ImageOrientationType.Zoom"/> or combinations of <see cref="ImageOrientationType.FlipHorizontal"/> and <see cref="ImageOrientationType.FlipVertical"/> etc).</param>
		/// <returns><see cref="ImageElement"/> instance.</returns>
		public ImageElement AddImage(string filename, int width, int height, int orientation)
		{
			ImageElement i = new ImageElement(filename, width, height, orientation);
			Add(i);
			return i;
		}
		/// <summary>
		/// Adds an image to the document and resizes it to a specific size.
		/// </summary>
		/// <remarks>Please refer to .NET <see cref="Image">Image</see> class for specific image details (e.g. <see cref="Image.RawFormat">RawFormat</see>).</remarks>
		/// <param name="image">Image object.</param>
		/// <param name="width">Image width in twips (1/1440 of inch).</param>
		/// <param name="height">Image height in twips (1/1440 of inch).</param>
		/// <param name="orientation"><see cref="ImageOrientationType"/> flags (e.g. <see cref="ImageOrientationType.Zoom"/> or combinations of <see cref="ImageOrientationType.FlipHorizontal"/> and <see cref="ImageOrientationType.FlipVertical"/> etc).</param>
		/// <returns><see cref="ImageElement"/> instance.</returns>
		public ImageElement AddImage(Image image, int width, int height, int orientation)
		{
			ImageElement i = new ImageElement(image, width, height, orientation);
			Add(i);
			return i;
		}
		/// <summary>
		/// Adds an image to the document.
		/// </summary>
		/// <remarks>Image file stored in PNG, Jpeg, Bitmap or MetaFile formats are supported. Use <see cref="AddImage(Image)"/> for uncommon file formats.</remarks>
		/// <param name="data">Binary representation of image file - BMP, EMF, JPEG and PNG files are accepted.</param>
		/// <returns><see cref="ImageElement"/> instance.</returns>
		public ImageElement AddImage(byte[] data)
		{
			ImageElement i = new ImageElement(data);
			Add(i);
			return i;
		}
		/// <summary>
		/// Adds an image (stored in a file) to the document and resizes it to a specific size.
		/// </summary>
		/// <param name="data">Binary representation of image file - BMP, EMF, JPEG and PNG files are accepted.</param>
		/// <param name="width">Image width in twips (1/1440 of inch).</param>
		/// <param name="height">Image height in twips (1/1440 of inch).</param>
		/// <param name="orientation"><see cref="ImageOrientationType"/> flags (e.g. <see cref="ImageOrientationType.Zoom"/> or combinations of <see cref="ImageOrientationType.FlipHorizontal"/> and <see cref="ImageOrientationType.FlipVertical"/> etc).</param>
		/// <returns><see cref="ImageElement"/> instance.</returns>
		public ImageElement AddImage(byte[] data, int width, int height, int orientation)
		{
			ImageElement i = new ImageElement(data, width, height, orientation);
			Add(i);
			return i;
		}
		/// <summary>
		/// Adds a page break.
		/// </summary>
		/// <returns><see cref="PageBreak"/> instance.</returns>
		public PageBreak AddPageBreak()
		{
			PageBreak p = new PageBreak();
			Add(p);
			return p;
		}
		/// <summary>
		/// Adds a table (<see cref="Table"/>).
		/// </summary>
		/// <remarks>Please refer to <see cref="Table"/> or any of the auto-generated tables for specific information on using and populating tables with rows and cells.</remarks>
		/// <param name="widths">int[] array with element count matching the desired table's column count.</param>
		/// <returns><see cref="Table"/> instance.</returns>
		public Table AddTable(int[] widths)
		{
			Table t = new Table(this, widths);
			Add(t);
			return t;
		}
		/// <summary>
		/// Collection element count.
		/// </summary>
		public int Count
		{
			get
			{
				return _Content.Count;
			}
		}
		/// <summary>
		/// DomElement array.
		/// </summary>
		public DomElement this[int index]
		{
			set
			{
				_Content[index] = value;
			}
			get
			{
				return (DomElement)_Content[index];
			}
		}
		/// <summary>
		/// Collection's container collection (also referred to as 'parent collection').
		/// </summary>
		/// <remarks>'Root' document collections have no parent collection.</remarks>
		public DomElements Parent
		{
			get
			{
				return _Parent;
			}
		}
		/// <summary>
		/// Container element - i.e. the element that holds (contains) the collection's (i.e. 'parent collection's) element.
		/// </summary>
		/// <remarks>'Root' document collections have no containing 'parent' element.</remarks>
		public DomElement ParentElement
		{
			get
			{
				return _ParentElement;
			}
		}
		/// <summary>
		/// Remove all elements from collection.
		/// </summary>
		public void Clear()
		{
			_Content.Clear();
		}
		/// <summary>
		/// Specifies that the collection has no content.
		/// </summary>
		public bool Empty
		{
			get
			{
				// True when Count is 0.
				return _Content.Count <= 0;
			}
		}
	}
}

/// <summary>
/// The enumerator reads Count on every step, so elements added during enumeration are visited.
/// Removing elements can make Current throw.
/// </summary>
internal class DomElementsEnumerator : IEnumerator
{
	private int _index = -1;
	private Brilezo.WordReports.ReportDom.DomElements _Content = null;

	public DomElementsEnumerator(Brilezo.WordReports.ReportDom.DomElements content)
	{
		_Content = content;
	}

	public object Current
	{
		get
		{
			// Before the first MoveNext the index is -1, so reading Current throws.
			return _Content[_index];
		}
	}

	public bool MoveNext()
	{
		if (_index >= _Content.Count-1)
			return false;

		_index++;
		return true;
	}

	public void Reset()
	{
		_index = -1;
	}
}
