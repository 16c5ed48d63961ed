using System.Runtime.InteropServices;

namespace SyviZo
{
    /// <summary>
    /// Event dispinterface of the motion-control component: the component calls these on every
    /// sink that is connected to it (AxSyviZo's event multicaster).
    /// </summary>
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    [Guid("5C9F4B6D-2E51-4C1B-9D58-3C2A7E0F1B64")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _DLPKFMotionIOEvents
    {
        [DispId(1)]
        void GALDELIOMotionIO_EventTriggered(int lEventType, int lEventCode);

        [DispId(2)]
        void GALDELIOMotionIO_TransactionFinished(uint ulTransactionId);

        [DispId(3)]
        void GALDELIOMotionIO_ItemValueChanged(int lItemId, double fNewValue);

        [DispId(4)]
        void GALDELIOMotionIO_PositionChanging(int lPositionMask, double fX, double fY, double fZ, double fZ1);

        [DispId(5)]
        void GALDELIOMotionIO_PositionChanged(int lPositionMask, double fX, double fY, double fZ, double fZ1);

        [DispId(6)]
        void GALDELIOMotionIO_InlineProcessControlFinished(int lPadId, int lResult);
    }

    /// <summary>
    /// Event side of the coclass.
    /// </summary>
    [ComVisible(false)]
    public interface _DLPKFMotionIOEvents_Event
    {
    }

    /// <summary>
    /// The coclass interface of the motion-control component.
    /// </summary>
    [ComImport]
    [Guid("288A71FA-EDF6-4B65-9E36-C65381B69A6F")]
    [CoClass(typeof(GALDELIOMotionIOClass))]
    public interface GALDELIOMotionIO : _DLPKFMotionIO, _DLPKFMotionIOEvents_Event
    {
    }
}
