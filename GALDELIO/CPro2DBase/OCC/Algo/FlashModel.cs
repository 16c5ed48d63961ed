using System.Collections.Generic;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.OCC.UnmanagedCommon;
using GALDELIO.Core.Utility.Message;

namespace GALDELIO.CPro2DBase.OCC.Algo
{
    /// <summary>
    /// Flashes: geometry placed with an aperture. The aperture shapes themselves are the native
    /// kernel's work; here the flashes, their apertures and their layers are kept on the document.
    /// </summary>
    public class FlashModel : BaseModel
    {
        private const string LinkAperture = "Aperture";

        public FlashModel(OccDocument doc)
            :
            base(doc)
        {
        }

        /// <summary>
        /// Explodes flashes into plain geometry on their layers; flashes without aperture come back
        /// in theNullIDs.
        /// </summary>
        public bool Explode(IList<int> theFlashIDs, out IList<int> theCreatedIDs, out IList<int> theNullIDs)
        {
            theCreatedIDs = new List<int>();
            theNullIDs = new List<int>();
            if (!checkModelValidity() || theFlashIDs == null)
            {
                return false;
            }
            foreach (int id in theFlashIDs)
            {
                NativeObject flash = Document.Native.GetObject(id);
                if (flash == null || flash.GetLink(LinkAperture) == InvalidID)
                {
                    theNullIDs.Add(id);
                    continue;
                }
                theCreatedIDs.Add(copyOnLayer(flash, flash.GetLink(LinkLayer), InvalidID));
            }
            return theCreatedIDs.Count > 0;
        }

        /// <summary>
        /// Combines objects into one flash of a new aperture; the combined objects are handed back
        /// to be deleted.
        /// </summary>
        public bool CombineToFlash(IList<int> theObjectIDs, int theApertureID, out int theFlashID, out IList<int> theDeleteIDs)
        {
            theFlashID = InvalidID;
            theDeleteIDs = new List<int>();
            if (getObject(theApertureID, ObjectType.ApertureObject) == null || theObjectIDs == null || theObjectIDs.Count == 0)
            {
                return false;
            }
            NativeObject first = Document.Native.GetObject(theObjectIDs[0]);
            if (first == null)
            {
                return false;
            }
            theFlashID = copyOnLayer(first, first.GetLink(LinkLayer), theApertureID);
            foreach (int id in theObjectIDs)
            {
                theDeleteIDs.Add(id);
            }
            return true;
        }

        /// <summary>
        /// Converts drawn objects into flashes of new apertures in an aperture list.
        /// </summary>
        public bool ConvertIntoFlash(IList<int> theObjectIDs, int theApertureListID, double theEpsilon, out IList<int> theFlashIDs, out IList<int> theLayerIDs, out IList<int> theConvertedIDs)
        {
            theFlashIDs = new List<int>();
            theLayerIDs = new List<int>();
            theConvertedIDs = new List<int>();
            if (getObject(theApertureListID, ObjectType.ApertureList) == null || theObjectIDs == null)
            {
                return false;
            }
            foreach (int id in theObjectIDs)
            {
                NativeObject nativeObject = Document.Native.GetObject(id);
                if (nativeObject == null)
                {
                    continue;
                }
                int aperture = Document.CreateObject(ObjectType.ApertureObject, nativeObject.Name);
                setLink(Document.Native.GetObject(aperture), "ApertureList", theApertureListID);
                int layer = nativeObject.GetLink(LinkLayer);
                theFlashIDs.Add(copyOnLayer(nativeObject, layer, aperture));
                if (layer != InvalidID && !theLayerIDs.Contains(layer))
                {
                    theLayerIDs.Add(layer);
                }
                theConvertedIDs.Add(id);
            }
            return theFlashIDs.Count > 0;
        }

        /// <summary>
        /// Only flashes (objects drawn with an aperture) can be compared to a flash.
        /// </summary>
        public bool IsValidObjectForComparisonToFlash(int theObjectID)
        {
            NativeObject nativeObject = checkModelValidity() ? Document.Native.GetObject(theObjectID) : null;
            return nativeObject != null && nativeObject.GetLink(LinkAperture) != InvalidID;
        }

        /// <summary>
        /// Finds the flashes of the same aperture as a given flash on its layer; true when there are
        /// any. theMatchIDs are the flashes found, theObjectIDs the given flash with them.
        /// </summary>
        public bool CompareToFlash(int theFlashID, double theTolerance, double theAngle, out IList<int> theMatchIDs, out IList<int> theObjectIDs)
        {
            theMatchIDs = new List<int>();
            theObjectIDs = new List<int>();
            if (!IsValidObjectForComparisonToFlash(theFlashID))
            {
                return false;
            }
            NativeObject flash = Document.Native.GetObject(theFlashID);
            foreach (int id in Document.Native.GetLinked(LinkAperture, flash.GetLink(LinkAperture)))
            {
                if (id != theFlashID && Document.Native.GetObject(id).GetLink(LinkLayer) == flash.GetLink(LinkLayer))
                {
                    theMatchIDs.Add(id);
                }
            }
            theObjectIDs.Add(theFlashID);
            foreach (int id in theMatchIDs)
            {
                theObjectIDs.Add(id);
            }
            return theMatchIDs.Count > 0;
        }

        private int copyOnLayer(NativeObject theSource, int theLayerID, int theApertureID)
        {
            int id = Document.CreateObject(ObjectType.GeomObject, theSource.Name);
            NativeObject copy = Document.Native.GetObject(id);
            foreach (KeyValuePair<string, string> value in theSource.Values)
            {
                copy.Values[value.Key] = value.Value;
            }
            setLink(copy, LinkLayer, theLayerID);
            setLink(copy, LinkAperture, theApertureID);
            return id;
        }
    }
}
