using System;
using System.Linq;
using System.Windows.Forms;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using Xunit;

namespace GALDELIO.Tests.UICommon
{
    public class CProMessageBoxTests
    {
        /// <summary>Shows a message box and presses the named button of it once it is up.</summary>
        internal static DialogResult Answer(string theButton, Func<DialogResult> theShow)
        {
            using (var aTimer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                aTimer.Tick += (s, e) =>
                {
                    var aBox = Application.OpenForms.OfType<CProMessageBox>().FirstOrDefault(f => f.Visible);
                    var aButton = aBox?.Controls.Find(theButton, true).OfType<Button>().FirstOrDefault(b => b.Visible);
                    if (aButton == null) return;
                    aTimer.Stop();
                    aButton.PerformClick();
                };
                aTimer.Start();
                return theShow();
            }
        }

        [Fact]
        public void AnExceptionIsShownWithAbortRetryIgnoreAndTheChosenAnswerIsReturned()
        {
            var anError = new InvalidOperationException("disk full");
            Assert.Equal(DialogResult.Abort, Answer("Abort", () => CProMessageBox.ShowException(anError)));
            Assert.Equal(DialogResult.Ignore, Answer("Ignore", () => CProMessageBox.ShowException(anError)));
        }

        [Fact]
        public void AMessageWithButtonTextsAnswersOkForTheFirstAndCancelForTheSecond()
        {
            Assert.Equal(DialogResult.Cancel, Answer("Cancel", () => CProMessageBox.ShowDialogOn(null, "ID_QUESTION", "ID_FINISH", "ID_OK", "ID_CANCEL", MessageBoxIcon.Question)));
            Assert.Equal(DialogResult.OK, Answer("OK", () => CProMessageBox.ShowWarningOn(null, "TITLE", "TEXT")));
        }

        [Fact]
        public void TheKitsIconsAndTextsAreReadFromItsResources()
        {
            Assert.Equal(16, Icons.Messages_ShowErrorMessages.Width);
            Assert.Equal(16, Pictures.Logo.Height);
            Assert.Equal("MachineNotReady", Strings.MachineNotReady);
        }
    }
}
