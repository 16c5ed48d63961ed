using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI;
using GALDELIO.Core.Utility.EventArgs;
using Xunit;

namespace GALDELIO.Tests.CoreUI
{
    public class DeleteOperationTests
    {
        [Fact]
        public void DeletingTheSelectedObjectIsOneStepThatUndoBringsBack()
        {
            using (var aDocument = new OccDocument())
            {
                int aBoard = aDocument.CreateObject(ObjectType.GroupObject, "Board"), aPads = aDocument.CreateObject(ObjectType.GroupObject, "Pads");
                new Shell(aDocument);
                OperationStack aStack = UILogicController.OperationStack;
                UILogicController.SelectionController.OnAfterSetNewDocument(null, new DocumentEventArgs(aDocument));
                UILogicController.SelectionController.SetSelected(new[] { aPads });

                Assert.True(aStack.StartOperation((int)OperationID.Delete));
                Assert.Equal(new[] { aBoard }, aDocument.GetObjects(ObjectType.GroupObject));
                Assert.Empty(UILogicController.SelectionController.Selected());
                Assert.Equal(aStack.OperationName((int)OperationID.Delete), aDocument.GetLastTransactionName());

                Assert.True(aStack.StartOperation((int)OperationID.Undo));
                Assert.Equal(new[] { aBoard, aPads }, aDocument.GetObjects(ObjectType.GroupObject));
            }
        }
    }
}
