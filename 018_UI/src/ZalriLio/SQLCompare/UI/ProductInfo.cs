using System;
using Microsoft.Win32;

namespace ZalriLio.SQLCompare.UI
{
	/// <summary>
	/// Product names and titles for use throughout the application.
	/// </summary>
	internal class ProductInfo
	{
		/// <summary>
		/// The product name is fixed, while the titles below come from localized resources.
		/// </summary>
		public static String ProductName => 
			"SQL Compare";

		public static String TrialTitle => 
			ResourceStrings.Get(RESOURCES.PRODUCT_TRIAL);

		public static String ReportTitle => 
			ResourceStrings.Get(RESOURCES.PRODUCT_REPORT);
	}
}
