using System.Collections.Generic;
using GALDELIO.Core.Utility.Xml;

namespace GALDELIO.Core.ToolLibrary
{
    /// <summary>
    /// handles xml serialization of the toolclass id
    /// </summary>
    internal class ToolClassXMLKeyDriver : XmlSerializeDriver
    {
        /// <summary>
        /// return node name "ToolClassId"
        /// </summary>
        /// <returns></returns>
        public override string GetNodeName()
        {
            // Element name written and matched for a key; renaming it makes existing files
            // unreadable.
            return "ToolClassId";
        }
        /// <summary>
        /// create XMLKey instance
        /// </summary>
        /// <returns></returns>
        public override XmlSerializableObject CreateObjectInstance()
        {
            return new ToolClassXMLKey();
        }
        /// <summary>
        /// store the classid
        /// </summary>
        /// <param name="theObject"></param>
        /// <param name="theValues"></param>
        /// <returns></returns>
        public override bool SetObjectValues(XmlSerializableObject theObject, Dictionary<string, string> theValues)
        {
            bool isOK = false;

            var aValue = theObject as ToolClassXMLKey;
            if (aValue != null)
            {
                // The attribute name is "ClassID" here but "ClassId" on a tool class node; the two
                // spellings are separate and each must stay as is. A missing attribute throws
                // KeyNotFoundException.
                aValue.ClassID = ParseStringValue(theValues["ClassID"]);
                isOK = true;
            }

            return isOK;
        }

        /// <summary>
        /// get values of the xmlkey
        /// </summary>
        /// <param name="theObject"></param>
        /// <param name="theValues"></param>
        /// <returns></returns>
        public override bool GetObjectValues(XmlSerializableObject theObject, ref Dictionary<string, object> theValues)
        {
            bool isOK = false;

            // Always replaced with a fresh dictionary, so on a false result the caller gets an
            // empty one.
            theValues = new Dictionary<string, object>();

            var aValue = theObject as ToolClassXMLKey;

            if (aValue != null)
            {
                // Must use the same "ClassID" key that SetObjectValues reads.
                theValues.Add("ClassID", aValue.ClassID);
                isOK = true;
            }

            return isOK;
        }
        /// <summary>
        /// has no children so nothing to do
        /// </summary>
        /// <param name="theObject"></param>
        /// <param name="theChild"></param>
        public override void InstallChild(XmlSerializableObject theObject, XmlSerializableObject theChild)
        {
        }
        /// <summary>
        /// no children
        /// </summary>
        /// <param name="theObject"></param>
        /// <returns></returns>
        public override List<XmlSerializableObject> ObtainChildren(XmlSerializableObject theObject)
        {
            // A new empty list each call so callers may modify it without sharing state.
            return new List<XmlSerializableObject>();
        }
    }
}
