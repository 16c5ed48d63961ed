/*
 * Accepts an interactive object for selection only when a hot-point displayer is attached and that
 * displayer reports the object as selectable.
 */
using System.Runtime.InteropServices;

namespace GALDELIO.Core.UI.View3D
{
    public class HotPointSelectionFilter : SelectionFilter
    {
        #region Constructors

        public HotPointSelectionFilter(HotPointDisplayer theDisplayer)
        {
            myDisplayer = theDisplayer;
        }
        #endregion

        #region Overrides

        [return: MarshalAs(UnmanagedType.U1)]
        unsafe protected override bool IsOK(NIS_InteractiveObject* theObj)
        {
            // A null displayer makes the filter reject every object instead of throwing.
            return myDisplayer != null && myDisplayer.CanBeSelected(theObj);
        }
        #endregion

        #region Data Members

        private HotPointDisplayer myDisplayer;

        #endregion
    }
}
