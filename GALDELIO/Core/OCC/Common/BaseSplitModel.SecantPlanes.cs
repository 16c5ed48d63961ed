namespace GALDELIO.Core.OCC.Common
{
	using System.Collections.Generic;
	using System.Linq;
	using GALDELIO.Core.OCC.UnmanagedCommon;
	using GALDELIO.Core.Utility;

	public partial class BaseSplitModel
	{
		public bool BuildSecantToolpathPlanes(IEnumerable<int> theSrcObjs, IList<Point3D> thePolygon, IList<Point3D> theDirections, double theWidth, ref IList<SecantPlane> thePlanes)
		{
			return Document != null && theSrcObjs != null && CreateSecantPlanes(theSrcObjs, thePolygon, theDirections, theWidth, true, ref thePlanes);
		}

		/// <summary>
		/// Has the kernel cut the source objects' geometry with the planes through the polygon
		/// (along the normals of faces, or the directions of toolpaths). The stand-in kernel holds
		/// no geometry and cuts nothing: thePlanes stays as passed in and the call reports false.
		/// </summary>
		private unsafe bool CreateSecantPlanes(IEnumerable<int> theSrcObjs, IList<Point3D> thePolygon, IList<Point3D> theVectors, double theWidth, bool theIsToolpath, ref IList<SecantPlane> thePlanes)
		{
			double[] values = new double[] { theWidth, theIsToolpath ? 1.0 : 0.0 };
			if (Occ.native_geometryOperation(Document.Model(), "SecantPlanes", theSrcObjs.ToArray(), values) == 0)
			{
				myErrorMessage = TranslationController.tr("MSG_SECANT_PLANES_FAILED", this);
				return false;
			}
			return true;
		}
	}
}
