using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.Utility.EventArgs;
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

        /// <summary>The application's main frame adds its machine view to the 2D base layer's views.</summary>
        private sealed class Frame2D : GALDELIO.CPro2DBase.UI.FormMainFrame
        {
            public Frame2D(GALDELIO.Core.UI.Common.OperationTracker theTracker) : base(theTracker) { }
            public override void CreateViews()
            {
                myViews[ViewType.Mach2D] = new TD.SandDock.UserTabbedDocument { Text = "Mach2D" };
                base.CreateViews();
            }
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
                int aFirst = aDocument.CreateObject(ObjectType.GroupObject, "A"), aSecond = aDocument.CreateObject(ObjectType.GroupObject, "B");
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

        private static LayerViewController showLayers(OccDocument theDocument, ControlLayerView theGrid, params int[] theLayers)
        {
            var a2DView = new ViewController(new ViewPort2D(), ViewType.View2D);
            a2DView.CreateContexts(false, false);
            GALDELIO.Core.UI.UILogicController.DisplayController.InstallDisplayView(a2DView);
            var aController = new LayerViewController(theGrid);
            GALDELIO.Core.UI.UILogicController.DisplayController.InstallDisplayView(aController);
            GALDELIO.Core.UI.UILogicController.DisplayController.OnAfterSetNewDocument(null, new DocumentEventArgs(theDocument));
            GALDELIO.Core.UI.UILogicController.DisplayController.Display(theLayers);
            return aController;
        }

        [Fact]
        public void ANewLayerIsCreatedOrderedAndDeletedFromTheLayerView()
        {
            using (var aDocument = new OccDocument())
            using (var aFrame = new ViewFrameLayer())
            {
                var aLayers = new LayerModel(aDocument);
                int aTop = aLayers.CreateNewLayer("Top"), aBottom = aLayers.CreateNewLayer("Bottom");
                Host(aDocument);
                ControlLayerView aGrid = aFrame.LayerView;
                var aController = showLayers(aDocument, aGrid, aTop, aBottom);

                aController.OnNewLayer(null, System.EventArgs.Empty);
                int aNew = aDocument.GetObjects(GALDELIO.Core.IContracts.ObjectType.LayerObject).Single(l => l != aTop && l != aBottom);
                DataGridViewRow aNewRow = aGrid.Rows.Cast<DataGridViewRow>().Single(r => r.Selected);
                Assert.Equal(aNew, (int)aNewRow.Tag);

                aNewRow.Cells[9].Value = 1;
                // the layers it passes move one step towards the place it left
                Assert.Equal(new[] { 1, 0, 2 }, new[] { aNew, aTop, aBottom }.Select(aLayers.GetZOrder));

                aGrid.ClearSelection();
                aGrid.Rows.Cast<DataGridViewRow>().Single(r => !r.IsNewRow && (int)r.Tag == aNew).Selected = true;
                aController.OnDeleteLayer(null, System.EventArgs.Empty);
                Assert.Equal(new[] { aTop, aBottom }, aDocument.GetObjects(GALDELIO.Core.IContracts.ObjectType.LayerObject).OrderBy(l => l));
            }
        }

        [Fact]
        public void OnlyTheSelectedLayersStayVisibleAndHideHidesTheSelectedOnes()
        {
            using (var aDocument = new OccDocument())
            using (var aFrame = new ViewFrameLayer())
            {
                var aLayers = new LayerModel(aDocument);
                int aTop = aLayers.CreateNewLayer("Top"), aBottom = aLayers.CreateNewLayer("Bottom");
                var aStack = Host(aDocument);
                ControlLayerView aGrid = aFrame.LayerView;
                showLayers(aDocument, aGrid, aTop, aBottom);
                DataGridViewRow aTopRow = aGrid.Rows.Cast<DataGridViewRow>().Single(r => !r.IsNewRow && (int)r.Tag == aTop);

                aGrid.ClearSelection();
                aTopRow.Selected = true;
                Assert.True(aStack.StartOperation((int)OperationID2DBase.OnlySelectedLayersVisible));
                Assert.True(aLayers.GetIsVisible(aTop));
                Assert.False(aLayers.GetIsVisible(aBottom));

                aTopRow.Selected = true;
                Assert.True(aStack.StartOperation((int)OperationID2DBase.SelectedLayersInvidible));
                Assert.False(aLayers.GetIsVisible(aTop));
            }
        }

        [Fact]
        public void MatchUpStartsTheAnchorPickingAndShowsItsDialog()
        {
            using (var aDocument = new OccDocument())
            {
                var aStack = Host(aDocument);
                // the 2D base layer's own main frame, with its views
                var aFrame = new Frame2D(GALDELIO.Core.UI.UILogicController.OperationTracker);
                aFrame.InitializeComponents();
                aFrame.InitializeViews();
                typeof(GALDELIO.Core.UI.UILogicController).GetField("myMainFrame", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(GALDELIO.Core.UI.UILogicController.Instance, aFrame);

                Assert.True(aStack.StartOperation((int)OperationID2DBase.MatchUpLayers));
                var aForm = (FormMatchUpLayers)((GALDELIO.Core.UI.Common.OperationController)aStack.GetOperation((int)OperationID2DBase.MatchUpLayers)).OperationView;
                Assert.True(aForm.Visible && aForm.IsDefineLayerToAlign);
                Assert.Equal(OperationState.Running, aStack.GetOperation((int)OperationID2DBase.AnchorPointProvider).State);
                aForm.Close();
            }
        }

        /// <summary>Edit > Aperture lists, left open while another document is set, shows that document's lists.</summary>
        [Fact]
        public void TheOpenApertureListsShowTheListsOfTheDocumentSetMeanwhile()
        {
            using (var aDocument = new OccDocument())
            using (var aNext = new OccDocument())
            {
                var aStack = Host(aDocument);
                new ApertureListModel(aDocument, string.Empty).CreateNewApertureList("First");
                new ApertureListModel(aNext, string.Empty).CreateNewApertureList("Second");

                Assert.True(aStack.StartOperation((int)OperationID2DBase.ApertureLists));
                var aView = (Control)((GALDELIO.Core.UI.Common.OperationController)aStack.GetOperation((int)OperationID2DBase.ApertureLists)).OperationView;
                var aLists = (ComboBox)aView.Controls.Find("myListsCombo", true)[0];
                Assert.Contains("First", aLists.Items.Cast<ApertureListDescriptorObject>().Select(l => l.Name));

                // the application sets another document and tells its listeners
                var aSet = (System.MulticastDelegate)typeof(GALDELIO.Core.UI.UILogicController).GetField("DocumentSet", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(GALDELIO.Core.UI.UILogicController.Instance);
                aSet.DynamicInvoke(GALDELIO.Core.UI.UILogicController.Instance, new DocumentEventArgs(aNext));
                var aShown = aLists.Items.Cast<ApertureListDescriptorObject>().Select(l => l.Name);
                Assert.Contains("Second", aShown);
                Assert.DoesNotContain("First", aShown);
                ((Form)aView).Close();
            }
        }
    }
}
