namespace GALDELIO.CPro2DBase.OCC.Algo
{
    /// <summary>
    /// Extended 2D selection manager
    /// </summary>
    public class SelectionData2DEx : GALDELIO.Core.OCC.Common.SelectionDataEx
    {
    }
}
