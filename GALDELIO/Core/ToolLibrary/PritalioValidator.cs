using GALDELIO.Core.Utility.Xml;

namespace GALDELIO.Core.ToolLibrary
{
    /// <summary>
    /// Range and default of one parameter of the Pritalio tools, read from the product catalog.
    /// </summary>
    internal class PritalioValidator : ToolValidator
    {
        private static readonly PritalioValidatorXmlDriver myDriverInstance = new PritalioValidatorXmlDriver();

        public override XmlSerializeDriver GetXmlDriver()
        {
            return myDriverInstance;
        }
    }
}
