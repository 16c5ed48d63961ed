using System;
using System.Globalization;
using System.Windows.Forms;

namespace GALDELIO.Pritalio.Machines.UI
{
    /// <summary>
    /// Asks the tester for the decision on a milled test line: accept the measured width, measure or
    /// mill again, enter a width by hand, no line milled at all, or abort.
    /// </summary>
    public class MillingDepthAdjustmentTeachingResult : Form
    {
        private readonly Label m_labelMessage = new Label { AutoSize = true, MaximumSize = new System.Drawing.Size(360, 0) };
        private readonly TextBox m_textManualValue = new TextBox();
        private Button m_buttonAccept;

        public MillingDepthAdjustmentTeachingResult()
        {
            FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown };
            panel.Controls.Add(m_labelMessage);
            panel.Controls.Add(m_textManualValue);
            foreach (SelectedOption option in Enum.GetValues(typeof(SelectedOption)))
            {
                SelectedOption theOption = option;
                Button button = new Button { Text = option.ToString(), AutoSize = true };
                button.Click += (s, e) => select(theOption);
                panel.Controls.Add(button);
                if (option == SelectedOption.Accept)
                    m_buttonAccept = button;
            }
            Controls.Add(panel);
            Name = "MillingDepthAdjustmentTeachingResult";
            ClientSize = new System.Drawing.Size(380, 300);
            FormClosed += (s, e) => HasBeenClosed = true;
        }

        /// <summary>
        /// Creates the dialog; Accept is offered only when a width was measured.
        /// </summary>
        public static MillingDepthAdjustmentTeachingResult CreateDialog(Form theOwner, bool theWasValueMeasured, string theMessage)
        {
            MillingDepthAdjustmentTeachingResult dialog = new MillingDepthAdjustmentTeachingResult();
            dialog.Owner = theOwner;
            dialog.m_labelMessage.Text = theMessage;
            dialog.m_buttonAccept.Enabled = theWasValueMeasured;
            return dialog;
        }

        private void select(SelectedOption theOption)
        {
            if (theOption == SelectedOption.ManualValue)
            {
                double value;
                if (!double.TryParse(m_textManualValue.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out value)
                    && !double.TryParse(m_textManualValue.Text, out value))
                    return;
                ManualValue = value;
            }
            SelectedOperation = theOption;
            DialogResult = DialogResult.OK;
        }

        public SelectedOption SelectedOperation { get; private set; }

        /// <summary>The width entered by hand, in mm.</summary>
        public double ManualValue { get; private set; }

        public double ManualEnteredValue_mm { get { return ManualValue; } }

        public bool HasBeenClosed { get; private set; }

        public enum SelectedOption
        {
            Accept,
            MeasureAgain,
            MillAgain,
            ManualValue,
            NoLineMilledAtAll,
            AbortExecution
        }
    }
}
