using System.Windows.Forms;

namespace GALDELIO.Core.UI {
    /// <summary>
    /// Deprecated
    /// Use CProComboBox control class instead
    /// </summary>
    [System.Obsolete("CProComboBox class should be used instead")]
    public partial class ControlComboBoxResizable : ComboBox {
        /// <summary>
        /// A resize runs a special path that preserves the typed text and clears the selection
        /// highlight.
        /// </summary>
        private const int WM_SIZE = 5;

        protected override void WndProc(ref Message m) {
            int msg = m.Msg;
            // Every message other than a resize goes straight to the default handler unchanged.
            if (msg != WM_SIZE) {
                // do default processing
                base.WndProc(ref m);
                return;
            }

            // store text
            string selectedText = Text;

            // do default processing
            base.WndProc(ref m);

            // clear selection
            Select(0, 0);

            // restore text
            Text = selectedText;
        }

        public ControlComboBoxResizable() {
            InitializeComponent();
        }

    }
}
