using System.Drawing;
using System.Windows.Forms;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.OCC.UnmanagedCommon;
using GALDELIO.Core.UI;
using GALDELIO.Core.Utility.EventArgs;
using Xunit;

namespace GALDELIO.Tests.CoreUI
{
    public class VisualPropsOperationTests
    {
        [Fact]
        public unsafe void TheDialogAppliesColourAndTransparencyToTheSelectedSolidInOneUndoStep()
        {
            using (var aDocument = new OccDocument())
            {
                int aSolid = NativeModel.Find(aDocument.Model()).AddObject((int)ObjectType.ModelSolid, "Solid");
                new Shell(aDocument);
                UILogicController.SelectionController.OnAfterSetNewDocument(null, new DocumentEventArgs(aDocument));
                UILogicController.SelectionController.SetSelected(new[] { aSolid });
                OperationStack aStack = UILogicController.OperationStack;
                Assert.True(aStack.StartOperation((int)OperationID.OBJPROPS));
                var aForm = (FormVisualProperties)((OperationVisualProps)aStack.GetOperation((int)OperationID.OBJPROPS)).OperationView;
                Assert.True(aForm.UseDefault);

                aForm.UseDefault = false;
                aForm.ObjectColor = Color.Red;
                aForm.ObjectTransparency = 0.4;
                ((Button)aForm.Controls.Find("myApplyBtn", true)[0]).PerformClick();
                Assert.Equal(Color.FromArgb(153, Color.Red).ToArgb(), new BRepModel(aDocument).GetColor(aSolid).ToArgb());
                Assert.True(aDocument.HasUndos());
                aForm.Close();
            }
        }
    }
}
