/*
 * Owns a pointer to a native AperConv_XmlReadWriteTool, hands it out through Inst, and releases it
 * through the dispose pattern. A disposing call runs Destroy and then delete. The other path goes
 * through ReleaseHandle, which casts to XmlReadWriteToolBase and runs DestroyBase. Both paths null
 * the field.
 */
using System;

public unsafe class XmlReadWriteToolWrapper : IDisposable
{
    private AperConv_XmlReadWriteTool* myHandle;

    /// <summary>
    /// Returns the native tool instance owned by this wrapper
    /// </summary>
    public AperConv_XmlReadWriteTool* Inst()
    {
        // Returns the raw pointer, which is null once the tool has been released.
        return myHandle;
    }

    private void ReleaseHandle()
    {
        AperConv_XmlReadWriteTool* handle = myHandle;
        if (handle != null)
        {
            Module1.DestroyBase((XmlReadWriteToolBase*)handle);
            Module1.delete(handle);
            // Clearing the field makes a later release skip the null check's body, so the handle
            // is never deleted twice.
            myHandle = null;
        }
    }

    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
        {
            AperConv_XmlReadWriteTool* handle = myHandle;
            if (handle != null)
            {
                Module1.Destroy(handle);
                Module1.delete(handle);
                myHandle = null;
            }
        }
        else
        {
            ReleaseHandle();
        }
    }

    public void Dispose()
    {
        Dispose(true);
        // After the handle has been released, this stops the runtime from also running
        // finalization for this object.
        GC.SuppressFinalize(this);
    }
}
