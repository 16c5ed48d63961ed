namespace GALDELIO.CPro2DBase.UI
{
    /// <summary>
    /// How many selected objects a command needs: any number, exactly one, or more than one.
    /// </summary>
    public enum ObjectsCount
    {
        Any,
        Single,
        Multiple
    }
}
