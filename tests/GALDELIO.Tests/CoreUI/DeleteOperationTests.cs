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
                int aBoard = aDocument.AddRootObjectType("Board", true), aPads = aDocument.AddRootObjectType("Pads", true);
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
