/*
 * Read-write measurements of one blob: center, bounding rectangle size, diameter, scale, quality,
 * chain code length, area, form factor and roughness.
 */
namespace ValmeVan
{
    public interface IBlobFeatures
    {
        double CenterX { get; set; }
        double CenterY { get; set; }
        double RectWidth { get; set; }
        double RectHeight { get; set; }
        double Diam { get; set; }
        double ScaleX { get; set; }
        double ScaleY { get; set; }
        double Quality { get; set; }
        double ChainCodeLength { get; set; }
        double Area { get; set; }
        double FormFactor { get; set; }
        double Roughness { get; set; }
    };
}
