/*
 * Error sources; the default value is MotionIO = 0, not NoError = 3.
 */
using System.Runtime.InteropServices;

namespace GALDELIO.Pritalio.Machines.StateControlling
{
	[ComVisible(false)]
	public enum ErrorSources
	{
		MotionIO,
		Pritalio,
		GUI,
		NoError
	}
}
