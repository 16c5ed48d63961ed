using GALDELIO.Core.Utility.Xml;

namespace GALDELIO.Core.ToolLibrary
{
	/// <summary>
	/// This class implements object-specific methods for serializing a XmlDriver object to an XmlDocument
	/// node and deserializing it back again (hence the name XmlDriver). This is a per-class concept in 
	/// XML serialization for the GALDELIO-application framework wherein you customize and configure the serialization
	/// and deserialization behaviors of a class.
	/// Note that the public constructor and the object itself MUST keep their very own thread-safety!
	/// </summary>
	public class DefaultParameterSetXmlDriver : ParameterSetXmlDriver
	{

		public override string GetNodeName()
		{
			// A distinct node name lets default sets be written and read apart from plain
			// ParameterSet nodes.
			return "DefaultParameterSet";
		}


		public override XmlSerializableObject CreateObjectInstance()
		{
			// Reading and writing of values is inherited; the base methods act only on objects
			// that are a ParameterSet.
			return new DefaultParameterSet();
		}


	}
}
