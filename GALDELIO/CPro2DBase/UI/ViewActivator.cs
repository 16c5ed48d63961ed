using GALDELIO.Core.UI.View3D;

namespace GALDELIO.CPro2DBase.UI
{
    /// <summary>
    /// Keeps the active graphic view (the ActView-ID), so that the mouse cursor and the commands go to it.
    /// </summary>
    public class ViewActivator
    {
        public ViewControl ActiveView { get; private set; }

        public void ActivateView(ViewControl theView)
        {
            if (theView != null)
                ActiveView = theView;
        }
    }
}
