/*
 * Delegate signatures for device callbacks: state and value change notifications, commands and
 * setters that return an int, getters, point pairs, readiness and error reports carrying an
 * IErrorContainer, and interface lookup by role. Bool parameters are marshalled as one-byte
 * values, so native callers pass a single byte for them.
 */
using System;
using System.Runtime.InteropServices;
using DeviceError;




namespace DeviceDelegates
{
    public delegate void StateChangedDelegate(
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        bool NewState);

    public delegate void ValueChangedDelegate<ValueType>(ValueType NewValue);

    public delegate int ExecCmdDelegate(
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        bool bNewState);

    public delegate int SetValueDelegate<ValueType>(ValueType value);

    public delegate ValueType GetValueDelegate<ValueType>();

    public delegate int SetPointDelegate<ValueType>(ValueType v1, ValueType v2);

    /// <summary>
    /// Both values come back through out parameters, leaving the int return separate from them, as
    /// in SetPointDelegate.
    /// </summary>
    public delegate int GetPointDelegate<ValueType>(out ValueType v1, out ValueType v2);

    public delegate void SimpleEventDelegate();

    public delegate void SimpleInfo(string strInfo, int nCode);

    public delegate void ReadyEventDelegate(DeviceError.IErrorContainer error);

    public delegate object GetInterfaceDelegate(string Role, Type Interface);

    public delegate void Error(IErrorContainer error);

    public delegate string[] SectionNamesRequestDelegate(int nMaxChars, string strFileName,
                                                         ref uint nFound);
}
