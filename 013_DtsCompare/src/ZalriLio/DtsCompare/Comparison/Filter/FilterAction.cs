/*
 * Actions a filter can take; AlwaysShow is zero and the default.
 */
namespace ZalriLio.DtsCompare.Comparison.Filter{

    public enum FilterAction
    {
        AlwaysShow = 0,
        ShowButDoNotCompare,
        AlwaysHide,
        HideIfIdentical,
        NeverLoad,
    }
}
