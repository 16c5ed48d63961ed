using System.Windows.Forms;

namespace GALDELIO.Core.UI.Common.CoreResources.Forms
{
    /// <summary>Dialog of the kit that asks for a text; GetInputString answers null when it is cancelled.</summary>
    public class CProTextBoxDialog : CProDialogBox
    {
        private readonly TextBox myTextBox = new TextBox { Dock = DockStyle.Bottom };

        public CProTextBoxDialog()
        {
            myBaseMainPanel.Controls.Add(myTextBox);
            myTextBox.BringToFront();
            UpdateButtons(CProStdButton.OK | CProStdButton.Cancel);
        }

        public static string GetInputString(string theTitle, string thePrompt, string theInitial, bool isMultiline, Control theOwner, bool isEmptyAllowed)
        {
            using (CProTextBoxDialog aDialog = new CProTextBoxDialog())
            {
                aDialog.HeaderText = theTitle;
                aDialog.InfoText = thePrompt;
                aDialog.myTextBox.Multiline = isMultiline;
                aDialog.myTextBox.Text = theInitial;
                while (aDialog.ShowDialogOn(theOwner) == DialogResult.OK)
                    if (isEmptyAllowed || aDialog.myTextBox.Text.Trim().Length > 0) return aDialog.myTextBox.Text;
                return null;
            }
        }

        public static string GetInputString(string theTitle, string thePrompt, string theInitial, Control theOwner, bool isEmptyAllowed)
        {
            return GetInputString(theTitle, thePrompt, theInitial, false, theOwner, isEmptyAllowed);
        }

        public static string GetInputString(string theTitle, string theInitial, Control theOwner)
        {
            return GetInputString(theTitle, theTitle, theInitial, false, theOwner, false);
        }
    }
}
