using System.Collections.Generic;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;

namespace GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera
{
    /// <summary>
    /// The image search of a machine without camera: nothing can be searched, nothing is found.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class Imaging_None : Imaging_Base
    {
        public override Result FindCircle(CircleType theCircleType, AlgoType theAlgoType, out bool isFound, out FiducialSearchResult theResult)
        {
            isFound = false;
            theResult = null;
            return Result.FUNCTION_NOT_AVAILABLE;
        }

        public override Result FindCircle(double theDiameter_mm, double theMinDiameter_mm, double theMaxDiameter_mm, int theMinimumScore,
            CircleType theCircleType, AlgoType theAlgoType, out bool isFound, out FiducialSearchResult theResult)
        {
            return FindCircle(theCircleType, theAlgoType, out isFound, out theResult);
        }

        public override Result FindMillingLine(ToolShapeType theType, out double theWidth)
        {
            theWidth = 0;
            return Result.FUNCTION_NOT_AVAILABLE;
        }

        public override Result FindMillingLine(bool isUseMaterialCorrection, out double theWidth_mm, out List<LineDescription> theResults)
        {
            theResults = new List<LineDescription>();
            theWidth_mm = 0;
            return Result.FUNCTION_NOT_AVAILABLE;
        }
    }
}
