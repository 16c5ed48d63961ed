namespace JallaNex
{
    public interface IFileGrabControl
    {
    }
}
