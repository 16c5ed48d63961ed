using System.Collections.Generic;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.IContracts.EventArgs;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI;
using GALDELIO.Core.Utility.EventArgs;
using Xunit;

namespace GALDELIO.Tests.CoreUI
{
    public class ClipboardOperationTests
    {
        [Fact]
        public void CutTheSelectionIsOneStepThatUndoBringsBackAndRedoTakesAgainAndPasteMakesANewObject()
        {
            using (var aDocument = new OccDocument())
            {
                var aLayers = new LayerModel(aDocument);
                int aLayer = aLayers.CreateNewLayer("Top");
                int aGroup = aDocument.AddRootObjectType("Board", true);
                aLayers.SetObjectLayer(aGroup, aLayer);
                new Shell(aDocument);
                OperationStack aStack = UILogicController.OperationStack;
                UILogicController.SelectionController.OnAfterSetNewDocument(null, new DocumentEventArgs(aDocument));
                UILogicController.SelectionController.SetSelected(new[] { aGroup });
                var aDeleted = new List<int>();
                var aCreated = new List<int>();
                ((IObjectsDeleter)aStack.GetOperation((int)OperationID.Cut)).ObjectsDeleted += (s, e) => aDeleted.AddRange(e.ObjectIDs);
                ((IObjectsCreator)aStack.GetOperation((int)OperationID.Paste)).NewObjectsCreated += (s, e) => aCreated.AddRange(e.ObjectIDs);

                Assert.True(aStack.StartOperation((int)OperationID.Cut));
                Assert.Empty(aDocument.GetObjects(ObjectType.GroupObject));
                Assert.Equal(new[] { aGroup }, aDeleted);
                Assert.Equal(aStack.OperationName((int)OperationID.Cut), aDocument.GetLastTransactionName());

                Assert.True(aStack.StartOperation((int)OperationID.Undo));
                Assert.Equal(new[] { aGroup }, aDocument.GetObjects(ObjectType.GroupObject));
                Assert.True(aStack.StartOperation((int)OperationID.Redo));
                Assert.Empty(aDocument.GetObjects(ObjectType.GroupObject));

                Assert.True(aStack.StartOperation((int)OperationID.Paste));
                int aPasted = Assert.Single(aDocument.GetObjects(ObjectType.GroupObject));
                Assert.NotEqual(aGroup, aPasted);
                Assert.Contains(aPasted, aCreated);
                Assert.Equal(aLayer, aLayers.GetObjectLayer(aPasted));
            }
        }
    }
}
