using System.Collections.Generic;
using System.Linq;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.IContracts.EventArgs;
using GALDELIO.Core.UI.Common;
using Xunit;

namespace GALDELIO.Tests.UICommon
{
    public class SelectionControllerTests
    {
        /// <summary>A view that holds a list of picked ids, as the data and graphic views do.</summary>
        private sealed class PickView : ISelectionView
        {
            public List<int> Picked = new List<int>();
            public ViewType Type() { return ViewType.DataView; }
            public bool Enabled { get; set; }
            public bool HighlightReferenced { get; set; }
            public bool MultiSelection { get; set; }
            public IDocument Document { get; set; }
            public event System.EventHandler<EventArgs> SelectionChanged;
            public event System.EventHandler<PopupEventArgs> PopupRequested { add { } remove { } }
            public void Pick(params int[] theIds) { Picked = theIds.ToList(); SelectionChanged?.Invoke(this, new EventArgs()); }
            public void Selected(ref ISelectionData theSelection, bool theAppend) { theSelection.SetSelected(Picked, theAppend); }
            public void SetSelected(ISelectionData theSelection, ISelectionView theSource) { Picked = theSelection.GetSelected().ToList(); }
            public void SetSelectedWithHighlight(ISelectionData theHighlighted, ISelectionData theSelection, ISelectionView theSource) { SetSelected(theSelection, theSource); }
            public void SetSelectedInverse(ISelectionData theSelection) { }
            public void InvertSelection() { }
            public void SelectAll() { }
        }

        [Fact]
        public void ObjectsPickedInOneViewAreSelectedInEveryViewAndClearedAgain()
        {
            var aController = new SelectionController(null);
            PickView aData = new PickView(), aGraphic = new PickView();
            aController.InstallSelectionView(aData);
            aController.InstallSelectionView(aGraphic);
            int aChanges = 0;
            aController.SelectionChanged += (s, e) => aChanges++;

            aData.Pick(3, 5);

            Assert.Equal(new[] { 3, 5 }, aController.Selected().OrderBy(i => i));
            Assert.Equal(new[] { 3, 5 }, aGraphic.Picked.OrderBy(i => i));
            Assert.Equal(1, aChanges);

            aController.ClearSelected();
            Assert.Empty(aController.Selected());
            Assert.Empty(aGraphic.Picked);
        }

        [Fact]
        public void AVetoedChangeKeepsTheSelectionAndPutsItBackIntoThePickingView()
        {
            var aController = new SelectionController(null);
            PickView aData = new PickView(), aGraphic = new PickView();
            aController.InstallSelectionView(aData);
            aController.InstallSelectionView(aGraphic);
            aController.SetSelected(new[] { 7 });
            aController.SelectionChanging += (s, e) => e.Cancel = true;

            aData.Pick(1, 2);

            Assert.Equal(new[] { 7 }, aController.Selected());
            Assert.Equal(new[] { 7 }, aData.Picked);
            Assert.Equal(new[] { 7 }, aGraphic.Picked);
        }
    }
}
