using GALDELIO.Core.Utility;

namespace GALDELIO.Pritalio.UI
{
    /// <summary>
    /// Holds what the running spooler process shows: its start position and whether it runs.
    /// </summary>
    public class ProcessVisualizer
    {
        public static ProcessVisualizer Instance { get; } = new ProcessVisualizer();

        public Point2D StartPosition { get; private set; }

        public bool IsActive { get; private set; }

        public void SetStartPosition(double theX, double theY) { StartPosition = new Point2D(theX, theY); }

        public void SetActive(bool isActive) { IsActive = isActive; }

        public void Clear()
        {
            StartPosition = null;
            IsActive = false;
        }
    }
}
