/*
 * A histogram operator whose extra Execute overload takes the lower and upper percentages as
 * arguments.
 */
using EvreBex;

namespace ValmeVan
{
    public interface IHistogram : 
        IImageAnalysisOp<GALDELIOHistogramParams, IHistResults>
    {
        void Execute(SyriZa pImgIn, string strExecID, double fLowerPerc, double fUpperPerc);
    }
}
