using System;
using System.Windows.Forms;

namespace Laser
{
    public class GALDELIOLaserConfigDlg : IDisposable
    {
        ///////////////////////////////////////////////////////////////////////////////////////
        /// Aufruf des Dialog
        public GALDELIOLaserConfigDlg()
        {
        }

        /// <summary>
        /// Both disposal paths end in _Finalise, so cleanup shared by them belongs there.
        /// </summary>
        private void _Dispose()
        {
            _Finalise();
        }
        private void _Finalise()
        {
        }

        public void OpenDialog(System.Windows.Forms.Control pParent)
        {
            using (NorbeMex.FormLaserConfig pDlg = new NorbeMex.FormLaserConfig())
            {
                pDlg.ShowDialog(pParent);
            }
        }

        /// <summary>
        /// Derived classes override this to add their own cleanup. True means the call came from
        /// Dispose; false takes only the _Finalise path.
        /// </summary>
        protected virtual
        void
        Dispose
        (
            bool bDisposing
        )
        {
            if (bDisposing)
                _Dispose();
            else
            {
                _Finalise();
            }
        }
        public void Dispose()
        {
            Dispose(true);
            // Cleanup already ran, so the runtime need not finalize this object.
            GC.SuppressFinalize(this);
        }

    } // GALDELIOLaserConfigDlg
}
