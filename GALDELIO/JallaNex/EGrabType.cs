namespace JallaNex
{
    /// <summary>
    /// Whether a grab may return the latest frame (EUpToDate) or must wait for a new one (ENew).
    /// </summary>
    public enum EGrabType
    {
        EUpToDate,
        ENew
    }
}
