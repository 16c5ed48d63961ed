using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.Utility.EventArgs;
using Xunit;

namespace GALDELIO.Tests.CoreUI
{
    public class OperationStackTests
    {
        [Fact]
        public void WhileTheTransformDialogIsOpenCutIsRefusedAndAnUndoRunsAndHandsBackToIt()
        {
            using (var aDocument = new OccDocument())
            {
                int aBoard = aDocument.CreateObject(ObjectType.GroupObject, "Board");
                aDocument.OpenTransaction();
                new LayerModel(aDocument).CreateNewLayer("Top");
                aDocument.CommitTransaction("NewLayer");
                new Shell(aDocument);
                UILogicController.SelectionController.OnAfterSetNewDocument(null, new DocumentEventArgs(aDocument));
                UILogicController.SelectionController.SetSelected(new[] { aBoard });
                var aView = new ViewController(new ViewPort2D(), ViewType.View2D);
                aView.CreateContexts(false, false);
                UILogicController.DisplayController.InstallDisplayView(aView);
                OperationStack aStack = UILogicController.OperationStack;
                Assert.True(aStack.StartOperation((int)OperationID.Transform));
                IOperationController aTransform = aStack.CurrentOperation;

                Assert.False(aStack.StartOperation((int)OperationID.Cut));
                Assert.Equal(new[] { aBoard }, aDocument.GetObjects(ObjectType.GroupObject));
                Assert.Same(aTransform, aStack.CurrentOperation);

                Assert.True(aStack.StartOperation((int)OperationID.Undo));
                Assert.Empty(aDocument.GetObjects(ObjectType.LayerObject));
                Assert.Same(aTransform, aStack.CurrentOperation);
                Assert.Equal(OperationState.Running, aTransform.State);
                ((System.Windows.Forms.Form)((OperationTransform)aTransform).OperationView).Close();
            }
        }
    }
}
