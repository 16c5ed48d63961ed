namespace JallaNex
{
    public interface IImgAcqMILHelper
    {
    }
}
