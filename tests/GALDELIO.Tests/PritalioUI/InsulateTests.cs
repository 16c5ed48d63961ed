using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using GALDELIO.CPro2DBase.OCC.Algo;
using GALDELIO.CPro2DBase.UI;
using GALDELIO.Pritalio.UI;
using Xunit;
using CoreController = GALDELIO.Core.UI.UILogicController;

namespace GALDELIO.Tests.PritalioUI
{
    /// <summary>Isolation milling, the technology dialog's first step: the copper layer with the cutter the shipped tool library offers for the material.</summary>
    public class InsulateTests
    {
        /// <summary>A user tool library holding, beside the shipped tools, a standard tool for the board material (as the end mill's class and task).</summary>
        internal static string LibraryWith(string theStandardTool, int theType, string theName, string theDiameter)
        {
            string aLibrary = GALDELIO.Tests.ToolLibrary.ToolLibraryTests.NewDirectory();
            Directory.CreateDirectory(aLibrary);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ToolInstances.xml"), Path.Combine(aLibrary, "ToolInstances.xml"));
            string aData = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ToolLibrary.dsrc"));
            int aClassAt = aData.IndexOf("  <Class ClassId=\"StandardTool_EndMill"), aTaskAt = aData.IndexOf("<ToolClassId ClassID=\"StandardTool_EndMill");
            int aTaskStart = aData.LastIndexOf("  <ToolTask ", aTaskAt), aTaskEnd = aData.IndexOf("</ToolTask>", aTaskAt) + "</ToolTask>\n".Length;
            string aTool = (aData.Substring(aClassAt, aData.IndexOf("</Class>", aClassAt) + "</Class>\n".Length - aClassAt) + aData.Substring(aTaskStart, aTaskEnd - aTaskStart))
                .Replace("StandardTool_EndMill_36mm_1mm_DisplayName", "StandardTool_" + theStandardTool + "_DisplayName").Replace("Type=\"15\"", "Type=\"" + theType + "\"")
                .Replace("End mill 1.0 mm", theName).Replace("Diameter=\"1\"", "Diameter=\"" + theDiameter + "\"").Replace("DiameterMax=\"1\" DiameterMin=\"1\"", "DiameterMax=\"" + theDiameter + "\" DiameterMin=\"" + theDiameter + "\"");
            File.WriteAllText(Path.Combine(aLibrary, "ToolLibrary.dsrc"), aData.Replace("</ToolXmlModel>", aTool + "</ToolXmlModel>"));
            return aLibrary;
        }

        [Fact]
        public void TheCopperLayerIsInsulatedWithTheCutterIntoOneInsulationGroupAndTheStepIsReportedAndUndoable()
        {
            int aCopper;
            using (var aDocument = TechDialogTests.Board(out aCopper))
            {
                object aTool = null;
                var aTimer = new Timer { Interval = 50 };
                aTimer.Tick += (s, e) =>
                {
                    var aDialog = Application.OpenForms.OfType<FormTechDialog>().FirstOrDefault(f => f.Visible);
                    if (aDialog == null) return;
                    aTimer.Stop();
                    var aPanel = (FormInsulateBase)aDialog.InsulationBaseDialog;
                    aTool = aPanel.PrimaryTool;
                    aPanel.SourceObjectID = aCopper;
                    aDialog.ContourProcessOn = aDialog.DrillProcessOn = false;
                    aDialog.DialogResult = DialogResult.OK;
                };
                aTimer.Start();
                CoreController.OperationStack.StartOperation((int)OperationID.TechDialog);
                aTimer.Dispose();

                Assert.Equal("Universal cutter 0.2 mm", aTool.ToString());
                int aGroup = aDocument.GetObjects(ObjectType.ToolpathGroup).Single();
                Assert.Equal("Insulation", aDocument.GetObjectName(aGroup));
                Assert.True(aDocument.HasUndos());
                var aReport = Application.OpenForms.OfType<FormReport>().Single();
                // the insulation step reports its method; the four others were off
                Assert.Equal(5, aReport.Messages.Count(m => m.Type == MSG_TYPE.MSG_INFORM));
                Assert.Empty(aReport.Messages.Where(m => m.Text != null && m.Text.Contains(Strings.tbMessageOP_NoSourceObject)));
                aReport.Close();
            }
        }
    }
}
