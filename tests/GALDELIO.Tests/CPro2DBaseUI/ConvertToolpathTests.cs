using System.Collections.Generic;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.CPro2DBase.OCC.Algo;
using GALDELIO.CPro2DBase.UI;
using Xunit;
using CoreController = GALDELIO.Core.UI.UILogicController;

namespace GALDELIO.Tests.CPro2DBaseUI
{
    public class ConvertToolpathTests
    {
        [Fact]
        public void ConvertingAPathTakesTheChosenToolAndAConversionTheKernelRefusesLeavesNeitherToolNorUndoStep()
        {
            using (var aDocument = new OccDocument())
            {
                Stack2D.Host(aDocument);
                int aLayer = new LayerModel(aDocument).CreateNewLayer("Top");
                int aPath = new GeomBuildModel(aDocument).CreatePolyline(aLayer, new List<IList<double>> { new List<double> { 0, 0, 5, 0 } }, 0.2, false, false);
                CoreController.SelectionController.OnAfterSetNewDocument(null, new GALDELIO.Core.Utility.EventArgs.DocumentEventArgs(aDocument));
                CoreController.SelectionController.SetSelected(new[] { aPath });
                var aMill = new ToolClass { ClassID = "EndMill", Name = "End mill 2 mm", DefaultParameterSet = new DefaultParameterSet() };
                aMill.DefaultParameterSet.Diameter = 2.0;

                var aStack = CoreController.OperationStack;
                int anID = (int)OperationID2DBase.ConvertPathToToolpath;
                aStack.StartOperation(anID);
                Assert.NotEqual(OperationState.Running, aStack.GetOperationState(anID));

                ((OperationConvertPathToToolpath)aStack.GetOperation(anID)).SetParameter(aMill);
                aStack.StartOperation(anID);
                Assert.NotEqual(OperationState.Running, aStack.GetOperationState(anID));
                Assert.Empty(aDocument.GetObjects(ObjectType.ToolObject));
                Assert.False(aDocument.HasUndos());
                Assert.Contains(aPath, aDocument.GetObjects(ObjectType.GeomObject));
            }
        }
    }
}
