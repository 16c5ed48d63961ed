/*
 * Links two blobs by index and gives a line-fit angle and radius and a distance to the image
 * center.
 */
using EvreBex;

namespace ValmeVan
{
    public interface IBlobToBlobDist
    {
        int BlobIdx1 { get; set; }
        int BlobIdx2 { get; set; }
        double LineFitAngle { get; set; }
        double LineFitRadius { get; set; }
        double DistToImgCenter { get; set; }

    }
}
