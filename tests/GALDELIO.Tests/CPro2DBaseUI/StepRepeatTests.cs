using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.OCC.UnmanagedCommon;
using GALDELIO.Core.UI;
using GALDELIO.Core.Utility.EventArgs;
using GALDELIO.CPro2DBase.OCC.Algo;
using GALDELIO.CPro2DBase.UI;
using GALDELIO.Tests.CoreUI;
using Xunit;

namespace GALDELIO.Tests.CPro2DBaseUI
{
    public class StepRepeatTests
    {
        private sealed class Stack2D : GALDELIO.CPro2DBase.UI.OperationStack
        {
            protected override GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolType getDefaultToolType() { return default(GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolType); }
        }

        [Fact]
        public unsafe void TheDialogsCountsAndStepsReachTheKernelForTheSelectedGeometry()
        {
            using (var aDocument = new OccDocument())
            {
                var aShell = new Shell(aDocument);
                typeof(GALDELIO.Core.UI.UILogicController).GetField("myOperationStack", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(aShell, new Stack2D());
                int aLayer = new LayerModel(aDocument).CreateNewLayer("Top");
                var aBuild = new GeomBuildModel(aDocument);
                int[] aPads = { aBuild.CreateCircle(aLayer, 1, 2, 0.5, true, false), aBuild.CreateRectangle(aLayer, 0, 0, 3, 2) };
                GALDELIO.Core.UI.UILogicController.SelectionController.OnAfterSetNewDocument(null, new DocumentEventArgs(aDocument));
                GALDELIO.Core.UI.UILogicController.SelectionController.SetSelected(aPads);
                Assert.True(GALDELIO.Core.UI.UILogicController.OperationStack.StartOperation((int)OperationID.StepRepeat));
                var aDialog = (FormStepRepeat)((OperationStepRepeat)GALDELIO.Core.UI.UILogicController.OperationStack.GetOperation((int)OperationID.StepRepeat)).OperationView;
                var aKernel = NativeModel.Find(aDocument.Model()).GeometryOperations;
                aKernel.Clear();
                aDialog.CountX = 3;
                aDialog.StepX = 2.5;
                aDialog.CountY = 2;
                aDialog.StepY = 0;
                ((Button)aDialog.Controls.Find("myApplyBtn", true)[0]).PerformClick();
                Assert.DoesNotContain(aKernel, k => k.Item1 == "Multiply");

                aDialog.StepY = 4;
                ((Button)aDialog.Controls.Find("myApplyBtn", true)[0]).PerformClick();
                var aStep = aKernel.Single(k => k.Item1 == "Multiply");
                Assert.Equal(aPads, aStep.Item2);
                Assert.Equal(new[] { 3.0, 2.5, 2, 4 }, aStep.Item3);
                Assert.False(aDocument.HasUndos());
                aDialog.Close();
            }
        }
    }
}
