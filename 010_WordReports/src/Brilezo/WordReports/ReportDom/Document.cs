using System;
using System.IO;
using Microsoft.Win32;
using Brilezo.WordReports;

namespace Brilezo.WordReports.ReportDom
{
	/// <summary>
	/// Report document processed by the Brilezo WordReports .NET product.
	/// </summary>
	public class Document
	{
		/// <summary>
		/// Head and Body exist before licence activation. If activation throws, the document is
		/// never returned.
		/// </summary>
		private Head _Head = new Head();
		private Body _Body = new Body();

		private EncodingType _Encoding = Brilezo.WordReports.EncodingType.WordRtf;

		private LicenseManager _License = null;

		private string _AssemblyLocation = null;

		/// <summary>
		/// Creates a <see cref="Document"/> instance using a Brilezo WordReports .NET valid license key.
		/// </summary>
		/// <param name="key">Product license key.</param>
		public Document(string key)
		{
			_License = new LicenseManager();
			// Activation must come first. It throws LicenseException for a missing, invalid or
			// expired key.
			_License.Activate(key);

			AutoDetectLocation();
		}
		/// <summary>
		/// Document header (style sheet etc).
		/// </summary>
		public Head Head
		{
			get
			{
				return _Head;
			}
		}
		/// <summary>
		/// Document body (contents).
		/// </summary>
		public Body Body
		{
			get
			{
				return _Body;
			}
		}
		/// <summary>
		/// Full path to location of Brilezo WordReports .NET program files. 
		/// </summary>
		/// <remarks>
		/// In most cases the location is accessed automatically by using the product's registry 
		/// information (therefore there's no need to use this property).
		/// Please refer to the 'Known problems with Brilezo WordReports .NET' documentation file for 
		/// information on how to manually set Brilezo WordReports .NET locations.
		/// </remarks>
		public string AssemblyLocation
		{
			set
			{
				_AssemblyLocation = value;
			}
			get
			{
				return _AssemblyLocation;
			}
		}
		/// <summary>
		/// Clears document structure before reusing it.
		/// </summary>
		public void Clear()
		{
			_Head.Clear();
			_Body.Clear();
			// Evaluation copies are stamped again right after clearing, so a cleared document
			// still carries the stamp.
			if (_License.IsEvaluation())
				DocumentStamper.Stamp(this, _License.GetExpiryDate());
		}
		/// <summary>
		/// Encodes document body (all elements in <see cref="Body.Content">Content</see>, <see cref="Body.Header">Header</see> and <see cref="Body.Footer">Footer</see>) and sends the output to one of .NET's <see cref="TextWriter">TextWriter</see> class objects.
		/// </summary>
		/// <param name="text">Output text stream.</param>
		public void Save(TextWriter text)
		{
			// The encoder is created and prepared before the capability check. For evaluation
			// copies, the body header has already been replaced even if this save then throws.
			IEncoder m = PrepareEncoder();
			if (!m.SupportTextWriter)
				throw new InvalidOperationException("TextWriter output not supported by encoder.");

			m.Encode(text);
		}

		/// <summary>
		/// Encodes document body (all elements in <see cref="Body.Content">Content</see>, <see cref="Body.Header">Header</see> and <see cref="Body.Footer">Footer</see>) and saves it to a disk file.
		/// </summary>
		/// <param name="filename">Output file name.</param>
		public void Save(string filename)
		{
			IEncoder m = PrepareEncoder();
			if (!m.SupportFileDirect)
				throw new InvalidOperationException("Direct file output not supported by encoder.");

			// The path is made absolute first, so a relative name resolves against the current
			// directory at save time.
			m.Encode(Path.GetFullPath(filename));
		}

		/// <summary>
		/// Reads document body (all elements in <see cref="Body.Content">Content</see>, <see cref="Body.Header">Header</see> and <see cref="Body.Footer">Footer</see>) filled with <see cref="EncodingType.Xml">WordReports XML</see> data.
		/// </summary>
		/// <remarks>This method is always using <see cref="EncodingType.Xml">Encoding.Xml</see> mode.</remarks>
		/// <param name="text">Input text stream.</param>
		public void LoadXml(TextReader text)
		{
			// Decoding always uses XML, whatever EncodingType is set to.
			IDecoder m = CodecFactory.CreateDecoder(_AssemblyLocation, EncodingType.Xml);
			m.Document = this;
			m.AssemblyLocation = _AssemblyLocation;

			if (!m.SupportTextReader)
				throw new InvalidOperationException("TextReader input not supported by decoder.");

			m.Decode(text);
		}

		/// <summary>
		/// Reads document body (all elements in <see cref="Body.Content">Content</see>, <see cref="Body.Header">Header</see> and <see cref="Body.Footer">Footer</see>) filled with <see cref="EncodingType.Xml">WordReports XML</see> data.
		/// </summary>
		/// <remarks>This method is always using <see cref="EncodingType.Xml">Encoding.Xml</see> mode.</remarks>
		/// <param name="filename">Input filename.</param>
		public void LoadXml(string filename)
		{
			IDecoder m = CodecFactory.CreateDecoder(_AssemblyLocation, EncodingType.Xml);
			m.Document = this;
			m.AssemblyLocation = _AssemblyLocation;

			if (!m.SupportFileDirect)
				throw new InvalidOperationException("Direct file input not supported by decoder.");

			m.Decode(filename);
		}
		/// <summary>
		/// Specifies the encoding type used for document output. <see cref="EncodingType">Encoding</see> can be set to any one of <see cref="EncodingType">Encoder types</see>.
		/// </summary>
		public EncodingType EncodingType
		{
			set
			{
				_Encoding = value;
			}
			get
			{
				return _Encoding;
			}
		}
		/// <summary>
		/// Sets <see cref="AssemblyLocation">AssemblyLocation</see> using the product's registry information.
		/// </summary>
		private void AutoDetectLocation()
		{
			// Without the registry entry, "." is used, which resolves against the current working
			// directory.
			string root = InstallLocator.GetRootDirectory();
			if (root == null)
			{
				_AssemblyLocation = ".";
				return;
			}
			_AssemblyLocation = root + @"\bin";
		}

		/// <summary>
		/// Creates the encoder for the current encoding type and stamps evaluation documents.
		/// </summary>
		private IEncoder PrepareEncoder()
		{
			IEncoder encoder = CodecFactory.CreateEncoder(_AssemblyLocation, _Encoding);

			if (_License.IsEvaluation())
			{
				// For evaluation copies, the user's body header is discarded and replaced by the
				// stamp on every save.
				_Body.Header.Clear();
				DocumentStamper.Stamp(this);
			}
			encoder.Document = this;
			encoder.AssemblyLocation = _AssemblyLocation;

			return encoder;
		}
	}
}
