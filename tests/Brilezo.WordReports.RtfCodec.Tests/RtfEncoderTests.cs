using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using Brilezo.WordReports;
using Brilezo.WordReports.ReportDom;
using Xunit;
using FontStyle = Brilezo.WordReports.ReportDom.FontStyle;

public class RtfEncoderTests
{
	// Document's constructor activates the licence, and no key exists. The tests begin behind
	// that gate: a document not constructed, given only the head and body that the encoder reads.
	private static Document NewDocument()
	{
		Document doc = (Document)FormatterServices.GetUninitializedObject(typeof(Document));
		typeof(Document).GetField("_Head", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(doc, new Head());
		typeof(Document).GetField("_Body", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(doc, new Body());
		return doc;
	}

	// The encoder comes from the codec dll in the tests' folder, as WordWriter's save gets it.
	private static string Encode(Document doc)
	{
		IEncoder encoder = CodecFactory.CreateEncoder(AppDomain.CurrentDomain.BaseDirectory, EncodingType.WordRtf);
		encoder.Document = doc;
		StringWriter text = new StringWriter();
		encoder.Encode(text);
		return text.ToString();
	}

	[Fact]
	public void DocumentComesOutAsRtf()
	{
		Document doc = NewDocument();
		FontStyle title = doc.Head.AddFontStyle("Arial", 16, true, false, false, Color.DarkRed);
		FontStyle body = doc.Head.AddFontStyle("Courier New", 10, false, true, false, Color.SeaGreen);
		DomElements content = doc.Body.Content;
		content.AddParagraph(title).Content.AddLabel("Report title", title);
		content.AddHyperlink("Details", "to the details", HyperlinkType.Bookmark, body);
		content.AddHyperlink("http://example.com/", "a site", HyperlinkType.Url, body);
		Table table = content.AddTable(new int[] { 2000, 3000 });
		for (int r = 0; r < 2; r++)
		{
			Row row = table.AddRow();
			row[0].Type = BorderType.Box;
			row[0].BorderColor = Color.Navy;
			row[0].Content.AddLabel("cell " + r, body);
			row[1].Content.AddImage(new Bitmap(3, 2));
		}
		content.AddBookmark("Details");
		content.AddLabel("Body text", body);
		doc.Body.Footer.AddPageNumberField(PageNumberFieldType.Page, body);

		string rtf = Encode(doc);

		Assert.StartsWith(@"{\rtf1", rtf);
		Assert.Contains(@"\fcharset0 Arial;}", rtf);
		Assert.Contains(@"\fcharset0 Courier New;}", rtf);
		Assert.Contains(@"\red46\green139\blue87;\red139\green0\blue0;\red0\green0\blue128;", rtf);
		Assert.Contains("Report title", rtf);
		Assert.Contains("Body text", rtf);
		Assert.Contains(@"cell 1}\cell", rtf);
		Assert.Equal(2, Regex.Matches(rtf, @"\\row\b").Count);
		Assert.Contains(@"\clbrdrt\brdrs\brdrcf4 ", rtf);
		Assert.Contains(@"{\pict\wmetafile8", rtf);
		Assert.Contains(@"{\*\fldinst HYPERLINK \\l ""Details""}", rtf);
		Assert.Contains(@"{\*\fldinst HYPERLINK ""http://example.com/""}", rtf);
		Assert.Contains(@"{\*\bkmkstart Details}", rtf);
		Assert.Matches(@"\{\\footer.*\{\\\*\\fldinst PAGE\}", rtf);
	}

	[Fact]
	public void SpecialCharactersBracesAndBackslashesAreEscaped()
	{
		Document doc = NewDocument();
		FontStyle font = doc.Head.AddFontStyle("Arial");
		doc.Body.Content.AddLabel(@"a{b}c\d é", font);
		doc.Body.Content.AddSpecialCharacter(SpecialCharacterType.EmDash, font);

		string rtf = Encode(doc);

		Assert.Contains(@"a\{b\}c\\d \u233 ?}", rtf);
		Assert.Contains(@"\emdash}", rtf);
	}

	// The picture's metafile drew in an anisotropic window whose size it never set: the record
	// meant for the extent set the origin a second time.
	[Fact]
	public void PictureMetafileSetsTheWindowExtent()
	{
		Document doc = NewDocument();
		doc.Body.Content.AddImage(new Bitmap(3, 2));

		string rtf = Encode(doc);

		// Record of 5 words, function 0x020C (SETWINDOWEXT), height 2, width 3.
		Assert.Contains("050000000c0202000300", rtf);
	}

	// 011 named the border styles of another version of 010; every style 010 has must be written.
	[Fact]
	public void EveryBorderStyleIsWritten()
	{
		Document doc = NewDocument();
		Row row = doc.Body.Content.AddTable(new int[] { 1000 }).AddRow();
		foreach (BorderStyle style in Enum.GetValues(typeof(BorderStyle)))
		{
			row[0].Type = BorderType.Top;
			row[0].Style = style;
			Assert.Contains(@"\clbrdrt\brdr", Encode(doc));
		}
	}

	// A Paragraph's alignment must not carry over to the text after it.
	[Fact]
	public void TextAfterAParagraphStartsAPlainOne()
	{
		Document doc = NewDocument();
		FontStyle font = doc.Head.AddFontStyle("Arial");
		doc.Body.Content.AddParagraph(font).Alignment = AlignmentType.Center;
		doc.Body.Content.AddLabel("after", font);

		string rtf = Encode(doc);

		Assert.Matches(@"\\qc[^{]*\\par\s*\\pard\{[^}]*after\}\\par", rtf);
	}
}
