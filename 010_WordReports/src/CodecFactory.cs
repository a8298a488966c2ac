/*
 * Picks a codec class for an EncodingType and loads it at run time from a DLL under a codec root
 * folder. CreateEncoder covers three encoding types and CreateDecoder only Xml. Both go through
 * CreateCodec, which loads the assembly and creates the named type.
 */
using System;
using System.Reflection;
using System.IO;
using Brilezo.WordReports;

internal class CodecFactory
{
	private CodecFactory()
	{
		// Prevent instantiation.
	}

	public static IEncoder CreateEncoder(string codecRoot, EncodingType encoding)
	{
		IEncoder ret = null;

		switch (encoding)
		{
			case EncodingType.AttemptBinary:
				ret = (IEncoder) CreateCodec(codecRoot, "Brilezo.WordReports.BinaryCodec", "BinaryEncoder");
				break;

			case EncodingType.WordRtf:
				ret = (IEncoder) CreateCodec(codecRoot, "Brilezo.WordReports.RtfCodec", "RtfEncoder");
				break;

			case EncodingType.Xml:
				ret = (IEncoder) CreateCodec(codecRoot, "Brilezo.WordReports.XmlCodec", "XmlEncoder");
				break;
		}

		// Any encoding type without a case leaves ret null and ends here.
		if (ret == null)
		{
			throw new InvalidOperationException("Could not determine encoder for encoding type: [" + encoding + "].");
		}
		return ret;
	}

	public static IDecoder CreateDecoder(string codecRoot, EncodingType encoding)
	{
		IDecoder ret = null;

		switch (encoding)
		{
			case EncodingType.Xml:
				ret = (IDecoder) CreateCodec(codecRoot, "Brilezo.WordReports.XmlCodec", "XmlDecoder");
				break;
		}

		if (ret == null)
		{
			throw new InvalidOperationException("Could not determine decoder for encoding type: [" + encoding + "].");
		}
		return ret;
	}

	private static object CreateCodec(string codecRoot, string codecNamespace, string typeName)
	{
		// Construct filename
		string codecFile = Path.Combine(codecRoot, codecNamespace + ".dll");
		// For example, namespace Brilezo.WordReports.XmlCodec and type XmlDecoder give the file
		// Brilezo.WordReports.XmlCodec.dll and the type Brilezo.WordReports.XmlCodec.XmlDecoder; a
		// relative root resolves against the current directory.
		string fullFilename = Path.GetFullPath(codecFile);
		string fullTypeName = codecNamespace + "." + typeName;

		// Load assembly into VM
		Assembly SampleCodec = Assembly.LoadFrom(fullFilename);

		// Create CODEC type
		object ret = SampleCodec.CreateInstance(fullTypeName);
		// CreateInstance gives null when the assembly lacks the type.
		if (ret == null)
		{
			throw new InvalidOperationException("Failed to load codec type: [" + fullTypeName + "] from [" + SampleCodec.FullName + "].");
		}

		return ret;
	}
}
