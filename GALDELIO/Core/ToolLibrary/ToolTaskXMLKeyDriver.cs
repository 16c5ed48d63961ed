using System.Collections.Generic;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Utility.Xml;
using Mode = GALDELIO.Core.Client.IContracts.Enumerations.Mode;

namespace GALDELIO.Core.ToolLibrary
{
    /// <summary>
    /// Serialize driver for <see cref="ToolTaskXMLKey"/>
    /// </summary>
    internal class ToolTaskXMLKeyDriver : XmlSerializeDriver
    {
        #region implements XmlSerializeDriver

        /// <summary>
        /// Get the tag-identifier of this serialize driver
        /// </summary>
        /// <returns>Tag-identifier of serialize driver</returns>
        public override string GetNodeName() => "ToolTaskMachineState";

        /// <summary>
        /// Create an object instance
        /// </summary>
        /// <returns>Object instance</returns>
        public override XmlSerializableObject CreateObjectInstance() => new ToolTaskXMLKey();

        /// <summary>
        /// Assign the values of the dictionary to the object
        /// </summary>
        /// <param name="theObject">Object instance</param>
        /// <param name="theValues">Dictionary with all values</param>
        /// <returns>True, if succeeded</returns>
        public override bool SetObjectValues(XmlSerializableObject theObject, Dictionary<string, string> theValues)
		{
            bool retValue = false;

            // Only a ToolTaskXMLKey is filled in. Any other object is left untouched and the
            // method returns false.
            if (theObject is ToolTaskXMLKey turnOnOrBurlKey)
            {
                // The indexer throws KeyNotFoundException if any of the four keys is missing.
                // Values already assigned stay set, so the keys must match those written in
                // GetObjectValues.
                turnOnOrBurlKey.ClassID = ParseStringValue(theValues["ToolClassID"]);
                turnOnOrBurlKey.MaterialGUID = ParseStringValue(theValues["MaterialGUID"]);
                // SpindleType is stored as its integer value, so renumbering the enum changes the
                // meaning of already saved files.
                turnOnOrBurlKey.SpindleType = (Mode.SpindleType)ParseIntValue(theValues["SpindleType"]);
                turnOnOrBurlKey.Diameter = ParseDoubleValue(theValues["Diameter"]);
                retValue = true;
            }

            return retValue;
        }

        /// <summary>
        /// Get all values of an object as a dictionary
        /// </summary>
        /// <param name="theObject">Object instance</param>
        /// <param name="theValues">Dictionary, where all values will be added</param>
        /// <returns>True, if succeeded</returns>
        public override bool GetObjectValues(XmlSerializableObject theObject, ref Dictionary<string, object> theValues)
		{
            bool retValue = false;

            // The caller's dictionary is always replaced. When the object is not a ToolTaskXMLKey,
            // the caller gets an empty dictionary together with false.
            theValues = new Dictionary<string, object>();

            if (theObject is ToolTaskXMLKey turnOnOrBurlKey)
            {
                theValues.Add("ToolClassID", turnOnOrBurlKey.ClassID);
                theValues.Add("MaterialGUID", turnOnOrBurlKey.MaterialGUID);
                // The enum is written as int so that SetObjectValues can read it back with
                // ParseIntValue.
                theValues.Add("SpindleType", (int)turnOnOrBurlKey.SpindleType);
                theValues.Add("Diameter", turnOnOrBurlKey.Diameter);
                retValue = true;
            }

            return retValue;
        }

		/// <summary>
		/// Install the child object within its parent object
		/// </summary>
		/// <param name="theObject">Object instance</param>
		/// <param name="theChild">Child object instance</param>
		public override void InstallChild(XmlSerializableObject theObject, XmlSerializableObject theChild)
		{
		}

		/// <summary>
		/// Get a list with all children
		/// </summary>
		/// <param name="theObject">Object instance</param>
		/// <returns>List with all children</returns>
		public override List<XmlSerializableObject> ObtainChildren(XmlSerializableObject theObject)
			=> new List<XmlSerializableObject>();

		#endregion
	}
}
