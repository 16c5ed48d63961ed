using System.Windows.Forms;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI;
using GALDELIO.Tests.UICommon;
using Xunit;

namespace GALDELIO.Tests.CoreUI
{
    public class ExitOperationTests
    {
        [Fact]
        public void ExitWithAModifiedDocumentAsksAndOnlyAnAnswerThatDropsTheChangesLetsTheProgramQuit()
        {
            using (var aDocument = new OccDocument())
            {
                aDocument.CreateObject(ObjectType.GroupObject, "Board");
                new Shell(aDocument);
                OperationStack aStack = UILogicController.OperationStack;
                var anExit = (OperationExit)aStack.GetOperation((int)OperationID.ApplicationExit);
                Assert.True(aDocument.IsModified());

                CProMessageBoxTests.Answer("Cancel", () => { aStack.StartOperation((int)OperationID.ApplicationExit); return DialogResult.None; });
                Assert.False(anExit.CanQuit);

                CProMessageBoxTests.Answer("No", () => { aStack.StartOperation((int)OperationID.ApplicationExit); return DialogResult.None; });
                Assert.True(anExit.CanQuit);
            }
        }
    }
}
