/*
 * Root object of the tool XML model; every instance returns one shared, static ToolXmlModelDriver.
 */
using GALDELIO.Core.Utility.Xml;

namespace GALDELIO.Core.ToolLibrary.Xml
{
	internal class ToolXmlModelObject : XmlSerializableObject
	{
		private static readonly ToolXmlModelDriver myDriverInstance = new ToolXmlModelDriver();

		public override XmlSerializeDriver GetXmlDriver()
		{
			return myDriverInstance;
		}
	}
}
