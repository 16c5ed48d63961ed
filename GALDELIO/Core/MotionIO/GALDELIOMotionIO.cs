using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using GALDELIO.Core.Client;
using GALDELIO.Core.Client.IContracts.Enumerations.ID;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.Utility.Text;

namespace GALDELIO.Core.MotionIO
   {
    /// <summary>
    ///
    /// </summary>
    public unsafe partial class GALDELIOMotionIO : Control
       {
           /// <summary>
           /// These delegate types must match the native callback signatures exactly in parameter
           /// order and types. A mismatch corrupts the call stack when the library calls back.
           /// </summary>
           private delegate void DelegateEventTriggered(IntPtr theArg, int theEventType, int theEventCode);

        private delegate void DelegateInlineProcessControlFinished(IntPtr theArg, int thePadId, int theResult);

        private delegate void DelegateItemValueChanged(IntPtr theArg, int theItemId, double theNewValue);

        private delegate void DelegatePositionChanged(IntPtr theArg, int thePositionMask, double theX, double theY, double theZ, double theZ1, double theZ2, double theZ3);

        private delegate void DelegatePositionChanging(IntPtr theArg, int thePositionMask, double theX, double theY, double theZ, double theZ1, double theZ2, double theZ3);

        private delegate void DelegateTransactionFinished(IntPtr theArg, uint theTransactionId);

        /// <summary>
        /// This is the native library instance owned by this control. It is null once dispose has
        /// released it, and every release path checks for null first.
        /// </summary>
        private CLPKFMotionIO_Lib* m_pMotionIO_Lib;
        private GCHandle m_GCHandleEventTriggered;
        /// <summary>
        /// The delegate instance is stored in a field so that it is not collected while native code
        /// holds a function pointer to it. The matching GCHandle field pins that ownership until
        /// ReleaseCallbacks runs.
        /// </summary>
        private DelegateEventTriggered m_CallbackEventTriggered;
        private GCHandle m_GCHandleInlineProcessControlFinished;
        private DelegateInlineProcessControlFinished m_CallbackInlineProcessControlFinished;
        private GCHandle m_GCHandleItemValueChanged;
        private DelegateItemValueChanged m_CallbackItemValueChanged;
        private GCHandle m_GCHandlePositionChanging;
        private DelegatePositionChanging m_CallbackPositionChanging;
        private GCHandle m_GCHandlePositionChanged;
        private DelegatePositionChanged m_CallbackPositionChanged;
        private GCHandle m_GCHandleTransactionFinished;
        private DelegateTransactionFinished m_CallbackTransactionFinished;

        public virtual event EventHandler<InfoEventArgs> OnMotionIOInfo;

        protected virtual void raise_OnMotionIOInfo(object value0, InfoEventArgs value1)
           {
            EventHandler<InfoEventArgs> handler = null;
            // The handler is copied to a local first, so an unsubscribe between the null check and
            // the call cannot leave a null delegate to invoke.
            handler = OnMotionIOInfo;
            if (handler != null)
               {
                   handler(value0, value1);
               }
           }

        public virtual event EventHandler<InlineProcessControlFinishedEventArgs> OnInlineProcessControlFinished;

        protected virtual void raise_OnInlineProcessControlFinished(object value0, InlineProcessControlFinishedEventArgs value1)
           {
            EventHandler<InlineProcessControlFinishedEventArgs> handler = null;
            handler = OnInlineProcessControlFinished;
            if (handler != null)
               {
                   handler(value0, value1);
               }
           }

        public virtual event EventHandler<ItemValueChangedEventArgs> OnItemValueChanged;

        protected virtual void raise_OnItemValueChanged(object value0, ItemValueChangedEventArgs value1)
           {
            EventHandler<ItemValueChangedEventArgs> handler = null;
            handler = OnItemValueChanged;
            if (handler != null)
               {
                   handler(value0, value1);
               }
           }

        public virtual event EventHandler<PositionChangingEventArgs> OnPositionChanging;

        protected virtual void raise_OnPositionChanging(object value0, PositionChangingEventArgs value1)
           {
            EventHandler<PositionChangingEventArgs> handler = null;
            handler = OnPositionChanging;
            if (handler != null)
               {
                   handler(value0, value1);
               }
           }

        public virtual event EventHandler<PositionChangedEventArgs> OnPositionChanged;

        protected virtual void raise_OnPositionChanged(object value0, PositionChangedEventArgs value1)
           {
            EventHandler<PositionChangedEventArgs> handler = null;
            handler = OnPositionChanged;
            if (handler != null)
               {
                   handler(value0, value1);
               }
           }

        public virtual event EventHandler<TransactionFinishedEventArgs> OnTransactionFinished;

        protected virtual void raise_OnTransactionFinished(object value0, TransactionFinishedEventArgs value1)
           {
            EventHandler<TransactionFinishedEventArgs> handler = null;
            handler = OnTransactionFinished;
            if (handler != null)
               {
                   handler(value0, value1);
               }
           }

           #region Finalized (unmanaged) methods of the *child class*.
        /// <summary>
        /// Finalization (implicit destruction) of the object.
        /// </summary>
        /// <remarks></remarks>
        private void Finalized()
        {
            // This passes false, so the callback handles are not freed on this path and only the
            // native library is released.
            dispose(theIsExplicitDestruction: false);
        }
           #endregion

           #region MyManaged (managed) methods of the *child class*.
        /// <summary>
        /// Dispose of the object by user (explicit destruction).
        /// </summary>
        /// <remarks></remarks>
        private void MyManaged()
        {
            // This passes true, so the callback handles are freed before the native library is
            // released.
            dispose(theIsExplicitDestruction: true);
            // This runs after the cleanup has completed, so the finalizer does not repeat the same
            // cleanup for an object that was already disposed explicitly.
            GC.SuppressFinalize(this);
        }

           #endregion

           #region autogenerated CLEO methods

        /// <summary>
        /// Converts a pointer to an ATL string into a .NET-String.
        /// </summary>
        /// <param name="strText">
        /// The pointer to the UTF-16-encoded string.
        /// </param>
        /// <returns>
        /// The converted .NET-String.
        /// </returns>
        /// <remarks>
        /// This is a helper method to avoid manual marshalling of the String.
        /// </remarks>
        private unsafe string CStringToString(ATL.CString* strText)
           {
               // The characters are copied into a new managed string, so the result stays valid
               // after the native CString is changed or freed.
               string tmp = new string(Module1.GetStringBuffer((ATL._WCHAR*)strText));

               return tmp;
           }

        /// <summary>
        /// Release GCHandles.
        /// </summary>
        /// <remarks></remarks>
        private void ReleaseCallbacks()
           {
               // Each handle keeps its delegate reachable while the native library may still call
               // it. Free must come only after the library can no longer invoke these callbacks.
               if (m_GCHandleEventTriggered.IsAllocated) m_GCHandleEventTriggered.Free();
               if (m_GCHandleInlineProcessControlFinished.IsAllocated) m_GCHandleInlineProcessControlFinished.Free();
               if (m_GCHandleItemValueChanged.IsAllocated) m_GCHandleItemValueChanged.Free();
               if (m_GCHandlePositionChanging.IsAllocated) m_GCHandlePositionChanging.Free();
               if (m_GCHandlePositionChanged.IsAllocated) m_GCHandlePositionChanged.Free();
               if (m_GCHandleTransactionFinished.IsAllocated) m_GCHandleTransactionFinished.Free();
           }

        /// <summary>
        /// This method is called each time the GALDELIOMotionIO Client has "something important to tell"
        /// </summary>
        /// <param name="theArg">
        /// A pointer to the parent Client object - needed by your implementation
        /// </param>
        /// <param name="theEventType">
        /// An Integer describing the event type (error, warning or event).
        /// </param>
        /// <param name="theEventCode">
        /// An Integer describing the event code (error code).
        /// </param>
        private void CBEventTriggered(IntPtr theArg, int theEventType, int theEventCode)
           {
               GALDELIO.Core.Client.InfoEventArgs myEvent = null;
               TimeDate myTime;
               string evtId = null;
               string evtText = null;
               object[] evtArgs;
               var myModuleID = ModuleID.MotionIO;
               int customerNumber = 0;
               InfoType myType = InfoType.Trace;
               int evtValue = theEventCode;

               evtText = "";

               myTime = new TimeDate();
               // The event id is a formatted timestamp taken when the callback arrives, not a
               // value supplied by the native library.
               myTime.GetFormatted(5, out evtId);

               // Only event types 0, 6 and 7 are forwarded. Types 0, 6 and 7 map to Critical,
               // Warning and Trace, and every other type returns without raising OnMotionIOInfo.
               switch (theEventType)
               {
                   case 0:
                       myType = InfoType.Critical;
                       // evtText starts as an empty string, so it stays empty if no description is
                       // written back for this code.
                       GetErrorDescription(evtValue, ref evtText);
                       break;
                   case 6:
                       myType = InfoType.Warning;
                       GetErrorDescription(evtValue, ref evtText);
                       break;
                   case 7:
                       myType = InfoType.Trace;
                       GetErrorDescription(evtValue, ref evtText);
                       break;
                   default:
                       return;
               }

               evtArgs = new object[0];
               // The customer number is always 0 and the argument array is always empty for events
               // raised from here. The numeric event code is passed on unchanged as evtValue.
               myEvent = new GALDELIO.Core.Client.InfoEventArgs(myModuleID, customerNumber, evtId, myType, evtValue, evtText, evtArgs);

               // Handlers run synchronously on the thread that invoked the native callback. A
               // handler that touches other controls may need Invoke if that thread is not the UI
               // thread.
               this.raise_OnMotionIOInfo(this, myEvent);
           }

        /// <summary>
        /// This method is called each time the GALDELIOMotionIO Client has "something important to tell us"
        /// </summary>
        /// <param name="theArg">
        /// A pointer to the parent Client object - needed by your implementation
        /// </param>
        /// <param name="thePadId">
        /// The id of the Pad.
        /// </param>
        /// <param name="theResult">
        /// The Result of the InlineProcessControl.
        /// </param>
        /// <remarks></remarks>
        private void CBInlineProcessControlFinished(IntPtr theArg, int thePadId, int theResult)
           {
               GALDELIO.Core.MotionIO.InlineProcessControlFinishedEventArgs myEvent = null;
               // The pad id and result are passed through unchanged; no range or validity check is
               // made here.
               myEvent = new InlineProcessControlFinishedEventArgs(thePadId, theResult);
               this.raise_OnInlineProcessControlFinished(this, myEvent);
           }

        /// <summary>
        /// This method is called each time the GALDELIOMotionIO Client has "something important to tell us"
        /// </summary>
        /// <param name="theArg">
        /// A pointer to the parent Client object - needed by your implementation
        /// </param>
        /// <param name="theItemId">
        /// The id of the Item.
        /// </param>
        /// <param name="theNewValue">
        /// The NewValue of the ItemValueChange.
        /// </param>
        /// <remarks></remarks>
        private void CBItemValueChanged(IntPtr theArg, int theItemId, double theNewValue)
           {
               GALDELIO.Core.MotionIO.ItemValueChangedEventArgs myEvent = null;
               // The item id and new value are forwarded as received, and theArg is not used.
               myEvent = new ItemValueChangedEventArgs(theItemId, theNewValue);
               this.raise_OnItemValueChanged(this, myEvent);
           }

        /// <summary>
        /// This method is called each time the GALDELIOMotionIO Client has "something important to tell us"
        /// </summary>
        /// <param name="theArg">
        /// A pointer to the parent Client object - needed by your implementation
        /// </param>
        /// <param name="thePositionMask">
        /// POSMASK_XY | POSMASK_Z | POSMASK_Z1
        /// </param>
        /// <param name="theX">
        /// The specified X-values.
        /// </param>
        /// <param name="theY">
        /// The specified Y-values.
        /// </param>
        /// <param name="theZ">
        /// The specified Z-values.
        /// </param>
        /// <param name="theZ1">
        /// The specified Z1-values.
        /// </param>
        /// <param name="theZ2">
        /// The specified Z2-values.
        /// </param>
        /// <param name="theZ3">
        /// The specified Z3-values.
        /// </param>
        /// <remarks></remarks>
        private void CBPositionChanging(IntPtr theArg, int thePositionMask, double theX, double theY, double theZ, double theZ1, double theZ2, double theZ3)
           {
               GALDELIO.Core.MotionIO.PositionChangingEventArgs myEvent = null;
               // All six axis values are forwarded regardless of the mask. Receivers should use
               // thePositionMask to decide which values are meaningful.
               myEvent = new PositionChangingEventArgs(thePositionMask, theX, theY, theZ, theZ1, theZ2, theZ3);
               this.raise_OnPositionChanging(this, myEvent);
           }

        /// <summary>
        /// This method is called each time the GALDELIOMotionIO Client has "something important to tell us"
        /// </summary>
        /// <param name="theArg">
        /// A pointer to the parent Client object - needed by your implementation
        /// </param>
        /// <param name="thePositionMask">
        /// POSMASK_XY | POSMASK_Z | POSMASK_Z1
        /// </param>
        /// <param name="theX">
        /// The specified X-values.
        /// </param>
        /// <param name="theY">
        /// The specified Y-values.
        /// </param>
        /// <param name="theZ">
        /// The specified Z-values.
        /// </param>
        /// <param name="theZ1">
        /// The specified Z1-values.
        /// </param>
        /// <param name="theZ2">
        /// The specified Z2-values.
        /// </param>
        /// <param name="theZ3">
        /// The specified Z3-values.
        /// </param>
        /// <remarks></remarks>
        private void CBPositionChanged(IntPtr theArg, int thePositionMask, double theX, double theY, double theZ, double theZ1, double theZ2, double theZ3)
           {
               GALDELIO.Core.MotionIO.PositionChangedEventArgs myEvent = null;
               // This is the same forwarding as the changing callback, raised as a separate event
               // so that subscribers can tell an update in progress from a finished one.
               myEvent = new PositionChangedEventArgs(thePositionMask, theX, theY, theZ, theZ1, theZ2, theZ3);
               this.raise_OnPositionChanged(this, myEvent);
           }

        /// <summary>
        /// This method is called each time the GALDELIOMotionIO Client has "something important to tell us"
        /// </summary>
        /// <param name="theArg">
        /// A pointer to the parent Client object - needed by your implementation
        /// </param>
        /// <param name="theTransactionId">
        /// Specifies the TransactionId of the current transaction.
        /// </param>
        /// <remarks></remarks>
        private void CBTransactionFinished(IntPtr theArg, uint theTransactionId)
           {
               GALDELIO.Core.MotionIO.TransactionFinishedEventArgs myEvent = null;
               // The transaction id is unsigned and is forwarded as is.
               myEvent = new TransactionFinishedEventArgs(theTransactionId);
               this.raise_OnTransactionFinished(this, myEvent);
           }

        /// <summary>
        /// All cleanup code is centralized here.
        /// </summary>
        /// <param name="theIsExplicitDestruction">
        /// Specifies whether the method call comes from a Dispose method (its value is true) or from a finalizer (its value is false).
        /// </param>
        /// <remarks>
        /// C#-Notice: For release an object it is strongly recommend to call its Dispose() method.
        /// </remarks>
        private unsafe void dispose([MarshalAs(UnmanagedType.U1)] bool theIsExplicitDestruction)
           {
               // Callback handles are freed only on explicit disposal. On the finalizer path they
               // are left as they are, and only the native library is released.
               if (theIsExplicitDestruction)
                  {
                      ReleaseCallbacks();
                  }
               // IsDisposed is still false on the first pass, because base.Dispose runs only after
               // this method returns. Setting the pointer to null below makes any later call skip
               // the native release, so the native object is freed at most once through this path.
               if ((!this.IsDisposed) && (m_pMotionIO_Lib != null))
                  {
                      CLPKFMotionIO_Lib* motionIOLib = m_pMotionIO_Lib;
                      if (motionIOLib != null)
                         {
                             // This destroys the native library object that the pointer refers to.
                             // After this, the pointer must not be used, which is why it is set to
                             // null right after.
                             Module1.DeletingDestructor(motionIOLib, 1u);
                         }
                      m_pMotionIO_Lib = null;
                  }
           }
        /// <summary>
        /// Releases the resources used by the GALDELIO.Core.MotionIO.GALDELIOMotionIO.
        /// </summary>
        /// <param name="s">
        /// true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        /// <remarks>
        /// This method releases the native library referenced by the current GALDELIO.Core.MotionIO.GALDELIOMotionIO.
        /// </remarks>
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool s)
           {
               // The base class is disposed in any case.
               if (s)
                  {
                      // The finally block makes sure the base Control is disposed even if
                      // releasing the handles or the native library throws.
                      try
                         {
                             MyManaged();
                         }
                      finally
                         {
                             base.Dispose(true);
                         }
                  }
               else
                  {
                      // This is the finalizer path. The same guarantee holds here:
                      // base.Dispose(false) runs even if Finalized throws.
                      try
                         {
                             Finalized();
                         }
                      finally
                         {
                             base.Dispose(false);
                         }
                  }
           }
           #endregion
       }
   }
