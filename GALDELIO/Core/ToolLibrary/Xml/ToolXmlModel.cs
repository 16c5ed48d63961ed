/*
 * Holds a tool library in memory as three lists (tool classes, materials and tool tasks) plus a
 * model version, which the base model reads from and writes to XML. The constructor starts each
 * list empty, creates the root object and registers one driver per XML element kind, so the base
 * class can map each node to an object. The lists and version are exposed through plain
 * properties, and the two lookups scan them linearly.
 */
using System;
using System.Collections.Generic;

using GALDELIO.Core.Utility.Xml;

namespace GALDELIO.Core.ToolLibrary.Xml
{
	public class ToolXmlModel : XmlSerializableModel
	{
		private ToolXmlModelObject myRootObject;

		private Version myVersion;

		private List<ToolClass> myToolClasses;

		private List<Material> myMaterials;

		private List<ToolTask> myToolTasks;

		public ToolXmlModel()
		{
			FileName = "test.atl";
			myRootObject = new ToolXmlModelObject();
			myToolClasses = new List<ToolClass>();
			myMaterials = new List<Material>();
			myToolTasks = new List<ToolTask>();
			RegisterDriver(new ToolXmlModelDriver());
			RegisterDriver(new ToolClassXmlDriver());
			RegisterDriver(new ParameterSetXmlDriver());
			RegisterDriver(new DefaultParameterSetXmlDriver());
			RegisterDriver(new ToolClassXMLKeyDriver());
			RegisterDriver(new MaterialXmlDriver());
			RegisterDriver(new MaterialXMLKeyDriver());
			RegisterDriver(new ToolTaskXmlDriver());
		}

		protected override XmlSerializableObject RootObject
		{
			get { return myRootObject; }
		}

		public override Version ModelVersion
		{
			get { return myVersion; }

			set { myVersion = value; }
		}

		public List<ToolClass> ToolClasses
		{
			get { return myToolClasses; }

			set { myToolClasses = value; }
		}

		public List<Material> Materials
		{
			get { return myMaterials; }

			set { myMaterials = value; }
		}

		public List<ToolTask> ToolTasks
		{
			get { return myToolTasks; }

			set { myToolTasks = value; }
		}

		/// <summary>
		/// Returns the first tool class whose ClassID equals theClassId. It returns null when
		/// nothing matches, when the argument is null, or when ToolClasses has been set to null.
		/// </summary>
		public ToolClass FindToolByClassId(string theClassId)
		{
			ToolClass myResult = null;

			if ((ToolClasses != null) && (theClassId != null))
			{
				foreach (var myToolClass in ToolClasses)
				{
					if (myToolClass.ClassID.Equals(theClassId))
					{
						myResult = myToolClass;
						break;
					}
				}
			}

			return myResult;
		}

		/// <summary>
		/// Uses the same linear first-match search as FindToolByClassId, keyed on each material's
		/// GUID, and returns null on no match or null input.
		/// </summary>
		public Material FindMaterialByGUID(string theMaterialGUID)
		{
			Material myResult = null;

			if (Materials != null && theMaterialGUID != null)
			{
				foreach (var myMaterial in Materials)
				{
					if (myMaterial.GUID.Equals(theMaterialGUID))
					{
						myResult = myMaterial;
						break;
					}
				}
			}

			return myResult;
		}
	}
}
