/*
 * Maps the root "ToolXmlModel" XML element onto the driver's Model. When reading, SetObjectValues
 * copies the ModelVersion value into the model, and InstallChild sorts each child into the tool
 * class, material or tool task list by its runtime type. When writing, GetObjectValues supplies
 * the version and ObtainChildren returns the children in a fixed order: tool classes, then
 * materials, then tool tasks.
 */
using System.Collections.Generic;

using GALDELIO.Core.Utility.Xml;

namespace GALDELIO.Core.ToolLibrary.Xml
{
	internal class ToolXmlModelDriver : XmlSerializeDriver
	{
		public override string GetNodeName()
		{
			return "ToolXmlModel";
		}

		public override XmlSerializableObject CreateObjectInstance()
		{
			return new ToolXmlModelObject();
		}

		public override bool SetObjectValues(XmlSerializableObject theObject, Dictionary<string, string> theValues)
		{
			var myObject = theObject as ToolXmlModelObject;

			if (myObject != null)
			{
				// The dictionary indexer throws KeyNotFoundException when the node has no
				// ModelVersion value.
				Model.ModelVersion = ParseVersionValue(theValues["ModelVersion"]);

				return true;
			}

			return false;
		}

		public override bool GetObjectValues(XmlSerializableObject theObject, ref Dictionary<string, object> theValues)
		{
			// A fresh dictionary is assigned before the type check, so the caller gets an empty
			// one even when false is returned.
			theValues = new Dictionary<string, object>();

			var myObject = theObject as ToolXmlModelObject;

			if (myObject == null)
			{
				return false;
			}

			theValues.Add("ModelVersion", Model.ModelVersion);

			return true;
		}

		public override void InstallChild(XmlSerializableObject theObject, XmlSerializableObject theChild)
		{
			var myObject = theObject as ToolXmlModelObject;
			var myToolClass = theChild as ToolClass;
			var myMaterial = theChild as Material;
			var myToolTask = theChild as ToolTask;

			// Children of any other type, or children under a parent that is not the root object,
			// are dropped silently.
			if ((myToolClass != null) && (myObject != null))
			{
				(Model as ToolXmlModel).ToolClasses.Add(myToolClass);
			}
			else if ((myMaterial != null) && (myObject != null))
			{
				(Model as ToolXmlModel).Materials.Add(myMaterial);
			}
			else if ((myToolTask != null) && (myObject != null))
			{
				(Model as ToolXmlModel).ToolTasks.Add(myToolTask);
			}
		}

		public override List<XmlSerializableObject> ObtainChildren(XmlSerializableObject theObject)
		{
			var myList = new List<XmlSerializableObject>();
			var myXmlModelObject = theObject as ToolXmlModelObject;
			var myToolXmlModel = Model as ToolXmlModel;

			if ((myXmlModelObject != null) && (myToolXmlModel != null))
			{
				try
				{
					foreach (var myToolClass in myToolXmlModel.ToolClasses)
					{
						myList.Add(myToolClass);
					}

					foreach (var myMaterial in myToolXmlModel.Materials)
					{
						myList.Add(myMaterial);
					}

					foreach (var aToolTask in myToolXmlModel.ToolTasks)
					{
						myList.Add(aToolTask);
					}
				}
				catch (System.Exception theException)
				{
					theException.ToString();
					throw;
				}
			}

			return myList;
		}
	}
}
