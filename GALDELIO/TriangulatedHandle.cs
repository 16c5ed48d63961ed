/*
 * Holds a pointer to a native triangulated-object handle and frees it through Module1.DeleteHandle
 * on Dispose. The field is then nulled, so a second Dispose does nothing. op_Assign passes the
 * held and new pointers to Module1.AssignTriangulated, and Inst and op_MemberSelection both return
 * the raw pointer.
 */
using System;

public class TriangulatedHandle : IDisposable
{
	unsafe private Handle_NIS_Triangulated* myHandle;
    unsafe private void wireframedispose()
    {
        if (myHandle != null)
        {
            Handle_NIS_Triangulated* obj = myHandle;
            Module1.DeleteHandle(obj, 1u);
            myHandle = null;
        }
    }

    unsafe private void wireframedisposeDispose()
    {
        if (myHandle != null)
        {
            Handle_NIS_Triangulated* obj = myHandle;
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
    unsafe public TriangulatedHandle op_Assign(Handle_NIS_Triangulated* theInst)
    {
        // myHandle is not reassigned here, only passed on. Callers such as ViewScene check Inst
        // for null before using the object.
        Module1.AssignTriangulated(myHandle, theInst);
        return this;
    }
    unsafe public Handle_NIS_Triangulated* Inst()
    {
        return myHandle;
    }
    unsafe public Handle_NIS_Triangulated* op_MemberSelection()
    {
        return myHandle;
    }
}
