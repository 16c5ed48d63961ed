namespace JallaNex
{
    public enum ECamControlItem
    {
    }
}
