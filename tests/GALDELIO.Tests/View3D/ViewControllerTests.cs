using System.Drawing;
using System.Windows.Forms;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI.View3D;
using Xunit;

namespace GALDELIO.Tests.View3D
{
    public class ViewControllerTests
    {
        [Fact]
        public void ObjectsShownBeforeTheViewHasItsWindowAppearWithItAndAreErasedOnRequest()
        {
            using (var document = new OccDocument())
            using (var form = new Form())
            {
                int board = document.CreateObject(ObjectType.GroupObject, "Board"), pads = document.CreateObject(ObjectType.GroupObject, "Pads");
                TabWindow tab;
                var view = newView2D(out tab);

                view.Display(new[] { board, pads }, 1, Color.Red, null);
                Assert.False(view.IsDisplayed(board));
                view.EraseObjects(new[] { pads });
                form.Controls.Add(tab);
                form.Show();
                Application.DoEvents();
                Assert.True(view.IsDisplayed(board));
                Assert.False(view.IsDisplayed(pads));
                Assert.Equal(Color.Red.ToArgb(), view.GetColor(board).ToArgb());

                view.Redisplay(new[] { board, pads }, null);
                Assert.False(view.IsDisplayed(pads));
                view.Display(new[] { pads }, 1, Color.Blue, null);
                view.EraseObjects(new[] { board });
                Assert.False(view.IsDisplayed(board));
                Assert.True(view.IsDisplayed(pads));
                view.EraseAll();
                Assert.False(view.IsDisplayed(pads));
                form.Close();
            }
        }

        [Fact]
        public void SelectAllHandsTheDisplayedObjectsToTheSelectionAndASelectionShownInTheViewTakesTheirPlace()
        {
            using (var document = new OccDocument())
            using (var form = new Form())
            {
                int board = document.CreateObject(ObjectType.GroupObject, "Board"), pads = document.CreateObject(ObjectType.GroupObject, "Pads");
                TabWindow tab;
                var view = newView2D(out tab);
                form.Controls.Add(tab);
                form.Show();
                view.Display(new[] { board, pads }, 1, Color.Red, null);
                Application.DoEvents();

                ISelectionData aSelection = new SelectionData();
                view.SelectAll();
                view.Selected(ref aSelection, false);
                Assert.Equal(new[] { board, pads }, aSelection.GetSelected());

                var aShown = new SelectionData();
                aShown.SetSelected(new[] { pads }, false);
                view.SetSelected(aShown, null);
                view.Selected(ref aSelection, false);
                Assert.Equal(new[] { pads }, aSelection.GetSelected());
                form.Close();
            }
        }

        /// <summary>A 2D view on its tab, with its display and selection contexts.</summary>
        private static ViewController newView2D(out TabWindow theTab)
        {
            theTab = new TabWindow(new ViewWindow(new ViewPort2D()), false) { Dock = DockStyle.Fill };
            var view = new ViewController(theTab.View.GetViewPort(), ViewType.View2D);
            view.CreateContexts(false, false);
            return view;
        }
    }
}
