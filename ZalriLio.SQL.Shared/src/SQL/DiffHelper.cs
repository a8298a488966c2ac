using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace ZalriLio.SQL.Shared
{
	/// <summary>
	/// Compares two texts line by line.
	/// </summary>
	public sealed class DiffHelper
	{
		private DiffHelper()
		{
		}

		/// <summary>
		/// One row of a comparison: a line of the left text, of the right text, or of both. A side
		/// without a line holds null.
		/// </summary>
		public class ComparisonString
		{
			private readonly string leftString;
			private readonly string rightString;
			private readonly bool different;

			public ComparisonString(string leftString, string rightString)
				: this(leftString, rightString, !string.Equals(leftString, rightString, StringComparison.Ordinal))
			{
			}

			protected internal ComparisonString(string leftString, string rightString, bool different)
			{
				this.leftString = leftString;
				this.rightString = rightString;
				this.different = different;
			}

			/// <summary>
			/// True when the two lines differ, or only one side has a line.
			/// </summary>
			public virtual bool Different
			{
				get { return different; }
			}

			public string LeftString
			{
				get { return leftString; }
			}

			public string RightString
			{
				get { return rightString; }
			}

			public bool LeftStringPresent
			{
				get { return leftString != null; }
			}

			public bool RightStringPresent
			{
				get { return rightString != null; }
			}
		}

		/// <summary>
		/// The rows of a comparison, in order.
		/// </summary>
		public class ComparisonStrings : IEnumerable
		{
			private readonly List<ComparisonString> rows = new List<ComparisonString>();

			public int Count
			{
				get { return rows.Count; }
			}

			public ComparisonString this[int index]
			{
				get { return rows[index]; }
			}

			public void Add(ComparisonString row)
			{
				rows.Add(row);
			}

			/// <summary>
			/// Adds all rows of another comparison after these.
			/// </summary>
			public void Append(ComparisonStrings other)
			{
				rows.AddRange(other.rows);
			}

			public IEnumerator GetEnumerator()
			{
				return rows.GetEnumerator();
			}
		}

		/// <summary>
		/// Pairs the lines of two texts (either may be null: no lines) along their longest common
		/// subsequence. Between two common lines, the remaining lines are paired as changed lines, the
		/// surplus comes out as left-only, then right-only lines.
		/// </summary>
		public static ComparisonStrings CompareStrings(string left, string right, bool caseSensitive, bool ignoreWhiteSpace)
		{
			string[] leftLines = SplitLines(left);
			string[] rightLines = SplitLines(right);
			string[] leftKeys = MakeKeys(leftLines, caseSensitive, ignoreWhiteSpace);
			string[] rightKeys = MakeKeys(rightLines, caseSensitive, ignoreWhiteSpace);

			int prefix = 0;
			while (prefix < leftKeys.Length && prefix < rightKeys.Length && leftKeys[prefix] == rightKeys[prefix])
			{
				prefix++;
			}
			int suffix = 0;
			while (suffix < leftKeys.Length - prefix && suffix < rightKeys.Length - prefix
				&& leftKeys[leftKeys.Length - 1 - suffix] == rightKeys[rightKeys.Length - 1 - suffix])
			{
				suffix++;
			}

			// lengths[i, j]: length of the common subsequence of the middle parts from i and j on.
			int n = leftKeys.Length - prefix - suffix;
			int m = rightKeys.Length - prefix - suffix;
			int[,] lengths = new int[n + 1, m + 1];
			for (int i = n - 1; i >= 0; i--)
			{
				for (int j = m - 1; j >= 0; j--)
				{
					lengths[i, j] = leftKeys[prefix + i] == rightKeys[prefix + j]
						? lengths[i + 1, j + 1] + 1
						: Math.Max(lengths[i + 1, j], lengths[i, j + 1]);
				}
			}

			ComparisonStrings result = new ComparisonStrings();
			for (int k = 0; k < prefix; k++)
			{
				result.Add(new ComparisonString(leftLines[k], rightLines[k], false));
			}
			List<string> leftGap = new List<string>();
			List<string> rightGap = new List<string>();
			int li = 0;
			int ri = 0;
			while (li < n || ri < m)
			{
				if (li < n && ri < m && leftKeys[prefix + li] == rightKeys[prefix + ri])
				{
					AddGap(result, leftGap, rightGap);
					result.Add(new ComparisonString(leftLines[prefix + li], rightLines[prefix + ri], false));
					li++;
					ri++;
				}
				else if (ri >= m || (li < n && lengths[li + 1, ri] >= lengths[li, ri + 1]))
				{
					leftGap.Add(leftLines[prefix + li]);
					li++;
				}
				else
				{
					rightGap.Add(rightLines[prefix + ri]);
					ri++;
				}
			}
			AddGap(result, leftGap, rightGap);
			for (int k = 0; k < suffix; k++)
			{
				result.Add(new ComparisonString(leftLines[leftLines.Length - suffix + k], rightLines[rightLines.Length - suffix + k], false));
			}
			return result;
		}

		private static void AddGap(ComparisonStrings result, List<string> leftGap, List<string> rightGap)
		{
			int paired = Math.Min(leftGap.Count, rightGap.Count);
			for (int k = 0; k < paired; k++)
			{
				result.Add(new ComparisonString(leftGap[k], rightGap[k], true));
			}
			for (int k = paired; k < leftGap.Count; k++)
			{
				result.Add(new ComparisonString(leftGap[k], null, true));
			}
			for (int k = paired; k < rightGap.Count; k++)
			{
				result.Add(new ComparisonString(null, rightGap[k], true));
			}
			leftGap.Clear();
			rightGap.Clear();
		}

		private static string[] SplitLines(string text)
		{
			if (string.IsNullOrEmpty(text))
			{
				return new string[0];
			}
			string[] lines = text.Replace("\r\n", "\n").Replace('\r', '\n').Split('\n');
			// A final line break ends the last line; it does not start another.
			if (lines[lines.Length - 1].Length == 0)
			{
				Array.Resize(ref lines, lines.Length - 1);
			}
			return lines;
		}

		private static string[] MakeKeys(string[] lines, bool caseSensitive, bool ignoreWhiteSpace)
		{
			string[] keys = new string[lines.Length];
			for (int i = 0; i < lines.Length; i++)
			{
				string key = lines[i];
				if (ignoreWhiteSpace)
				{
					key = CollapseWhiteSpace(key);
				}
				if (!caseSensitive)
				{
					key = key.ToUpperInvariant();
				}
				keys[i] = key;
			}
			return keys;
		}

		/// <summary>
		/// Trims the line and turns every run of white space inside it into one space.
		/// </summary>
		private static string CollapseWhiteSpace(string line)
		{
			StringBuilder key = new StringBuilder(line.Length);
			bool space = false;
			foreach (char c in line.Trim())
			{
				if (char.IsWhiteSpace(c))
				{
					space = true;
					continue;
				}
				if (space)
				{
					key.Append(' ');
					space = false;
				}
				key.Append(c);
			}
			return key.ToString();
		}
	}
}
