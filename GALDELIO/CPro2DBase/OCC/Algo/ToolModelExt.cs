using System;
using System.Runtime.InteropServices;

using GALDELIO.Core.OCC.Common;

namespace GALDELIO.CPro2DBase.OCC.Algo 
{
    /// <summary>
    /// Extends the ToolModel
    /// </summary>
    public class ToolModelExt : ToolModel
    {
        public ToolModelExt(OccDocument theOccDocument) : base(theOccDocument) { }

        /// <summary>
        /// Whether the Z step or the penetration depth that the document holds for a tool differ
        /// from the given tool's; a value the document does not hold counts as unchanged.
        /// </summary>
        public bool IsPenetrationOffsetChanged(int theToolID, Milling25DTool theTool)
        {
            GALDELIO.Core.OCC.UnmanagedCommon.NativeObject tool = getObject(theToolID, GALDELIO.Core.IContracts.ObjectType.ToolObject);
            string value;
            return tool != null && theTool != null &&
                ((tool.Values.TryGetValue("ZStep", out value) && double.Parse(value, System.Globalization.CultureInfo.InvariantCulture) != theTool.ZStep) ||
                 (tool.Values.TryGetValue("DepthPenetration", out value) && double.Parse(value, System.Globalization.CultureInfo.InvariantCulture) != theTool.DepthPenetration));
        }

        #region IDisposable Members

        /// <summary>
        /// The finally block makes base.Dispose(true) run even if managed cleanup throws. The
        /// finalizer path skips managed cleanup and only calls base.Dispose(false).
        /// </summary>
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    DisposeManagedResource();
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

        private void DisposeManagedResource()
        {
        }
        #endregion
    }
}
