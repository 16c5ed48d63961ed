/*
 * Owns a pointer to a native polygon selector handle and releases it through
 * Module1.DeletePolygonSelector. Release happens from Dispose or from the finalizer, whichever
 * runs first, and the pointer is set to null so it is released only once. Dispose also suppresses
 * finalization. op_Assign copies another handle into this one through Module1, and Inst and
 * op_MemberSelection return the raw pointer, which is null after disposal.
 */
using System;

public unsafe class PolygonSelectorHandle : IDisposable
{
    private Handle_NIS_PolygonSelector* myHandle;

    private void ReleaseOnDispose ()
    {
        if (myHandle != null)
        {
            Handle_NIS_PolygonSelector* lHandle = myHandle;
            if (lHandle != null)
            {
                Module1.DeletePolygonSelector(lHandle, 1u);
            }
            myHandle = null;
        }
    }

    private void ReleaseOnFinalize ()
    {
        if (myHandle != null)
        {
            Handle_NIS_PolygonSelector* lHandle = myHandle;
            if (lHandle != null)
            {
                Module1.DeletePolygonSelector(lHandle, 1u);
            }
            myHandle = null;
        }
    }

    ~PolygonSelectorHandle ()
    {
        Dispose(false);
    }

    protected virtual void Dispose (bool disposing)
    {
        if (disposing)
        {
            ReleaseOnDispose();
        }
        else
        {
            ReleaseOnFinalize();
        }
    }

    public void Dispose ()
    {
        Dispose(true);
        System.GC.SuppressFinalize(this);
    }

    [System.Runtime.CompilerServices.SpecialName()]
    public PolygonSelectorHandle op_Assign (Handle_NIS_PolygonSelector* theInst)
    {
        Module1.CopyPolygonSelectorHandle(myHandle, theInst);
        return this;
    }

    public Handle_NIS_PolygonSelector* Inst ()
    {
        return myHandle;
    }

    [System.Runtime.CompilerServices.SpecialName()]
    public Handle_NIS_PolygonSelector* op_MemberSelection ()
    {
        return myHandle;
    }
}
