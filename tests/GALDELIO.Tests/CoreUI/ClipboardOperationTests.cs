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
                int aGroup = aDocument.CreateObject(ObjectType.GroupObject, "Board");
                aLayers.SetObjectLayer(aGroup, aLayer);
                new Shell(aDocument);
                OperationStack aStack = UILogicController.OperationStack;
                UILogicController.SelectionController.OnAfterSetNewDocument(null, new DocumentEventArgs(aDocument));
                var aDeleted = new List<int>();
                var aCreated = new List<int>();
                var aCut = (OperationClipboard)aStack.GetOperation((int)OperationID.Cut);
                aCut.ObjectsDeleted += (s, e) => aDeleted.AddRange(e.ObjectIDs);
                ((IObjectsCreator)aStack.GetOperation((int)OperationID.Paste)).NewObjectsCreated += (s, e) => aCreated.AddRange(e.ObjectIDs);

                // A cut that removes nothing leaves no undo step.
                aCut.SetCopyAvailableTypes(new Dictionary<ObjectType, bool> { { ObjectType.LayerObject, false } });
                UILogicController.SelectionController.SetSelected(new[] { aLayer });
                Assert.True(aStack.StartOperation((int)OperationID.Cut));
                Assert.Equal(new[] { aLayer }, aDocument.GetObjects(ObjectType.LayerObject));
                Assert.Empty(aDeleted);
                Assert.False(aDocument.HasUndos());

                UILogicController.SelectionController.SetSelected(new[] { aGroup });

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
