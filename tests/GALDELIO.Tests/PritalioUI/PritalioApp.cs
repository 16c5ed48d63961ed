using System;
using System.IO;
using System.Linq;
using System.Reflection;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Pritalio.UI;
using GALDELIO.Tests.CoreUI;
using CoreController = GALDELIO.Core.UI.UILogicController;

namespace GALDELIO.Tests.PritalioUI
{
    /// <summary>
    /// The program's own logic controller over a document: the core parts as the core test host builds them,
    /// the tool library, the machine controllers, the program's operation stack and main frame.
    /// </summary>
    internal static class PritalioApp
    {
        private const BindingFlags Fields = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        /// <summary>The program's logic controller; its handlers on the program-wide unit and separator events stay out: other tests host other controllers.</summary>
        internal static UILogicController NewController()
        {
            FieldInfo[] aStatics = { typeof(GALDELIO.Core.Utility.NumberProvider).GetField("myDecimalSeparatorChanged", BindingFlags.Static | BindingFlags.NonPublic),
                typeof(GALDELIO.Core.Utility.UnitSystem).GetField("UnitSystemChangedEventHandler", BindingFlags.Static | BindingFlags.NonPublic) };
            object[] aHandlers = Array.ConvertAll(aStatics, f => f.GetValue(null));
            // the install folders beside the executable
            foreach (string aFolder in new[] { "ExampleData", "Templates" })
                Directory.CreateDirectory(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, aFolder));
            // the shared settings folder stands as an installation leaves it (other tests remove it)
            Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                GALDELIO.Core.Utility.ApplicationInfo.ProductSubDirectory));
            UILogicController aController = new UILogicController();
            for (int i = 0; i < aStatics.Length; i++)
                aStatics[i].SetValue(null, aHandlers[i]);
            return aController;
        }

        internal static UILogicController Host(OccDocument theDocument, string theToolLibrary = null)
        {
            CoreController aShell = new Shell(theDocument);
            // the shared settings folder as an installation leaves it (other tests remove it when they end)
            Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), GALDELIO.Core.Utility.ApplicationInfo.ProductSubDirectory));
            UILogicController aController = NewController();
            foreach (FieldInfo aField in typeof(CoreController).GetFields(Fields))
                aField.SetValue(aController, aField.GetValue(aShell));
            typeof(CoreController).GetField("myToolLibrary", Fields).SetValue(aController, GALDELIO.Tests.ToolLibrary.ToolLibraryTests.Start(theToolLibrary ?? GALDELIO.Tests.ToolLibrary.ToolLibraryTests.NewDirectory()));
            // the thread of the program's windows, as the start's first window makes it (the runner's own context
            // kept the forms from installing theirs): a machine connected on it reports in its message loop
            System.Threading.SynchronizationContext.SetSynchronizationContext(new System.Windows.Forms.WindowsFormsSynchronizationContext());
            var aFrame = new FormMainFrame(null);
            aFrame.InitializeComponents();
            // its views in the shipped default layout, and its window: the shown frame of the start, whose views the machine invokes on
            aFrame.InitializeViews();
            aFrame.SetLayout(System.Xml.Linq.XDocument.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ConfigWindows", "DefaultCustomization.xml"))
                .Descendants("Layout").Single(l => !l.HasElements).Value);
            Xunit.Assert.NotEqual(IntPtr.Zero, aFrame.Handle);
            typeof(CoreController).GetField("myMainFrame", Fields).SetValue(aController, aFrame);
            // the process data, placement, machine and processing controllers as the program's start creates them, once its frame stands
            typeof(UILogicController).GetMethod("createMachineControllers", Fields).Invoke(aController, null);
            typeof(CoreController).GetField("myOperationStack", Fields).SetValue(aController, new OperationStack());
            // the access rules and the command availability that the machine controller refreshes when the machine's state changes
            typeof(CoreController).GetField("myAccessController", Fields).SetValue(aController, new GALDELIO.Core.UI.Common.AccessController(CoreController.PreferencesController));
            typeof(CoreController).GetField("myCommandAvailabilityController", Fields).SetValue(aController, new CommandAvailabilityController());
            // the property view that the controller refreshes once an operation's objects changed
            typeof(GALDELIO.CPro2DBase.UI.UILogicController).GetField("myPropertyViewController", Fields).SetValue(aController,
                new GALDELIO.Core.UI.Common.PropertyViewController(new System.Windows.Forms.PropertyGrid()));
            return aController;
        }
    }
}
