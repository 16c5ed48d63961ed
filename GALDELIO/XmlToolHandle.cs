/*
 * Owns a native AperConv_XmlReadWriteTool pointer and frees it on disposal. Each release path
 * calls a Module1 routine on the pointer, then Module1.delete, then nulls the field, so later
 * calls do nothing.
 */
using System;
using System.Runtime.InteropServices;

public class XmlToolHandle : IDisposable
{
    /// <summary>
    /// This class only ever sets this field back to null.
    /// </summary>
    private unsafe AperConv_XmlReadWriteTool* myHandle;

    private unsafe void Destroy()
    {
        AperConv_XmlReadWriteTool* tool;
        AperConv_XmlReadWriteTool* current = myHandle;
        if (current != null)
        {
            tool = current;
            Module1.hs(tool);
            Module1.delete(tool);
            myHandle = null;
        }
    }

    /// <summary>
    /// Returns the raw pointer without a check; after release it is null.
    /// </summary>
    public unsafe AperConv_XmlReadWriteTool* Inst()
    {
        return myHandle;
    }

    private unsafe void ReleaseNative()
    {
        AperConv_XmlReadWriteTool* tool;
        AperConv_XmlReadWriteTool* current = myHandle;
        if (current != null)
        {
            tool = current;
            Module1.hs(tool);
            Module1.delete(tool);
            myHandle = null;
        }
    }

    protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
        {
            AperConv_XmlReadWriteTool* tool;
            AperConv_XmlReadWriteTool* current = myHandle;
            if (current != null)
            {
                tool = current;
                // The disposing path calls Module1.hj, while Destroy and ReleaseNative call
                // Module1.hs.
                Module1.hj(tool);
                Module1.delete(tool);
                myHandle = null;
            }
        }
        else
        {
            ReleaseNative();
        }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
}
