using System;
using System.Linq;
using System.Windows.Forms;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.OCC.UnmanagedCommon;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.Utility.EventArgs;
using Xunit;

namespace GALDELIO.Tests.CoreUI
{
    public class TransformOperationTests
    {
        [Fact]
        public unsafe void TheDialogsMoveRotationMirrorAndScaleReachTheKernelForTheSelectedObjectsAndARefusalLeavesNoUndoStep()
        {
            using (var aDocument = new OccDocument())
            {
                int aBoard = aDocument.CreateObject(ObjectType.GroupObject, "Board"), aPads = aDocument.CreateObject(ObjectType.GroupObject, "Pads");
                new Shell(aDocument);
                UILogicController.SelectionController.OnAfterSetNewDocument(null, new DocumentEventArgs(aDocument));
                var aView = new ViewController(new ViewPort2D(), ViewType.View2D);
                aView.CreateContexts(false, false);
                UILogicController.DisplayController.InstallDisplayView(aView);
                // the 2D and 3D views joined as the program joins them; the selection made once they are there, which they hand back once an operation changed objects
                UILogicController.SelectionController.InstallSelectionView(aView);
                UILogicController.SelectionController.InstallSelectionView(new ViewController(new ViewPort2D(), ViewType.View3D));
                UILogicController.SelectionController.SetSelected(new[] { aBoard, aPads });
                Assert.True(UILogicController.OperationStack.StartOperation((int)OperationID.Transform));
                var aDialog = (FormTransform)((OperationTransform)UILogicController.OperationStack.GetOperation((int)OperationID.Transform)).OperationView;
                var aTabs = (TabControl)aDialog.Controls.Find("myTabCtrl", true)[0];
                var anApply = (Button)aDialog.Controls.Find("myApplyBtn", true)[0];
                var aKernel = NativeModel.Find(aDocument.Model()).GeometryOperations;

                // What an apply hands to the kernel first; the selection is measured again after it.
                Func<Tuple<string, int[], double[]>> apply = () =>
                {
                    aKernel.Clear();
                    anApply.PerformClick();
                    return aKernel[0];
                };

                aTabs.SelectedTab = (TabPage)aDialog.Controls.Find("my2DTabTranslate", true)[0];
                aDialog.TransRelXEdt = 5;
                aDialog.TransRelYEdt = -2;
                var aMove = apply();
                Assert.Equal("Translate", aMove.Item1);
                Assert.Equal(new[] { aBoard, aPads }, aMove.Item2);
                Assert.Equal(new[] { 0.0, 0, 0, 5, -2, 0 }, aMove.Item3);
                Assert.False(aDocument.HasUndos());

                aTabs.SelectedTab = (TabPage)aDialog.Controls.Find("my2DTabRotate", true)[0];
                aDialog.RotationAngle = 90;
                Assert.Equal("Center", apply().Item1);
                Assert.DoesNotContain(aKernel, k => k.Item1 == "Rotate");
                ((RadioButton)aDialog.Controls.Find("my2DRotatePointBtn", true)[0]).Checked = true;
                ((NumericUpDown)aDialog.Controls.Find("my2DRotateGivenPntX", true)[0]).Value = 1;
                var aTurn = apply();
                Assert.Equal("Rotate", aTurn.Item1);
                Assert.Equal(new[] { 1.0, 0, 0, 0, 0, 1, 90 }, aTurn.Item3);

                aTabs.SelectedTab = (TabPage)aDialog.Controls.Find("my2DTabMirror", true)[0];
                ((RadioButton)aDialog.Controls.Find("myMirLineBtn", true)[0]).Checked = true;
                foreach (var aPoint in new[] { Tuple.Create("my2DMirX1", 1), Tuple.Create("my2DMirY1", 0), Tuple.Create("my2DMirX2", 1), Tuple.Create("my2DMirY2", 4) })
                    ((NumericUpDown)aDialog.Controls.Find(aPoint.Item1, true)[0]).Value = aPoint.Item2;
                apply();
                Assert.Equal(new[] { 1.0, 0, 0, 1, 4, 0 }, aKernel.Single(k => k.Item1 == "Mirror").Item3);

                aTabs.SelectedTab = (TabPage)aDialog.Controls.Find("my2DTabScale", true)[0];
                aDialog.ScaleFactor = 200;
                var aScale = apply();
                Assert.Equal("Scale", aScale.Item1);
                Assert.Equal(new[] { 200.0, 200, 200 }, aScale.Item3);
                aDialog.Close();
            }
        }

        [Fact]
        public void TheTransformStartsWhileNoViewOfItsTypeIsOpenAndStopsAgain()
        {
            using (var aDocument = new OccDocument())
            {
                new Shell(aDocument);
                UILogicController.SelectionController.OnAfterSetNewDocument(null, new DocumentEventArgs(aDocument));
                // no 2D view installed yet: the dialog opens without a view to draw the selection frame in
                Assert.True(UILogicController.OperationStack.StartOperation((int)OperationID.Transform));
                var anOperation = UILogicController.OperationStack.GetOperation((int)OperationID.Transform);
                Assert.True(anOperation.IsRunning());
                ((Form)((OperationTransform)anOperation).OperationView).Close();
            }
        }
    }
}
