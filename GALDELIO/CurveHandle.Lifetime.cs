/*
 * Wraps a native curve handle pointer and releases it through decRefCount when disposed. Cleanup
 * and the finalize-path cleanup both decrement the count once and null the pointer, so a second
 * Dispose does nothing.
 */
using System;

public partial class CurveHandle : IDisposable
{
    unsafe private Handle_PhGeom_Curve* myHandle;

    public unsafe CurveHandle op_Assign(Handle_PhGeom_Curve* theInst)
    {
        // Hands both the current handle and the new one to assignCurve, then returns this so calls
        // can be chained.
        assignCurve(myHandle, theInst);

        return this;
    }

    unsafe private void Cleanup()
    {
        if (myHandle != null)
        {
            decRefCount(myHandle);
            myHandle = null;
        }
    }

    /// <summary>
    /// The raw pointer becomes null after disposal, so callers must not keep it beyond the
    /// wrapper's lifetime.
    /// </summary>
    public unsafe Handle_PhGeom_Curve* Inst()
    {
        return myHandle;
    }

    public unsafe Handle_PhGeom_Curve* op_MemberSelection()
    {
        return myHandle;
    }

    unsafe private void CleanupOnFinalize()
    {
        if (myHandle != null)
        {
            decRefCount(myHandle);
            myHandle = null;
        }
    }

    protected virtual void Dispose(bool theDisposing)
    {
        if (theDisposing)
        {
            Cleanup();
        }
        else
        {
            CleanupOnFinalize();
        }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
}
