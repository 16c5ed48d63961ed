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
        // A document with a board and a layer made in one transaction, shown in a 2D view, the
        // board selected and the transform dialog started on it.
        private static OperationStack transformStarted(OccDocument theDocument, out int theBoard)
        {
            theBoard = theDocument.CreateObject(ObjectType.GroupObject, "Board");
            theDocument.OpenTransaction();
            new LayerModel(theDocument).CreateNewLayer("Top");
            theDocument.CommitTransaction("NewLayer");
            new Shell(theDocument);
            UILogicController.SelectionController.OnAfterSetNewDocument(null, new DocumentEventArgs(theDocument));
            UILogicController.SelectionController.SetSelected(new[] { theBoard });
            var aView = new ViewController(new ViewPort2D(), ViewType.View2D);
            aView.CreateContexts(false, false);
            UILogicController.DisplayController.InstallDisplayView(aView);
            OperationStack aStack = UILogicController.OperationStack;
            Assert.True(aStack.StartOperation((int)OperationID.Transform));
            return aStack;
        }

        [Fact]
        public void WhileTheTransformDialogIsOpenCutIsRefusedAndAnUndoRunsAndHandsBackToIt()
        {
            using (var aDocument = new OccDocument())
            {
                OperationStack aStack = transformStarted(aDocument, out int aBoard);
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

        [Fact]
        public void AMacroStartedWhileTheTransformDialogIsOpenRunsAllItsMembersBeforeHandingBack()
        {
            using (var aDocument = new OccDocument())
            {
                OperationStack aStack = transformStarted(aDocument, out _);
                IOperationController aTransform = aStack.CurrentOperation;
                UILogicController.MessageController.AddMessage(MSG_TYPE.WARNING, "w1");

                Assert.True(aStack.StartOperations(new[] { (int)OperationID.Undo, (int)OperationID.ClearMessages }));
                Assert.Empty(aDocument.GetObjects(ObjectType.LayerObject));
                Assert.Equal(string.Empty, UILogicController.MessageController.GetMessagesAsText(MessageScope.AllMessages));
                Assert.Same(aTransform, aStack.CurrentOperation);
                Assert.Equal(OperationState.Running, aTransform.State);
                ((System.Windows.Forms.Form)((OperationTransform)aTransform).OperationView).Close();
            }
        }
    }
}
