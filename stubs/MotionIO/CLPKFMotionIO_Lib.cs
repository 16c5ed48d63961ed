// Stand-in for the native motion library of the machine's controller (CLPKFMotionIO_Lib and the
// ATL strings it hands out), which 021 GALDELIO.Core.MotionIO.GALDELIOMotionIO wraps. The machine
// is not here: the library answers as a connected, idle machine would. Axes hold their positions
// and move when told, script commands are accepted, and after each command the position callbacks
// fire on the library's own thread before Wait returns, and the transaction callback on another
// (in the message loop of the thread that sent the command, where it has one). The machine's side
// (SwitchInput, Fail) switches an input, such as the cover switch, or fails, and the controller
// reports it with its event callback in the message loop of the thread that connected it.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;

namespace ATL
{
    internal struct _WCHAR { public char Value; }

    internal struct CString { public IntPtr Buffer; }
}

internal unsafe struct CLPKFMotionIO_Lib
{
    internal delegate void PositionChanged(IntPtr theArg, int theMask, double theX, double theY, double theZ, double theZ1, double theZ2, double theZ3);
    internal delegate void TransactionFinished(IntPtr theArg, uint theTransactionId);
    internal delegate void EventTriggered(IntPtr theArg, int theEventType, int theEventCode);

    internal const int OK = 0, NO_CONNECTION = 3030, WRONG_PARAMETER = -2;

    private int m_Id;

    private sealed class Machine
    {
        internal bool Connected;
        internal readonly double[] Position = new double[26];
        internal readonly double[] Min = new double[26], Max = new double[26], Velocity = new double[26], Resolution = new double[26], Acceleration = new double[26];
        internal readonly Dictionary<string, double> Values = new Dictionary<string, double>();
        internal int PenState, WorkingMode, LastError, PenAxis;
        internal double PenHub, PenSpeed;
        internal uint Transaction;
        internal int LiftMovingUntil;
        internal string Response = string.Empty;
        internal IntPtr StringBuffer;
        internal IntPtr Arg, OnEvent, OnChanging, OnChanged, OnTransaction;
        internal SynchronizationContext Loop;
        internal readonly BlockingCollection<Action> Queue = new BlockingCollection<Action>(), Transactions = new BlockingCollection<Action>();
        internal int Pending;
        internal volatile bool Deleted;
    }

    private static readonly Dictionary<int, Machine> s_Machines = new Dictionary<int, Machine>();
    private static int s_NextId;

    private static Machine Of(CLPKFMotionIO_Lib* theLib)
    {
        lock (s_Machines) return s_Machines[theLib->m_Id];
    }

    internal static CLPKFMotionIO_Lib* New()
    {
        var lib = (CLPKFMotionIO_Lib*)Marshal.AllocHGlobal(sizeof(CLPKFMotionIO_Lib));
        var m = new Machine();
        for (int i = 0; i < 26; i++) { m.Min[i] = -1e9; m.Max[i] = 1e9; m.Velocity[i] = 10; m.Resolution[i] = 1; }
        // the cover switch's input (digital port 15 of the machines that read their cover on a port) reads closed
        m.Values["Port15"] = 1;
        lock (s_Machines) { lib->m_Id = ++s_NextId; s_Machines[lib->m_Id] = m; }
        var worker = new Thread(() => { foreach (var a in m.Queue.GetConsumingEnumerable()) { if (!m.Deleted) a(); Interlocked.Decrement(ref m.Pending); } m.Transactions.CompleteAdding(); });
        var reporter = new Thread(() => { foreach (var a in m.Transactions.GetConsumingEnumerable()) if (!m.Deleted) a(); });
        worker.IsBackground = reporter.IsBackground = true;
        worker.Start();
        reporter.Start();
        return lib;
    }

    internal static void Delete(CLPKFMotionIO_Lib* theLib)
    {
        Machine m;
        lock (s_Machines) { m = s_Machines[theLib->m_Id]; s_Machines.Remove(theLib->m_Id); }
        m.Deleted = true;
        m.Queue.CompleteAdding();
        if (m.StringBuffer != IntPtr.Zero) Marshal.FreeHGlobal(m.StringBuffer);
        Marshal.FreeHGlobal((IntPtr)theLib);
    }

    internal static void SetCallbacks(CLPKFMotionIO_Lib* theLib, IntPtr theArg, IntPtr theEventTriggered, IntPtr thePositionChanging, IntPtr thePositionChanged, IntPtr theTransactionFinished)
    {
        Machine m = Of(theLib);
        m.Arg = theArg; m.OnEvent = theEventTriggered; m.OnChanging = thePositionChanging; m.OnChanged = thePositionChanged; m.OnTransaction = theTransactionFinished;
    }

    private static void Post(Machine m, Action theAction)
    {
        Interlocked.Increment(ref m.Pending);
        m.Queue.Add(theAction);
    }

    /// <summary>Reports the axes of theMask moved and the command finished, as the controller does, under the
    /// transaction id set for this command (else a number of its own).</summary>
    private static int Finish(Machine m, int theMask)
    {
        // a command sent under a transaction id the host set is reported with that id
        double aSetId;
        uint id = m.Values.TryGetValue("TransactionId", out aSetId) && m.Values.Remove("TransactionId") ? (uint)aSetId : ++m.Transaction;
        double[] p = (double[])m.Position.Clone();
        // the message loop of the thread sending the command, where it has one
        var loop = SynchronizationContext.Current as System.Windows.Forms.WindowsFormsSynchronizationContext;
        Post(m, () =>
        {
            if (theMask != 0)
            {
                Call(m.OnChanging, typeof(PositionChanged), m.Arg, theMask, p[1], p[2], p[3], p[4], p[5], p[6]);
                Call(m.OnChanged, typeof(PositionChanged), m.Arg, theMask, p[1], p[2], p[3], p[4], p[5], p[6]);
            }
            // the command is done once its moves are reported; its transaction is reported apart from it, in the
            // sender's message loop as a message-window library does, else on the reporter's thread, so a host
            // handler that waits for the thread sitting in Wait holds no later command
            m.Transactions.Add(() =>
            {
                if (loop == null) Call(m.OnTransaction, typeof(TransactionFinished), m.Arg, id);
                else loop.Post(_ => { if (!m.Deleted) Call(m.OnTransaction, typeof(TransactionFinished), m.Arg, id); }, null);
            });
        });
        return OK;
    }

    /// <summary>Calls a callback function pointer that the library was given.</summary>
    private static void Call(IntPtr theFunction, Type theSignature, params object[] theArgs)
    {
        if (theFunction != IntPtr.Zero) Marshal.GetDelegateForFunctionPointer(theFunction, theSignature).DynamicInvoke(theArgs);
    }

    private static bool Valid(Machine m, int theAxis) => m.Connected && theAxis > 0 && theAxis < 26;

    private static int Mask(int theAxis) => theAxis >= 1 && theAxis <= 6 ? 1 << (theAxis - 1) : 0;

    internal static int Connect(CLPKFMotionIO_Lib* theLib, bool theIsConnect)
    {
        Machine m = Of(theLib);
        m.Connected = theIsConnect;
        m.Loop = SynchronizationContext.Current as System.Windows.Forms.WindowsFormsSynchronizationContext;
        return Finish(m, theIsConnect ? 0x3F : 0);
    }

    /// <summary>The machine's side: a digital input of each connected machine switches (the cover switch on port 15:
    /// 0 open, 1 closed), and the controller reports that its inputs changed (a trace event, code 0).</summary>
    internal static void SwitchInput(int thePort, int theValue) => Report(m => m.Values["Port" + thePort] = theValue, 7, 0);

    /// <summary>The machine's side: each connected machine fails with theCode, which the controller reports as a
    /// critical event.</summary>
    internal static void Fail(int theCode) => Report(m => m.LastError = theCode, 0, theCode);

    private static void Report(Action<Machine> theChange, int theEventType, int theEventCode)
    {
        List<Machine> machines;
        lock (s_Machines) machines = new List<Machine>(s_Machines.Values);
        foreach (Machine m in machines)
        {
            if (!m.Connected) continue;
            theChange(m);
            Action report = () => { if (!m.Deleted) Call(m.OnEvent, typeof(EventTriggered), m.Arg, theEventType, theEventCode); };
            if (m.Loop == null) Post(m, report);
            else m.Loop.Post(_ => report(), null);
        }
    }

    internal static int IsConnected(CLPKFMotionIO_Lib* theLib) => Of(theLib).Connected ? 1 : 0;

    internal static int GetPort(CLPKFMotionIO_Lib* theLib, ATL.CString* thePort) => Text(Of(theLib), "NET:127.0.0.1", thePort);

    internal static int MoveAxis(CLPKFMotionIO_Lib* theLib, int theAxis, double thePosition, bool theIsRelative)
    {
        Machine m = Of(theLib);
        if (!Valid(m, theAxis)) return m.Connected ? WRONG_PARAMETER : NO_CONNECTION;
        double target = theIsRelative ? m.Position[theAxis] + thePosition : thePosition;
        if (target < m.Min[theAxis] || target > m.Max[theAxis]) return WRONG_PARAMETER;
        m.Position[theAxis] = target;
        return Finish(m, Mask(theAxis));
    }

    internal static int MoveToReference(CLPKFMotionIO_Lib* theLib, int theAxis) => MoveAxis(theLib, theAxis, 0, false);

    /// <summary>Measuring the motion range finds the limits the machine holds (type 0: both).</summary>
    internal static int MeasureRange(CLPKFMotionIO_Lib* theLib, int theAxis, int theType)
    {
        Machine m = Of(theLib);
        if (!Valid(m, theAxis)) return m.Connected ? WRONG_PARAMETER : NO_CONNECTION;
        m.Position[theAxis] = theType == 2 ? m.Max[theAxis] : m.Min[theAxis];
        return Finish(m, Mask(theAxis));
    }

    /// <summary>Value kinds of an axis: 0 lower limit, 1 upper limit, 2 velocity, 3 resolution, 4 acceleration.</summary>
    internal static int SetAxisValue(CLPKFMotionIO_Lib* theLib, int theAxis, int theKind, double theValue)
    {
        Machine m = Of(theLib);
        if (!Valid(m, theAxis)) return m.Connected ? WRONG_PARAMETER : NO_CONNECTION;
        (theKind == 0 ? m.Min : theKind == 1 ? m.Max : theKind == 2 ? m.Velocity : theKind == 3 ? m.Resolution : m.Acceleration)[theAxis] = theValue;
        return OK;
    }

    internal static int GetAxisValue(CLPKFMotionIO_Lib* theLib, int theAxis, int theKind, double* theValue)
    {
        Machine m = Of(theLib);
        if (!Valid(m, theAxis)) return m.Connected ? WRONG_PARAMETER : NO_CONNECTION;
        *theValue = (theKind == 0 ? m.Min : theKind == 1 ? m.Max : theKind == 2 ? m.Velocity : theKind == 3 ? m.Resolution : m.Position)[theAxis];
        return OK;
    }

    /// <summary>Moves X and Y together to the given position.</summary>
    internal static int MoveLine(CLPKFMotionIO_Lib* theLib, double theX, double theY)
    {
        Machine m = Of(theLib);
        if (!m.Connected) return NO_CONNECTION;
        if (theX < m.Min[1] || theX > m.Max[1] || theY < m.Min[2] || theY > m.Max[2]) return WRONG_PARAMETER;
        m.Position[1] = theX;
        m.Position[2] = theY;
        return Finish(m, 0x03);
    }

    /// <summary>Moves X and Y on the arc of theAngle around the center (relative: to the position).</summary>
    internal static int MoveArc(CLPKFMotionIO_Lib* theLib, double theCenterX, double theCenterY, double theAngle, bool theIsRelative)
    {
        Machine m = Of(theLib);
        if (!m.Connected) return NO_CONNECTION;
        double cx = theIsRelative ? m.Position[1] + theCenterX : theCenterX, cy = theIsRelative ? m.Position[2] + theCenterY : theCenterY;
        double dx = m.Position[1] - cx, dy = m.Position[2] - cy;
        return MoveLine(theLib, cx + dx * Math.Cos(theAngle) - dy * Math.Sin(theAngle), cy + dx * Math.Sin(theAngle) + dy * Math.Cos(theAngle));
    }

    /// <summary>Every move has already ended on an idle machine, so there is nothing left to stop.</summary>
    internal static int Stop(CLPKFMotionIO_Lib* theLib) => Of(theLib).Connected ? OK : NO_CONNECTION;

    /// <summary>Settings the controller keeps by name (times, trajectory velocities, ports, laser).</summary>
    internal static int SetValue(CLPKFMotionIO_Lib* theLib, string theName, double theValue)
    {
        // the tool clamp's lift motor (the S62's, told on port 534) runs for 300 ms
        if (theName == "Port534") Of(theLib).LiftMovingUntil = Environment.TickCount + 300;
        Of(theLib).Values[theName] = theValue;
        return OK;
    }

    internal static int GetValue(CLPKFMotionIO_Lib* theLib, string theName, double* theValue)
    {
        Of(theLib).Values.TryGetValue(theName, out double value);
        // the lift motor's state (port 535) reads 0 while it runs, 1 once it stands
        if (theName == "Port535") value = Environment.TickCount - Of(theLib).LiftMovingUntil < 0 ? 0 : 1;
        *theValue = value;
        return OK;
    }

    internal static int SetPen(CLPKFMotionIO_Lib* theLib, int theState)
    {
        Machine m = Of(theLib);
        if (!m.Connected) return NO_CONNECTION;
        m.PenState = theState;
        return Finish(m, 0);
    }

    internal static int GetPen(CLPKFMotionIO_Lib* theLib, int* theState) { Machine m = Of(theLib); *theState = m.PenState; return m.Connected ? OK : NO_CONNECTION; }

    internal static int SetWorkingMode(CLPKFMotionIO_Lib* theLib, int theMode) { Of(theLib).WorkingMode = theMode; return OK; }

    internal static int GetWorkingMode(CLPKFMotionIO_Lib* theLib, int* theMode) { *theMode = Of(theLib).WorkingMode; return OK; }

    internal static int SetPenAxis(CLPKFMotionIO_Lib* theLib, int theAxis, double theHub, double theSpeed)
    {
        Machine m = Of(theLib);
        m.PenAxis = theAxis; m.PenHub = theHub; m.PenSpeed = theSpeed;
        return OK;
    }

    internal static int GetPenAxis(CLPKFMotionIO_Lib* theLib, int* theAxis, double* theHub, double* theSpeed)
    {
        Machine m = Of(theLib);
        *theAxis = m.PenAxis; *theHub = m.PenHub; *theSpeed = m.PenSpeed;
        return OK;
    }

    /// <summary>An idle machine has empty buffers.</summary>
    internal static int GetBufferFillSize(CLPKFMotionIO_Lib* theLib, int theBuffer, int* theSize) { *theSize = Of(theLib).Pending; return OK; }

    /// <summary>The controller answers every script command; the answer of a query is "0" (no error).</summary>
    internal static int PutScript(CLPKFMotionIO_Lib* theLib, string theCommand)
    {
        Machine m = Of(theLib);
        if (!m.Connected) return NO_CONNECTION;
        m.Response = theCommand.TrimEnd().EndsWith("?") ? "0" : string.Empty;
        return Finish(m, 0);
    }

    internal static int GetScriptResponse(CLPKFMotionIO_Lib* theLib, ATL.CString* theResponse) { Machine m = Of(theLib); return Text(m, m.Response, theResponse); }

    internal static int Wait(CLPKFMotionIO_Lib* theLib, int theTimeout_ms)
    {
        Machine m = Of(theLib);
        var until = DateTime.Now.AddMilliseconds(theTimeout_ms <= 0 ? int.MaxValue : theTimeout_ms);
        while (Volatile.Read(ref m.Pending) > 0 && DateTime.Now < until) Thread.Sleep(1);
        return OK;
    }

    internal static int GetLastError(CLPKFMotionIO_Lib* theLib, int* theCode) { *theCode = Of(theLib).LastError; return OK; }

    internal static int ClearError(CLPKFMotionIO_Lib* theLib, int theCode) { Of(theLib).LastError = 0; return OK; }

    internal static int GetErrorDescription(CLPKFMotionIO_Lib* theLib, int theCode, ATL.CString* theText) => Text(Of(theLib), theCode.ToString(), theText);

    private static int Text(Machine m, string theText, ATL.CString* theString)
    {
        if (m.StringBuffer != IntPtr.Zero) Marshal.FreeHGlobal(m.StringBuffer);
        m.StringBuffer = Marshal.StringToHGlobalUni(theText);
        theString->Buffer = m.StringBuffer;
        return OK;
    }
}

internal unsafe partial class Module1
{
    internal static char* GetStringBuffer(ATL._WCHAR* theString) => (char*)((ATL.CString*)theString)->Buffer;

    internal static void* DeletingDestructor(CLPKFMotionIO_Lib* theLib, uint theFlags)
    {
        CLPKFMotionIO_Lib.Delete(theLib);
        return theLib;
    }
}
