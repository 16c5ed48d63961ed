namespace GALDELIO.CPro2DBase.UI
{
    /// <summary>Generic preference ids, used inside a page's own preference group.</summary>
    public enum PreferenceKey
    {
        PrefGeneric1,
    }
}
