namespace GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera
{
    /// <summary>
    /// A blob the fiducial search tells apart: its kind, the grey limits of its white and black
    /// parts, and for a circular blob its radius range in pixels (-1: not set).
    /// </summary>
    public class Blob
    {
        public enum BlobType
        {
            Unknown,
            Filiducial
        }

        public BlobType Type { get; private set; }

        public int White { get; private set; } = -1;

        public int Black { get; private set; } = -1;

        public int MinRadius_px { get; private set; } = -1;

        public int MaxRadius_px { get; private set; } = -1;

        /// <summary>
        /// Builds a blob step by step; Construct puts it into the configuration in place of the
        /// blob of the same kind.
        /// </summary>
        public class Builder
        {
            private readonly FiducialSearchConfiguration m_Configuration;
            private readonly Blob m_Blob = new Blob();

            internal Builder(FiducialSearchConfiguration theConfiguration, BlobType theType)
            {
                m_Configuration = theConfiguration;
                m_Blob.Type = theType;
            }

            public Builder White(int theLimit)
            {
                m_Blob.White = theLimit;
                return this;
            }

            public Builder Black(int theLimit)
            {
                m_Blob.Black = theLimit;
                return this;
            }

            public Builder Circular(int theMinRadius_px, int theMaxRadius_px)
            {
                m_Blob.MinRadius_px = theMinRadius_px;
                m_Blob.MaxRadius_px = theMaxRadius_px;
                return this;
            }

            public Blob Construct()
            {
                m_Configuration.Blobs[m_Blob.Type] = m_Blob;
                return m_Blob;
            }
        }
    }
}
