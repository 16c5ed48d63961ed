/*
 * Maps a ToolInstance to and from the flat name-to-value dictionaries and child nodes used for
 * XML, with every key name taken from _ToolLibraryStrings. When reading, CreateObjectInstance
 * supplies an empty ToolInstance, SetObjectValues fills its scalar fields, and InstallChild
 * attaches each child node. When writing, GetObjectValues and ObtainChildren produce the matching
 * values and child keys, so a saved instance reads back with the same fields. Every method checks
 * that the object is a ToolInstance; for any other type it returns false or an empty list, or does
 * nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Xml;

namespace GALDELIO.Core.ToolLibrary
{
    public class ToolInstanceXmlDriver : XmlSerializeDriver
    {
        public override string GetNodeName()
        {
            return _ToolLibraryStrings.ToolLibraryXMLNameToolInstance;
        }

        /// <summary>
        /// Creates a new instance of a ToolInstance object, used to provide XmlHelper a new instance - for example while reading xml information
        /// </summary>
        /// <returns>The new objects</returns>

        public override XmlSerializableObject CreateObjectInstance()
        {
            return new ToolInstance();
        }

        /// <summary>
        /// Set own member objects with the given values
        /// </summary>
        /// <param name="theObject">Current object</param>
        /// <param name="theValues">Values to set</param>
        /// <returns>True if successful</returns>

        public override bool SetObjectValues(XmlSerializableObject theObject, Dictionary<string, string> theValues)
        {
            // The as cast yields null for any other type, so the method returns false and changes
            // nothing.
            ToolInstance aInstance = theObject as ToolInstance;
            if (aInstance != null)
            {
                // GUID, LifeCycle and OffsetOnRamp are read with the dictionary indexer, so if any
                // of these keys is absent the indexer throws KeyNotFoundException and the object
                // stays partly filled.
                aInstance.GUID = ParseStringValue(theValues[_ToolLibraryStrings.ToolLibraryXMLNameToolInstanceGuid]);
                aInstance.LifeCycle = ParseDoubleValue(theValues[_ToolLibraryStrings.ToolLibraryXMLNameToolInstanceLifeCycle]);
                aInstance.OffsetOnRamp = ParseDoubleValue(theValues[_ToolLibraryStrings.ToolLibraryXMLNameToolInstanceOffsetOnRamp]);
                // Description and MachineID are optional, so XML without them still loads and
                // these fields are set to an empty string instead of keeping earlier values.
                if (theValues.ContainsKey(_ToolLibraryStrings.ToolLibraryXMLNameToolInstanceDescription))
                    aInstance.Description = theValues[_ToolLibraryStrings.ToolLibraryXMLNameToolInstanceDescription];
                else
                    aInstance.Description = string.Empty;

                if (theValues.ContainsKey(_ToolLibraryStrings.ToolLibraryXMLNameMachineID))
                    aInstance.MachineID = theValues[_ToolLibraryStrings.ToolLibraryXMLNameMachineID];
                else
                    aInstance.MachineID = string.Empty;
                
                return true;
            }
            return false;
        }

        /// <summary>
        /// Retrieve own member object values
        /// </summary>
        /// <param name="theObject">Current object</param>
        /// <param name="theValues">Retrieved object values</param>
        /// <returns>True if successful</returns>

        public override bool GetObjectValues(XmlSerializableObject theObject, ref Dictionary<string, object> theValues)
        {
            ToolInstance aInstance = theObject as ToolInstance;
            if (aInstance != null)
            {
                // first create (or empty) the dictionary
                theValues = new Dictionary<string, object>();
                // now fill the dictionary with the information from the given object
                theValues.Add(_ToolLibraryStrings.ToolLibraryXMLNameToolInstanceGuid, aInstance.GUID);
                // LifeCycle and OffsetOnRamp are stored as boxed doubles; SetObjectValues parses
                // them back from strings.
                theValues.Add(_ToolLibraryStrings.ToolLibraryXMLNameToolInstanceLifeCycle, aInstance.LifeCycle);
                theValues.Add(_ToolLibraryStrings.ToolLibraryXMLNameToolInstanceOffsetOnRamp, aInstance.OffsetOnRamp);
                theValues.Add(_ToolLibraryStrings.ToolLibraryXMLNameToolInstanceDescription, aInstance.Description);
                theValues.Add(_ToolLibraryStrings.ToolLibraryXMLNameMachineID, aInstance.MachineID);
                return true;
            }
            return false;
        }

        public override void InstallChild(XmlSerializableObject theObject, XmlSerializableObject theChild)
        {
            ToolInstance aInstance = theObject as ToolInstance;
            if (aInstance != null)
            {
                // The child's runtime type must equal a key type exactly, so a subclass or any
                // other child type is ignored.
                Type aObjectType = theChild.GetType();
                if (aObjectType == typeof(ToolClassXMLKey))
                {
                    // A ToolClass is rebuilt from its key rather than storing the key, and a
                    // second ToolClass child would replace the first.
                    aInstance.ToolClass = new ToolClass(theChild as ToolClassXMLKey);
                }
                else if (aObjectType == typeof(ToolTaskXMLKey))
                {
                    // The current task is handled the same way, so only the last ToolTaskXMLKey
                    // child read is kept.
                    aInstance.CurrentToolTask = new ToolTask(theChild as ToolTaskXMLKey);
                }
            }
        }

        public override List<XmlSerializableObject> ObtainChildren(XmlSerializableObject theObject)
        {
            List<XmlSerializableObject> aResult = new List<XmlSerializableObject>();
            ToolInstance aInstance = theObject as ToolInstance;
            if (aInstance != null)
            {
                // Only keys are written, and they are the form InstallChild expects. A null
                // ToolClass or task is skipped, so the list holds zero, one or two entries.
                if (aInstance.ToolClass != null)
                    aResult.Add(aInstance.ToolClass.GetXMLKey());
                if (aInstance.CurrentToolTask != null)
                    aResult.Add(aInstance.CurrentToolTask.GetXMLKey());
            }
            return aResult;
        }
    }
}
