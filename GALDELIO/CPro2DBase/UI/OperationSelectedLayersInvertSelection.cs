/*
 * Inverts the layer selection in each display view of the layer view type and commits at once. The
 * other lifecycle overrides have empty bodies, so starting the operation is its only effect.
 */
using GALDELIO.Core.IContracts;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI;

namespace GALDELIO.CPro2DBase.UI
{
    internal sealed class OperationSelectedLayersInvertSelection : OperationController
    {
        public OperationSelectedLayersInvertSelection()
            : base((int)OperationID2DBase.SelectedLayersInvertSelection)
        {
        }

        protected override void startOperation()
        {
            var displayViews = UILogicController.DisplayController.DisplayViews(ViewType.LayerView);

            using (var it = displayViews.GetEnumerator())
            {
                while (it.MoveNext())
                {
                    var view = it.Current;

                    ((LayerViewController)view).SelectedLayersInvertSelection();
                }
            }
            Commit();
        }

        protected override void abortOperation()
        {
            
        }

        protected override void commitOperation()
        {
            
        }

        protected override void stopOperation()
        {

        }

        protected override void resumeOperation()
        {
            
     
        }

        protected override void suspendOperation()
        {
            

        }
    }
}
