/*
 * Exposes the product name as a fixed string and the trial and report texts as ResourceStrings
 * lookups.
 */
using ZalriLio.SQLDataCompare.UI;

internal class ProductStrings {

    public static string ProductName {
        get {
            return "SQL Data Compare";
        }
    }

    public static string TrialText {
        get {
            return ResourceStrings.GetText(RESOURCES.TRIAL_TEXT);
        }
    }
    public static string ReportText {
        get {
            return ResourceStrings.GetText(RESOURCES.REPORT_TEXT);
        }
    }
}
