using System.Windows.Forms;
using GALDELIO.Core.UI;
using Xunit;

namespace GALDELIO.Tests.CoreUI
{
    public class FormRenameLayoutTests
    {
        [Fact]
        public void RenamingALayoutTakesOnlyANameTheCheckAcceptsAndAnUnchangedNameCancels()
        {
            using (FormRenameLayout aForm = new FormRenameLayout(theName => theName == "Milling", "Default"))
            {
                aForm.Show();
                Button aOk = (Button)aForm.Controls.Find("myOkButton", true)[0];

                aOk.PerformClick();
                Assert.Equal(DialogResult.Cancel, aForm.DialogResult);
                Assert.Equal("Default", aForm.LayoutName);

                aForm.Controls.Find("myNameEdt", true)[0].Text = "Milling";
                aOk.PerformClick();
                Assert.Equal(DialogResult.OK, aForm.DialogResult);
                Assert.Equal("Milling", aForm.LayoutName);
            }
        }
    }
}
