using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GALDELIO.Pritalio.UI.Wizard;
using GALDELIO.Tests.CoreUI;
using Xunit;
using CoreController = GALDELIO.Core.UI.UILogicController;
using RPController = GALDELIO.Pritalio.UI.UILogicController;

namespace GALDELIO.Tests.PritalioUI
{
    /// <summary>
    /// The wizards, started by their ids through the product's operation stack as its menus do, on the
    /// product's logic controller with its machine controllers (no machine connected); each modal wizard
    /// is driven from the message loop while it is shown.
    /// </summary>
    public class WizardTests : IDisposable
    {
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        /// <summary>The product's controller on the core test host's services, with its parameters, machine controllers and operation stack.</summary>
        private static RPController Host()
        {
            new Shell();
            // the install folders stand as an installation leaves them
            foreach (string aFolder in new[] { "ExampleData", "Templates" })
                System.IO.Directory.CreateDirectory(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, aFolder));
            CoreController aCore = CoreController.Instance;
            RPController aController = new RPController();
            foreach (FieldInfo aField in typeof(CoreController).GetFields(Any | BindingFlags.DeclaredOnly))
                aField.SetValue(aController, aField.GetValue(aCore));
            typeof(CoreController).GetField("myToolLibrary", Any).SetValue(aController, ToolLibrary.ToolLibraryTests.Start(ToolLibrary.ToolLibraryTests.NewDirectory()));
            typeof(RPController).GetMethod("registerParameters", Any).Invoke(aController, null);
            typeof(GALDELIO.CPro2DBase.UI.UILogicController).GetMethod("createMachineControllers", Any).Invoke(aController, null);
            typeof(CoreController).GetField("myOperationStack", Any).SetValue(aController,
                typeof(RPController).GetMethod("createOperationStack", Any).Invoke(aController, null));
            return aController;
        }

        /// <summary>The product's controller hooks the program-wide number and unit events for its own main frame: unhooked after each test.</summary>
        public void Dispose()
        {
            foreach (Type aType in new[] { typeof(GALDELIO.Core.Utility.NumberProvider), typeof(GALDELIO.Core.Utility.UnitSystem) })
                foreach (FieldInfo anEvent in aType.GetFields(BindingFlags.Static | BindingFlags.NonPublic).Where(f => typeof(Delegate).IsAssignableFrom(f.FieldType)))
                {
                    Delegate aHandlers = (Delegate)anEvent.GetValue(null);
                    foreach (Delegate aHandler in aHandlers == null ? new Delegate[0] : aHandlers.GetInvocationList())
                        if (aHandler.Target is GALDELIO.CPro2DBase.UI.UILogicController || aHandler.Method.DeclaringType.DeclaringType == typeof(GALDELIO.CPro2DBase.UI.UILogicController))
                            anEvent.SetValue(null, Delegate.Remove((Delegate)anEvent.GetValue(null), aHandler));
                }
        }

        /// <summary>Starts the wizard and hands its open form to the driver while it is shown.</summary>
        private static bool Run(int theId, Action<FormBaseWizard> theDriver)
        {
            Exception aFault = null;
            Timer aTimer = new Timer { Interval = 50 };
            aTimer.Tick += (s, e) =>
            {
                FormBaseWizard aForm = Application.OpenForms.OfType<FormBaseWizard>().FirstOrDefault();
                if (aForm == null)
                    return;
                aTimer.Stop();
                try { theDriver(aForm); }
                catch (Exception anError) { aFault = anError; aForm.Close(); }
            };
            aTimer.Start();
            Timer aGuard = new Timer { Interval = 1000 };
            // a message the wizard shows is answered as the user closes it
            aGuard.Tick += (s, e) =>
            {
                foreach (Form aForm in Application.OpenForms.Cast<Form>().Where(f => f.Modal && !(f is FormBaseWizard)).ToList())
                    aForm.Close();
            };
            aGuard.Start();
            bool aStarted = CoreController.OperationStack.StartOperation(theId);
            aTimer.Dispose();
            aGuard.Dispose();

            if (aFault != null)
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(aFault).Throw();
            return aStarted;
        }

        private static ChapterID Chapter(FormBaseWizard theForm)
        {
            return (ChapterID)typeof(FormBaseWizard).GetField("myActualChapter", Any).GetValue(theForm);
        }

        [Fact]
        public void EquipmentConfigurationKeepsTheMachineChapterUntilAMachineIsChosenAndCancelSavesNothing()
        {
            Host();
            var aVisited = new System.Collections.Generic.List<ChapterID>();
            Assert.True(Run(1040, theForm =>
            {
                aVisited.Add(Chapter(theForm));
                theForm.PressNextButton();
                aVisited.Add(Chapter(theForm));
                theForm.PressNextButton();
                aVisited.Add(Chapter(theForm));
                theForm.BtnCancel.PerformClick();
            }));
            Assert.Equal(new[] { ChapterID.Connect, ChapterID.Machine, ChapterID.Machine }, aVisited.ToArray());
            Assert.True(CoreController.PreferencesController.GetIntegerValue(null, 1000) <= 0);
        }
    }
}
