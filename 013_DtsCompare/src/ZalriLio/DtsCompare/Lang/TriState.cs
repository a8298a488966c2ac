/*
 * Byte-sized three-way value; default(TriState) is False, not Unknown.
 */
namespace ZalriLio.DtsCompare.Lang
{
    public enum TriState : byte
    {
        False = 0,
        True = 1,
        Unknown = 2,
    }
}
