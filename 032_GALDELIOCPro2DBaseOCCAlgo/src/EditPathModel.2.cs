namespace GALDELIO.CPro2DBase.OCC.Algo
{
    public partial class EditPathModel
    {
        /// <summary>
        /// The tolerance within which edited path elements count as arcs: the kernel's precision.
        /// </summary>
        private static double getArcTolerance()
        {
            return Module1.PrecisionConfusion();
        }
    }
}
