/*
 * Holds offsets, per-axis copy counts, spacings and an angle as public mutable fields; the
 * constructor sets every field to zero except the two counts.
 */
namespace GALDELIO.CPro2DBase.UI
{
    public class PlacementData
    {
        public double OffsetX;

        public double OffsetY;

        public int CopyNumberX;

        public int CopyNumberY;

        public double SpacingX;

        public double SpacingY;

        public double Angle;

        public PlacementData()
        {
            OffsetX = 0;
            OffsetY = 0;
            // Both copy counts default to one rather than zero.
            CopyNumberX = 1;
            CopyNumberY = 1;
            SpacingX = 0;
            SpacingY = 0;
            Angle = 0;
        }
    }
}
