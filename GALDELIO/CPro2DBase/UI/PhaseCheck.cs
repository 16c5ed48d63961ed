/*
 * Sorts a PhaseID into one of three groups: fiducial-reading phases, topography-reading phases and
 * dispense phases. Each group has a PhaseID overload that holds the switch and an int overload
 * that casts the number to PhaseID. The int overload then goes through an internal Check method
 * back to the PhaseID overload, so each case list lives in one place. Any value outside a group's
 * cases returns false, including ints that match no enum member.
 */
namespace GALDELIO.CPro2DBase.UI
{
	public partial class PhaseCheck
	{
		[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

		public static bool IsReadFiducialPhase(PhaseID thePhase)
		{
			global::GALDELIO.CPro2DBase.UI.PhaseID phase = thePhase;
			// Fiducial reads are the top side, layers 2 through 7 and the bottom side. Every other
			// phase, including the topography and dispense ones, falls through to false.
			switch (phase)
			{
				case global::GALDELIO.CPro2DBase.UI.PhaseID.ReadFiducialsTop:
				case global::GALDELIO.CPro2DBase.UI.PhaseID.ReadFiducialLayer2:
				case global::GALDELIO.CPro2DBase.UI.PhaseID.ReadFiducialLayer3:
				case global::GALDELIO.CPro2DBase.UI.PhaseID.ReadFiducialLayer4:
				case global::GALDELIO.CPro2DBase.UI.PhaseID.ReadFiducialLayer5:
				case global::GALDELIO.CPro2DBase.UI.PhaseID.ReadFiducialLayer6:
				case global::GALDELIO.CPro2DBase.UI.PhaseID.ReadFiducialLayer7:
				case global::GALDELIO.CPro2DBase.UI.PhaseID.ReadFiducialsBottom:
				{
					return true;
				}

				default:
				{
					return false;
				}
			}
		}

		[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

		public static bool IsReadFiducialPhase(int thePhase)
		{
			// Casting an int to an enum never throws, so a number that names no PhaseID member
			// reaches the default case and yields false.
			return CheckReadFiducialPhase((global::GALDELIO.CPro2DBase.UI.PhaseID)thePhase);
		}

		[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

		public static bool IsReadTopographyPhase(PhaseID thePhase)
		{
			global::GALDELIO.CPro2DBase.UI.PhaseID phase = thePhase;
			// Topography reads follow the same layer pattern as the fiducial check: top, layers 2
			// to 7 and bottom.
			switch (phase)
			{
				case global::GALDELIO.CPro2DBase.UI.PhaseID.ReadTopographyTop:
				case global::GALDELIO.CPro2DBase.UI.PhaseID.ReadTopographyLayer2:
				case global::GALDELIO.CPro2DBase.UI.PhaseID.ReadTopographyLayer3:
				case global::GALDELIO.CPro2DBase.UI.PhaseID.ReadTopographyLayer4:
				case global::GALDELIO.CPro2DBase.UI.PhaseID.ReadTopographyLayer5:
				case global::GALDELIO.CPro2DBase.UI.PhaseID.ReadTopographyLayer6:
				case global::GALDELIO.CPro2DBase.UI.PhaseID.ReadTopographyLayer7:
				case global::GALDELIO.CPro2DBase.UI.PhaseID.ReadTopographyBottom:
				{
					return true;
				}

				default:
				{
					return false;
				}
			}
		}

		[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

		public static bool IsReadTopographyPhase(int thePhase)
		{
			return CheckReadTopographyPhase((global::GALDELIO.CPro2DBase.UI.PhaseID)thePhase);
		}

		[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

		public static bool IsDispensePhase(PhaseID thePhase)
		{
			global::GALDELIO.CPro2DBase.UI.PhaseID phase = thePhase;
			// Only the top and bottom dispense phases match. There are no per-layer dispense
			// cases.
			switch (phase)
			{
				case global::GALDELIO.CPro2DBase.UI.PhaseID.DispenseTop:
				case global::GALDELIO.CPro2DBase.UI.PhaseID.DispenseBottom:
				{
					return true;
				}

				default:
				{
					return false;
				}
			}
		}

		[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

		public static bool IsDispensePhase(int thePhase)
		{
			return CheckDispensePhase((global::GALDELIO.CPro2DBase.UI.PhaseID)thePhase);
		}

		[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

		public PhaseCheck()
		{
			// The static InitializeRuntime call comes before FOKYrCObUsf3shQHbSF receives the new
			// instance.
			InitializeRuntime();
			FOKYrCObUsf3shQHbSF(this);
		}

		/// <summary>
		/// The argument is typed PhaseID, so this call binds to the switch overload of
		/// IsReadFiducialPhase rather than the int one and cannot recurse. The other two Check
		/// methods work the same way.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

		internal static bool CheckReadFiducialPhase(global::GALDELIO.CPro2DBase.UI.PhaseID thePhase)
		{
			return IsReadFiducialPhase(thePhase);
		}

		[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

		internal static bool CheckReadTopographyPhase(global::GALDELIO.CPro2DBase.UI.PhaseID thePhase)
		{
			return IsReadTopographyPhase(thePhase);
		}

		[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

		internal static bool CheckDispensePhase(global::GALDELIO.CPro2DBase.UI.PhaseID thePhase)
		{
			return IsDispensePhase(thePhase);
		}

		[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

		internal static void InitializeRuntime()
		{
			// Each constructor in these files first calls its own InitializeRuntime, and every one
			// of them forwards to this same static method.
			global::ejJ8JWVmEnpGd95ZAx.ecgRduZgpGRgX8i3QU.Rv6c7DMzbImgF();
		}
	}
}
