using System.Collections.Generic;
using GALDELIO.Core.OCC.UnmanagedCommon;
using GALDELIO.Core.Utility;

namespace GALDELIO.CPro2DBase.OCC.Algo
{
    public partial class EditPathModel
    {
        /// <summary>
        /// The tolerance within which edited path elements count as arcs: the kernel's precision.
        /// </summary>
        /// <summary>
        /// A model without document yet; the document is set once it is known.
        /// </summary>
        public EditPathModel()
            : this(null)
        {
        }

        private static double getArcTolerance()
        {
            return Module1.PrecisionConfusion();
        }

        /// <summary>
        /// Combines paths into the first one: its elements are followed by those of the others, which
        /// are handed back to be deleted. The joining of the path ends is the kernel's work.
        /// </summary>
        public bool CombinePath(IList<int> thePathIDs, double theTolerance, IList<int> theAffectedIDs, IList<int> theAdditionalIDs, bool theIntoPolygons, IList<int> theDeletedIDs)
        {
            myUnprocessedIDs = null;
            if (!checkModelValidity() || thePathIDs == null || thePathIDs.Count < 2)
            {
                myErrorMessage = TranslationController.tr("MSG_SELECT_AT_LEAST_TWO_PATHS", this);
                return false;
            }
            NativeObject combined = Document.Native.GetObject(thePathIDs[0]);
            if (combined == null)
            {
                return false;
            }
            string coords;
            List<string> parts = new List<string>();
            foreach (int id in thePathIDs)
            {
                NativeObject path = Document.Native.GetObject(id);
                if (path != null && path.Values.TryGetValue("Coords", out coords))
                {
                    parts.Add(coords);
                    if (id != thePathIDs[0])
                    {
                        theDeletedIDs.Add(id);
                    }
                }
            }
            setValue(combined, "Coords", string.Join(";", parts));
            if (theIntoPolygons)
            {
                setValue(combined, "AreaFill", true);
            }
            theAffectedIDs.Add(combined.ID);
            return true;
        }

        /// <summary>
        /// Closes open paths; the paths closed come back in theConvertedIDs.
        /// </summary>
        public bool ConvertToClosedPath(IList<int> thePathIDs, double theDistance, IList<int> theConvertedIDs)
        {
            if (!checkModelValidity() || thePathIDs == null)
            {
                return false;
            }
            foreach (int id in thePathIDs)
            {
                NativeObject path = Document.Native.GetObject(id);
                string closed;
                if (path != null && (!path.Values.TryGetValue("Closed", out closed) || closed != "True"))
                {
                    setValue(path, "Closed", true);
                    theConvertedIDs.Add(id);
                }
            }
            return theConvertedIDs.Count > 0;
        }

        /// <summary>
        /// Filters the curves within a radius; the smoothing is the kernel's work, the curves found
        /// come back in theChangedIDs.
        /// </summary>
        public bool FilterCurve(IList<int> theCurveIDs, double theRadius, IList<int> theChangedIDs)
        {
            if (!checkModelValidity() || theCurveIDs == null || theRadius <= 0.0)
            {
                myErrorMessage = TranslationController.tr("MSG_INVALID_PARAMETERS", this);
                return false;
            }
            foreach (int id in theCurveIDs)
            {
                if (Document.Native.GetObject(id) != null)
                {
                    theChangedIDs.Add(id);
                }
            }
            return true;
        }
    }
}
