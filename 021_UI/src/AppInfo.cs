using ZalriLio.SQLPackager.UI;

/// <summary>
/// Provides the product name and trial text of the application.
/// </summary>
internal class AppInfo
{
    /// <summary>
    /// Fixed and not localized; ConnectionPanel also uses it as its product name.
    /// </summary>
    public static string ProductName => "SQL Packager";

    /// <summary>
    /// Looked up on every access, so it follows the current UI culture.
    /// </summary>
    public static string TrialText => 
        Localizer.GetString(RESOURCES.TRIAL);
}
