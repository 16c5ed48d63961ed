using System.Windows.Forms;
using System.Drawing.Design;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.Utility.Message;
using GALDELIO.Core.UI.SysUtil;
using GALDELIO.Core.Utility;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.Client;
using GALDELIO.Core.CAAManager;

namespace GALDELIO.CPro2DBase.OCC.Algo
{
    /// <summary>
    /// Carries only a document; holds no state of its own.
    /// </summary>
    public class ConvertGeomObjectModel : BaseModel
    {
        public ConvertGeomObjectModel(OccDocument doc)
            : base(doc)
        {
        }

        /// <summary>
        /// Converts shapes into polygons (filled) or paths: each source gets a converted copy on its
        /// layer and is handed back to be erased. The outline itself is the kernel's work.
        /// </summary>
        public bool Convert(System.Collections.Generic.IList<int> theSourceIDs, double theTolerance, bool theIntoPolygon,
            System.Collections.Generic.IList<int> theCreatedIDs, System.Collections.Generic.IList<int> theResultIDs, System.Collections.Generic.IList<int> theErasedIDs)
        {
            if (!checkModelValidity() || theSourceIDs == null)
            {
                return false;
            }
            foreach (int id in theSourceIDs)
            {
                GALDELIO.Core.OCC.UnmanagedCommon.NativeObject source = Document.Native.GetObject(id);
                if (source == null)
                {
                    continue;
                }
                int copyID = Document.CreateObject((ObjectType)source.Type, source.Name);
                GALDELIO.Core.OCC.UnmanagedCommon.NativeObject copy = Document.Native.GetObject(copyID);
                foreach (System.Collections.Generic.KeyValuePair<string, string> value in source.Values)
                {
                    copy.Values[value.Key] = value.Value;
                }
                foreach (System.Collections.Generic.KeyValuePair<string, int> link in source.Links)
                {
                    copy.Links[link.Key] = link.Value;
                }
                setValue(copy, "AreaFill", theIntoPolygon);
                setValue(copy, "Closed", true);
                theCreatedIDs.Add(copyID);
                theResultIDs.Add(copyID);
                theErasedIDs.Add(id);
            }
            return theCreatedIDs.Count > 0;
        }

        /// <summary>
        /// Finds the sources that cannot be converted: those the document does not hold.
        /// </summary>
        public void CheckObjects(System.Collections.Generic.IList<int> theSourceIDs, double theTolerance, bool theIntoPolygon, System.Collections.Generic.IList<int> theInvalidIDs)
        {
            foreach (int id in theSourceIDs)
            {
                if (!checkModelValidity() || Document.Native.GetObject(id) == null)
                {
                    theInvalidIDs.Add(id);
                }
            }
        }

        /// <summary>
        /// Converts paths into toolpaths made with a tool. The conversion is the kernel's; the
        /// stand-in kernel computes no toolpaths, so nothing is converted and the call reports false.
        /// </summary>
        public bool ConvertFromPaths(System.Collections.Generic.IList<int> thePaths, int theToolID, out System.Collections.Generic.IList<int> theToolpaths,
            out System.Collections.Generic.IList<int> theDrillings, out System.Collections.Generic.IList<int> theFinalPaths,
            out System.Collections.Generic.IList<int> theVoidAreas, out System.Collections.Generic.IList<int> theDrillHoles)
        {
            theToolpaths = new System.Collections.Generic.List<int>();
            theDrillings = new System.Collections.Generic.List<int>();
            theFinalPaths = new System.Collections.Generic.List<int>();
            theVoidAreas = new System.Collections.Generic.List<int>();
            theDrillHoles = new System.Collections.Generic.List<int>();
            return false;
        }
    }
}
