/*
 * Derives a tool model bound to an OccDocument. Dispose(true) runs ReleaseResources first, and the
 * base disposal in a finally block runs even if that throws; Dispose(false) goes straight to the
 * base.
 */
using GALDELIO.Core.OCC.Common;

namespace GALDELIO.Pritalio.OCC.Algo
{
    public class ToolModelExt : ToolModel
    {
        public ToolModelExt(OccDocument e) :
            base(e)
        {
        }

        private void ReleaseResources()
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    ReleaseResources();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }
    }
}
