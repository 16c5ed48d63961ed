/*
 * Machine states numbered 0 to 8; an unset value reads as NotInitialized.
 */
using System.Runtime.InteropServices;

namespace GALDELIO.Pritalio.Machines.StateControlling
{
	[ComVisible(false)]
	public enum StateEnum
	{
		NotInitialized,
		InitFailed,
		Undefined,

		Off,
		On,

		Idle,
		Busy,

		Fault,
		Connecting
	}
}
