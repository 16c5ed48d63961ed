/*
 * Maps a tool set entry, a class id with a quantity, to and from an XML node named ToolSetItem.
 * Every node returns one shared static driver, which writes both values into a dictionary and
 * reads them back from string values.
 */
using GALDELIO.Core.Utility.Xml;

namespace GALDELIO.Core.ToolLibrary.Xml
{
	class PritalioToolSetNode : XmlSerializableObject
	{
		private static readonly PritalioToolSetNodeDriver myDriverInstance =
			new PritalioToolSetNodeDriver();
		private string myClassId;
		private int myQuantity;

		public string ClassId
		{
			get { return myClassId;}
			set { myClassId = value; }
		}

		public int Quantity
		{
			get { return myQuantity;}
			set { myQuantity = value; }
		}

		public override XmlSerializeDriver GetXmlDriver()
		{
			return myDriverInstance;
		}
	}

	class PritalioToolSetNodeDriver : XmlSerializeDriver
	{
		public override string GetNodeName()
		{
			return "ToolSetItem";
		}

		public override XmlSerializableObject CreateObjectInstance()
		{
			return new PritalioToolSetNode();
		}

		public override bool GetObjectValues
				(XmlSerializableObject theObject, 
				 ref System.Collections.Generic.Dictionary<string, object> theValues)
		{
			bool retValue = false;
			// Replaces the caller's dictionary, so for an object that is not a PritalioToolSetNode
			// the caller gets an empty dictionary and false.
			theValues = new System.Collections.Generic.Dictionary<string, object>();
			PritalioToolSetNode curObject = theObject as PritalioToolSetNode;
			if (curObject != null)
			{
				theValues.Add ("ClassId", curObject.ClassId);
				theValues.Add ("Quantity", curObject.Quantity);

				retValue = true;
			}
			return retValue;
		}

		public override bool SetObjectValues
				(XmlSerializableObject theObject, 
				 System.Collections.Generic.Dictionary<string, string> theValues)
		{
			bool retValue = false;
			PritalioToolSetNode curObject = theObject as PritalioToolSetNode;
			if (curObject != null)
			{
				// A missing ClassId or Quantity key makes the dictionary indexer throw
				// KeyNotFoundException instead of returning false.
				curObject.ClassId = 
					base.ParseStringValue (theValues["ClassId"]);
				curObject.Quantity = 
					base.ParseIntValue (theValues["Quantity"]);

				retValue = true;
			}
			return retValue;
		}
	}
}
