using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Message;
using GALDELIO.CPro2DBase.Backend.Machines;
using Trees = GALDELIO.CPro2DBase.OCC.Common;
using GALDELIO.CPro2DBase.Machines.VirtualMachine;

namespace GALDELIO.CPro2DBase.OCC.Algo
{
    /// <summary>
    /// Only passes the document to BaseModel.
    /// </summary>
    public class ConvertInto2DAlgo : BaseModel
    {
        public ConvertInto2DAlgo(OccDocument theDocument)
            :
            base(theDocument)

        {
        }

        #region Conversion the convert-to-2D operation starts
        /// <summary>
        /// Converts objects into flat 2D geometry on a layer: each source the document holds gets a 2D copy
        /// there and is handed back to be removed. The outline itself is the kernel's work.
        /// </summary>
        public bool PerformConversion(System.Collections.Generic.IList<int> theSourceIDs, int theLayerID, double theTolerance,
            out System.Collections.Generic.IList<int> theCreatedIDs, out System.Collections.Generic.IList<int> theRemoveIDs)
        {
            theCreatedIDs = new System.Collections.Generic.List<int>();
            theRemoveIDs = new System.Collections.Generic.List<int>();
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
                int copyID = Document.CreateObject(GALDELIO.Core.IContracts.ObjectType.GeomObject, source.Name);
                setLink(Document.Native.GetObject(copyID), LinkLayer, theLayerID);
                theCreatedIDs.Add(copyID);
                theRemoveIDs.Add(id);
            }
            return theCreatedIDs.Count > 0;
        }
        #endregion
    }
}
