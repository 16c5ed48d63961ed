using System.Reflection;
using GALDELIO.Core.OCC.Common;
using GALDELIO.CPro2DBase.UI;
using GALDELIO.Tests.CoreUI;
using Xunit;

namespace GALDELIO.Tests.CPro2DBaseUI
{
    public class LayerOperationTests
    {
        /// <summary>The application's stack over the 2D base layer's one.</summary>
        private sealed class Stack2D : GALDELIO.CPro2DBase.UI.OperationStack
        {
            protected override GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolType getDefaultToolType() { return default(GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolType); }
        }

        internal static GALDELIO.Core.UI.OperationStack Host(OccDocument theDocument)
        {
            var aShell = new Shell(theDocument);
            var aStack = new Stack2D();
            typeof(GALDELIO.Core.UI.UILogicController).GetField("myOperationStack", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(aShell, aStack);
            return aStack;
        }

        [Fact]
        public void AssignToLayerMovesTheObjectsAndCopyToLayerLeavesTheOriginals()
        {
            using (var aDocument = new OccDocument())
            {
                var aStack = Host(aDocument);
                var aLayers = new LayerModel(aDocument);
                int aTop = aLayers.CreateNewLayer("Top"), aBottom = aLayers.CreateNewLayer("Bottom");
                int aFirst = aDocument.AddRootObjectType("A", true), aSecond = aDocument.AddRootObjectType("B", true);
                aLayers.SetObjectLayer(aFirst, aTop);
                aLayers.SetObjectLayer(aSecond, aTop);

                Assert.True(aStack.StartOperation((int)OperationID2DBase.AssignToLayer, new OperationAssignToLayer.AssignToLayerParameter(aBottom, new[] { aFirst })));
                Assert.Equal(aBottom, aLayers.GetObjectLayer(aFirst));
                Assert.Equal(aTop, aLayers.GetObjectLayer(aSecond));

                Assert.True(aStack.StartOperation((int)OperationID2DBase.CopyToLayer, new OperationAssignToLayer.AssignToLayerParameter(aBottom, new[] { aSecond })));
                Assert.Equal(aTop, aLayers.GetObjectLayer(aSecond));
                Assert.Equal(2, aLayers.GetReferencedObjects(aBottom).Count);
            }
        }
    }
}
