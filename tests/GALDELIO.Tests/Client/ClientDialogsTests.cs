using System.Linq;
using System.Windows.Forms;
using GALDELIO.Core.Client.ClientDevice;
using GALDELIO.Core.Client.IContracts.Enumerations.ID;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.UI;
using Xunit;

namespace GALDELIO.Tests.Client
{
    public class ClientDialogsTests
    {
        [Fact]
        public void ADeviceClientShowsAndHidesItsSettingsDialog()
        {
            var client = new ClientDeviceControl();

            Assert.Equal(Result.OK, client.ShowDialog(DialogID.ClientSettings, DialogState.SHOW));
            Application.DoEvents();
            Form settings = Application.OpenForms.OfType<FormClientSettings>().Single(f => f.Visible);
            Assert.Equal(Result.OK, client.ShowDialog(DialogID.ClientSettings, DialogState.HIDE));
            Assert.False(settings.Visible);
            Assert.Equal(Result.ERR_INVALID_ID, client.ShowDialog(DialogID.CONSOLE, DialogState.SHOW));
            settings.Dispose();
        }
    }
}
