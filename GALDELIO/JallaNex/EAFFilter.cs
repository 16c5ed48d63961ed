namespace JallaNex
{
    /// <summary>
    /// Filter of the focus values in the auto focus loop, as the number the machine settings hold.
    /// </summary>
    public enum EAFFilter
    {
    }
}
