#region Usings
using GALDELIO.Core.IContracts;
using GALDELIO.CPro2DBase.OCC.Algo;

#endregion

namespace GALDELIO.Pritalio.UI {
    #region SelectionProvider

    /// <summary>
    /// Determines the objects which have to be selected depending on the selected document object.
    /// </summary>
    internal class SelectionProvider : GALDELIO.Core.UI.Common.SelectionController.DefaultSelectionProvider {

        /// <summary>
        /// Initializes a new instance of the SelectionProvider class.
        /// </summary>
        public SelectionProvider()
            : base() {
        }
    }
    #endregion
}
