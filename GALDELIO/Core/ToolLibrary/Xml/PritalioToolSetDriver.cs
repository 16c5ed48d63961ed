using System;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;

using GALDELIO.Core;
using GALDELIO.Core.Utility.Xml;

namespace GALDELIO.Core.ToolLibrary.Xml
{
	/// <summary>
	/// Driver class for layout data serialization.
	/// </summary>
	abstract class PritalioToolSetDriver : XmlSerializeDriver
	{
		/// <summary>
		/// Obtain the object values.
		/// </summary>
		/// <param name="theObject">Corresponding XML object.</param>
		/// <param name="theValues">Here's to return the object values.</param>
		/// <returns>Success of the operation.</returns>
		public override bool GetObjectValues(XmlSerializableObject theObject, ref Dictionary<String, Object> theValues)
		{
			// No values of its own are written; the tools are written only as child nodes.
			return true;
		}

		/// <summary>
		/// Sets the object values.
		/// </summary>
		/// <param name="theObject">The XML object.</param>
		/// <param name="theValues">Values to set.</param>
		/// <returns>Success of the operation.</returns>
		public override bool SetObjectValues(XmlSerializableObject theObject, Dictionary<String, String> theValues)
		{
			// Nothing is read from attributes; the tool list is filled only through InstallChild.
			return true;
		}

		/// <summary>
		/// Install a child object.
		/// </summary>
		/// <param name="theObject">The parent object.</param>
		/// <param name="theChild">The child object to install.</param>
		public override void InstallChild(XmlSerializableObject theObject, XmlSerializableObject theChild)
		{
			PritalioToolSet tToolSet = theObject as PritalioToolSet;

			if (tToolSet != null)
			{
				PritalioToolSetNode tToolNode = theChild as PritalioToolSetNode;

				if (tToolNode != null)
				{
					// Nodes are appended in reading order, which is the order GetQuantity
					// searches.
					tToolSet.Tools.Add(tToolNode);
					return;
				}
			}

			// Any child that is not a tool node, or a parent that is not a tool set, goes to the
			// base driver.
			base.InstallChild(theObject, theChild);
		}

		/// <summary>
		/// Obtain the list of children from an object.
		/// </summary>
		/// <param name="theObject">The parent object.</param>
		/// <returns>The list of children.</returns>
		public override List<XmlSerializableObject> ObtainChildren(XmlSerializableObject theObject)
		{
			List<XmlSerializableObject> tList = new List<XmlSerializableObject>();

			PritalioToolSet tToolSet = theObject as PritalioToolSet;

			if (tToolSet != null)
			{
				// If the list changes during the loop, the nodes gathered so far are still
				// returned and no exception leaves this method.
				try
				{
					foreach (PritalioToolSetNode tNode in tToolSet.Tools)
						tList.Add(tNode);
				}
				catch (Exception)
				{
					// Return the children collected so far.
				}
			}

			// When the object is not a tool set, an empty list is returned and no children are
			// written.
			return tList;
		}
	}

	/// <summary>
	/// Tool set for GALDELIO machines.
	/// </summary>
	[XmlRootAttribute("PritalioToolSetGALDELIO")]
	[XmlDriver(typeof(GALDELIOToolSetDriver))]
	class GALDELIOToolSet : PritalioToolSet
	{
		public override GALDELIO.Core.Utility.Xml.XmlSerializeDriver GetXmlDriver()
		{
			return myDriverInstance;
		}

		/// <summary>
		/// Driver instance.
		/// </summary>
		private static readonly GALDELIOToolSetDriver myDriverInstance = new GALDELIOToolSetDriver();
	}

	/// <summary>
	/// GALDELIO specific driver class.
	/// </summary>
	class GALDELIOToolSetDriver : PritalioToolSetDriver
	{
		/// <summary>
		/// Required node name.
		/// </summary>
		public override String GetNodeName()
		{
			// This name must stay unchanged, because stored files use it to pick this driver.
			return "GALDELIO.Core.ToolLibrary.Xml.GALDELIOToolSet";
		}

		/// <summary>
		/// Create object instance.
		/// </summary>
		/// <returns>Object instance.</returns>
		public override XmlSerializableObject CreateObjectInstance()
		{
			// The new set starts with an empty tool list, which InstallChild then fills.
			return new GALDELIOToolSet();
		}
	}

	/// <summary>
	/// Tool set for GALDELIO RF machines
	/// </summary>
	[XmlRootAttribute("PritalioToolSet")]
	[XmlDriver(typeof(GALDELIOToolSetRFDriver))]
	class GALDELIOToolSetRF : PritalioToolSet
	{
		public override GALDELIO.Core.Utility.Xml.XmlSerializeDriver GetXmlDriver()
		{
			// All instances share one static driver instance, so the driver must keep no state for
			// each instance.
			return myDriverInstance;
		}

		/// <summary>
		/// Driver instance.
		/// </summary>
		private static readonly GALDELIOToolSetRFDriver myDriverInstance = new GALDELIOToolSetRFDriver();
	}

	/// <summary>
	/// GALDELIO RF specific driver class.
	/// </summary>
	class GALDELIOToolSetRFDriver : PritalioToolSetDriver
	{
		/// <summary>
		/// Required node name.
		/// </summary>
		public override String GetNodeName()
		{
			// This differs from the plain set's node name, so the two set kinds stay apart when
			// read back.
			return "GALDELIO.Core.ToolLibrary.Xml.GALDELIOToolSetRF";
		}

		/// <summary>
		/// Create object instance.
		/// </summary>
		/// <returns>Object instance.</returns>
		public override XmlSerializableObject CreateObjectInstance()
		{
			return new GALDELIOToolSetRF();
		}
	}
}
