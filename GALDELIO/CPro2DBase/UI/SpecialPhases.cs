/*
 * Holds reserved numeric IDs and string properties for three entries that are not ordinary phases:
 * a manual toolpath, all phases and selected elements. The IDs are constants 1000, 1001 and 1002.
 * The matching strings are not stored; each property read fetches its string again through a
 * lookup call.
 */
namespace GALDELIO.CPro2DBase.UI
{
	public partial class SpecialPhases
	{
		/// <summary>
		/// Const values are copied into calling code when it compiles, so any code that uses them
		/// must be rebuilt after a change.
		/// </summary>
		public const int ManualPhaseID = 1000;

		public const int AllPhaseID = 1001;

		public const int SelectedElementsID = 1002;

		public static string ManualToolpath
		{
			[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(54526);
			}
		}

		public static string AllPhases
		{
			[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(54568);
			}
		}

		public static string SelectedElements
		{
			[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(54600);
			}
		}

		[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

		public SpecialPhases()
		{
			InitializeRuntime();
			rJ59K0OT4C6CPXN7ZC6(this);
		}

		[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

		internal static void InitializeRuntime()
		{
			global::ejJ8JWVmEnpGd95ZAx.ecgRduZgpGRgX8i3QU.Rv6c7DMzbImgF();
		}
	}
}
