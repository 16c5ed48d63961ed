using System;

using System.Runtime.Serialization.Formatters.Binary;

using System.Xml;
using System.Xml.Serialization;

using GALDELIO.Core;
using GALDELIO.Core.Utility.Xml;

namespace GALDELIO.Core.ToolLibrary.Xml
{
	/// <summary>
	/// Serializable class for configuration of segment distributions and
	/// tool sets.
	/// </summary>
	[XmlRootAttribute("PritalioToolSet")]
	[XmlDriver(typeof(PritalioToolSetDriver))]
	abstract class PritalioToolSet : XmlSerializableObject
	{
		#region Constructor

		/// <summary>
		/// Starts with an empty tool list, so GetQuantity and the driver's InstallChild can use
		/// Tools on a fresh instance without a null check.
		/// </summary>
		public PritalioToolSet()
		{
			// Initialize the list of tools.
			myTools = new System.Collections.Generic.List<PritalioToolSetNode>();
		}

		#endregion	// Constructor

		/// <summary>
		/// The list of tools.
		/// </summary>
		private System.Collections.Generic.List<PritalioToolSetNode> myTools;

		/// <summary>
		/// Tools used with the action plan.
		/// </summary>
		public System.Collections.Generic.List<PritalioToolSetNode> Tools
		{
			get
			{
				return myTools;
			}
			set
			{
				// No null check here; assigning null makes GetQuantity and InstallChild throw.
				myTools = value;
			}
		}

		/// <summary>
		/// Number of used tools of a specific type.
		/// </summary>
		/// <param name="theTool"></param>
		/// <returns></returns>
		public Int32 GetQuantity(StandardTools theTool)
		{
			String tClassID = StandardToolIDs.ToolToClassID(theTool);

			foreach (PritalioToolSetNode tNode in this.Tools)
			{
				// The first node with a matching class ID wins; duplicates after it are never
				// counted.
				if (tNode.ClassId == tClassID)
				{
					return tNode.Quantity;
				}
			}

			// A tool that is not in the set counts as zero, the same as an empty list.
			return 0;
		}
	}
}
