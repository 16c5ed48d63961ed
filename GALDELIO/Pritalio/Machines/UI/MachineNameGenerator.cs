using System;
using System.Windows.Forms;

namespace GALDELIO.Pritalio.Machines.UI
{
    /// <summary>
    /// Shows the parts of the machine serial number; only the running count is edited here.
    /// </summary>
    public class MachineNameGenerator : Form
    {
        private readonly TextBox m_textSeries = new TextBox { ReadOnly = true, Width = 60 };
        private readonly TextBox m_textType = new TextBox { ReadOnly = true, Width = 60 };
        private readonly TextBox m_textYear = new TextBox { ReadOnly = true, Width = 60 };
        private readonly TextBox m_textWeek = new TextBox { ReadOnly = true, Width = 60 };
        private readonly NumericUpDown m_numericCount = new NumericUpDown { Maximum = 99999, Width = 80 };
        private readonly Label m_labelSerialNumber = new Label { AutoSize = true };
        private readonly Button m_buttonAccept = new Button { Text = "Accept", AutoSize = true };
        private readonly Button m_buttonBoardExchangeMode = new Button { Text = "BoardExchangeMode", AutoSize = true };
        private bool m_IsUpdating;

        public event EventHandler AcceptClicked;
        public event EventHandler ValuesChanged;
        public event EventHandler BoardExchangeModeClicked;

        public MachineNameGenerator()
        {
            FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown };
            panel.Controls.AddRange(new Control[] { m_textSeries, m_textType, m_textYear, m_textWeek, m_numericCount, m_labelSerialNumber, m_buttonAccept, m_buttonBoardExchangeMode });
            Controls.Add(panel);
            Name = "MachineNameGenerator";
            ClientSize = new System.Drawing.Size(260, 280);
            m_numericCount.ValueChanged += (s, e) => { if (!m_IsUpdating && ValuesChanged != null) ValuesChanged(this, EventArgs.Empty); };
            m_buttonAccept.Click += (s, e) => { if (AcceptClicked != null) AcceptClicked(this, EventArgs.Empty); };
            m_buttonBoardExchangeMode.Click += (s, e) => { if (BoardExchangeModeClicked != null) BoardExchangeModeClicked(this, EventArgs.Empty); };
        }

        public string Series { get { return m_textSeries.Text; } set { m_textSeries.Text = value; } }
        public string Type { get { return m_textType.Text; } set { m_textType.Text = value; } }
        public string Year { get { return m_textYear.Text; } set { m_textYear.Text = value; } }
        public string Week { get { return m_textWeek.Text; } set { m_textWeek.Text = value; } }
        public string CurrentSerialNumber { get { return m_labelSerialNumber.Text; } set { m_labelSerialNumber.Text = value; } }

        /// <summary>The running count; setting it from the controller raises no ValuesChanged.</summary>
        public int Count
        {
            get { return (int)m_numericCount.Value; }
            set
            {
                m_IsUpdating = true;
                m_numericCount.Value = Math.Max(m_numericCount.Minimum, Math.Min(m_numericCount.Maximum, value));
                m_IsUpdating = false;
            }
        }
    }
}
