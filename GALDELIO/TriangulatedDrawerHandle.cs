/*
 * Holds a pointer to a native triangulated screen-drawer handle and frees it through
 * Module1.DeleteHandle on Dispose. The field is then set to null, so repeated Dispose calls do
 * nothing. op_Assign hands the held pointer and a new one to Module1.AssignScreenDrawerHandle,
 * while Inst and op_MemberSelection both return the raw pointer without checks.
 */
using System;

public class TriangulatedDrawerHandle : IDisposable
{
	unsafe private Handle_AISObject_TriangulatedScreenDrawer* myHandle;
    unsafe private void wireframedispose()
    {
        if (myHandle != null)
        {
            Handle_AISObject_TriangulatedScreenDrawer* obj = myHandle;
            Module1.DeleteHandle(obj, 1u);
            myHandle = null;
        }
    }

    unsafe private void wireframedisposeDispose()
    {
        if (myHandle != null)
        {
            Handle_AISObject_TriangulatedScreenDrawer* obj = myHandle;
            Module1.DeleteHandle(obj, 1u);
            myHandle = null;
        }
    }

    protected virtual void Dispose(bool disposing)
    {
        // Both branches release the handle in the same way, so disposal does not depend on the
        // disposing flag.
        if (disposing)
        {
            wireframedispose();
        }
        else
        {
            wireframedisposeDispose();
        }
    }
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
    unsafe public TriangulatedDrawerHandle op_Assign(Handle_AISObject_TriangulatedScreenDrawer* theInst)
    {
        // myHandle itself is not reassigned here; it is only passed on. Returning this lets the
        // wrapper be used right after.
        Module1.AssignScreenDrawerHandle(myHandle, theInst);
        return this;
    }
    unsafe public Handle_AISObject_TriangulatedScreenDrawer* Inst()
    {
        return myHandle;
    }
    unsafe public Handle_AISObject_TriangulatedScreenDrawer* op_MemberSelection()
    {
        return myHandle;
    }
}
