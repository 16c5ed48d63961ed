/*
 * Owns a native shape pointer. Dispose takes the release path, while the finalizer takes a
 * separate finalize path. Inst returns the raw pointer, which stays owned here.
 */
using System;

/// <summary>
/// Owner of a native shape handle.
/// </summary>
public partial class ShapeHandle : IDisposable
{
    private unsafe TopoDS_HShape* myHandle;

    public unsafe TopoDS_HShape* Inst()
    {
        TopoDS_HShape* aHandle = myHandle;
        return aHandle;
    }

    ~ShapeHandle()
    {
        Dispose(false);
    }

    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
        {
            releaseShape();
        }
        else
        {
            finalizeShape();
        }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
}
