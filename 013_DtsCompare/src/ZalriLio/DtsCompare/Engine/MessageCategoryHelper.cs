using System;
using System.Collections;
using System.ComponentModel;
using System.Resources;
using System.Text;

namespace ZalriLio.DtsCompare.Engine
{
	/// <summary>
	/// Message category, the categorisation of messages
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class MessageCategoryHelper
	{

		#region strings
		private static readonly ResourceManager resources =
			new ResourceManager(typeof(MessageCategoryHelper));
		#endregion
		/// <summary>
		/// The class has only static members, and the private constructor prevents instances.
		/// </summary>
		private MessageCategoryHelper()
		{
		}

		/// <summary>
		/// Indicates if none
		/// </summary>
		/// <param name="category"></param>
		/// <returns></returns>
		public static bool IsCategoryNone(MessageCategory category)
		{
			// None and All are compared as exact values, not as bits.
			return (MessageCategory.None == category);
		}
		/// <summary>
		/// Indicates if all
		/// </summary>
		/// <param name="category"></param>
		/// <returns></returns>
		public static bool IsCategoryAll(MessageCategory category)
		{
			return (MessageCategory.All == category);
		}

		/// <summary>
		/// Indicates if snapshot creation.
		/// </summary>
		/// <param name="category"></param>
		/// <returns></returns>
		public static bool IsCategorySnapshotCreation(MessageCategory category)
		{
			// True when every bit of the flag is set in category. For example, SnapshotCreation
			// combined with PackageXmlReporting passes both this check and the PackageXmlReporting
			// one.
			return ((int)MessageCategory.SnapshotCreation == ((int)MessageCategory.SnapshotCreation & (int)category));
		}

		/// <summary>
		/// Indicates if package xml reporting.
		/// </summary>
		/// <param name="category"></param>
		/// <returns></returns>
		public static bool IsCategoryPackageXmlReporting(MessageCategory category)
		{
			return ((int)MessageCategory.PackageXmlReporting == ((int)MessageCategory.PackageXmlReporting & (int)category));
		}

		/// <summary>
		/// Indicates if comparison xml reporting.
		/// </summary>
		/// <param name="category"></param>
		/// <returns></returns>
		public static bool IsCategoryComparisonXmlReporting(MessageCategory category)
		{
			return ((int)MessageCategory.ComparisonXmlReporting == ((int)MessageCategory.ComparisonXmlReporting & (int)category));
		}

		/// <summary>
		/// Indicates if structured storage file loading.
		/// </summary>
		/// <param name="category"></param>
		/// <returns></returns>
		public static bool IsCategoryStructuredStorageFileLoading(MessageCategory category)
		{
			return ((int)MessageCategory.StructuredStorageFileLoading == ((int)MessageCategory.StructuredStorageFileLoading & (int)category));
		}

		/// <summary>
		/// Indicates if package information loading.
		/// </summary>
		/// <param name="category"></param>
		/// <returns></returns>
		public static bool IsCategoryPackageInformationLoading(MessageCategory category)
		{
			return ((int)MessageCategory.PackageInformationLoading == ((int)MessageCategory.PackageInformationLoading & (int)category));
		}

		/// <summary>
		/// Indicates if package object loading.
		/// </summary>
		/// <param name="category"></param>
		/// <returns></returns>
		public static bool IsCategoryPackageObjectLoading(MessageCategory category)
		{
			return ((int)MessageCategory.PackageObjectLoading == ((int)MessageCategory.PackageObjectLoading & (int)category));
		}


		/// <summary>
		/// Indicates if CustomCategory #1
		/// </summary>
		/// <param name="category"></param>
		/// <returns></returns>
		public static bool IsCategoryCustom1(MessageCategory category)
		{
			// The custom flags are tested the same way but reported only when includeCustom is
			// set.
			return ((int)MessageCategory.Custom1 == ((int)MessageCategory.Custom1 & (int)category));
		}
		/// <summary>
		/// Indicates if CustomCategory #2
		/// </summary>
		/// <param name="category"></param>
		/// <returns></returns>
		public static bool IsCategoryCustom2(MessageCategory category)
		{
			return ((int)MessageCategory.Custom2 == ((int)MessageCategory.Custom2 & (int)category));
		}
		/// <summary>
		/// Indicates if CustomCategory #3
		/// </summary>
		/// <param name="category"></param>
		/// <returns></returns>
		public static bool IsCategoryCustom3(MessageCategory category)
		{
			return ((int)MessageCategory.Custom3 == ((int)MessageCategory.Custom3 & (int)category));
		}

		/// <summary>
		/// Get a displayable string
		/// </summary>
		/// <param name="category"></param>
		/// <returns></returns>
		public static string GetDisplayableString(MessageCategory category)
		{
			return GetDisplayableString(category, false);
		}

		/// <summary>
		/// Get a displayable string
		/// </summary>
		/// <param name="category"></param>
		/// <param name="includeCustom"></param>
		/// <returns></returns>
		public static string GetDisplayableString(MessageCategory category, bool includeCustom)
		{
			string[] strings = GetDisplayableStrings(category, includeCustom);
			StringBuilder returnString = new StringBuilder();
			foreach (string str in strings)
			{
				// delimiter
				if (returnString.Length > 0)
				{
					// Every item after the first is preceded by the DELIMITER resource and a
					// space.
					returnString.Append(resources.GetString("DELIMITER"));
					returnString.Append(' ');
				}
				returnString.Append(str);
			}

			return returnString.ToString();
		}

		/// <summary>
		/// Get an array of displayable strings
		/// </summary>
		/// <param name="category"></param>
		/// <returns></returns>
		public static string[] GetDisplayableStrings(MessageCategory category)
		{
			return GetDisplayableStrings(category, false);
		}

		/// <summary>
		/// Get an array of displayable strings
		/// </summary>
		/// <param name="category"></param>
		/// <param name="includeCustom"></param>
		/// <returns></returns>
		public static string[] GetDisplayableStrings(MessageCategory category, bool includeCustom)
		{
			ArrayList strings = new ArrayList();

			// None and All each produce a single label and skip the bit tests and the sort.
			if (IsCategoryNone(category))
			{
				strings.Add(resources.GetString("CATEGORY_NONE"));
			}
			else if (IsCategoryAll(category))
			{
				strings.Add(resources.GetString("CATEGORY_ALL"));
			}
			else
			{
				if (IsCategorySnapshotCreation(category))
				{
					strings.Add(resources.GetString("CATEGORY_SNAPSHOTCREATION"));
				}
				if (IsCategoryPackageXmlReporting(category))
				{
					strings.Add(resources.GetString("CATEGORY_PACKAGEXMLREPORTING"));
				}
				if (IsCategoryComparisonXmlReporting(category))
				{
					strings.Add(resources.GetString("CATEGORY_COMPARISONXMLREPORTING"));
				}
				if (IsCategoryStructuredStorageFileLoading(category))
				{
					strings.Add(resources.GetString("CATEGORY_STRUCTUREDSTORAGEFILELOADING"));
				}
				if (IsCategoryPackageInformationLoading(category))
				{
					strings.Add(resources.GetString("CATEGORY_PACKAGEINFORMATIONLOADING"));
				}
				if (IsCategoryPackageObjectLoading(category))
				{
					strings.Add(resources.GetString("CATEGORY_PACKAGEOBJECTLOADING"));
				}
				if (includeCustom)
				{
					if (IsCategoryCustom1(category))
					{
						strings.Add(resources.GetString("CATEGORY_CUSTOM1"));
					}
					if (IsCategoryCustom2(category))
					{
						strings.Add(resources.GetString("CATEGORY_CUSTOM2"));
					}
					if (IsCategoryCustom3(category))
					{
						strings.Add(resources.GetString("CATEGORY_CUSTOM3"));
					}
				}

				// sort
				strings.Sort();
			}

			// If no reported flag is set, for example only custom flags with includeCustom false,
			// the array is empty and GetDisplayableString returns an empty string.
			return strings.ToArray(typeof(string)) as string[];
		}
	}
}
