using System;
using System.Collections.Generic;

/// <summary>
/// Chain of a curve together with the objects it was built from.
/// </summary>
internal class ChainData : IDisposable
{
    public readonly CurveHandle curve;
    public int objID;
    public IList<int> removeObjIDs;
    public int layerID;

    public void Release()
    {
    }

    /// <summary>
    /// There is no finalizer. The curve is released only through an explicit Dispose.
    /// </summary>
    protected virtual void Dispose(bool theDisposing)
    {
        if (theDisposing)
        {
            try
            {
                Release();
            }
            finally
            {
                // Because this is in finally, the curve is disposed even if Release throws.
                curve.Dispose();
            }
        }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
}
