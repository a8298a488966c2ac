/// <summary>
/// How CompositeViewer shows one binary value: as ANSI, Unicode or UTF-8 text, in hexadecimal, or
/// as a picture.
/// </summary>
internal enum ViewerStyle
{
    Binary,
    Unicode,
    UTF8,
    Hex,
    Image
}

/// <summary>
/// How CompositeComparison shows two binary values side by side; the same choices as ViewerStyle.
/// </summary>
internal enum ComparisonStyle
{
    Binary,
    Unicode,
    UTF8,
    Hex,
    Image
}
