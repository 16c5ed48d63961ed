namespace GALDELIO.Core.OCC.Common
{
    using System.Collections.Generic;
    using System.Drawing;
    using System.Globalization;
    using GALDELIO.Core.IContracts;
    using GALDELIO.Core.OCC.UnmanagedCommon;

    public partial class LayerModel
    {
        private const string KeyVisuMode = "VisuMode";
        private const string KeyColor = "Color";
        private const string KeyDrawnColor = "DrawnColor";
        private const string KeyFlashedColor = "FlashedColor";
        private const string KeyTransparency = "Transparency";
        private const string KeyVisible = "IsVisible";
        private const string KeyZOrder = "ZOrder";

        public void AssignDocument(OccDocument theDocument)
        {
            Document = theDocument;
        }

        public void SetDocument(OccDocument theDocument)
        {
            Document = theDocument;
        }

        /// <summary>
        /// Gets the phase a layer belongs to; -1 when it belongs to none.
        /// </summary>
        public int GetPhaseID(int theLayerID)
        {
            NativeObject layer = getObject(theLayerID, ObjectType.LayerObject);
            return layer == null ? InvalidID : layer.GetLink(LinkPhase);
        }

        public bool SetPhaseID(int theLayerID, int thePhaseID)
        {
            NativeObject layer = getObject(theLayerID, ObjectType.LayerObject);
            if (layer == null)
            {
                return false;
            }
            setLink(layer, LinkPhase, thePhaseID);
            return true;
        }

        /// <summary>
        /// Sets how a layer is drawn (VM_THINLINE, VM_OUTLINE, VM_TRUEWIDTH).
        /// </summary>
        public bool SetVisuMode(int theLayerID, int theMode)
        {
            NativeObject layer = getObject(theLayerID, ObjectType.LayerObject);
            if (layer == null)
            {
                return false;
            }
            setValue(layer, KeyVisuMode, theMode);
            return true;
        }

        /// <summary>
        /// Puts objects on a layer.
        /// </summary>
        /// <returns>true if and only if the layer and every object exist.</returns>
        public bool SetObjectsLayer(IEnumerable<int> theObjectIDs, int theLayerID)
        {
            bool result = true;
            foreach (int id in theObjectIDs)
            {
                result = SetObjectLayer(id, theLayerID) && result;
            }
            return result;
        }

        /// <summary>
        /// Gets the objects on a layer and, for groups among them, the objects grouped in them.
        /// </summary>
        public IList<int> GetAllReferencedObjects(int theLayerID)
        {
            var result = new List<int>(GetReferencedObjects(theLayerID));
            for (int i = 0; i < result.Count; i++)
            {
                foreach (int member in Document.Native.GetLinked("Group", result[i]))
                {
                    if (!result.Contains(member))
                    {
                        result.Add(member);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Gets the drawing order of a layer: the one set, else its place among the document's layers.
        /// </summary>
        public int GetZOrder(int theLayerID)
        {
            return checkModelValidity() ? getValue(getObject(theLayerID, ObjectType.LayerObject), KeyZOrder, Document.GetObjects(ObjectType.LayerObject).IndexOf(theLayerID)) : InvalidID;
        }

        public Color GetColor(int theLayerID)
        {
            return getColor(theLayerID, KeyColor, DefaultDrawnColor);
        }

        public Color GetDColor(int theLayerID)
        {
            return getColor(theLayerID, KeyDrawnColor, DefaultDrawnColor);
        }

        public Color GetFColor(int theLayerID)
        {
            return getColor(theLayerID, KeyFlashedColor, DefaultFlashedColor);
        }

        /// <summary>
        /// Gets the transparency of a layer, 0 (opaque) to 1.
        /// </summary>
        public double GetTransparency(int theLayerID)
        {
            NativeObject layer = getObject(theLayerID, ObjectType.LayerObject);
            string value;
            return layer != null && layer.Values.TryGetValue(KeyTransparency, out value) ? double.Parse(value, CultureInfo.InvariantCulture) : 0.0;
        }

        /// <summary>
        /// Gets whether a layer is shown; a layer is shown until it is hidden.
        /// </summary>
        public bool IsVisible(int theLayerID)
        {
            return getValue(getObject(theLayerID, ObjectType.LayerObject), KeyVisible, 1) != 0;
        }

        public bool SetIsVisible(int theLayerID, bool theIsVisible)
        {
            return setLayerValue(theLayerID, KeyVisible, theIsVisible ? 1 : 0);
        }

        /// <summary>
        /// Sets whether the objects of a layer can be selected.
        /// </summary>
        public bool SetIsSelectable(int theLayerID, bool theIsSelectable)
        {
            return setLayerValue(theLayerID, "IsSelectable", theIsSelectable ? 1 : 0);
        }

        private bool setLayerValue(int theLayerID, string theKey, int theValue)
        {
            NativeObject layer = getObject(theLayerID, ObjectType.LayerObject);
            if (layer == null)
            {
                return false;
            }
            setValue(layer, theKey, theValue);
            return true;
        }

        public bool GetIsVisible(int theLayerID)
        {
            return IsVisible(theLayerID);
        }

        private Color getColor(int theLayerID, string theKey, Color theDefault)
        {
            NativeObject layer = getObject(theLayerID, ObjectType.LayerObject);
            string value;
            return layer != null && layer.Values.TryGetValue(theKey, out value) ? Color.FromArgb(int.Parse(value, CultureInfo.InvariantCulture)) : theDefault;
        }

        /// <summary>
        /// Gets the name of a layer; empty without a valid document.
        /// </summary>
        public string GetLayerNameById(int theLayerID)
        {
            return checkModelValidity() ? Document.GetObjectName(theLayerID) : string.Empty;
        }

        public bool IsLayerEmpty(int theLayerID)
        {
            return GetReferencedObjects(theLayerID).Count == 0;
        }

        /// <summary>
        /// Gets whether the objects of a layer can be selected; they can until it is switched off.
        /// </summary>
        public bool GetIsSelectable(int theLayerID)
        {
            return getValue(getObject(theLayerID, ObjectType.LayerObject), "IsSelectable", 1) != 0;
        }

        public int GetVisuMode(int theLayerID)
        {
            return getValue(getObject(theLayerID, ObjectType.LayerObject), KeyVisuMode, VM_UNKNOWN);
        }

        /// <summary>
        /// Gets the layers the objects lie on, each once.
        /// </summary>
        public IList<int> GetObjectLayer(IList<int> theObjectIDs)
        {
            var result = new List<int>();
            foreach (int id in theObjectIDs)
            {
                int layer = GetObjectLayer(id);
                if (layer != InvalidID && !result.Contains(layer))
                {
                    result.Add(layer);
                }
            }
            return result;
        }

        public bool SetZOrder(int theLayerID, int theZOrder)
        {
            return setLayerValue(theLayerID, KeyZOrder, theZOrder);
        }

        public bool SetDColor(int theLayerID, Color theColor)
        {
            return setLayerValue(theLayerID, KeyDrawnColor, theColor.ToArgb());
        }

        public bool SetFColor(int theLayerID, Color theColor)
        {
            return setLayerValue(theLayerID, KeyFlashedColor, theColor.ToArgb());
        }

        /// <summary>
        /// Sets whether the objects of a layer are drawn inverted (as clear areas).
        /// </summary>
        public bool SetIsInversed(int theLayerID, bool theIsInversed)
        {
            return setLayerValue(theLayerID, "IsInversed", theIsInversed ? 1 : 0);
        }
    }
}
