/// <summary>
/// Names a tab of DetailView, and so its grid and cached state: 2 identical, 3 different, 4 missing,
/// 5 additional rows, 6 and 7 the two synchronisation scripts. Plain ints convert to it.
/// </summary>
internal struct BlockKey
{
    public const int Identical = 2;
    public const int Different = 3;
    public const int Missing = 4;
    public const int Additional = 5;
    public const int SqlToSecond = 6;
    public const int SqlToFirst = 7;

    private readonly int m_Value;

    public BlockKey(int value)
    {
        m_Value = value;
    }

    public static implicit operator BlockKey(int value)
    {
        return new BlockKey(value);
    }

    public static implicit operator int(BlockKey key)
    {
        return key.m_Value;
    }

    public override bool Equals(object obj)
    {
        return obj is BlockKey && ((BlockKey)obj).m_Value == m_Value;
    }

    public override int GetHashCode()
    {
        return m_Value;
    }
}
