/*
 * Maps a ToolClass to and from an XML element named "Class" for the XmlSerializeDriver framework.
 * SetObjectValues and InstallChild fill a new ToolClass from string attribute values and child
 * objects. GetObjectValues and ObtainChildren hand the same attributes and children back out. The
 * attribute keys in SetObjectValues and GetObjectValues together form the stored format, so
 * renaming or adding a key in one requires the same change in the other.
 */
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.Utility.Xml;
using System;
using System.Xml.Serialization;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms.Design;
using System.Windows.Forms;

namespace GALDELIO.Core.ToolLibrary
{
    /// <summary>
    /// XML serialization driver for the tool library
    /// </summary>
    public class ToolClassXmlDriver : XmlSerializeDriver
    {
        /// <summary>
        /// return node name "Class"
        /// </summary>
        /// <returns></returns>
        public override string GetNodeName()
        {
            // Element name that identifies a tool class node, distinct from the "ToolClassId" name
            // used for bare class IDs.
            return "Class";
        }
        /// <summary>
        /// create toolclass instance
        /// </summary>
        /// <returns></returns>
        public override XmlSerializableObject CreateObjectInstance()
        {
            // Returns a ToolClass with its constructor defaults, which SetObjectValues and
            // InstallChild then fill in.
            return new ToolClass();
        }
        /// <summary>
        /// sett attribute infos to the class
        /// </summary>
        /// <param name="theObject"></param>
        /// <param name="theValues"></param>
        /// <returns></returns>
        public override bool SetObjectValues(XmlSerializableObject theObject, Dictionary<string, string> theValues)
        {
            // Stays false when theObject is not a ToolClass, and in that case no property is
            // touched.
            bool aResult = false;

            var aToolClassValue = theObject as ToolClass;

            if (aToolClassValue != null)
            {
                // Every key read below must be present in theValues, because the Dictionary
                // indexer throws KeyNotFoundException for a missing one; keys are case-sensitive,
                // so "ClassId" here must match the key written by GetObjectValues.
                aToolClassValue.ClassID = ParseStringValue(theValues["ClassId"]);
                aToolClassValue.Color = ParseColorValue(theValues["Color"]);
                aToolClassValue.DiameterMax = ParseDoubleValue(theValues["DiameterMax"]);
                aToolClassValue.DiameterMin = ParseDoubleValue(theValues["DiameterMin"]);
                aToolClassValue.DiameterStep = ParseDoubleValue(theValues["DiameterStep"]);
                aToolClassValue.Name = ParseStringValue(theValues["Name"]);
                aToolClassValue.Description = ParseStringValue(theValues["Description"]);
                aToolClassValue.FluteLength = ParseDoubleValue(theValues["FluteLength"]);
                aToolClassValue.ToolLength = ParseDoubleValue(theValues["ToolLength"]);
                // Enums are stored as integers and the cast does no range check, so a stored 7
                // becomes (ToolShapeType)7 even if no member has that value.
                aToolClassValue.ShapeAngle = (ToolShapeType)ParseIntValue(theValues["ShapeAngle"]);
                aToolClassValue.Type = (ToolType)ParseIntValue(theValues["Type"]);
                aToolClassValue.IconID = ParseStringValue(theValues["IconID"]);
                aToolClassValue.Custom = ParseBoolValue(theValues["Custom"]);
                aToolClassValue.Available = ParseBoolValue(theValues["Available"]);
                aToolClassValue.ThresholdLifeCycle_AdjustmentIncrease = ParseDoubleValue(theValues["ThresholdLifeCycle_AdjustmentIncrease"]);
                aToolClassValue.AdjustmentIncrease_Step = ParseDoubleValue(theValues["AdjustmentIncrease_Step"]);

                aResult = true;
            }

            return aResult;
        }

        /// <summary>
        /// get the attributes values of the class
        /// </summary>
        /// <param name="theObject"></param>
        /// <param name="theValues"></param>
        /// <returns></returns>
        public override bool GetObjectValues(XmlSerializableObject theObject, ref Dictionary<string, object> theValues)
        {
            bool aResult = false;

            // A new dictionary replaces the caller's before the type check, so a caller passing a
            // non-ToolClass gets back an empty dictionary and false.
            theValues = new Dictionary<string, object>();

            var aToolClassValue = theObject as ToolClass;

            if (aToolClassValue != null)
            {
                theValues.Add("ClassId", aToolClassValue.ClassID);
                theValues.Add("Color", aToolClassValue.Color);
                theValues.Add("DiameterMax", aToolClassValue.DiameterMax);
                theValues.Add("DiameterMin", aToolClassValue.DiameterMin);
                theValues.Add("DiameterStep", aToolClassValue.DiameterStep);
                theValues.Add("Name", aToolClassValue.Name);
                theValues.Add("Description", aToolClassValue.Description);
                theValues.Add("FluteLength", aToolClassValue.FluteLength);
                theValues.Add("ToolLength", aToolClassValue.ToolLength);
                // Enums are written as their integer values to match the ParseIntValue casts in
                // SetObjectValues.
                theValues.Add("ShapeAngle", (int)aToolClassValue.ShapeAngle);
                theValues.Add("Type", (int)aToolClassValue.Type);
                theValues.Add("IconID", aToolClassValue.IconID);
                theValues.Add("Custom", aToolClassValue.Custom);
                theValues.Add("Available", aToolClassValue.Available);
                theValues.Add("ThresholdLifeCycle_AdjustmentIncrease", aToolClassValue.ThresholdLifeCycle_AdjustmentIncrease);
                theValues.Add("AdjustmentIncrease_Step", aToolClassValue.AdjustmentIncrease_Step);

                aResult = true;
            }

            return aResult;
        }
        /// <summary>
        /// add child objects to the class - e.g parameter sets
        /// </summary>
        /// <param name="theObject"></param>
        /// <param name="theChild"></param>
        public override void InstallChild(XmlSerializableObject theObject, XmlSerializableObject theChild)
        {
            var aToolClass = theObject as ToolClass;
            if (aToolClass == null)
                return;

            // This is an exact type comparison, so a subclass of ParameterSet or
            // DefaultParameterSet matches neither branch, and any other child type is silently
            // ignored.
            var aType = theChild.GetType();
            if (aType == typeof(ParameterSet))
            {
                aToolClass.ParameterSets.Add(theChild as ParameterSet);
            }
            else if (aType == typeof(DefaultParameterSet))
            {
                // Only one default set is kept; a later DefaultParameterSet child replaces an
                // earlier one.
                aToolClass.DefaultParameterSet = theChild as DefaultParameterSet;
            }
        }
        /// <summary>
        /// obtain all child objects of the class
        /// </summary>
        /// <param name="theObject"></param>
        /// <returns></returns>
        public override List<XmlSerializableObject> ObtainChildren(XmlSerializableObject theObject)
        {
            var aChildren = new List<XmlSerializableObject>();

            var aToolClass = theObject as ToolClass;
            if (aToolClass != null)
            {
                // A null default set is left out, so it is emitted only when present.
                if (aToolClass.DefaultParameterSet != null)
                {
                    aChildren.Add(aToolClass.DefaultParameterSet);
                }

                // Parameter sets follow the default set in their list order.
                foreach (var aSet in aToolClass.ParameterSets)
                {
                    aChildren.Add(aSet);
                }
            }

            // Empty when theObject is not a ToolClass.
            return aChildren;
        }
    }
}
