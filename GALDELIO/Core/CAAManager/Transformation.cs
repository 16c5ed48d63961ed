using System.Runtime.InteropServices;
using GALDELIO.Core.Utility;

namespace GALDELIO.Core.CAAManager
{
    /// <summary>
    /// One step of a CAA correction: it moves the new coordinates (XNew_mm/YNew_mm) of points and
    /// can take the move back.
    /// </summary>
    [ComVisible(false)]
    public abstract class Transformation
    {
        public abstract bool Transform(ICAAData theData);

        public abstract bool TransformSinglePoint(ref double theX_mm, ref double theY_mm, ref double theXNew_mm, ref double theYNew_mm);

        public abstract bool RevertTransformation(ICAAData theData);

        public abstract bool RevertTransformSinglePoint(ref double theX_mm, ref double theY_mm, ref double theXNew_mm, ref double theYNew_mm);
    }
}
