// Stand-in for the maker's licence client (ZalriLio.Licensing.Client) and its activation server,
// which can't be had. No licence is ever activated and activation always refuses; the trial is
// counted for real from the first use of each product by each user, so the programs' own trial
// code decides what the user may do.
using System;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace ZalriLio.Licensing.Client
{
	public class Licence
	{
		public const int TrialDays = 14;
		private const string DateFormat = "yyyy-MM-dd";

		private readonly string m_ProductName;
		private readonly string m_FirstUseFile;

		private Licence(int product, string productName, int major, int minor)
		{
			m_ProductName = productName;
			m_FirstUseFile = Path.Combine(
				Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
				"ZalriLio", "Licensing", string.Format(CultureInfo.InvariantCulture, "{0}-{1}.{2}.trial", product, major, minor));
		}

		// Opens the licence of a product version; the first call for it records today as the
		// start of the trial.
		public static Licence GetLicence(int product, string productName, int major, int minor)
		{
			Licence licence = new Licence(product, productName, major, minor);
			if (!File.Exists(licence.m_FirstUseFile))
			{
				Directory.CreateDirectory(Path.GetDirectoryName(licence.m_FirstUseFile));
				File.WriteAllText(licence.m_FirstUseFile, DateTime.Today.ToString(DateFormat, CultureInfo.InvariantCulture));
			}
			return licence;
		}

		// No key is ever issued.
		public string SerialNumber
		{
			get { return string.Empty; }
		}

		public bool Activated
		{
			get { return false; }
		}

		public TrialStatus TrialStatus
		{
			get
			{
				int used = DaysUsed();
				if (used < 0)
					return TrialStatus.TrialLocked;
				return used >= TrialDays ? TrialStatus.TrialExpired : TrialStatus.TrialHasStarted;
			}
		}

		public int DaysLeftInTrial
		{
			get
			{
				int used = DaysUsed();
				return used < 0 ? 0 : Math.Max(0, TrialDays - used);
			}
		}

		// The activation dialog: the server can't be reached, so it says so and refuses.
		public bool DisplayUI()
		{
			MessageBox.Show(
				"This licence can't be activated: the activation server is not available.",
				m_ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			return false;
		}

		// Whole days since first use; -1 when the record is unreadable or in the future.
		private int DaysUsed()
		{
			DateTime firstUse;
			if (!File.Exists(m_FirstUseFile) || !DateTime.TryParseExact(File.ReadAllText(m_FirstUseFile).Trim(), DateFormat,
				CultureInfo.InvariantCulture, DateTimeStyles.None, out firstUse) || firstUse > DateTime.Today)
				return -1;
			return (int)(DateTime.Today - firstUse).TotalDays;
		}
	}
}
