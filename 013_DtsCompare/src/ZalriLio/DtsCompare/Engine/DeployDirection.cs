namespace ZalriLio.DtsCompare.Engine
{
    /// <summary>
    /// OneToTwo is zero, so an unset direction means one to two.
    /// </summary>
    public enum DeployDirection
    {
        OneToTwo = 0, // Lowest Value: Default Value
        TwoToOne,     // Second Lowest
    }
}
