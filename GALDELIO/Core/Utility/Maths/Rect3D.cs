using System.Text;

namespace GALDELIO.Core.Utility.Maths
{
    /// <summary>
    /// Axis-aligned box: a <see cref="Rect2D"/> with Z bounds, which take part in the checks of
    /// <see cref="RectangleBase"/>.
    /// </summary>
    public class Rect3D : Rect2D
    {
        protected override bool is3D
        {
            get { return true; }
        }

        public Rect3D()
            : this(0.0, 0.0, 0.0, 0.0, 0.0, 0.0)
        {
        }

        public Rect3D(double theXMin, double theXMax, double theYMin, double theYMax, double theZMin, double theZMax)
            : base(theXMin, theXMax, theYMin, theYMax)
        {
            m_ZMin = theZMin;
            m_ZMax = theZMax;
        }

        public double ZMin
        {
            get { return m_ZMin; }
            set { m_ZMin = value; }
        }

        public double ZMax
        {
            get { return m_ZMax; }
            set { m_ZMax = value; }
        }

        public new Rect3D DeepCopy()
        {
            Rect3D aCopy = new Rect3D();
            CopyTo(aCopy);
            return aCopy;
        }

        public static void DeepCopy(Rect3D theInput, ref Rect3D theOutput)
        {
            theOutput = theInput == null ? null : theInput.DeepCopy();
        }

        /// <summary>The X and Y bounds as a new rectangle.</summary>
        public Rect2D ToRect2D()
        {
            return new Rect2D(m_XMin, m_XMax, m_YMin, m_YMax);
        }

        public override string ToString()
        {
            StringBuilder aText = new StringBuilder("[Rect3D(");
            aText.Append(m_XMin).Append("; ").Append(m_YMin).Append("; ").Append(m_ZMin);
            aText.Append(")/(");
            aText.Append(m_XMax).Append("; ").Append(m_YMax).Append("; ").Append(m_ZMax);
            aText.Append(")]");
            return aText.ToString();
        }
    }
}
