/*
 * Bundles a phase identifier, its PhaseTyp and a mirrored flag into one value type. The
 * constructor calls InitializeRuntime before it assigns all three fields.
 */
namespace GALDELIO.CPro2DBase.UI
{
	public struct PhaseInfo
	{
		public GALDELIO.CPro2DBase.UI.PhaseID PhaseID;

		public PhaseTyp Typ;

		public bool Mirrored;

		[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

		public PhaseInfo(GALDELIO.CPro2DBase.UI.PhaseID thePhaseID, PhaseTyp theTyp, bool theMirrored)
		{
			InitializeRuntime();
			this.PhaseID = thePhaseID;
			Typ = theTyp;
			this.Mirrored = theMirrored;
		}

		[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

		internal static void InitializeRuntime()
		{
			global::ejJ8JWVmEnpGd95ZAx.ecgRduZgpGRgX8i3QU.Rv6c7DMzbImgF();
		}
	}
}
