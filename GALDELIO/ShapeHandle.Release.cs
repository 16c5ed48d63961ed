using System;

public partial class ShapeHandle
{
    /// <summary>
    /// Frees the native shape handle on explicit disposal; the field is cleared so a second
    /// Dispose does nothing.
    /// </summary>
    private unsafe void releaseShape()
    {
        if (myHandle != null)
        {
            Module1.delete(myHandle);
            myHandle = null;
        }
    }

    /// <summary>
    /// The finalizer path frees the same native handle.
    /// </summary>
    private void finalizeShape()
    {
        releaseShape();
    }
}
