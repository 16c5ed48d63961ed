namespace GALDELIO.Core.OCC.Common
{
	using System.Collections.Generic;
	using GALDELIO.Core.IContracts;
	using GALDELIO.Core.Utility;

	public partial class ImportExportAlgo
	{
		/// <summary>
		/// Reads the shapes of a 3D file (IGES, STEP, BREP, ...) into myShapes. Reading and
		/// meshing 3D formats is the geometry kernel's; the stand-in kernel reads none, so no
		/// shape is read and the import fails with its message.
		/// </summary>
		private bool readFile(ImportType theFormat, string theFileName)
		{
			myShapes.Clear();
			myErrorMessage = TranslationController.tr("MSG_FAILED_IMPORT_READ", this);
			return false;
		}

		/// <summary>
		/// Writes objects to a 3D file; as reading, this is the geometry kernel's, so nothing is
		/// written and the export fails with its message.
		/// </summary>
		public bool Export(ImportType theFormat, string theFileName, IEnumerable<int> theObjectIDs, double theDeflection)
		{
			myErrorMessage = TranslationController.tr("MSG_FAILED_EXPORT", this);
			return false;
		}

		/// <summary>
		/// Adds one BRep object for each imported shape to the model.
		/// </summary>
		private unsafe void saveAsBRep(ModelNative* theModel, IList<int> theOutNewObjectIDs)
		{
			foreach (ImportedShape aShape in myShapes)
			{
				theOutNewObjectIDs.Add(Document.CreateObject(ObjectType.BRepObject, aShape.Name));
			}
		}

		/// <summary>
		/// Adds one 3D toolpath object for each imported shape to the model.
		/// </summary>
		private unsafe void createToolpathObject(ModelNative* theModel, IList<int> theOutNewObjectIDs)
		{
			foreach (ImportedShape aShape in myShapes)
			{
				theOutNewObjectIDs.Add(Document.CreateObject(ObjectType.Toolpath3DObject, aShape.Name));
			}
		}

		/// <summary>
		/// Whether the read file gave shapes that become toolpaths.
		/// </summary>
		public bool IsContainsToolpath()
		{
			return myShapes.Count > 0;
		}

		/// <summary>
		/// Whether the read shapes hold faces; telling faces apart is the geometry kernel's, so
		/// none are found.
		/// </summary>
		public bool IsContainsFaceCollection()
		{
			return false;
		}

		/// <summary>
		/// Checks imported objects: those the document does not hold are invalid.
		/// </summary>
		/// <returns>true when the check ran.</returns>
		public bool CheckOnValidity(IList<int> theObjectIDs, IList<int> theInvalidObjectIDs)
		{
			if (!checkModelValidity())
			{
				return false;
			}
			foreach (int id in theObjectIDs)
			{
				if (Document.Native.GetObject(id) == null)
				{
					theInvalidObjectIDs.Add(id);
				}
			}
			return true;
		}
	}
}
