/*
 * Defines two enums, one for where an error came from and one for the machine's state.
 */
namespace GALDELIO.Machines.Pritalio.StateControlling
{
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public enum ErrorSources
    {
        MotionIO = 0,
        Pritalio,
        GUI,
        /// <summary>
        /// NoError is the last member, not zero, so default(ErrorSources) is MotionIO.
        /// </summary>
        NoError
    }

    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public enum StateEnum
    {
        /// <summary>
        /// NotInitialized is zero and is therefore the value of an unset StateEnum.
        /// </summary>
        NotInitialized = 0,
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
