using System.Windows.Forms;
using ZalriLio.Licensing.Client;
using ZalriLio.SQLDataCompare;
using ZalriLio.SQLDataCompare.UI;

/// <summary>
/// The product's licence: its serial number, the trial check at start, and the F1 help of the About
/// box.
/// </summary>
internal class ProductInfo
{
    private const int ProductId = 2;
    private static Licence s_Licence;

    internal static Licence Licence
    {
        get
        {
            if (s_Licence == null)
                s_Licence = Licence.GetLicence(ProductId, ProductStrings.ProductName, 1, 0);
            return s_Licence;
        }
    }

    /// <summary>
    /// The serial number of an activated licence; in the trial, the trial's text.
    /// </summary>
    internal static string _2()
    {
        return Licence.Activated ? Licence.SerialNumber : ProductStrings.TrialText;
    }

    /// <summary>
    /// F1: the product, its version and the state of its licence.
    /// </summary>
    internal static void qe()
    {
        MessageBox.Show(BuildInfo.Summary + "\r\n" + TitleText, ProductStrings.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
    }

    /// <summary>
    /// The main window's title: the product name, or in the trial how many days are left.
    /// </summary>
    internal static string TitleText
    {
        get
        {
            if (Licence.Activated)
                return ProductStrings.ProductName;
            int days = Licence.DaysLeftInTrial;
            if (days == 0)
                return ResourceStrings.GetText(RESOURCES.TRIAL_NO_DAYS);
            if (days == 1)
                return ResourceStrings.GetText(RESOURCES.TRIAL_ONE_DAY);
            return ResourceStrings.GetText(RESOURCES.TRIAL_SOME_DAYS, days);
        }
    }

    /// <summary>
    /// True when the program may run: an activated licence or a running trial. An expired or
    /// locked trial offers activation, which the licence client decides.
    /// </summary>
    internal static bool CheckLicence()
    {
        if (Licence.Activated || Licence.TrialStatus == TrialStatus.TrialHasStarted)
            return true;
        MessageBox.Show(ResourceStrings.GetText(RESOURCES.TRIAL_EXPIRED), ProductStrings.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
        return Licence.DisplayUI() && Licence.Activated;
    }
}
