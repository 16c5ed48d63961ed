/*
 * Declares the COM-facing contracts for a session component, along with delegates and an enum kept
 * out of COM through ComVisible(false). ILecSession carries the session operations, each
 * identified by a fixed DispId; ILecEvents carries the message, connection and data callbacks.
 * Each ILecSession operation except the description lookups and DbgWrite returns a uint and takes
 * a timeout.
 */
namespace CalriNo.LECSession
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    [ComVisible(false)]
    public delegate void ConnectionEventHandler(string pstrName, bool pbConnected);

    [ComVisible(false)]
    public delegate void ConnectionNotify(string pstrName, bool pbConnected);

    [ComVisible(false)]
    public delegate void DataEventHandler(uint puiPayloadHigh, uint puiPayloadLow, string pstrData);

    /// <summary>
    /// IDispatch-only means callers reach these members solely through the DispIds below, so
    /// changing an ID or the GUID breaks clients bound to them.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("8E698D6A-E4A9-4dc1-8C1B-4458DB3643EC")]
    public interface ILecEvents
    {
        [DispId(20)]
        void OnMessageEvent(uint puiPayloadHigh, uint puiPayloadLow);
        [DispId(21)]
        void OnConnectionEvent(string pstrName, bool pbConnected);
        /// <summary>
        /// 0x16 is 22, continuing the run after 20 and 21; the parameter names differ from
        /// DataEventHandler's, though both take two uints and a string.
        /// </summary>
        [DispId(0x16)]
        void OnDataEvent(uint puiDataID, uint puiErrorCode, string pstrData);
    }

    /// <summary>
    /// Dual lets clients bind either through the vtable or by DispId, so both the member order and
    /// the IDs form part of the contract.
    /// </summary>
    [Guid("F02398EE-A159-4ae0-9BDE-6BA160C9B8B6"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface ILecSession
    {
        [DispId(1)]
        uint loginSession(string localAddress, string remoteAddress, int remotePortNumber, string pstrUsername, string pstrPassword, uint puiTimeout);
        [DispId(2)]
        uint logoutSession(uint puiTimeout);
        [DispId(3)]
        uint sendFixedData(string pstrData, string pstrStorageName, uint puiTimeout);
        /// <summary>
        /// Requested data comes back through the out parameter, while the method itself returns a
        /// uint.
        /// </summary>
        [DispId(4)]
        uint requestFixedData(int piDataType, string pstrStorageName, out string pstrData, uint puiTimeout);
        [DispId(5)]
        uint sendStreamData(string pstrData, uint puiTimeout);
        [DispId(6)]
        uint sendPriorityData(string pstrData, uint puiTimeout);
        [DispId(7)]
        uint saveJobData(int iTargetLocation, string pstrStorageName, string pstrJobData, uint puiAccessType, uint puiTimeout);
        [DispId(8)]
        uint manageJobData(int iTargetLocation, string pstrCurrentStorageName, string pstrNewStorageName, uint puiActionType, uint puiTimeout);
        [DispId(9)]
        uint requestJobNameList(int iTargetLocation, out int piJobCount, out string pstrStorageName, uint puiTimeout);
        [DispId(10)]
        string GetErrorCodeDescription(uint iCode);
        [DispId(11)]
        string GetJobStatusDescription(uint iCode);
        [DispId(12)]
        void DbgWrite(int iLevel, string strMsg);
        [DispId(13)]
        uint sendStreamData2(string pstrData, uint puiTimeout, bool bWaitForACK, out uint ExecutionTime);
        [DispId(14)]
        uint copyJobData(int iTargetLocation, string pstrStorageName, uint puiTimeout);
        [DispId(15)]
        uint sendJobData(string pstrStorageName, uint puiTimeout);
        /// <summary>
        /// 0x10 is 16, filling the gap between DispIds 15 and 17.
        /// </summary>
        [DispId(0x10)]
        uint getPriorityData(string pstrData, out string pstrRegData, uint puiTimeout);
        [DispId(17)]
        uint getFixedDataList(out string pstrData, uint puiTimeout);
    }

    [ComVisible(false)]
    public delegate void MessageEventHandler(uint puiPayloadHigh, uint puiPayloadLow);

    [ComVisible(false)]
    public enum InvokeState
    {
        Completed,
        Timeout,
        InvokeFailed
    }
}
