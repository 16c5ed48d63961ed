/*
 * Derives a toolpath model bound to an OccDocument. Dispose(true) runs ReleaseResources and then
 * the base disposal in a finally block, so base cleanup happens even if the release throws.
 * Dispose(false) goes straight to the base.
 */
using GALDELIO.Core.OCC.Common;

namespace GALDELIO.Pritalio.OCC.Algo
{
    public class ToolpathModelExt : ToolpathModel
    {
        private static int NotAssined = -103;


        public ToolpathModelExt(OccDocument doc)           :
            base(doc)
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
