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
    public class ConvertInto25DAlgo : BaseModel
    {
        public ConvertInto25DAlgo(OccDocument theDocument)
            :
            base(theDocument)

        {
        }

        #region 2.5D objects the conversion and depth operations work on
        private const string KeyZValue = "ZValue";

        /// <summary>
        /// Converts objects into 2.5D objects of the given depth on a layer: each source the document holds
        /// gets a 2.5D copy there and is handed back to be removed; the others are handed back as bad. The
        /// solid itself is the kernel's work.
        /// </summary>
        public bool PerformConversion(System.Collections.Generic.IList<int> theSourceIDs, int theLayerID, double theZValue, double theTolerance,
            out System.Collections.Generic.IList<int> theCreatedIDs, out System.Collections.Generic.IList<int> theRemoveIDs, out System.Collections.Generic.IList<int> theBadIDs)
        {
            theCreatedIDs = new System.Collections.Generic.List<int>();
            theRemoveIDs = new System.Collections.Generic.List<int>();
            theBadIDs = new System.Collections.Generic.List<int>();
            if (!checkModelValidity() || theSourceIDs == null)
            {
                return false;
            }
            foreach (int id in theSourceIDs)
            {
                GALDELIO.Core.OCC.UnmanagedCommon.NativeObject source = Document.Native.GetObject(id);
                if (source == null)
                {
                    theBadIDs.Add(id);
                    continue;
                }
                int copyID = Document.CreateObject(GALDELIO.Core.IContracts.ObjectType.Geom25DObject, source.Name);
                GALDELIO.Core.OCC.UnmanagedCommon.NativeObject copy = Document.Native.GetObject(copyID);
                foreach (System.Collections.Generic.KeyValuePair<string, string> value in source.Values)
                {
                    copy.Values[value.Key] = value.Value;
                }
                setLink(copy, LinkLayer, theLayerID);
                setValue(copy, KeyZValue, theZValue);
                theCreatedIDs.Add(copyID);
                theRemoveIDs.Add(id);
            }
            return theBadIDs.Count == 0;
        }

        /// <summary>
        /// Gets the depth of a 2.5D object; 0 when none was set.
        /// </summary>
        public double GetZValue(int theObjectID)
        {
            GALDELIO.Core.OCC.UnmanagedCommon.NativeObject nativeObject = checkModelValidity() ? Document.Native.GetObject(theObjectID) : null;
            string value;
            return nativeObject != null && nativeObject.Values.TryGetValue(KeyZValue, out value) ? double.Parse(value, System.Globalization.CultureInfo.InvariantCulture) : 0.0;
        }

        /// <summary>
        /// Sets the depth of the given 2.5D objects.
        /// </summary>
        public void SetZValue(System.Collections.Generic.IList<int> theObjectIDs, double theZValue)
        {
            if (!checkModelValidity() || theObjectIDs == null)
            {
                return;
            }
            foreach (int id in theObjectIDs)
            {
                GALDELIO.Core.OCC.UnmanagedCommon.NativeObject nativeObject = Document.Native.GetObject(id);
                if (nativeObject != null)
                {
                    setValue(nativeObject, KeyZValue, theZValue);
                }
            }
        }

        /// <summary>
        /// Combines the given 2.5D objects into one model scaled by the factors; the solid is the kernel's
        /// work, the model object holds the combination.
        /// </summary>
        public void Combine25D(System.Collections.Generic.IList<int> theObjectIDs, double[] theScale, out int theBRepID, out int theNumCombined)
        {
            theBRepID = InvalidID;
            theNumCombined = 0;
            if (!checkModelValidity() || theObjectIDs == null)
            {
                return;
            }
            theBRepID = Document.CreateObject(GALDELIO.Core.IContracts.ObjectType.BRepObject, "Combined2_5D");
            GALDELIO.Core.OCC.UnmanagedCommon.NativeObject brep = Document.Native.GetObject(theBRepID);
            setValue(brep, "Scale", string.Join(";", System.Array.ConvertAll(theScale ?? new double[0], s => s.ToString(System.Globalization.CultureInfo.InvariantCulture))));
            theNumCombined = theObjectIDs.Count;
        }

        /// <summary>
        /// Combines the document's 2.5D objects into one model scaled by the factors.
        /// </summary>
        public void Combine25D(double[] theScale, out int theBRepID)
        {
            int numCombined;
            Combine25D(checkModelValidity() ? Document.GetObjects(GALDELIO.Core.IContracts.ObjectType.Geom25DObject) : null, theScale, out theBRepID, out numCombined);
        }
        #endregion
    }
}
