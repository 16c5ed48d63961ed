/*
 * Owns a pointer to a native message printer handle. op_Assign forwards it with the incoming
 * handle to NativeHandles.Assign, Inst exposes it, and disposal deletes it via
 * NativeHandles.Delete. Both disposal paths perform identical steps and clear the field, so a
 * second disposal deletes nothing.
 */
using global::System;

/// <summary>
/// Representation of Handle_Message_Printer struct.
/// </summary>
public unsafe class MessagePrinterHandle : IDisposable {

    #region APIs

    public MessagePrinterHandle op_Assign(Handle_Message_Printer* theInst) {
        NativeHandles.Assign(myHandle, theInst);
        return this;
    }

    public Handle_Message_Printer* Inst()
    {
        return myHandle;
    }

    public void Dispose()
    {
        Dispose(true);
        // Called after the release so the runtime skips finalizing an object whose handle is
        // already freed.
        GC.SuppressFinalize(this);
    }

    #endregion

    /// <summary>
    /// Native primitive wrapper.
    /// </summary>
    private Handle_Message_Printer* myHandle;

    #region Private instance methods

    private void ReleaseHandle()
    {
        if( myHandle != null )
        {
            Handle_Message_Printer* temp10 = myHandle;
            if (temp10 != null)
            {
                NativeHandles.Delete(temp10, 1u);
            }
            // Clearing the field also makes Inst return null afterwards.
            myHandle = null;
        }
    }

    private void ReleaseHandleOnFinalize()
    {
        if( myHandle != null )
        {
            Handle_Message_Printer* temp11 = myHandle;
            if (temp11 != null)
            {
                NativeHandles.Delete(temp11, 1u);
            }
            myHandle = null;
        }
    }

    protected virtual void Dispose(bool disposing) {
        if (disposing) {
            this.ReleaseHandle();
        }
        else {
            this.ReleaseHandleOnFinalize();
        }
    }
    #endregion
}
