/*
 * Holds a location and per-axis angles as two Point3D values. It can subtract one system from
 * another and compares two systems by the hash values of their points.
 */
namespace GALDELIO.Core.OCC.Common
{
	using System.Windows.Forms;
	using GALDELIO.Core;
using GALDELIO.Core.Drawing;
using GALDELIO.Core.IContracts.ModelContract;
using GALDELIO.Core.IContracts;
	using GALDELIO.Core.Client;
	using GALDELIO.Core.Client.Connection;
	using GALDELIO.Core.Client.Connection.Account;
	using GALDELIO.Core.Client.Connection.Communication;
	using GALDELIO.Core.Data;
	using GALDELIO.Core.Drawing.DrawStyle;

	using GALDELIO.Core.Remoting;

	using GALDELIO.Core.Utility;




	public class LocalCS
	{
		public LocalCS(Point3D theLoc_Mm, Point3D theAnglesAroundAxes_Rad)
		{
			Location_Mm = theLoc_Mm;
			Angles_Rad = theAnglesAroundAxes_Rad;
		}
		public LocalCS()
		{
			Location_Mm = new Point3D();
			Angles_Rad = new Point3D();
		}

		/// <summary>
		/// Subtracts location from location and angles from angles using Point3D's minus operator;
		/// theTargetCS must not be null.
		/// </summary>
		public LocalCS Subtract(LocalCS theTargetCS)
		{
			LocalCS loc_SourceCS = null;
			loc_SourceCS = new LocalCS();
			loc_SourceCS.Location_Mm = this.Location_Mm - theTargetCS.Location_Mm;
			loc_SourceCS.Angles_Rad = this.Angles_Rad - theTargetCS.Angles_Rad;
			return loc_SourceCS;
		}

		/// <summary>
		/// Equality is only as exact as HashValue. Two nulls are equal, while one null and one
		/// instance are not.
		/// </summary>
		public static bool Equals(LocalCS theOne, LocalCS theTwo)
		{
			bool bResult;
			if (null != theOne && null != theTwo)
			{
				bResult = (theOne.Location_Mm.HashValue() == theTwo.Location_Mm.HashValue() &&
					theOne.Angles_Rad.HashValue() == theTwo.Angles_Rad.HashValue());
			}
			else
			{
				bResult = (null == theOne && null == theTwo);
			}
			return bResult;
		}
		/// <summary>
		/// Any argument that is not a LocalCS becomes null through the as cast and so compares
		/// unequal.
		/// </summary>
		public override bool Equals(object theOther)
		{
			bool loc_Return = Equals(this, theOther as LocalCS);
			return loc_Return;
		}
		public Point3D Location_Mm { get; set; }
		public Point3D Angles_Rad { get; set; }
	}// end of LocalCS
}
