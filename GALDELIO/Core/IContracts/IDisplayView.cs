using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;

namespace GALDELIO.Core.IContracts
{
    /// <summary>
    /// A view that displays document objects.
    /// </summary>
    [ComVisible(false)]
    public interface IDisplayView : ISelectionView
    {
        void Display(IList<int> theObjectIds, int theDisplayMode, Color theColor, IProgressable theProgress);
        void Display(IList<int> theObjectIds, int theDisplayMode, Color theColor, object theParameter, IProgressable theProgress);
        void Redisplay(IList<int> theObjectIds, IProgressable theProgress);
        void EraseObjects(IList<int> theObjectIds, object theParameter);
        void EraseAll();
        bool IsDisplayed(int theObjectId);
        void UpdateView();
    }
}
