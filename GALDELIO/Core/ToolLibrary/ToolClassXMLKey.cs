using GALDELIO.Core.Utility.Xml;

namespace GALDELIO.Core.ToolLibrary
{
    /// <summary>
    /// id for the toolclasses in the library
    /// </summary>
    public class ToolClassXMLKey : XmlSerializableObject
    {
        /// <summary>
        /// XML driver
        /// </summary>
        private static readonly ToolClassXMLKeyDriver myDriverInstance;
        /// <summary>
        /// string id
        /// </summary>
        private string myClassID;
        /// <summary>
        /// return driver instance
        /// </summary>
        /// <returns></returns>
        public override XmlSerializeDriver GetXmlDriver()
        {
            // One shared driver serves every key instance.
            return myDriverInstance;
        }
        /// <summary>
        /// id of the toolclass
        /// </summary>
        public string ClassID
        {
            get
            {
                return myClassID;
            }
            set
            {
                myClassID = value;
            }
        }
        /// <summary>
        /// customized constructor
        /// </summary>
        public ToolClassXMLKey()
        {
            // The default constructor starts with an empty ID rather than null so a fresh key can
            // be written out without a null value.
            ClassID = "";
        }
        /// <summary>
        /// customized constructor
        /// </summary>
        /// <param name="theClassId"></param>
        public ToolClassXMLKey(string theClassId)
        {
            // Stored as given, so this constructor can leave the ID null.
            myClassID = theClassId;
        }
        /// <summary>
        /// constructor to create driver instance
        /// </summary>
        static ToolClassXMLKey()
        {
            // Created once, before first use of the type, so GetXmlDriver never returns null.
            myDriverInstance = new ToolClassXMLKeyDriver();
        }
    }
}
