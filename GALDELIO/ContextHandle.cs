/*
 * Holds a pointer to a native interactive-context handle and frees it through Module1.DeleteHandle
 * on Dispose, then sets the field to null so that later Dispose calls do nothing. op_Assign passes
 * the held pointer and a new one to Module1.CopyContextHandle. Inst and op_MemberSelection both
 * return the raw pointer unchecked.
 */
using System;

public class ContextHandle : IDisposable
{
	unsafe private Handle_NIS_InteractiveContext* myHandle;
    unsafe private void wireframedispose()
    {
        if (myHandle != null)
        {
            Handle_NIS_InteractiveContext* obj = myHandle;
            Module1.DeleteHandle(obj, 1u);
            myHandle = null;
        }
    }

    unsafe private void wireframedisposeDispose()
    {
        if (myHandle != null)
        {
            Handle_NIS_InteractiveContext* obj = myHandle;
            Module1.DeleteHandle(obj, 1u);
            myHandle = null;
        }
    }

    protected virtual void Dispose(bool disposing)
    {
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

    unsafe public ContextHandle op_Assign(Handle_NIS_InteractiveContext* theInst)
    {
        // myHandle itself is not reassigned here; it is only passed on. Returning this lets the
        // wrapper be used right after the assignment.
        Module1.CopyContextHandle(myHandle, theInst);
        return this;
    }
    unsafe public Handle_NIS_InteractiveContext* op_MemberSelection()
    {
        return myHandle;
    }
    unsafe public Handle_NIS_InteractiveContext* Inst()
    {
        return myHandle;
    }
}
