using System;
using System.Runtime.InteropServices;

namespace AxSyviZo
{
    public delegate void _DLPKFMotionIOEvents_GALDELIOMotionIO_EventTriggeredEventHandler(object sender, _DLPKFMotionIOEvents_GALDELIOMotionIO_EventTriggeredEvent e);
    public delegate void _DLPKFMotionIOEvents_GALDELIOMotionIO_TransactionFinishedEventHandler(object sender, _DLPKFMotionIOEvents_GALDELIOMotionIO_TransactionFinishedEvent e);
    public delegate void _DLPKFMotionIOEvents_GALDELIOMotionIO_ItemValueChangedEventHandler(object sender, _DLPKFMotionIOEvents_GALDELIOMotionIO_ItemValueChangedEvent e);
    public delegate void _DLPKFMotionIOEvents_GALDELIOMotionIO_PositionChangingEventHandler(object sender, _DLPKFMotionIOEvents_GALDELIOMotionIO_PositionChangingEvent e);
    public delegate void _DLPKFMotionIOEvents_GALDELIOMotionIO_PositionChangedEventHandler(object sender, _DLPKFMotionIOEvents_GALDELIOMotionIO_PositionChangedEvent e);
    public delegate void _DLPKFMotionIOEvents_GALDELIOMotionIO_InlineProcessControlFinishedEventHandler(object sender, _DLPKFMotionIOEvents_GALDELIOMotionIO_InlineProcessControlFinishedEvent e);

    public class _DLPKFMotionIOEvents_GALDELIOMotionIO_EventTriggeredEvent
    {
        public int lEventType;
        public int lEventCode;
        public _DLPKFMotionIOEvents_GALDELIOMotionIO_EventTriggeredEvent(int lEventType, int lEventCode) { this.lEventType = lEventType; this.lEventCode = lEventCode; }
    }

    public class _DLPKFMotionIOEvents_GALDELIOMotionIO_TransactionFinishedEvent
    {
        public uint ulTransactionId;
        public _DLPKFMotionIOEvents_GALDELIOMotionIO_TransactionFinishedEvent(uint ulTransactionId) { this.ulTransactionId = ulTransactionId; }
    }

    public class _DLPKFMotionIOEvents_GALDELIOMotionIO_ItemValueChangedEvent
    {
        public int lItemId;
        public double fNewValue;
        public _DLPKFMotionIOEvents_GALDELIOMotionIO_ItemValueChangedEvent(int lItemId, double fNewValue) { this.lItemId = lItemId; this.fNewValue = fNewValue; }
    }

    public class _DLPKFMotionIOEvents_GALDELIOMotionIO_PositionChangingEvent
    {
        public int lPositionMask;
        public double fX, fY, fZ, fZ1;
        public _DLPKFMotionIOEvents_GALDELIOMotionIO_PositionChangingEvent(int lPositionMask, double fX, double fY, double fZ, double fZ1) { this.lPositionMask = lPositionMask; this.fX = fX; this.fY = fY; this.fZ = fZ; this.fZ1 = fZ1; }
    }

    public class _DLPKFMotionIOEvents_GALDELIOMotionIO_PositionChangedEvent
    {
        public int lPositionMask;
        public double fX, fY, fZ, fZ1;
        public _DLPKFMotionIOEvents_GALDELIOMotionIO_PositionChangedEvent(int lPositionMask, double fX, double fY, double fZ, double fZ1) { this.lPositionMask = lPositionMask; this.fX = fX; this.fY = fY; this.fZ = fZ; this.fZ1 = fZ1; }
    }

    public class _DLPKFMotionIOEvents_GALDELIOMotionIO_InlineProcessControlFinishedEvent
    {
        public int lPadId;
        public int lResult;
        public _DLPKFMotionIOEvents_GALDELIOMotionIO_InlineProcessControlFinishedEvent(int lPadId, int lResult) { this.lPadId = lPadId; this.lResult = lResult; }
    }

    /// <summary>
    /// The event sink that AxGALDELIOMotionIO connects to the component: each call of the
    /// component is raised as the matching event of the control.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class AxGALDELIOMotionIOEventMulticaster : SyviZo._DLPKFMotionIOEvents
    {
        private AxGALDELIOMotionIO parent;

        public AxGALDELIOMotionIOEventMulticaster(AxGALDELIOMotionIO parent) { this.parent = parent; }

        public virtual void GALDELIOMotionIO_EventTriggered(int lEventType, int lEventCode) =>
            parent.RaiseOnGALDELIOMotionIO_EventTriggered(parent, new _DLPKFMotionIOEvents_GALDELIOMotionIO_EventTriggeredEvent(lEventType, lEventCode));

        public virtual void GALDELIOMotionIO_TransactionFinished(uint ulTransactionId) =>
            parent.RaiseOnGALDELIOMotionIO_TransactionFinished(parent, new _DLPKFMotionIOEvents_GALDELIOMotionIO_TransactionFinishedEvent(ulTransactionId));

        public virtual void GALDELIOMotionIO_ItemValueChanged(int lItemId, double fNewValue) =>
            parent.RaiseOnGALDELIOMotionIO_ItemValueChanged(parent, new _DLPKFMotionIOEvents_GALDELIOMotionIO_ItemValueChangedEvent(lItemId, fNewValue));

        public virtual void GALDELIOMotionIO_PositionChanging(int lPositionMask, double fX, double fY, double fZ, double fZ1) =>
            parent.RaiseOnGALDELIOMotionIO_PositionChanging(parent, new _DLPKFMotionIOEvents_GALDELIOMotionIO_PositionChangingEvent(lPositionMask, fX, fY, fZ, fZ1));

        public virtual void GALDELIOMotionIO_PositionChanged(int lPositionMask, double fX, double fY, double fZ, double fZ1) =>
            parent.RaiseOnGALDELIOMotionIO_PositionChanged(parent, new _DLPKFMotionIOEvents_GALDELIOMotionIO_PositionChangedEvent(lPositionMask, fX, fY, fZ, fZ1));

        public virtual void GALDELIOMotionIO_InlineProcessControlFinished(int lPadId, int lResult) =>
            parent.RaiseOnGALDELIOMotionIO_InlineProcessControlFinished(parent, new _DLPKFMotionIOEvents_GALDELIOMotionIO_InlineProcessControlFinishedEvent(lPadId, lResult));
    }
}
