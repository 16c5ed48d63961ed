/*
 * Refreshes the view of the core 3D import by first activating the 3D view type, then running the
 * base update.
 */
using GALDELIO.Core.IContracts;

namespace GALDELIO.CPro2DBase.UI
{
    public sealed class OperationImport3D : Core.UI.OperationImport3D
    {
        protected override void updateView()
        {
            OperationUtilities.ActivateView(ViewType.View3D);
            base.updateView();
        }

        public OperationImport3D()
            : base()
        {
        }
    }
}
