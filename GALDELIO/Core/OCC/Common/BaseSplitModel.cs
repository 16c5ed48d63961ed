using System;
using System.Collections.Generic;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.Utility;

namespace GALDELIO.Core.OCC.Common
{
	public partial class BaseSplitModel : BaseModel
	{
		/// <summary>
		/// If building the collector or setting the flag throws, the base part is disposed before
		/// the exception propagates, since a half-built object is never handed back for the caller
		/// to dispose.
		/// </summary>
		public BaseSplitModel(OccDocument theDocument) : base(theDocument)
		{
			try
			{
                myFaceCollector = new ShapeCollector();
				IsUsePoseTransformation = false;
			}
			catch
			{
				base.Dispose(true);
				throw;
			}
		}

		/// <summary>
		/// Builds planes for splitting with secant faces.
		/// </summary>
		/// <param name="theSrcObjs">Source objects - solids or faces.</param>
		/// <param name="thePolygon">List of points of polygon. [0] point is equal position of split tool.</param>
		/// <param name="theNormals">List of normals in polygon points.</param>
		/// <param name="theWidth">Target width.</param>
		/// <param name="thePlanes">List of result planes.</param>
		/// <returns>True, if secant planes were created.</returns>
		public unsafe bool BuildSecantFacePlanes(System.Collections.Generic.IEnumerable<int> theSrcObjs, IList<Point3D> thePolygon, IList<Point3D> theNormals, double theWidth, ref IList<SecantPlane> thePlanes)
		{
			bool result;
			// Any missing document, missing or null model, or null source list yields false before
			// planes are computed, so thePlanes is left as passed in.
			if (Document == null || Document.Model() == null || Document.Model()->IsNull() || theSrcObjs == null)
			{
				result = false;
			}
			else
			{
				// The false argument selects the face-based variant of the shared plane builder;
				// the toolpath overload supplies its own sources.
				result = CreateSecantPlanes(theSrcObjs, thePolygon, theNormals, theWidth, false, ref thePlanes);
			}
			return result;
		}

		/// <summary>
		/// Builds planes for splitting with secant faces, using indexes from result object list.
		/// </summary>
		/// <param name="thePolygon">List of points of polygon. [0] point is equal position of split tool.</param>
		/// <param name="theNormals">List of normals in polygon points.</param>
		/// <param name="theWidth">Target width.</param>
		/// <param name="thePlanes">List of result planes.</param>
		/// <returns>True, if secant planes were created.</returns>
		public bool BuildSecantFacePlanes(IList<Point3D> thePolygon, IList<Point3D> theNormals, double theWidth, ref IList<SecantPlane> thePlanes)
		{
			bool result;
			if (Document == null)
			{
				result = false;
			}
			else
			{
				// Uses every object of the result-model kind as the source set, so the outcome
				// depends on what the document currently holds.
				result = BuildSecantFacePlanes(Document.GetObjects(ObjectType.RESULT_MODEL_OBJ), thePolygon, theNormals, theWidth, ref thePlanes);
			}
			return result;
		}

		/// <summary>
		/// Builds planes for splitting with secant faces, using indexes from result object list.
		/// </summary>
		/// <param name="thePolygon">List of points of polygon. [0] point is equal position of split tool.</param>
		/// <param name="theDirections">List of directions to polygon points.</param>
		/// <param name="theWidth">Target width.</param>
		/// <param name="thePlanes">List of result planes.</param>
		/// <returns>True, if secant planes were created.</returns>
		public bool BuildSecantToolpathPlanes(IList<Point3D> thePolygon, IList<Point3D> theDirections, double theWidth, ref IList<SecantPlane> thePlanes)
		{
			bool result;
			if (Document == null)
			{
				result = false;
			}
			else
			{
				// Same source set as the face overload, but the points are read as directions, not
				// normals.
				result = BuildSecantToolpathPlanes(Document.GetObjects(ObjectType.RESULT_MODEL_OBJ), thePolygon, theDirections, theWidth, ref thePlanes);
			}
			return result;
		}

		/// <summary>
		/// Kept false by the constructor; only the setter changes it.
		/// </summary>
		public bool IsUsePoseTransformation
		{
            get { return myIsPoseTransformApplied; }
            set { myIsPoseTransformApplied = value; }
		}

        protected override void Dispose(bool disposing)
        {
            // Explicit disposal runs the local cleanup, then always reaches base disposal through
            // finally even if the local step throws.
            if (disposing)
            {
                // Take yourself off the Finalization queue 
                // to prevent finalization code for this object
                // from executing a second time.
                try {
                    dispose(true);
                    GC.SuppressFinalize(this);
                } finally {
                    base.Dispose(true);
                }
            }
            else
            {
                // On the finalizer path the local cleanup is told it is not an explicit
                // destruction, and base disposal still runs afterwards.
                try
                {
                    dispose(false);
                }
                finally
                {
                    base.Dispose(false);
                }
            }
		}

		private void dispose(bool theIsExplicitDestruction)
		{
		}

		protected ShapeCollector myFaceCollector;

		private bool myIsPoseTransformApplied;
	}
}
