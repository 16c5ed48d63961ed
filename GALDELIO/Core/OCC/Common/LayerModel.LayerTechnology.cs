namespace GALDELIO.Core.OCC.Common
{
    using System.Collections.Generic;
    using GALDELIO.Core.IContracts;
    using GALDELIO.Core.OCC.UnmanagedCommon;

    public partial class LayerModel
    {
        private const string KeyTechnology = "Technology";

        /// <summary>
        /// Creates a layer of unknown technology.
        /// </summary>
        /// <returns>ID of the new layer, InvalidID without a valid document.</returns>
        public int CreateNewLayer(string theName)
        {
            if (!checkModelValidity())
            {
                return InvalidID;
            }
            return Document.CreateObject(ObjectType.LayerObject, theName);
        }

        /// <summary>
        /// Gets the first layer of a name.
        /// </summary>
        /// <returns>ID of the layer, InvalidID when there is none.</returns>
        public int GetLayer(string theName)
        {
            if (checkModelValidity())
            {
                foreach (int id in Document.GetObjects(ObjectType.LayerObject))
                {
                    if (Document.GetObjectName(id) == theName)
                    {
                        return id;
                    }
                }
            }
            return InvalidID;
        }

        /// <summary>
        /// Gets the layer an object lies on; InvalidID when it lies on none.
        /// </summary>
        public int GetObjectLayer(int theObjectID)
        {
            NativeObject nativeObject = checkModelValidity() ? Document.Native.GetObject(theObjectID) : null;
            return nativeObject == null ? InvalidID : nativeObject.GetLink(LinkLayer);
        }

        /// <summary>
        /// Puts an object on a layer.
        /// </summary>
        /// <returns>true if and only if both exist.</returns>
        public bool SetObjectLayer(int theObjectID, int theLayerID)
        {
            if (getObject(theLayerID, ObjectType.LayerObject) == null)
            {
                return false;
            }
            NativeObject nativeObject = Document.Native.GetObject(theObjectID);
            if (nativeObject == null)
            {
                return false;
            }
            setLink(nativeObject, LinkLayer, theLayerID);
            return true;
        }

        /// <summary>
        /// Gets the objects that lie on a layer.
        /// </summary>
        public IList<int> GetReferencedObjects(int theLayerID)
        {
            return getObject(theLayerID, ObjectType.LayerObject) == null ? new List<int>() : Document.Native.GetLinked(LinkLayer, theLayerID);
        }

        /// <summary>
        /// Gets the technology of a layer; TD_UNKNOWN for an unknown layer.
        /// </summary>
        public int GetTechnology(int theLayerID)
        {
            return getValue(getObject(theLayerID, ObjectType.LayerObject), KeyTechnology, TD_UNKNOWN);
        }

        /// <summary>
        /// Sets the technology of a layer.
        /// </summary>
        /// <returns>true if and only if the layer exists.</returns>
        public bool SetTechnology(int theLayerID, int theTechnology)
        {
            NativeObject layer = getObject(theLayerID, ObjectType.LayerObject);
            if (layer == null)
            {
                return false;
            }
            setValue(layer, KeyTechnology, theTechnology);
            return true;
        }

        /// <summary>
        /// Gets the layers of a technology.
        /// </summary>
        public IList<int> GetLayersByTech(int theTechnology)
        {
            var result = new List<int>();
            if (checkModelValidity())
            {
                foreach (int id in Document.GetObjects(ObjectType.LayerObject))
                {
                    if (GetTechnology(id) == theTechnology)
                    {
                        result.Add(id);
                    }
                }
            }
            return result;
        }
    }
}
