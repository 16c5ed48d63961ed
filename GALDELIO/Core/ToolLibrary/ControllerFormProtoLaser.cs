#region Using Directives

using System.Windows.Forms;
using System.Runtime.CompilerServices;
#endregion

namespace GALDELIO.Core.ToolLibrary
{
    /// <summary>
    /// Classe controleur pour la boite de dialogue du laser.
    /// </summary>
    class ControllerFormProtoLaser : ControllerFormLaser
    {
        #region Constructors and Destructor

        /// <summary>
        /// Constructeur.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ControllerFormProtoLaser(ToolDataHandler theToolDataHandler)
            : base(theToolDataHandler)
        {
        }
        #endregion

        #region Overrides


        /// <summary>
        /// Affiche la boite de dialogue de la laser.
        /// </summary>
        /// <returns>The dialog result.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override DialogResult ShowDialog()
        {
            // Form anpassen
            if (MainForm == null)
            {
                // The form is created once and kept, so later calls reuse the same window and its
                // state.
                MainForm = new FormProtoLaser(this);
            }

            // The tree is refreshed before every display, so it matches the tool data even when
            // the form is reused.
            MainForm.UpdateTreeView();

            return MainForm.ShowDialog();
        }
        #endregion
    }
}
