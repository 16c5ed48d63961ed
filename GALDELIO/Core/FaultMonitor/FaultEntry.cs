//-----------------------------------------------------------------------------

using System;
using System.Xml;

using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.Utility;

//-----------------------------------------------------------------------------

namespace GALDELIO.Core.FaultMonitor
{
    /// <summary>
    /// Fault entry structure for fault monitor
    /// </summary>
    public class FaultEntry
    {
        /// <summary>
        /// Public mutable fields hold one fault record. The constructors and toXml read and write
        /// them directly, so any code holding an entry can change what it serializes.
        /// </summary>
        public long ClientID;
        public string ClientDescription;
        public long UnitID;
        public string UnitDescription;
        public long FaultID;
        public InfoType FaultType;
        /// <summary>
        /// FaultTime is kept as a string and toXml writes it unchanged, so its format is whatever
        /// the caller stored.
        /// </summary>
        public string FaultTime;
        public Result FaultCode;
        public string FaultDescription;
        public bool IsAccepted;
        /// <summary>
        /// AcceptTime, like FaultTime, is a plain string with no parsing or checking here.
        /// </summary>
        public string AcceptTime;
        public bool IsVisible;

        /// <summary>
        /// Fixed XML element names, one per instance field plus NodesName and NodeName. toXml takes
        /// its element names from these statics, so reassigning one changes the XML of every entry
        /// written afterwards.
        /// </summary>
        public static string NodesName;
        public static string NodeName;
        public static string ClientIDName;
        public static string ClientDescriptionName;
        public static string UnitIDName;
        public static string UnitDescriptionName;
        public static string FaultIDName;
        public static string FaultTypeName;
        public static string FaultTimeName;
        public static string FaultCodeName;
        public static string FaultDescriptionName;
        public static string IsAcceptedName;
        public static string AcceptTimeName;
        public static string IsVisibleName;

        /// <summary>
        /// Display texts for the same fields, looked up through TranslationController.tr in the
        /// static constructor. A static constructor runs only once, so a later change of language
        /// is not picked up unless these fields are reassigned.
        /// </summary>
        public static string ClientIDNameTranslated;
        public static string ClientDescriptionNameTranslated;
        public static string UnitIDNameTranslated;
        public static string UnitDescriptionNameTranslated;
        public static string FaultIDNameTranslated;
        public static string FaultTypeNameTranslated;
        public static string FaultTimeNameTranslated;
        public static string FaultCodeNameTranslated;
        public static string FaultDescriptionNameTranslated;
        public static string IsAcceptedNameTranslated;
        public static string AcceptTimeNameTranslated;
        public static string IsVisibleNameTranslated;

        /// <summary>
        /// Runs once, before the first instance is created or any static member is used, and fills
        /// both sets of names.
        /// </summary>
        static FaultEntry()
        {
            NodesName = "Nodes";
            NodeName = "Node";
            ClientIDName = "ClientID";
            ClientDescriptionName = "ClientDescription";
            UnitIDName = "UnitID";
            UnitDescriptionName = "UnitDescription";
            // The element name for FaultID is "ID", not "FaultID", while its translation key below
            // is "Fault ID". Element names and translation keys therefore do not always match.
            FaultIDName = "ID";
            FaultTypeName = "Type";
            FaultTimeName = "Time";
            FaultCodeName = "Code";
            FaultDescriptionName = "Description";
            IsAcceptedName = "IsAccepted";
            AcceptTimeName = "AcceptTime";
            IsVisibleName = "IsVisible";

            // Every lookup passes the same context string, so all these texts come from one
            // translation context.
            ClientIDNameTranslated = TranslationController.tr("ClientID", "GALDELIO.Core.FaultMonitor.FaultMonitorView");
            ClientDescriptionNameTranslated = TranslationController.tr("ClientDescription", "GALDELIO.Core.FaultMonitor.FaultMonitorView");
            UnitIDNameTranslated = TranslationController.tr("UnitID", "GALDELIO.Core.FaultMonitor.FaultMonitorView");
            UnitDescriptionNameTranslated = TranslationController.tr("UnitDescription", "GALDELIO.Core.FaultMonitor.FaultMonitorView");
            FaultIDNameTranslated = TranslationController.tr("Fault ID", "GALDELIO.Core.FaultMonitor.FaultMonitorView");
            FaultTypeNameTranslated = TranslationController.tr("Type", "GALDELIO.Core.FaultMonitor.FaultMonitorView");
            FaultTimeNameTranslated = TranslationController.tr("Time", "GALDELIO.Core.FaultMonitor.FaultMonitorView");
            FaultCodeNameTranslated = TranslationController.tr("Code", "GALDELIO.Core.FaultMonitor.FaultMonitorView");
            FaultDescriptionNameTranslated = TranslationController.tr("Description", "GALDELIO.Core.FaultMonitor.FaultMonitorView");
            IsAcceptedNameTranslated = TranslationController.tr("Accepted", "GALDELIO.Core.FaultMonitor.FaultMonitorView");
            AcceptTimeNameTranslated = TranslationController.tr("Accept Time", "GALDELIO.Core.FaultMonitor.FaultMonitorView");
            IsVisibleNameTranslated = TranslationController.tr("Visible", "GALDELIO.Core.FaultMonitor.FaultMonitorView");

        }

        /// <summary>
        /// Standard Constructor
        /// </summary>
        public FaultEntry()
        {
            // ClientDescription and UnitDescription are not assigned here and stay null. toXml
            // still writes them as empty elements, because string.Format renders a null argument
            // as an empty string.
            this.ClientID = 0;
            this.UnitID = 0;
            this.FaultID = 0;
            // The default type is the raw value 20 cast to InfoType, not the enum's zero value.
            // FaultCode, by contrast, starts at 0.
            this.FaultType = (InfoType)20;
            this.FaultTime = string.Empty;
            this.FaultCode = 0;
            this.FaultDescription = string.Empty;
            this.IsAccepted = false;
            this.AcceptTime = string.Empty;
            // A default entry starts hidden and not accepted.
            this.IsVisible = false;
        }

        /// <summary>
        /// Extended Constructor
        /// </summary>
        public FaultEntry(
            long aClientID,
            string aClientDescription,
            long anUnitID,
            string anUnitDescription,
            long aFaultID,
            InfoType aFaultType,
            string aFaultTime,
            Result aFaultCode,
            string aFaultDescription,
            bool anIsAccepted,
            string anAcceptTime,
            bool anIsVisible)
        {
            // Values are stored as given, with no null or range checks.
            this.ClientID = aClientID;
            this.ClientDescription = aClientDescription;
            this.UnitID = anUnitID;
            this.UnitDescription = anUnitDescription;
            this.FaultID = aFaultID;
            this.FaultType = aFaultType;
            this.FaultTime = aFaultTime;
            this.FaultCode = aFaultCode;
            this.FaultDescription = aFaultDescription;
            this.IsAccepted = anIsAccepted;
            this.AcceptTime = anAcceptTime;
            this.IsVisible = anIsVisible;
        }

        /// <summary>
        /// Copy Constructor
        /// </summary>
        public FaultEntry (FaultEntry theSourceObject)
        {
            // With a null source no field is set, so the entry keeps the language defaults: 0,
            // null strings, false and FaultType 0. These differ from the standard constructor's
            // defaults, such as FaultType 20 and empty time strings.
            if (theSourceObject != null)
            {
                // String fields are assigned by reference. Because strings are immutable, later
                // reassignment of the source's fields does not affect this copy.
                this.ClientID = theSourceObject.ClientID;
                this.ClientDescription = theSourceObject.ClientDescription;
                this.UnitID = theSourceObject.UnitID;
                this.UnitDescription = theSourceObject.UnitDescription;
                this.FaultID = theSourceObject.FaultID;
                this.FaultType = theSourceObject.FaultType;
                this.FaultTime = theSourceObject.FaultTime;
                this.FaultCode = theSourceObject.FaultCode;
                this.FaultDescription = theSourceObject.FaultDescription;
                this.IsAccepted = theSourceObject.IsAccepted;
                this.AcceptTime = theSourceObject.AcceptTime;
                this.IsVisible = theSourceObject.IsVisible;
            }
        }
        
        /// <summary>
        /// Writes all necessary attributes and members to a xmlNode and returns this Node
        /// </summary>
        public XmlNode toXml(ref XmlDataDocument theDocument)
        {
            // The element is created by theDocument but not appended to it, so the caller decides
            // where the returned node goes. The empty namespace URI places every element in no
            // namespace.
            XmlNode lNode = theDocument.CreateNode(XmlNodeType.Element, NodeName, "");

            // Element names are the fixed names (ClientIDName, FaultIDName, ...) that reading the
            // file looks for, whatever language is active.
            XmlNode lClientIDNode = theDocument.CreateNode(XmlNodeType.Element, ClientIDName, "");
            // Children are appended in a fixed order: ClientID, ClientDescription, UnitID,
            // UnitDescription, ID, Type, Time, Code, Description, IsAccepted, AcceptTime,
            // IsVisible. For example, a ClientID of 42 becomes a ClientID element with the text
            // "42".
            lClientIDNode.InnerText = string.Format("{0}", this.ClientID);
            lNode.AppendChild(lClientIDNode);

            XmlNode lClientDescriptionNode = theDocument.CreateNode(XmlNodeType.Element, ClientDescriptionName, "");
            lClientDescriptionNode.InnerText = string.Format("{0}", this.ClientDescription);
            lNode.AppendChild(lClientDescriptionNode);

            XmlNode lUnitIDNode = theDocument.CreateNode(XmlNodeType.Element, UnitIDName, "");
            lUnitIDNode.InnerText = string.Format("{0}", this.UnitID);
            lNode.AppendChild(lUnitIDNode);

            XmlNode lUnitDescriptionNode = theDocument.CreateNode(XmlNodeType.Element, UnitDescriptionName, "");
            lUnitDescriptionNode.InnerText = string.Format("{0}", this.UnitDescription);
            lNode.AppendChild(lUnitDescriptionNode);

            XmlNode lFaultIDNode = theDocument.CreateNode(XmlNodeType.Element, FaultIDName, "");
            lFaultIDNode.InnerText = string.Format("{0}", this.FaultID);
            lNode.AppendChild(lFaultIDNode);

            XmlNode lFaultTypeNode = theDocument.CreateNode(XmlNodeType.Element, FaultTypeName, "");
            // The type is written as its integer value, which is what reading the file parses.
            lFaultTypeNode.InnerText = string.Format("{0}", (int)this.FaultType);
            // If FaultType holds the value 20, as after the standard constructor, the Type element
            // gets the text "20".
            lNode.AppendChild(lFaultTypeNode);

            XmlNode lFaultTimeNode = theDocument.CreateNode(XmlNodeType.Element, FaultTimeName, "");
            lFaultTimeNode.InnerText = string.Format("{0}", this.FaultTime);
            lNode.AppendChild(lFaultTimeNode);

            XmlNode lFaultCodeNode = theDocument.CreateNode(XmlNodeType.Element, FaultCodeName, "");
            // Written the same way as FaultType: the integer value of the Result.
            lFaultCodeNode.InnerText = string.Format("{0}", (int)this.FaultCode);
            lNode.AppendChild(lFaultCodeNode);

            XmlNode lFaultDescriptionNode = theDocument.CreateNode(XmlNodeType.Element, FaultDescriptionName, "");
            lFaultDescriptionNode.InnerText = string.Format("{0}", this.FaultDescription);
            lNode.AppendChild(lFaultDescriptionNode);

            XmlNode lIsAcceptedNode = theDocument.CreateNode(XmlNodeType.Element, IsAcceptedName, "");
            // Boolean formatting gives "True" for true and "False" for false, and that text is
            // written as-is.
            lIsAcceptedNode.InnerText = string.Format("{0}", this.IsAccepted);
            lNode.AppendChild(lIsAcceptedNode);

            XmlNode lAcceptTimeNode = theDocument.CreateNode(XmlNodeType.Element, AcceptTimeName, "");
            lAcceptTimeNode.InnerText = string.Format("{0}", this.AcceptTime);
            lNode.AppendChild(lAcceptTimeNode);

            XmlNode lIsVisibleNode = theDocument.CreateNode(XmlNodeType.Element, IsVisibleName, "");
            // IsVisible is written the same way as IsAccepted, so a default entry produces "False"
            // here.
            lIsVisibleNode.InnerText = string.Format("{0}", this.IsVisible);
            lNode.AppendChild(lIsVisibleNode);

            // The returned node holds twelve child elements, one per instance field, and no
            // attributes.
            return lNode;
        }
    }
}
