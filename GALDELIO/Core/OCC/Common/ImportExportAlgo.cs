namespace GALDELIO.Core.OCC.Common
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.IO;
	using System.Windows.Forms;
	using GALDELIO.Core.Client;
	using GALDELIO.Core.Client.Connection;
	using GALDELIO.Core.Client.Connection.Account;
	using GALDELIO.Core.Client.Connection.Communication;
	using GALDELIO.Core.Data;
	using GALDELIO.Core.Drawing;
	using GALDELIO.Core.Drawing.DrawStyle;
	using GALDELIO.Core.Remoting;
	using GALDELIO.Core.Utility;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.IContracts.ModelContract;

	

	/// <summary>
	/// Import and Export algorithms based on one class for easy common state.
	/// </summary>
	public partial class ImportExportAlgo : BaseModel
	{		
		public ImportExportAlgo(OccDocument theDoc) : base(theDoc)
		{
			myDXFExportEdgesOnly    = false;
			myDeflection            = 0.0;
			try
			{
				myImportMode = ImportMode.AutoDetect;
				myShapes = new List<ImportedShape>();
			}
			catch
			{
				base.Dispose(true);
				throw;
			}
		}

		/// <summary>
		/// Import from file.
		/// Use this method's implementation when you only need the OCC shapes imported. For connecting them
		/// to the data structure (document) use 'Import' methods implementation
		/// </summary>
		/// <param name="theFormat"> Format of file. </param>
		/// <param name="theFileName"> File name. </param>
		/// <param name="theImportedShapes"></param>
		/// <returns> True, if succeed. </returns>
		public unsafe bool Import(ImportType theFormat, string theFileName, out ShapeCollector theImportedShapes)
		{
			bool bResult;
			// Fails when reading fails or when it yields no shapes, so a non-null collector always
			// holds at least one shape.
			if (Import(theFormat, theFileName) && myShapes.Count > 0)
			{
				theImportedShapes = new ShapeCollector();
				foreach (ImportedShape aShape in myShapes)
				{
					// The collector receives raw pointers that stay owned by the entries in
					// myShapes, so those entries must outlive its use.
					theImportedShapes.AddShape(aShape.Shape.Inst());
				}
				bResult = true;
			}
			else
			{
				theImportedShapes = null;
				bResult = false;
			}
			return bResult;
		}

		/// <summary>
		/// Import file. Use this method's implementation when you need both OCC shapes and connected data structure's
		///  objects (with assigned layers) as result of import.
		/// </summary>
		/// <param name="theFormat"> Format of file. </param>
		/// <param name="theFileName"> File name. </param>
		/// <returns> True, if succeed. </returns>
		public bool Import(ImportType theFormat, string theFileName)
		{
			bool bResult = false;

			// A null name or a missing file stops here with myErrorMessage set, and myFileName
			// keeps its earlier value.
			if (! checkForImport(theFileName))
			{
				return bResult;
			}

			// The name is stored before reading, so it is set even if reading then fails.
			myFileName = theFileName;

			bResult = readFile(theFormat, myFileName);

			return bResult;
		}

		/// <summary>
		/// Fill shapes collector to data model
		/// </summary>
		/// <param name="theImportMode"></param>
		/// <param name="theOutNewObjectIDs"> Out. Object IDs of objects, added to data model. </param>
		/// <returns> True, if succeed. </returns>
		public unsafe bool FillDataModel(ImportMode theImportMode, out IList<int> theOutNewObjectIDs)
		{
			bool bResult = false;
			theOutNewObjectIDs = null;

			// Returns false with no error message when nothing was imported, and
			// theOutNewObjectIDs stays null.
			if (myShapes.Count == 0)
			{
				return bResult;
			}

            if (Document == null)
            {
                myErrorMessage = TranslationController.tr("MSG_FAILED_IMPORT_INVALID_DOC", this);
                return bResult;
            }

            if (Document.Model() == null || Document.Model()->IsNull())
            {
                myErrorMessage = TranslationController.tr("MSG_FAILED_IMPORT_INVALID_DATA", this);
                return bResult;
            }

			// From here on the list is non-null, and the method returns true whatever the branches
			// add to it.
			theOutNewObjectIDs = new List<int>();

			SetImportMode(theImportMode);

            ImportMode curImportMode = theImportMode;
            switch (curImportMode)
            {
                // Face collections become BRep objects only, without toolpath objects.
                case ImportMode.FaceCollection:
                    saveAsBRep(Document.Model(), theOutNewObjectIDs);
                    break;
                case ImportMode.ToolpathNoMerge:
                    createToolpathObject(Document.Model(), theOutNewObjectIDs);
                    break;
                case ImportMode.ToolpathWithMerge:
                    createToolpathObject(Document.Model(), theOutNewObjectIDs);
                    break;
                case ImportMode.ToolpathOnlyEdgesNoMerge:
                    createToolpathObject(Document.Model(), theOutNewObjectIDs);
                    break;
                // This value sits one above the last named mode and is handled as a toolpath-only
                // case.
                case ImportMode.ToolpathOnlyEdgesNoMerge + 1:
                    createToolpathObject(Document.Model(), theOutNewObjectIDs);
                    break;
                // Any other mode, including AutoDetect, adds both BRep objects and toolpath
                // objects to the same list.
                default:
                    saveAsBRep(Document.Model(), theOutNewObjectIDs);
                    createToolpathObject(Document.Model(), theOutNewObjectIDs);
                    break;
            }

			bResult = true;

			return bResult;
		}

		/// <summary>
		/// Export file from document objects.
		/// </summary>
		/// <param name="theFormat"> Format to export. </param>
		/// <param name="theFileName"> File name. </param>
		/// <param name="theObjectIDs"> List of object IDs for export. </param>
		/// <returns> True, if succeed. </returns>
		public bool Export(ImportType theFormat, string theFileName, IEnumerable<int> theObjectIDs)
		{
			// Uses a deflection argument of 1.0.
			bool bResult = Export(theFormat, theFileName, theObjectIDs, 1.0);

			return bResult;
		}

		/// <summary>
		/// Set option to export DXF file with only edges (2D), without faces (3D).
		/// </summary>
		/// <param name="theVal"> True to export 2D only. </param>
		public void DXFExportEdgesOnly(bool theVal)
		{
			// Stored here and read later by the export step.
			myDXFExportEdgesOnly = theVal;
		}

		/// <summary>
		/// Set predefined deflection, before export objects of this format. 
		/// </summary>
		/// <param name="theVal"> Deflection. Value between [0.001, theVal] </param>
		public void SetDeflection(double theVal)
		{
			// Stored as given; no range is enforced here.
			myDeflection = theVal;
		}

		/// <summary>
		/// Distribute import mode to shapes
		/// </summary>
		/// <param name="theImportMode"> Mode from ImportMode enum. </param>
		public void SetImportMode(ImportMode theImportMode)
		{
			myImportMode = theImportMode;
		}

		protected class ImportedShape : IDisposable
		{
			protected virtual void Dispose(bool disposing)
			{
				if (disposing)
				{
					// Shape is readonly and never assigned in the shown code, so this call depends
					// on it having been set.
					Shape.Dispose();
				}
			}

			public readonly ShapeHandle Shape;
			public string Name;
			public string LayerName;
			public void Dispose()
			{
				Dispose(true);
				GC.SuppressFinalize(this);
			}
		}

		protected bool myDXFExportEdgesOnly;

		protected double myDeflection;

		protected ImportMode myImportMode;

		/// <summary>
		/// List of imported shapes.
		/// </summary>
		protected IList<ImportedShape> myShapes;

		/// <summary>
		/// File name, that was used during import
		/// </summary>
		protected string myFileName;

		/// <summary>
		/// Check file name on errors.
		/// </summary>
		/// <param name="theFileName"> File name to check. </param>
		/// <returns> True if no error. </returns>
		private bool checkForImport(string theFileName)
		{
			bool bResult;
			if (theFileName == null)
			{
				myErrorMessage = TranslationController.tr("MSG_FAILED_IMPORT_INVALID_NAME", this);
				bResult = false;
			}
			else if (! File.Exists(theFileName))
			{
				myErrorMessage = TranslationController.tr("MSG_FAILED_IMPORT_NO_FILE", this);
				bResult = false;
			}
			else
			{
				bResult = true;
			}
			return bResult;
		}

		/// <summary>
		/// A copied point plus a flag for whether it is a middle point; the one-argument
		/// constructor clears the flag.
		/// </summary>
		private struct PointA
		{
			public PointA(gp_XYZ thePoint, bool theMiddle)
			{
				X = thePoint.GetX();
				Y = thePoint.GetY();
				Z = thePoint.GetZ();
				IsMiddle = theMiddle;
			}

			public PointA(gp_XYZ thePoint)
			{
				X = thePoint.GetX();
				Y = thePoint.GetY();
				Z = thePoint.GetZ();
				IsMiddle = false;
			}

			public double X, Y, Z;
			public bool IsMiddle;

			/// <summary>
			/// Writes the stored coordinates into the supplied object and returns that same object.
			/// </summary>
			public gp_XYZ Value(gp_XYZ thePoint)
			{
				thePoint.SetCoord(X, Y, Z);
				return thePoint;
			}

		}
	}
}
