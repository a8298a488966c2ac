using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace ZalriLio.SQL.Shared
{
	/// <summary>
	/// The text encodings a script can be saved in.
	/// </summary>
	public enum EncodingType
	{
		Unicode,
		UTF8,
		ASCII
	}

	/// <summary>
	/// A SQL script held as a list of blocks (batches); written out, each block is followed by a GO line.
	/// </summary>
	public class ExecutionBlock : IDisposable
	{
		private const string NewLine = "\r\n";
		private const string BatchSeparator = "GO";

		private List<string> blocks = new List<string>();

		public ExecutionBlock()
		{
		}

		/// <summary>
		/// Appends one batch to the script.
		/// </summary>
		public void AddBlock(string sql)
		{
			blocks.Add(sql ?? string.Empty);
		}

		public int BlockCount
		{
			get { return blocks.Count; }
		}

		public string GetBlock(int index)
		{
			return blocks[index];
		}

		/// <summary>
		/// The whole script: every block, each ended by a GO line.
		/// </summary>
		public override string ToString()
		{
			StringBuilder script = new StringBuilder();
			foreach (string block in blocks)
			{
				script.Append(block.TrimEnd('\r', '\n'));
				script.Append(NewLine);
				script.Append(BatchSeparator);
				script.Append(NewLine);
			}
			return script.ToString();
		}

		/// <summary>
		/// Writes the script to a file in the given encoding, replacing the file.
		/// </summary>
		public void SaveToFile(string fileName, EncodingType encodingType)
		{
			using (StreamWriter writer = new StreamWriter(fileName, false, GetEncoding(encodingType)))
			{
				foreach (string block in blocks)
				{
					writer.Write(block.TrimEnd('\r', '\n'));
					writer.Write(NewLine);
					writer.Write(BatchSeparator);
					writer.Write(NewLine);
				}
			}
		}

		internal static Encoding GetEncoding(EncodingType encodingType)
		{
			switch (encodingType)
			{
				case EncodingType.Unicode:
					return new UnicodeEncoding(false, true);
				case EncodingType.UTF8:
					return new UTF8Encoding(true);
				default:
					return new ASCIIEncoding();
			}
		}

		public void Dispose()
		{
			blocks.Clear();
		}
	}
}
