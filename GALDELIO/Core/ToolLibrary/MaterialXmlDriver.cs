using GALDELIO.Core.Utility.Xml;
using System.Collections.Generic;
using GALDELIO.Core.Client.IContracts.Enumerations.Mode;

namespace GALDELIO.Core.ToolLibrary
{
    /// <summary>
    /// Material Xml Driver
    /// </summary>
    public class MaterialXmlDriver : XmlSerializeDriver
    {
        /// <summary>
        /// Obtain the Nodename
        /// </summary>
        public override string GetNodeName()
        {
            // This string is the XML element name that identifies a material node, so changing it
            // leaves previously written files unreadable by this driver.
            return "Material";
        }

        /// <summary>
        /// Create Instance
        /// </summary>
        public override XmlSerializableObject CreateObjectInstance()
        {
            return new Material();
        }

        /// <summary>
        /// Set Object Value
        /// </summary>
        /// <param name="theObject"></param>
        /// <param name="theValues"></param>
        public override bool SetObjectValues(XmlSerializableObject theObject, Dictionary<string, string> theValues)
        {
            Material aMaterial = theObject as Material;

            if(null != aMaterial)
            {
                // The indexer throws KeyNotFoundException if any of these four keys is absent, so
                // every stored material must carry Name, GUID, Custom and Available.
                aMaterial.Name = base.ParseStringValue( theValues["Name"] );
                aMaterial.GUID = base.ParseStringValue( theValues["GUID"] );
                aMaterial.Custom = base.ParseBoolValue( theValues["Custom"] );
                aMaterial.Available = base.ParseBoolValue(theValues["Available"]); 
            }
            else
            {
                // A non-Material object is rejected before any value is read, so the optional keys
                // below are only applied to a real Material.
                return false;
            }

            //what so essential about the material that it MUST be present?
            //the rest we can simply initialize and if a file does not contain
            //the information we will keep it this way!
            if (theValues.ContainsKey("Laminated"))
            {
                aMaterial.Laminated = ParseBoolValue(theValues["Laminated"]);
            }

            if(theValues.ContainsKey("SurfaceThickness"))
            {
                aMaterial.SurfaceThickness = ParseDoubleValue( theValues["SurfaceThickness"]);
            }

            return true;
        }

        /// <summary>
        /// Get Object Values
        /// </summary>
        /// <param name="theObject"></param>
        /// <param name="theValues"></param>
        public override bool GetObjectValues(XmlSerializableObject theObject, ref Dictionary<string, object> theValues)
        {
            // The caller's dictionary is always replaced, even when the object is not a Material,
            // so it comes back empty rather than null on failure.
            theValues = new Dictionary<string, object>();

            Material aMaterial = theObject as Material;

            if(null != aMaterial)
            {
                theValues.Add("Name", aMaterial.Name);
                theValues.Add("GUID", aMaterial.GUID);
                theValues.Add("Custom", aMaterial.Custom);
                theValues.Add("Available", aMaterial.Available);
                // Every key is written here, including the optional ones, so a file saved by this
                // driver always satisfies the reader.
                theValues.Add("Laminated", aMaterial.Laminated);
                theValues.Add("SurfaceThickness", aMaterial.SurfaceThickness);

                return true;
            }

            return false;
        }

        /// <summary>
        /// Install Child
        /// </summary>
        /// <param name="theObject"></param>
        /// <param name="theChild"></param>
        public override void InstallChild(GALDELIO.Core.Utility.Xml.XmlSerializableObject theObject, GALDELIO.Core.Utility.Xml.XmlSerializableObject theChild) 
        { 
        }

        /// <summary>
        /// Obtain Children
        /// </summary>
        /// <param name="theObject"></param>
        /// <returns></returns>
        public override List<XmlSerializableObject> ObtainChildren(GALDELIO.Core.Utility.Xml.XmlSerializableObject theObject)
        { 
            // Materials have no child nodes; an empty list is returned, never null.
            return new List<XmlSerializableObject>(); 
        }
    }
}
