using System.Drawing;
using System.IO;
using System.Windows.Forms;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.Pritalio.Machines;
using GALDELIO.Pritalio.Machines.Machine;
using Xunit;

namespace GALDELIO.Tests.Machines
{
    /// <summary>
    /// The camera of the virtual machine, initialised through its image-processing plug-in on the frame-grabber stand-in;
    /// its live image shows in the control the camera is shown in.
    /// </summary>
    public class CameraLiveViewTests
    {
        [Fact]
        public void TheCameraInitialisesAndItsLiveImageIsABlankFrameOfItsSizeShownInItsControl()
        {
            PritalioController aMachine = VirtualMachine.Create(Path.Combine(Path.GetTempPath(), "VirtualMachineCamera"));
            Assert.Equal(Result.Ok, aMachine.Connection.ConnectDevice());
            try
            {
                Assert.Equal(Result.OK, aMachine.Camera.InitCamera());
                var aChain = ((GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera.Camera_IP)aMachine.Camera).Ipman.GetImageChain("Quadcode.ipchain");
                int x = 0, y = 0, w = 0, h = 0;
                aChain.GetGrabRect(ref x, ref y, ref w, ref h);
                using (Form aForm = new Form { ClientSize = new Size(320, 240) })
                {
                    aForm.Show();
                    Assert.Equal(0, ((GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera.Camera_IP)aMachine.Camera).ImageShow(aForm));
                    Assert.Equal(0, aMachine.Camera.ImageLive());
                    using (var anImage = (Bitmap)aMachine.Camera.GetCurrentImage())
                    {
                        Assert.Equal(new Size(w, h), anImage.Size);
                        Assert.Equal(Color.FromArgb(0, 0, 0).ToArgb(), anImage.GetPixel(w / 2, h / 2).ToArgb());
                    }
                    var aDisplay = ((GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera.Camera_IP)aMachine.Camera).Ipman.IPDisplay;
                    EvreBex.SyriZa aShown = aDisplay.GetDisplayedImage();
                    for (int n = 0; n < 100 && aShown == null; n++, aShown = aDisplay.GetDisplayedImage())
                        System.Threading.Thread.Sleep(20);
                    Assert.Same(aChain, aDisplay.DisplayedImgChain);
                    Assert.Equal(new Size(w, h), new Size((int)aShown.Width, (int)aShown.Height));
                    Assert.Equal(new Size(320, 240), aForm.Controls[0].Size);
                    Assert.Equal(0, aMachine.Camera.ImageHide());
                }
            }
            finally
            {
                aMachine.Connection.DisconnectDevice();
            }
        }
    }
}
