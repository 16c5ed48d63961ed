namespace JallaNex
{
    public interface IFramedropCounting
    {
    }
}
