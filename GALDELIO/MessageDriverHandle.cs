/*
 * Holds a pointer to a native message driver handle and frees it through NativeHandles.Delete when
 * disposed, nulling the field so a repeat release does nothing. Dispose(true) and Dispose(false)
 * run the same release steps, and Inst hands out the raw pointer, which is null after disposal.
 */
using global::System;

/// <summary>
/// Representation of Handle_DataModel_MessageDriver struct.
/// </summary>
public unsafe class MessageDriverHandle : IDisposable {

    #region APIs

    public MessageDriverHandle op_Assign(Handle_DataModel_MessageDriver* theInst) {
        // The field is passed by value, so Assign can change only the handle it points to, never
        // which pointer this object holds; returning this allows chaining.
        NativeHandles.Assign(myHandle, theInst);
        return this;
    }

    public Handle_DataModel_MessageDriver* Inst()
    {
        return myHandle;
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    #endregion

    /// <summary>
    /// Native primitive wrapper.
    /// </summary>
    private Handle_DataModel_MessageDriver* myHandle;

    #region Private instance methods

    private void ReleaseHandle()
    {
        if( myHandle != null )
        {
            Handle_DataModel_MessageDriver* temp12 = myHandle;
            if (temp12 != null)
            {
                NativeHandles.Delete(temp12, 1u);
            }
            myHandle = null;
        }
    }

    private void ReleaseHandleOnFinalize()
    {
        if( myHandle != null )
        {
            Handle_DataModel_MessageDriver* temp13 = myHandle;
            if (temp13 != null)
            {
                NativeHandles.Delete(temp13, 1u);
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
