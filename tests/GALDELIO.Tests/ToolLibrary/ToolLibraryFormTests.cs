using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.ToolLibrary.Events;
using Xunit;

namespace GALDELIO.Tests.ToolLibrary
{
    /// <summary>
    /// The library's dialogs as a user drives them: each opens modally, a timer acts in it once it
    /// is shown, answers the message boxes it raises, and closes it.
    /// </summary>
    public class ToolLibraryFormTests
    {
        private const string EndMill = "StandardTool_EndMill_36mm_1mm_DisplayName";
        private const string Drill = "StandardTool_SpiralDrill_38mm_1mm_DisplayName";
        private const string Needle = "0b1e6a52-9c3f-4d8e-a1f2-3c4d5e6f7a80";

        /// <summary>
        /// Runs theShow, which opens a dialog of type T modally, then theDrive on the open dialog;
        /// message boxes are answered with OK, and the dialog is closed unless theDrive closed it.
        /// </summary>
        private static void Drive<T>(Func<object> theShow, Action<T> theDrive) where T : Form
        {
            bool isDriven = false;
            Exception aError = null;
            using (Timer aCloser = new Timer { Interval = 100 })
            using (Timer aDriver = new Timer { Interval = 100 })
            {
                // A separate timer answers the message boxes, since the driver's tick is blocked
                // while a box it opened is shown.
                aCloser.Tick += delegate
                {
                    foreach (Form aBox in Application.OpenForms.Cast<Form>().Where(aForm => aForm.GetType().Name.Contains("MessageBox") && aForm.Visible).ToList())
                    {
                        aBox.DialogResult = DialogResult.OK;
                        aBox.Close();
                    }
                };
                aDriver.Tick += delegate
                {
                    T aDialog = Application.OpenForms.OfType<T>().FirstOrDefault(aForm => aForm.Visible);
                    if (isDriven || aDialog == null) return;
                    isDriven = true;
                    try { theDrive(aDialog); }
                    catch (Exception e) { aError = e; }
                    if (aDialog.Visible) aDialog.Close();
                };
                aCloser.Start();
                aDriver.Start();
                theShow();
            }
            if (aError != null) System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(aError).Throw();
            Assert.True(isDriven);
        }

        private static ToolTask FR4Task(ToolDataHandler theData, string theClassId)
        {
            return theData.FindTasks(theData.FindToolClass(theClassId)).Single();
        }

        [Fact]
        public void TheMainFormCopiesToolsOnlyWithinTheirGroup()
        {
            ToolDataHandler aData = ToolLibraryTests.Start(ToolLibraryTests.NewDirectory()).ToolDataHandler;
            ControllerFormPritalio aController = new ControllerFormPritalio(aData);

            Drive<FormPritalio>(() => aController.ShowDialog(), aForm =>
            {
                aForm.SelectedToolClass = aData.FindToolClass(EndMill);
                Assert.Equal(EndMill, aForm.SelectedToolClass.ClassID);
                aController.ProcessKeyPress(Keys.C | Keys.Control);
                aForm.SelectedToolClass = aData.FindToolClass(Needle);
                Assert.Equal(Needle, aForm.SelectedToolClass.ClassID);
                aController.ProcessKeyPress(Keys.V | Keys.Control);
                Assert.Equal(0, FR4Task(aData, Needle).RotationSpeed);

                aForm.SelectedToolClass = aData.FindToolClass(Drill);
                aController.ProcessKeyPress(Keys.C | Keys.Control);
                aForm.SelectedToolTask = null;
                aController.ProcessKeyPress(Keys.V | Keys.Control);
                ToolClass aCopy = aData.GetAvailableToolClasses().Single(aTool => aTool.Custom && aTool.ClassID != Needle);
                Assert.EndsWith("Spiral drill 1.0 mm", aCopy.Name);
                Assert.True(aCopy.Custom);
                Assert.Equal(60000, aData.FindTasks(aCopy).Single(aTask => aTask.Enabled).RotationSpeed);
            });
        }

        private static IEnumerable<Control> All(Control theParent)
        {
            foreach (Control aChild in theParent.Controls)
            {
                yield return aChild;
                foreach (Control aGrandChild in All(aChild))
                    yield return aGrandChild;
            }
        }

        [Fact]
        public void ParametersEditedInTheMainFormAreSavedWithOk()
        {
            string aDirectory = ToolLibraryTests.NewDirectory();
            ToolDataHandler aData = ToolLibraryTests.Start(aDirectory).ToolDataHandler;
            ControllerFormPritalio aController = new ControllerFormPritalio(aData);

            Drive<FormPritalio>(() => aController.ShowDialog(), aForm =>
            {
                aForm.SelectedToolTask = FR4Task(aData, Needle);
                GeneralTaskControl aGrid = All(aForm).OfType<GeneralTaskControl>().Single();
                GridItem aRoot = aGrid.SelectedGridItem;
                while (aRoot.Parent != null) aRoot = aRoot.Parent;
                List<GridItem> aRows = aRoot.GridItems.Cast<GridItem>().ToList();
                // (the needle's task shows the dispenser's parameters)
                Assert.Equal(new[] { "DispenceDistance", "DispenseTime", "MaxTemperature", "MinTemperature", "Pressure" },
                    aRows.Select(aRow => aRow.PropertyDescriptor.Name).OrderBy(aName => aName));
                aRows.Single(aRow => aRow.PropertyDescriptor.Name == "DispenseTime").PropertyDescriptor.SetValue(aGrid.ToolTaskObject, 2.5);
                All(aForm).OfType<PritalioToolPanel>().Single().raiseTaskChangedEvent(new EventTaskChanged(aGrid.ToolTaskObject));
                ((Button)aForm.Controls.Find("myBtnOK", true).Single()).PerformClick();
            });

            Assert.Equal(2.5, FR4Task(ToolLibraryTests.Start(aDirectory).ToolDataHandler, Needle).DispenseTime);
        }

        [Fact]
        public void TheInstallDialogInstallsToolsOfTheSelectedClass()
        {
            ToolDataHandler aData = ToolLibraryTests.Start(ToolLibraryTests.NewDirectory()).ToolDataHandler;
            ToolClass aDrill = aData.FindToolClass(Drill);

            Drive<GALDELIO.Core.ToolLibrary.GUIs.FormInstallPritalioTool>(() => new GALDELIO.Core.ToolLibrary.GUIs.FormInstallPritalioTool(new ControllerFormPritalio(aData), aDrill).ShowDialog(), aForm =>
            {
                Button aInstall = (Button)aForm.Controls.Find("myBtnInstallTool", true).Single();
                aInstall.PerformClick();
                aInstall.PerformClick();
                Assert.Equal(2, ((ListView)aForm.Controls.Find("myToolListView", true).Single()).Items.Count);
            });

            Assert.Equal(2, aData.FindToolInstancesByClass(aDrill).Count);
        }

        [Fact]
        public void TheMaterialDialogAddsANamedMaterialOnly()
        {
            ToolDataHandler aData = ToolLibraryTests.Start(ToolLibraryTests.NewDirectory()).ToolDataHandler;
            ControllerAddMaterial aController = new ControllerAddMaterial(aData);

            Drive<FormAddMaterial>(() => { aController.ShowDialog(null); return null; }, aForm =>
            {
                Control aName = aForm.Controls.Find("myMaterialName", true).Single();
                Button aAdd = (Button)aForm.Controls.Find("productButton2", true).Single();
                aName.Text = string.Empty;
                Assert.False(aAdd.Enabled);
                aAdd.PerformClick();
                Assert.Single(aData.GetAvailableMaterials());

                aName.Text = "Copper";
                aAdd.PerformClick();
                Assert.Contains(aData.GetAvailableMaterials(), aMaterial => aMaterial.Name == "Copper" && aMaterial.Custom);
            });
        }
    }
}
