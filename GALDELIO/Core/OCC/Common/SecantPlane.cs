/*
 * Holds three readonly Point3D references and a public StartX to EndX range.
 */
using GALDELIO.Core.Utility;

namespace GALDELIO.Core.OCC.Common
{
	public class SecantPlane
	{
		public readonly Point3D Pnt = new Point3D();

		public readonly Point3D DirN = new Point3D();

		public readonly Point3D DirX = new Point3D();

		public double StartX;

		public double EndX;
	}
}
