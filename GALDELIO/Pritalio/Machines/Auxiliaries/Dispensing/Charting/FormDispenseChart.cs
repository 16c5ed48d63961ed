/*
 * Modal dialog showing a chart that fills the stretching cell of a padded table layout, with a
 * close button in the bottom-right cell. The ShowDialog overload hands its DispenseChartData to
 * setData before the form is shown.
 */
using System.Windows.Forms;
using GALDELIO.Core.UI.Common.CoreResources.Forms;

namespace GALDELIO.Pritalio.Machines.Auxiliaries.Dispensing.Charting {
    public partial class FormDispenseChart : CProBaseForm {

        /// <summary>
        /// NoInlining keeps each of these methods a separate frame.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public FormDispenseChart() {
            InitializeComponent();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal DialogResult ShowDialog(IWin32Window theParent, DispenseChartData theData) {
            // Must precede base.ShowDialog, which blocks until the dialog closes.
            setData(theData);
            // The return value tells the caller how the dialog was closed.
            return base.ShowDialog(theParent);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void setData(DispenseChartData theData) {
        }
    }
}
