/// <summary>
/// Explicit values 0 to 4 fix each section kind's integer.
/// </summary>
internal enum SectionKind {
Header = 0,
Body = 1,
Footer = 2,
Content = 3,
Paragraph = 4
}
