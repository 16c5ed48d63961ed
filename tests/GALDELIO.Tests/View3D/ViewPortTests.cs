using System.Windows.Forms;
using GALDELIO.Core.UI.View3D;
using Xunit;

namespace GALDELIO.Tests.View3D
{
    public class ViewPortTests
    {
        [Fact]
        public void The2DViewWindowOpensEmptyWithItsToolsAndRefusesRotation()
        {
            using (var form = new Form())
            {
                var port = new ViewPort2D();
                var window = new ViewWindow(port) { Dock = DockStyle.Fill };
                form.Controls.Add(window);
                form.Show();
                Application.DoEvents();

                Assert.True(port.IsHandleCreated);
                Assert.Equal(0.0, port.Scale());
                Assert.True(window.IsActionVisible(ViewWindow.ViewWindowAction.FitAll));
                Assert.False(window.IsActionVisible(ViewWindow.ViewWindowAction.ProjTop));
                Assert.True(window.LocalizeObject());

                port.StartAction(enViewAction.Action_Rotate);
                Assert.False(port.IsActionActive);
                port.StartAction(enViewAction.Action_Panning);
                Assert.True(port.IsActionActive);
                Assert.Equal(Cursors.Hand, port.Cursor);
                form.Close();
            }
        }
    }
}
