using System;
using System.Windows.Forms;
using GALDELIO.Core.UI.Common;

namespace CStarter
{
    /// <summary>
    /// The program's start: it hooks the exception handler, shows the splash, creates the product's
    /// logic controller and main frame, initialises them (unlicensed, so through the demo mode) and runs
    /// the frame; the splash closes when the frame has loaded.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            CustomExceptionHandler aHandler = new CustomExceptionHandler();
            Application.ThreadException += aHandler.OnThreadException;
            AppDomain.CurrentDomain.UnhandledException += aHandler.OnDomainException;
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            FormStartScreen aSplash = new FormStartScreen();
            Splash.Show(aSplash);

            OperationTracker aTracker = new OperationTracker();
            GALDELIO.Pritalio.UI.UILogicController aController = new GALDELIO.Pritalio.UI.UILogicController();
            // index 1 of the command line is a .cbf document to open
            aController.SetCallingParameter(Environment.GetCommandLineArgs());
            GALDELIO.Pritalio.UI.FormMainFrame aFrame = new GALDELIO.Pritalio.UI.FormMainFrame(aTracker);
            aController.Init(aFrame, aTracker);
            aController.InitialiseDemoMode(true);
            aFrame.Load += aSplash.OnApplicationLoaded;
            try
            {
                Application.Run(aFrame);
            }
            catch (Exception anException)
            {
                CustomExceptionHandler.OnException(anException);
            }
        }
    }
}
