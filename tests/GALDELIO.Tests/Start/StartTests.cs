using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GALDELIO.Core.UI.Common;
using Xunit;

namespace GALDELIO.Tests.Start
{
    public class StartTests
    {
        [Fact]
        public void TheStartBuildsTheMainFrameWithItsViewsRunsUnlicensedInDemoModeAndConnectsOnceShown()
        {
            // The shared settings folder stands as an installation leaves it, with the shipped defaults;
            // DBG is the program's own switch that leaves out the system-requirements warnings.
            Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                GALDELIO.Core.Utility.ApplicationInfo.ProductSubDirectory));
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ConfigWindows", "DefaultSettingsCore.xml"),
                Path.Combine(SettingsConfiguration.GetGlobalConfigPath(), SettingsConfiguration.GlobalSettingsFileName), true);
            foreach (string anInstallFolder in new[] { "ExampleData", "Templates" })
                Directory.CreateDirectory(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, anInstallFolder));
            Environment.SetEnvironmentVariable("DBG", "1");
            // The demo mode's message is answered as a user would.
            Timer anAnswer = new Timer { Interval = 300 };
            anAnswer.Tick += (s, e) =>
            {
                foreach (Form aForm in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray())
                    aForm.AcceptButton.PerformClick();
            };
            anAnswer.Start();

            OperationTracker aTracker = new OperationTracker();
            var aController = GALDELIO.Tests.PritalioUI.PritalioApp.NewController();
            aController.SetCallingParameter(new[] { "GALDELIO.exe" });
            // the status server on a free port: a program started in another test domain keeps the default one
            var aProbe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            aProbe.Start();
            aController.StatusServerPort = ((System.Net.IPEndPoint)aProbe.LocalEndpoint).Port;
            aProbe.Stop();
            var aFrame = new GALDELIO.Pritalio.UI.FormMainFrame(aTracker);
            try
            {
                Assert.True(aController.Init(aFrame, aTracker));
                Assert.True(aController.InitialiseDemoMode(true));
                Assert.True(aController.IsDemoMode);
                aFrame.Show();
                Application.DoEvents();
                Assert.Same(aFrame, GALDELIO.Core.UI.UILogicController.MainFrame);
                // the processing view is the positioning view; the data lists are the geometry and toolpath views
                Assert.Same(aFrame.PositioningViewFrame, aFrame.GetView(GALDELIO.Core.IContracts.ViewType.Processing));
                Assert.NotNull(aFrame.DataViewFrame(GALDELIO.Core.IContracts.ViewType.DataList));
                Assert.NotNull(aController.MachineControllerPritalio);
                // once shown, the frame starts the automatic connection, whose dialog lists the machines
                Assert.Contains(Application.OpenForms.Cast<Form>(), f => f is GALDELIO.Pritalio.UI.FormConnection);
            }
            finally
            {
                anAnswer.Dispose();
                foreach (Form aForm in Application.OpenForms.Cast<Form>().ToArray())
                    aForm.Dispose();
                Environment.SetEnvironmentVariable("DBG", null);
            }
        }
    }
}
