using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GALDELIO.Core.OCC.Common;
using GALDELIO.CPro2DBase.OCC.Algo;
using GALDELIO.CPro2DBase.UI;
using GALDELIO.Tests.CoreUI;
using Xunit;
using Logic = GALDELIO.Core.UI.UILogicController;

namespace GALDELIO.Tests.CPro2DBaseUI
{
    public class ExportTests
    {
        private sealed class Stack2D : GALDELIO.CPro2DBase.UI.OperationStack
        {
            protected override GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolType getDefaultToolType() { return default(GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolType); }
        }

        [Fact]
        public void TheCheckedLayerIsWrittenBesideTheDocumentAndTheNamedConfigurationIsSaved()
        {
            string aDir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(aDir);
            bool aHadConfigs = File.Exists(ExportConfigurationController.DefaultExportConfigFile());
            using (var aDocument = new OccDocument { FileName = Path.Combine(aDir, "board.cbf") })
            {
                var aShell = new Shell(aDocument);
                typeof(Logic).GetField("myOperationStack", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(aShell, new Stack2D());
                foreach (Parameter2DBase aParameter in System.Enum.GetValues(typeof(Parameter2DBase)))
                    Logic.PreferencesController.RegisterParameter((int)aParameter, aParameter.ToString(), aParameter.ToString(), GALDELIO.Core.UI.Common.ParameterScope.Global);
                int aLayer = new LayerModel(aDocument).CreateNewLayer("Top");
                new GeomBuildModel(aDocument).CreateCircle(aLayer, 1, 2, 0.5, true, false);
                string aConfigName = "T" + Path.GetFileName(aDir);

                Assert.True(Logic.OperationStack.StartOperation((int)GALDELIO.Core.UI.OperationID.Export));
                var aForm = (FormExport)((OperationExport)Logic.OperationStack.GetOperation((int)GALDELIO.Core.UI.OperationID.Export)).OperationView;
                System.Func<string, object> control = aName => typeof(FormExport).GetField(aName, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(aForm);
                var aSources = (CheckedListBox)control("mySourceList");
                aSources.SetItemChecked(Enumerable.Range(0, aSources.Items.Count).Single(i => ((GALDELIO.Core.Utility.BaseDescriptorObject)aSources.Items[i]).ID == aLayer), true);
                Application.DoEvents(); // the dialog posts its source change
                ((ComboBox)control("myFormatCombo")).SelectedItem = "Gerber RS-274X";
                ((CheckBox)control("mySaveChk")).Checked = true;
                aForm.ConfigurationName = aConfigName;
                ((Button)aForm.Controls.Find("myApplyBtn", true)[0]).PerformClick();

                Assert.True(File.Exists(Path.Combine(aDir, "board.gbr")));
                var aSaved = ExportConfigurationController.ReadExportConfigurations(ExportConfigurationController.DefaultExportConfigFile()).Single(c => c.Name == aConfigName);
                Assert.Equal("Gerber RS-274X", aSaved.Format);
                Assert.Equal(ExportConfigurationDescriptor.SourceType.Layer, aSaved.Sources.Single().Type);
                Assert.Equal("Top", aSaved.Sources.Single().Name);
                aForm.Close();
            }
            Directory.Delete(aDir, true);
            if (!aHadConfigs) File.Delete(ExportConfigurationController.DefaultExportConfigFile());
        }
    }
}
