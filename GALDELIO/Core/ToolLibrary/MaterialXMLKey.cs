using GALDELIO.Core.Utility.Xml;
using System.Collections.Generic;

namespace GALDELIO.Core.ToolLibrary
{
    /// <summary>
    /// Material XML Key
    /// </summary>
    public class MaterialXMLKey : XmlSerializableObject
    {
        /// <summary>
        /// One driver is shared by every key instance because it holds no per-object state.
        /// </summary>
        private static readonly MaterialXMLKeyDriver myDriverInstance = new MaterialXMLKeyDriver();

        /// <summary>
        /// Starts as an empty string rather than null, so a key built by the default constructor
        /// can be written out without a null GUID.
        /// </summary>
        private string myGUID = "";

        /// <summary>
        /// Default constructor
        /// </summary>
        public MaterialXMLKey()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="theGUID"></param>
        public MaterialXMLKey(string theGUID)
        {
            myGUID = theGUID;
        }

        /// <summary>
        /// Get Xml Driver
        /// </summary>
        /// <returns></returns>
        public override XmlSerializeDriver GetXmlDriver()
        {
            return myDriverInstance;
        }

        /// <summary>
        /// Get/Set the GUID
        /// </summary>
        public string GUID
        {
            get { return myGUID; }
            set { myGUID = value; }
        }
    }

    internal class MaterialXMLKeyDriver : XmlSerializeDriver
    {
        /// <summary>
        /// Obtain the Nodename
        /// </summary>
        public override string GetNodeName()
        {
            // The node name is distinct from the material's own name, so a key reference and a
            // full material definition are told apart in the same file.
            return "MaterialXMLKey";
        }

        /// <summary>
        /// Create Instance
        /// </summary>
        public override XmlSerializableObject CreateObjectInstance()
        {
            return new MaterialXMLKey();
        }

        /// <summary>
        /// Set Object Value
        /// </summary>
        /// <param name="theObject"></param>
        /// <param name="theValues"></param>
        public override bool SetObjectValues(XmlSerializableObject theObject, Dictionary<string, string> theValues)
        {
            bool bRetVal = false;
            MaterialXMLKey aMaterialKey = theObject as MaterialXMLKey;

            if (null != aMaterialKey)
            {
                // The element key here is "Guid", not "GUID" as the material driver uses; the two
                // spellings must stay as they are to match existing files. A missing key throws
                // KeyNotFoundException.
                aMaterialKey.GUID = base.ParseStringValue(theValues["Guid"]);
                bRetVal = true;
            }

            return bRetVal;
        }

        /// <summary>
        /// Get Object Values
        /// </summary>
        /// <param name="theObject"></param>
        /// <param name="theValues"></param>
        public override bool GetObjectValues(XmlSerializableObject theObject, ref Dictionary<string, object> theValues)
        {
            bool bRetVal = false;
            // The caller's dictionary is always replaced, so on a wrong object type it is returned
            // empty.
            theValues = new Dictionary<string, object>();

            MaterialXMLKey aMaterialKey = theObject as MaterialXMLKey;
            if (null != aMaterialKey)
            {
                theValues.Add("Guid", aMaterialKey.GUID);
                bRetVal = true;
            }

            return bRetVal;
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
            // A key has no children, so an empty list is always returned.
            return new List<XmlSerializableObject>();
        }
    }
}
