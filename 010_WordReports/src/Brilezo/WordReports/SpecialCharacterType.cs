/*
 * Declares seven named values, implicitly numbered zero through six in declaration order.
 */
namespace Brilezo.WordReports
{
    public enum SpecialCharacterType
    {
        EmDash,
        EnDash,
        Bullet,
        LeftSingleQuote,
        RightSingleQuote,
        LeftDoubleQuote,
        RightDoubleQuote,
    }
}
