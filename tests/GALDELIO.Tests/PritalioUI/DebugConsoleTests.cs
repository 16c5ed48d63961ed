using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GALDELIO.Pritalio.UI;
using Xunit;

namespace GALDELIO.Tests.PritalioUI
{
    /// <summary>
    /// The controller debug console: a sent command is listed, newest on top, with the controller's
    /// reply; a machine command without a reply is answered ERR; an empty input sends nothing.
    /// </summary>
    public class DebugConsoleTests
    {
        [Fact]
        public void ACommandIsListedWithItsReplyAndAnEmptyInputSendsNothing()
        {
            // the program's logic controller, made as the start makes it, beside the install folders
            Directory.CreateDirectory(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ExampleData"));
            Directory.CreateDirectory(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Templates"));
            new UILogicController();
            using (FormSMCUIVDEBUGCommand aConsole = new FormSMCUIVDEBUGCommand())
            {
                aConsole.Show();
                TextBox anInput = (TextBox)aConsole.Controls["cProTextInput"];
                Button aSend = (Button)aConsole.Controls["cProButton1"];
                ListBox aList = (ListBox)aConsole.Controls["cProListBox1"];

                anInput.Text = "M56 1";
                aSend.PerformClick();
                Assert.Equal(new object[] { "ERR", "> M56 1" }, aList.Items.Cast<object>());
                Assert.Equal("", anInput.Text);

                aSend.PerformClick();
                anInput.Text = "m012";
                aSend.PerformClick();
                Assert.Equal(new object[] { "> m012", "ERR", "> M56 1" }, aList.Items.Cast<object>());
                aConsole.Close();
            }
        }
    }
}
