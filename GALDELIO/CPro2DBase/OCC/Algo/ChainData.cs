/*
 * Pairs a curve handle with object and layer ids and disposes that curve when the instance is
 * disposed.
 */
using System;
using System.Collections.Generic;

namespace GALDELIO.CPro2DBase.OCC.Algo
{
    class ChainData : IDisposable
    {
        public readonly CurveHandle curve;
        public int objID;
        public IList<int> removeObjIDs;
        public int layerID;

        public void ReleaseResources() {}

        /// <summary>
        /// Disposes the curve in a finally block so it is released even if ReleaseResources throws;
        /// when disposing is false, nothing is released.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    ReleaseResources();
                }
                finally
                {
                    ((IDisposable)curve).Dispose();
                }
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
