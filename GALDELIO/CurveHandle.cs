using System;

/// <summary>
/// Disposable owner of a native curve handle.
/// </summary>
public unsafe class CurveHandle : IDisposable
{
    /// <summary>
    /// Owned native pointer. It is deleted once, by Dispose or by the finalizer, and then set to
    /// null.
    /// </summary>
    private Handle_PhGeom_Curve* myHandle;

    /// <summary>
    /// Assigns the given native handle to the owned handle.
    /// </summary>
    public CurveHandle op_Assign(Handle_PhGeom_Curve* theInst)
    {
        Handle_PhGeom_Curve.Assign(myHandle, theInst);
        return this;
    }

    /// <summary>
    /// Returns the owned native handle.
    /// </summary>
    public Handle_PhGeom_Curve* Inst()
    {
        // The raw pointer is valid only until this object is disposed or finalized.
        return myHandle;
    }

    /// <summary>
    /// Returns the owned native handle.
    /// </summary>
    public Handle_PhGeom_Curve* op_MemberSelection()
    {
        return myHandle;
    }

    /// <summary>
    /// Releases the native handle on dispose.
    /// </summary>
    private void disposeHandle()
    {
        // Setting the pointer to null after the delete makes a second Dispose a no-op and keeps
        // the handle from being deleted twice.
        if (null != myHandle)
        {
            Handle_PhGeom_Curve.Delete(myHandle);
            myHandle = null;
        }
    }

    /// <summary>
    /// Releases the native handle on finalization.
    /// </summary>
    private void finalizeHandle()
    {
        if (null != myHandle)
        {
            Handle_PhGeom_Curve.Delete(myHandle);
            myHandle = null;
        }
    }

    protected virtual void Dispose(bool theDisposing)
    {
        if (theDisposing)
            disposeHandle();
        else
            finalizeHandle();
    }

    public void Dispose()
    {
        Dispose(true);
        // After an explicit Dispose the finalizer is suppressed, so the handle is not released a
        // second time.
        GC.SuppressFinalize(this);
    }

    ~CurveHandle()
    {
        Dispose(false);
    }
}
