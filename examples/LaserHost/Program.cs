using System;
using System.Linq;
using System.Windows.Forms;
using GALDELIO.Core.Client.IContracts.Enumerations.ID;
using GALDELIO.Core.Client.IContracts.Enumerations.State;

namespace LaserHost
{
    /// <summary>
    /// The part of the laser machine program that hosts the laser plug-ins (that program is not in
    /// this tree): it loads the laser manager from the plug-in lists beside it, connects, and opens
    /// the power watch, the power-map recalculation and the laser's client dialogs on the first beam;
    /// once the user has closed them all, it disconnects and de-initialises.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            Form[] aShownBefore = Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToArray();
            using (GALDELIOLaserManager aManager = new GALDELIOLaserManager())
            {
                aManager.SetParamFilePath(Application.StartupPath);
                aManager.Init(0, Application.StartupPath);
                aManager.Connect(false);
                Laser.IBeamIO aBeam = aManager.GetBeam(aManager.BeamRoleNames[0]);
                using (NorbeMex.PowerWatchCtrlr aPowerWatch = new NorbeMex.PowerWatchCtrlr(aBeam))
                using (NorbeMex.RecalcPowermapCtrlr aRecalc = new NorbeMex.RecalcPowermapCtrlr(aBeam))
                {
                    aPowerWatch.ShowDialog(null, true);
                    aRecalc.ShowDialog(null, true);
                    GALDELIO.Core.Client.IContracts.IClient aLaserClient = (GALDELIO.Core.Client.IContracts.IClient)aBeam.Laser;
                    aLaserClient.ShowDialog(DialogID.ClientDeviceSettings, DialogState.SHOW);
                    aLaserClient.ShowDialog(DialogID.ClientConsole, DialogState.SHOW);
                    // The dialogs are modeless and a closed one is hidden: the host's message loop
                    // runs while any of them is shown.
                    while (Application.OpenForms.Cast<Form>().Any(f => f.Visible && !aShownBefore.Contains(f)))
                    {
                        Application.DoEvents();
                        System.Threading.Thread.Sleep(50);
                    }
                }
                aManager.Disconnect();
                aManager.DeInit();
            }
        }
    }
}
