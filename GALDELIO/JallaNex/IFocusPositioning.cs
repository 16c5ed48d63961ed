namespace JallaNex
{
    /// <summary>
    /// Focus positioning of an image chain: the search of the focus level between two heights.
    /// </summary>
    public interface IFocusPositioning
    {
        /// <summary>
        /// Searches the focus level between theMinPos_mm and theMaxPos_mm, starting at theStartPos_mm
        /// with intervals from theStartInterval_mm down to theTargetInterval_mm; 0 when found.
        /// </summary>
        int FindFocusLevel(IImgChain theImgChain, double theMinPos_mm, double theMaxPos_mm, double theStartInterval_mm,
            double theTargetInterval_mm, double theStartPos_mm, EAFFilter theFilter, int theFilterLength);
    }
}
