/*
 * Contract for a view that shows and edits a document's selection: it reports its ViewType, can be
 * enabled and switched between single and multi-selection, raises events when its selection
 * changes or a popup is requested, and takes selections pushed from other views.
 */
using System;
using System.Runtime.InteropServices;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.IContracts.EventArgs;

namespace GALDELIO.Core.IContracts
{
    /// <summary>
    /// Description of ISelectionView.
    /// </summary>
    [ComVisible(false)]
    public interface ISelectionView
    {
        #region Public Methods
        ViewType Type();
        #endregion
        #region Public Properties
        bool Enabled { get; set; }
        bool HighlightReferenced { get; set; }
        bool MultiSelection { get; set; }
        #endregion
        #region Public Events
        event System.EventHandler<EventArgs.EventArgs> SelectionChanged;
        event System.EventHandler<PopupEventArgs> PopupRequested;
        #endregion
        #region Public Methods
        /// <summary>
        /// The selection is passed by ref, so an implementation may replace the caller's
        /// ISelectionData object rather than only fill it.
        /// </summary>
        void Selected(ref ISelectionData theSelection, bool theAppend);
        void SetSelected(ISelectionData theSelection, ISelectionView theSource);
        void SetSelectedWithHighlight(ISelectionData theHighlighted, ISelectionData theSelection, ISelectionView theSource);
        void SetSelectedInverse(ISelectionData theSelection);
        /// <summary>
        /// Inverts the selection in the current view
        /// </summary>
        void InvertSelection();
        /// <summary>
        /// Selects all items in the current view
        /// </summary>
        void SelectAll();

        #endregion
        #region Public Properties
        IDocument Document { get; set; }
        #endregion



    }


}
