/*
 * Converts a ToolValidator's property name, three double limits and three activity flags to and
 * from named values for the XML serializer. SetObjectValues reads them from a string dictionary
 * through the inherited parsers, and GetObjectValues fills a fresh dictionary with the raw values
 * under the same seven keys. The validator has no children, and each concrete subclass passes
 * itself to Register when constructed.
 */
using System;
using System.Collections.Generic;

namespace GALDELIO.Core.ToolLibrary
{
	public abstract class ToolValidatorXmlDriver : Utility.Xml.XmlSerializeDriver
	{
		public override Boolean SetObjectValues(Utility.Xml.XmlSerializableObject theObject, Dictionary<String, String> theValues)
		{
			Boolean answer;
			answer = false;
			ToolValidator myValidator = theObject as ToolValidator;
			if (myValidator != null)
			{
				// Indexing throws KeyNotFoundException if any of the seven keys is missing, while
				// an object that is not a ToolValidator returns false untouched.
				myValidator.PropertyName = ParseStringValue(theValues["PropertyName"]);
				myValidator.MinimumValue = ParseDoubleValue(theValues["MinimumValue"]);
				myValidator.MaximumValue = ParseDoubleValue(theValues["MaximumValue"]);
				myValidator.DefaultValue = ParseDoubleValue(theValues["DefaultValue"]);
				myValidator.MinimumActive = ParseBoolValue(theValues["MinimumActive"]);
				myValidator.MaximumActive = ParseBoolValue(theValues["MaximumActive"]);
				myValidator.DefaultActive = ParseBoolValue(theValues["DefaultActive"]);

				answer = true;
			}
			return answer;
		}

		public override Boolean GetObjectValues(Utility.Xml.XmlSerializableObject theObject, ref Dictionary<String, object> theValues)
		{
			Boolean answer = false;
			// The caller's dictionary is replaced, so it comes back empty, not null, when the
			// object is not a ToolValidator.
			theValues = new Dictionary<String, object>();

			ToolValidator myValidator = theObject as ToolValidator;
			if (myValidator != null)
			{
				theValues.Add("PropertyName", myValidator.PropertyName);
				theValues.Add("MinimumValue", myValidator.MinimumValue);
				theValues.Add("MaximumValue", myValidator.MaximumValue);
				theValues.Add("DefaultValue", myValidator.DefaultValue);
				theValues.Add("MinimumActive", myValidator.MinimumActive);
				theValues.Add("MaximumActive", myValidator.MaximumActive);
				theValues.Add("DefaultActive", myValidator.DefaultActive);

				answer = true;
			}
			return answer;
		}

		public override void InstallChild(Utility.Xml.XmlSerializableObject theObject, Utility.Xml.XmlSerializableObject theChild)
		{
			/* nothing to do here */
		}

		public override List<Utility.Xml.XmlSerializableObject> ObtainChildren(Utility.Xml.XmlSerializableObject theObject)
		{
			return new List<Utility.Xml.XmlSerializableObject>();
		}

		protected ToolValidatorXmlDriver()
		{
			Register(this);
		}
	}
}
