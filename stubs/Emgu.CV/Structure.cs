// Stand-in for Emgu CV (OpenCV wrapper): the colour types (a grey value, a blue-green-red triple)
// and the circle that the camera code draws and reports.
using System.Drawing;

namespace Emgu.CV
{
    /// <summary>A colour: one value per channel of the image.</summary>
    public interface IColor
    {
        int Dimension { get; }
        double[] Values { get; set; }
    }
}

namespace Emgu.CV.Structure
{
    public struct Gray : IColor
    {
        public Gray(double theIntensity) { Intensity = theIntensity; }
        public double Intensity { get; set; }
        public int Dimension => 1;
        public double[] Values { get => new[] { Intensity }; set => Intensity = value[0]; }
    }

    public struct Bgr : IColor
    {
        public Bgr(double theBlue, double theGreen, double theRed) { Blue = theBlue; Green = theGreen; Red = theRed; }
        public double Blue { get; set; }
        public double Green { get; set; }
        public double Red { get; set; }
        public int Dimension => 3;
        public double[] Values { get => new[] { Blue, Green, Red }; set { Blue = value[0]; Green = value[1]; Red = value[2]; } }
    }

    public struct CircleF
    {
        public CircleF(PointF theCenter, float theRadius) { Center = theCenter; Radius = theRadius; }
        public PointF Center { get; set; }
        public float Radius { get; set; }
    }
}

namespace Emgu.CV.CvEnum
{
    public enum CHAIN_APPROX_METHOD { CV_CHAIN_APPROX_NONE = 1 }

    public enum RETR_TYPE { CV_RETR_LIST = 1 }
}
