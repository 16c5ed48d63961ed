using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace GALDELIO.Tests.CoreUI
{
    /// <summary>
    /// Runs test bodies where GALDELIO.exe is the entry assembly, as when the program runs (in the test runner's
    /// domain Assembly.GetEntryAssembly() is null): a domain beside the test output executes GALDELIO.exe; its start
    /// is ended by disposing its forms whenever one of its message loops idles (or stops at its first fault), and the
    /// program's code run there afterwards sees GALDELIO.exe as its entry. A body hands its findings back by SetData.
    /// </summary>
    internal static class ProgramDomain
    {
        private static AppDomain myDomain;

        public static object Run(CrossAppDomainDelegate theBody, string theResultName)
        {
            if (myDomain == null)
            {
                string anExe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GALDELIO.exe");
                myDomain = AppDomain.CreateDomain("GALDELIO.exe", null, new AppDomainSetup
                {
                    ApplicationBase = AppDomain.CurrentDomain.BaseDirectory,
                    ConfigurationFile = anExe + ".config"
                });
                myDomain.DoCallBack(() => Application.Idle += endStart);
                Thread aStart = new Thread(() =>
                {
                    try { myDomain.ExecuteAssembly(anExe); }
                    catch (Exception) { }
                    myDomain.DoCallBack(() =>
                    {
                        Application.Idle -= endStart;
                        endStart(null, null);
                    });
                }) { IsBackground = true };
                aStart.SetApartmentState(ApartmentState.STA);
                aStart.Start();
                if (!aStart.Join(TimeSpan.FromSeconds(90)))
                    throw new TimeoutException("the program's start did not end");
            }
            myDomain.SetData(theResultName, null);
            myDomain.DoCallBack(theBody);
            return myDomain.GetData(theResultName);
        }

        /// <summary>The domain once it executed GALDELIO.exe (its start ended).</summary>
        public static AppDomain Domain
        {
            get { Run(() => { }, "started"); return myDomain; }
        }

        private static void endStart(object theSender, EventArgs theArgs)
        {
            foreach (Form aForm in Application.OpenForms.Cast<Form>().ToArray()) aForm.Dispose();
        }
    }
}
