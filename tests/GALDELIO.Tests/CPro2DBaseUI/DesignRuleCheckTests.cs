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
    public class DesignRuleCheckTests
    {
        private sealed class Stack2D : GALDELIO.CPro2DBase.UI.OperationStack
        {
            protected override GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolType getDefaultToolType() { return default(GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolType); }
        }

        [Fact]
        public void CheckingALayerIntoANewResultLayerCreatesThatLayerAndAnEmptyResultLeavesNoUndoStep()
        {
            using (var aDocument = new OccDocument())
            {
                var aShell = new Shell(aDocument);
                typeof(Logic).GetField("myOperationStack", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(aShell, new Stack2D());
                var aLayers = new LayerModel(aDocument);
                int aLayer = aLayers.CreateNewLayer("Top");
                new GeomBuildModel(aDocument).CreateCircle(aLayer, 1, 2, 0.5, true, false);

                Assert.True(Logic.OperationStack.StartOperation((int)GALDELIO.Core.UI.OperationID.DRC));
                var aForm = (FormDesignRuleCheck)((OperationDesignRuleCheck)Logic.OperationStack.GetOperation((int)GALDELIO.Core.UI.OperationID.DRC)).OperationView;
                var aSources = (ComboBox)typeof(FormDesignRuleCheck).GetField("mySourceCombo", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(aForm);
                aSources.SelectedItem = aSources.Items.Cast<GALDELIO.Core.Utility.BaseDescriptorObject>().Single(d => d.ID == aLayer);
                int aLayerCount = aDocument.GetObjects(GALDELIO.Core.IContracts.ObjectType.LayerObject).Count;
                ((Button)aForm.Controls.Find("myApplyBtn", true)[0]).PerformClick();

                var aAfter = aDocument.GetObjects(GALDELIO.Core.IContracts.ObjectType.LayerObject);
                Assert.Equal(aLayerCount + 1, aAfter.Count);
                Assert.Equal("DesignRuleCheck", aDocument.GetObjectName(aAfter.Last()));
                Assert.False(aDocument.HasUndos());
                aForm.Close();
            }
        }
    }
}
