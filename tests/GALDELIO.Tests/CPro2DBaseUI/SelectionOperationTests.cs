using System.Collections.Generic;
using System.Linq;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.IContracts.EventArgs;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.Utility.EventArgs;
using GALDELIO.CPro2DBase.OCC.Algo;
using GALDELIO.CPro2DBase.UI;
using Xunit;

namespace GALDELIO.Tests.CPro2DBaseUI
{
    public class SelectionOperationTests
    {
        [Fact]
        public void SelectByApertureSelectsTheObjectsThatUseTheAperture()
        {
            using (var aDocument = new OccDocument())
            {
                var aStack = LayerOperationTests.Host(aDocument);
                var aApertures = new ApertureListModel(aDocument, string.Empty);
                int aList = aApertures.CreateNewApertureList("Gerber");
                int aUsed = aApertures.CreateNewAperture(aList, "D10"), aOther = aApertures.CreateNewAperture(aList, "D11");
                int aFlash, aOtherFlash;
                IList<int> aDeleted;
                new FlashModel(aDocument).CombineToFlash(new List<int> { aDocument.CreateObject(ObjectType.GroupObject, "pad") }, aUsed, out aFlash, out aDeleted);
                new FlashModel(aDocument).CombineToFlash(new List<int> { aDocument.CreateObject(ObjectType.GroupObject, "pad") }, aOther, out aOtherFlash, out aDeleted);

                Assert.True(aStack.StartOperation((int)OperationID2DBase.SelectByAperture, new IdEventArgs(aUsed)));
                Assert.Equal(new[] { aFlash }, GALDELIO.Core.UI.UILogicController.SelectionController.Selected());
            }
        }

        /// <summary>A view showing some objects; selecting all or inverting is the view's own work.</summary>
        private sealed class ShowView : ISelectionView
        {
            private readonly ViewType myType;
            public readonly int[] Shown;
            public List<int> Picked = new List<int>();
            public ShowView(ViewType theType, params int[] theShown) { myType = theType; Shown = theShown; }
            public ViewType Type() { return myType; }
            public bool Enabled { get; set; }
            public bool HighlightReferenced { get; set; }
            public bool MultiSelection { get; set; }
            public IDocument Document { get; set; }
            public event System.EventHandler<GALDELIO.Core.IContracts.EventArgs.EventArgs> SelectionChanged { add { } remove { } }
            public event System.EventHandler<PopupEventArgs> PopupRequested { add { } remove { } }
            public void Selected(ref ISelectionData theSelection, bool theAppend) { theSelection.SetSelected(Picked, theAppend); }
            public void SetSelected(ISelectionData theSelection, ISelectionView theSource) { Picked = theSelection.GetSelected().Intersect(Shown).ToList(); }
            public void SetSelectedWithHighlight(ISelectionData theHighlighted, ISelectionData theSelection, ISelectionView theSource) { SetSelected(theSelection, theSource); }
            public void SetSelectedInverse(ISelectionData theSelection) { }
            public void InvertSelection() { Picked = Shown.Except(Picked).ToList(); }
            public void SelectAll() { Picked = Shown.ToList(); }
        }

        private static GALDELIO.Core.UI.OperationStack show(OccDocument theDocument, params ShowView[] theViews)
        {
            var aStack = LayerOperationTests.Host(theDocument);
            foreach (ShowView aView in theViews)
                GALDELIO.Core.UI.UILogicController.SelectionController.InstallSelectionView(aView);
            return aStack;
        }

        [Fact]
        public void SelectAllSelectsEveryObjectOfTheBoardOutlineAndSceneViewsOnly()
        {
            using (var aDocument = new OccDocument())
            {
                var aStack = show(aDocument, new ShowView(ViewType.BOARD_VIEW, 1, 2), new ShowView(ViewType.OUTLINE_VIEW, 3), new ShowView(ViewType.SCENE_VIEW, 4), new ShowView(ViewType.DataView, 5));

                Assert.True(aStack.StartOperation((int)OperationID2DBase.SelectAll));
                Assert.Equal(new[] { 1, 2, 3, 4 }, GALDELIO.Core.UI.UILogicController.SelectionController.Selected().OrderBy(i => i));
            }
        }

        [Fact]
        public void InvertSelectionSelectsTheOtherObjectsOfThe2DViews()
        {
            using (var aDocument = new OccDocument())
            {
                var aStack = show(aDocument, new ShowView(ViewType.View2D, 1, 2), new ShowView(ViewType.View2D, 3), new ShowView(ViewType.DataView, 1, 4));
                GALDELIO.Core.UI.UILogicController.SelectionController.SetSelected(new[] { 1 });

                Assert.True(aStack.StartOperation((int)OperationID2DBase.InvertSelection2D));
                Assert.Equal(new[] { 2, 3 }, GALDELIO.Core.UI.UILogicController.SelectionController.Selected().OrderBy(i => i));
            }
        }

        [Fact]
        public void ASelectionFilterSwitchedToTextsKeepsTheTextsOfASelection()
        {
            using (var aDocument = new OccDocument())
            {
                var aStack = LayerOperationTests.Host(aDocument);
                int aText = aDocument.CreateObject(ObjectType.Laminate, "text"), aToolpath = aDocument.CreateObject(ObjectType.MachineLayer, "path");
                Assert.True(aStack.StartOperation((int)OperationID2DBase.SelectionFilters));
                var aFilters = (IVariform)aStack.GetOperation((int)OperationID2DBase.SelectionFilters);

                aFilters.SwitchModeOnOff(0x10, true); // the texts' mode
                GALDELIO.Core.UI.UILogicController.SelectionController.SetSelected(new[] { aText, aToolpath });
                Assert.Equal(new[] { aText }, GALDELIO.Core.UI.UILogicController.SelectionController.Selected());
                Assert.True(aFilters.IsModeOnOff(0x10));
                Assert.False(aFilters.IsModeOnOff(0x40));
            }
        }

        /// <summary>
        /// The CAM view's selection-mode button as a user takes it: All curves picked from its drop-down, then Single curve
        /// (the mode without a stored choice); the button's tooltip names the mode picked each time.
        /// </summary>
        [Fact]
        public void TheCamViewsSelectionModeButtonTakesTheTooltipOfTheModePicked()
        {
            using (var aDocument = new OccDocument())
            {
                var aController = GALDELIO.Tests.PritalioUI.PritalioApp.Host(aDocument);
                var aFrame = (GALDELIO.CPro2DBase.UI.FormMainFrame)GALDELIO.Core.UI.UILogicController.MainFrame;
                // the CAM view's graphic controller, as the start makes it before the selection-mode buttons
                typeof(GALDELIO.Core.UI.UILogicController).GetMethod("createGraphicViewController", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(aController, new object[] { aFrame.ViewFrame2D, ViewType.cam, false, false, true });
                new ToolpathSelectionController();
                var aButton = ((GALDELIO.Core.UI.Common.IControlWithToolstrip)aFrame.ViewFrame2D.View).Toolstrip.Items
                    .OfType<GALDELIO.Core.UI.Common.CoreResources.Controls.Menu.CProStackedToggleButton>().Single();
                System.Func<GALDELIO.Core.UI.View3D.ToolpathSelectionMode, System.Windows.Forms.ToolStripItem> anItem = theMode =>
                    aButton.DropDownItems.Cast<System.Windows.Forms.ToolStripItem>().Single(i => (GALDELIO.Core.UI.View3D.ToolpathSelectionMode)i.Tag == theMode);

                anItem(GALDELIO.Core.UI.View3D.ToolpathSelectionMode.AllCurves).PerformClick();
                string anAllCurves = aButton.LocKeyToolTip;
                anItem(GALDELIO.Core.UI.View3D.ToolpathSelectionMode.SingleCurve).PerformClick();
                Assert.NotNull(anAllCurves);
                Assert.NotEqual(anAllCurves, aButton.LocKeyToolTip);
            }
        }

        /// <summary>
        /// The measuring tool started on the CAM view and left with Escape before any point is clicked gives the
        /// view's primitives back the update mode they had.
        /// </summary>
        [Fact]
        public void MeasuringLeftBeforeAClickGivesTheViewItsUpdateModeBack()
        {
            using (var aDocument = new OccDocument())
            {
                var aController = GALDELIO.Tests.PritalioUI.PritalioApp.Host(aDocument);
                var aFrame = (GALDELIO.CPro2DBase.UI.FormMainFrame)GALDELIO.Core.UI.UILogicController.MainFrame;
                var aView = (GALDELIO.Core.UI.View3D.ViewController)typeof(GALDELIO.Core.UI.UILogicController).GetMethod("createGraphicViewController", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(aController, new object[] { aFrame.ViewFrame2D, ViewType.cam, false, false, true });
                aFrame.Show();
                Assert.True(aFrame.GetView(ViewType.View2D).Visible);
                // the mode an operation underneath has set, as the placement sets it
                aView.DisplayerPrimitives.UpdateMode = GALDELIO.Core.UI.View3D.ViewUpdateMode.NoUpdate;

                Assert.True(GALDELIO.Core.UI.UILogicController.OperationStack.StartOperation((int)OperationID2DBase.Measure));
                typeof(System.Windows.Forms.Control).GetMethod("OnKeyDown", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(aFrame, new object[] { new System.Windows.Forms.KeyEventArgs(System.Windows.Forms.Keys.Escape) });
                Assert.Equal(GALDELIO.Core.IContracts.OperationState.Inactive, GALDELIO.Core.UI.UILogicController.OperationStack.GetOperation((int)OperationID2DBase.Measure).State);
                Assert.Equal(GALDELIO.Core.UI.View3D.ViewUpdateMode.NoUpdate, aView.DisplayerPrimitives.UpdateMode);
            }
        }
    }
}
