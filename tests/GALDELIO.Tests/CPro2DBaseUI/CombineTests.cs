using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Reflection;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.Utility.EventArgs;
using GALDELIO.CPro2DBase.OCC.Algo;
using GALDELIO.CPro2DBase.UI;
using GALDELIO.Tests.CoreUI;
using Xunit;
using Logic = GALDELIO.Core.UI.UILogicController;

namespace GALDELIO.Tests.CPro2DBaseUI
{
    public class CombineTests
    {
        private sealed class Stack2D : GALDELIO.CPro2DBase.UI.OperationStack
        {
            protected override GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolType getDefaultToolType() { return default(GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolType); }
        }

        /// <summary>The 2D view as the selection sees it: it holds what is selected.</summary>
        private sealed class View2D : GALDELIO.Core.UI.Common.SelectionView
        {
            private IList<int> mySelected = new List<int>();
            public override GALDELIO.Core.IContracts.ViewType Type() { return GALDELIO.Core.IContracts.ViewType.View2D; }
            public override void SetSelected(GALDELIO.Core.IContracts.ISelectionData theSelection, GALDELIO.Core.IContracts.ISelectionView theSource) { mySelected = theSelection.GetSelected(); }
            public override void Selected(ref GALDELIO.Core.IContracts.ISelectionData theSelection, bool theAppend) { theSelection.SetSelected(mySelected, true); }
        }

        [Fact]
        public void CombiningTheSelectedPolylinesKeepsTheFirstDeletesTheRestAndLeavesOneUndoStep()
        {
            using (var aDocument = new OccDocument())
            {
                var aShell = new Shell(aDocument);
                typeof(Logic).GetField("myOperationStack", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(aShell, new Stack2D());
                foreach (Parameter2DBase aParameter in System.Enum.GetValues(typeof(Parameter2DBase)))
                    Logic.PreferencesController.RegisterParameter((int)aParameter, aParameter.ToString(), aParameter.ToString(), GALDELIO.Core.UI.Common.ParameterScope.Global);
                var aLayers = new LayerModel(aDocument);
                var aBuild = new GeomBuildModel(aDocument);
                int aLayer = aLayers.CreateNewLayer("Top");
                int aFirst = aBuild.CreatePolyline(aLayer, new List<IList<double>> { new List<double> { 0, 0, 5, 0 } }, 0.2, false, false);
                int aSecond = aBuild.CreatePolyline(aLayer, new List<IList<double>> { new List<double> { 5, 0, 5, 5 } }, 0.2, false, false);
                Logic.SelectionController.OnAfterSetNewDocument(null, new DocumentEventArgs(aDocument));
                Logic.SelectionController.InstallSelectionView(new View2D());
                Logic.SelectionController.SetSelected(new[] { aFirst, aSecond });

                Logic.OperationStack.StartOperation((int)GALDELIO.Core.UI.OperationID.CombinePolylines);

                Assert.Equal(new[] { aFirst }, aLayers.GetReferencedObjects(aLayer));
                Assert.True(aDocument.HasUndos());
            }
        }

        [Fact]
        public void ConvertingASelectedPolylineSelectsItsFilledCopyInOneUndoStep()
        {
            using (var aDocument = new OccDocument())
            {
                var aShell = new Shell(aDocument);
                typeof(Logic).GetField("myOperationStack", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(aShell, new Stack2D());
                foreach (Parameter2DBase aParameter in System.Enum.GetValues(typeof(Parameter2DBase)))
                    Logic.PreferencesController.RegisterParameter((int)aParameter, aParameter.ToString(), aParameter.ToString(), GALDELIO.Core.UI.Common.ParameterScope.Global);
                int aLayer = new LayerModel(aDocument).CreateNewLayer("Top");
                int aPath = new GeomBuildModel(aDocument).CreatePolyline(aLayer, new List<IList<double>> { new List<double> { 0, 0, 5, 0, 5, 5 } }, 0.2, false, false);
                Logic.SelectionController.OnAfterSetNewDocument(null, new DocumentEventArgs(aDocument));
                Logic.SelectionController.InstallSelectionView(new View2D());
                Logic.SelectionController.SetSelected(new[] { aPath });

                Logic.OperationStack.StartOperation((int)GALDELIO.Core.UI.OperationID.ConvertToPolygon);

                int aPolygon = Logic.SelectionController.Selected().Single();
                Assert.NotEqual(aPath, aPolygon);
                Assert.Equal("True", aDocument.Native.GetObject(aPolygon).Values["AreaFill"]);
                Assert.True(aDocument.HasUndos());
            }
        }

        [Fact]
        public void CuttingRemovesTheInnerShapesThatAreNotKeptAndLeavesTheOuterOne()
        {
            using (var aDocument = new OccDocument())
            {
                var aShell = new Shell(aDocument);
                typeof(Logic).GetField("myOperationStack", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(aShell, new Stack2D());
                var aView = new GALDELIO.Core.UI.View3D.ViewController(new GALDELIO.Core.UI.View3D.ViewPort2D(), GALDELIO.Core.IContracts.ViewType.View2D);
                aView.CreateContexts(false, false);
                Logic.DisplayController.InstallDisplayView(aView);
                Logic.MainFrame.Views[GALDELIO.Core.IContracts.ViewType.View2D] = new GALDELIO.Core.UI.View3D.TabWindow(new GALDELIO.Core.UI.View3D.ViewWindow(new GALDELIO.Core.UI.View3D.ViewPort2D()), false);
                var aLayers = new LayerModel(aDocument);
                int aLayer = aLayers.CreateNewLayer("Top");
                var aBuild = new GeomBuildModel(aDocument);
                int anOuter = aBuild.CreateRectangle(aLayer, 0, 0, 10, 10), anInner = aBuild.CreateCircle(aLayer, 5, 5, 1, true, false);
                Logic.SelectionController.OnAfterSetNewDocument(null, new DocumentEventArgs(aDocument));

                Logic.SelectionController.SelectionChanged += Logic.OperationStack.OnSelectionChanged;
                Assert.True(Logic.OperationStack.StartOperation((int)GALDELIO.Core.UI.OperationID.CreatePolyhole));
                var aForm = (FormCreatePolygonWithCutouts)((OperationBooleanBase)Logic.OperationStack.GetOperation((int)GALDELIO.Core.UI.OperationID.CreatePolyhole)).OperationView;
                System.Func<string, object> control = aName => typeof(FormBooleanBase).GetField(aName, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(aForm);
                ((RadioButton)control("myOuterBtn")).Checked = true;
                Logic.SelectionController.SetSelected(new[] { anOuter });
                ((RadioButton)control("myInnerBtn")).Checked = true;
                Logic.SelectionController.SetSelected(new[] { anInner });
                // the dialog names its buttons by a hidden string, so its Apply button is clicked unshown
                typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(aForm.Controls.Find("myApplyBtn", true)[0], new object[] { System.EventArgs.Empty });

                Assert.Equal(new[] { anOuter }, aLayers.GetReferencedObjects(aLayer));
                Assert.True(aDocument.HasUndos());
                aForm.Close();
            }
        }
    }
}
