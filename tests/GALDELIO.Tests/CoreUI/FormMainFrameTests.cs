using System;
using System.Drawing;
using System.Windows.Forms;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using TD.SandDock;
using Xunit;

namespace GALDELIO.Tests.CoreUI
{
    /// <summary>
    /// The main frame as the derived frames drive it: views laid out in dock containers, all
    /// closed, then opened, closed, floated and restored through the saved layout.
    /// </summary>
    public class FormMainFrameTests
    {
        private sealed class Frame : FormMainFrame
        {
            public override void CreateViews()
            {
                myViews[ViewType.View2D] = new UserTabbedDocument { Text = "2D" };
                myViews[ViewType.LayerView] = new UserDockableWindow { Text = "Layers" };
                myViews[ViewType.PropertyView] = new ViewFrameProperty { Text = "Properties" };
                SizeF aSize = new SizeF(1f, 1f);
                DockContainer aLeft = createDockContainer(DockStyle.Left);
                aLeft.ContentSize = 150;
                DockControl[] aTools = { myViews[ViewType.LayerView], myViews[ViewType.PropertyView] };
                aLeft.Controls.AddRange(aTools);
                aLeft.LayoutSystem = new SplitLayoutSystem(aSize, Orientation.Horizontal,
                    new LayoutSystemBase[] { new ControlLayoutSystem(aSize, aTools, myViews[ViewType.LayerView]) });
                DockContainer aCentre = createDockContainer(DockStyle.Fill);
                DockControl[] aDocuments = { myViews[ViewType.View2D] };
                aCentre.Controls.AddRange(aDocuments);
                aCentre.LayoutSystem = new SplitLayoutSystem(aSize, Orientation.Horizontal,
                    new LayoutSystemBase[] { new DocumentLayoutSystem(aSize, aDocuments, myViews[ViewType.View2D]) });
                foreach (DockControl aView in myViews.Values)
                    aView.Close();
                base.CreateViews();
            }

            public bool Press(Keys theKeys, Control theTarget)
            {
                Message aMessage = Message.Create(theTarget.Handle, 0x0100, (IntPtr)(int)theKeys, IntPtr.Zero);
                return ProcessCmdKey(ref aMessage, theKeys);
            }
        }

        [Fact]
        public void ASavedLayoutBringsBackWhichViewsAreOpenAndHowTheyDock()
        {
            using (Frame aFrame = new Frame())
            {
                aFrame.InitializeComponents();
                aFrame.InitializeViews();
                ToolStripMenuItem aLayersItem = new ToolStripMenuItem("Layers");
                aFrame.AddViewMenuItem(ViewType.LayerView, aLayersItem);
                Assert.False(aFrame.GetView(ViewType.LayerView).IsOpen);
                Assert.False(aLayersItem.Checked);

                aFrame.GetView(ViewType.LayerView).Open();
                aFrame.GetView(ViewType.View2D).Open(WindowOpenMethod.OnScreenActivate);
                Assert.True(aLayersItem.Checked);
                Assert.Equal(ViewType.View2D, aFrame.ActiveViewType);
                Assert.Equal(DockSituation.Document, aFrame.GetView(ViewType.View2D).DockSituation);
                string aLayout = aFrame.GetLayout();

                aFrame.GetView(ViewType.PropertyView).Open();
                aFrame.GetView(ViewType.LayerView).Close();
                Assert.Equal(ViewType.View2D, aFrame.ActiveViewType);
                aFrame.GetView(ViewType.PropertyView).Open(WindowOpenMethod.OnScreenFloating);
                Assert.False(aLayersItem.Checked);
                Assert.Equal(DockSituation.Floating, aFrame.GetView(ViewType.PropertyView).DockSituation);

                aFrame.SetLayout(aLayout);
                Assert.Equal(DockSituation.Docked, aFrame.GetView(ViewType.LayerView).DockSituation);
                Assert.False(aFrame.GetView(ViewType.PropertyView).IsOpen);
                Assert.True(aFrame.GetView(ViewType.View2D).IsOpen);
                Assert.True(aLayersItem.Checked);
            }
        }

        [Fact]
        public void HotKeysAndTheDeleteKeyActInTheFrameButNotWhileTypingInATextBox()
        {
            using (Frame aFrame = new Frame())
            using (TextBox aText = new TextBox())
            {
                aFrame.Controls.Add(aText);
                int aRefreshes = 0, aDeletes = 0;
                HotKeyController aHotKeys = new HotKeyController(null, new OperationTracker(), aFrame);
                aHotKeys.RegisterHotKey(Keys.F5, (s, e) => aRefreshes++);
                aFrame.AddHotKeyController(aHotKeys);
                KeyManager.Instance.registerSpecialKey(Keys.Delete, (s, e) => aDeletes++);

                Assert.True(aFrame.Press(Keys.F5, aFrame));
                Assert.False(aFrame.Press(Keys.F5, aText));
                Assert.True(aFrame.Press(Keys.Delete, aFrame));
                Assert.False(aFrame.Press(Keys.F6, aFrame));
                Assert.Equal(1, aRefreshes);
                Assert.Equal(1, aDeletes);
            }
        }

        [Fact]
        public void TheWindowComesBackWhereItWasLeft()
        {
            string aPlacement;
            using (Frame aFrame = new Frame())
            {
                aFrame.Bounds = new Rectangle(40, 30, 640, 480);
                aPlacement = aFrame.GetLocationSize();
            }
            using (Frame aFrame = new Frame())
            {
                aFrame.SetLocationSize(aPlacement);
                Assert.Equal(new Rectangle(40, 30, 640, 480), aFrame.Bounds);
                Assert.Equal(FormWindowState.Normal, aFrame.WindowState);
            }
        }

        private sealed class Camera : ViewFrameCamera
        {
            public override bool IsLightChangePossible { set { } }
            public override CameraMeasureMode CurrentMeasureMode { get; set; }
        }

        [Fact]
        public void TheCameraViewShowsInItsTabAndReportsItsClosingAsAFormWould()
        {
            using (Camera aCamera = new Camera { Text = "Camera" })
            {
                SizeF aSize = new SizeF(1f, 1f);
                DockContainer aLeft = new DockContainer { Manager = new SandDockManager(), Dock = DockStyle.Left };
                aLeft.LayoutSystem = new SplitLayoutSystem(aSize, Orientation.Horizontal,
                    new LayoutSystemBase[] { new ControlLayoutSystem(aSize, new DockControl[] { aCamera }, aCamera) });
                aCamera.Close();
                int aShown = 0, aClosings = 0;
                aCamera.EvFormShown += (s, e) => aShown++;
                aCamera.FormClosing += (s, e) => aClosings++;

                aCamera.Show(null);
                Assert.True(aCamera.IsOpen);
                Assert.Equal(1, aShown);
                aCamera.Close();
                Assert.False(aCamera.IsOpen);
                Assert.False(aCamera.IsDisposed);
                Assert.Equal(1, aClosings);
            }
        }
    }
}
