using System;
using GALDELIO.Core.Utility.Xml;

namespace GALDELIO.Core.ToolLibrary
{
    public class PritalioValidatorXmlDriver : ToolValidatorXmlDriver
    {
        public override String GetNodeName()
        {
            return "PritalioValidator";
        }

        public override XmlSerializableObject CreateObjectInstance()
        {
            return new PritalioValidator();
        }
    }
}
