using GALDELIO.Core.Client.IContracts.Enumerations.Mode;
using GALDELIO.Core.Utility.Xml;

namespace GALDELIO.Core.ToolLibrary
{
    /// <summary>
    /// ToolTask XML Key
    /// </summary>
    public class ToolTaskXMLKey : XmlSerializableObject
    {
        private static readonly ToolTaskXMLKeyDriver myDriverInstance = new ToolTaskXMLKeyDriver();

        /// <summary>
        /// Identifier strings start empty rather than null, so a default-constructed key never
        /// exposes null ids.
        /// </summary>
        private string myClassID = "", myMaterialGUID = "";
        /// <summary>
        /// The spindle type starts as the enum's zero value and the diameter as 0.0 until they are
        /// set through the constructor or the properties.
        /// </summary>
        private SpindleType mySpindleType = default(SpindleType);
        private double myDiameter = 0.0;

        /// <summary>
        /// Default constructor
        /// </summary>
        public ToolTaskXMLKey()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="theClassId"></param>
        /// <param name="theMaterialGUID"></param>
        /// <param name="theSpindleType"></param>
        /// <param name="theDiameter"></param>
        public ToolTaskXMLKey(string theClassId, string theMaterialGUID, SpindleType theSpindleType, double theDiameter)
        {
            // All four values together identify one tool task: the class, the material GUID, the
            // spindle type and the diameter.
            myClassID = theClassId;
            myMaterialGUID = theMaterialGUID;
            mySpindleType = theSpindleType;
            myDiameter = theDiameter;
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
        /// Get/Set the ClassID
        /// </summary>
        public string ClassID
        {
            get { return myClassID; }
            set { myClassID = value; }
        }

        /// <summary>
        /// Get/Set the Material GUID
        /// </summary>
        public string MaterialGUID
        {
            get { return myMaterialGUID; }
            set { myMaterialGUID = value; }
        }

        /// <summary>
        /// Get/Set the Spindle Type
        /// </summary>
        public SpindleType SpindleType
        {
            get { return mySpindleType; }
            set { mySpindleType = value; }
        }

        /// <summary>
        /// Get/Set the Diameter
        /// </summary>
        public double Diameter
        {
            get { return myDiameter; }
            set { myDiameter = value; }
        }
    }

}
