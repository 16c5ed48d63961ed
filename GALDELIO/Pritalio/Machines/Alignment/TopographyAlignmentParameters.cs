/*
 * Holds the settings for a topography alignment run, starting at one autofocus pass with neither
 * autofocus results nor error messages shown.
 */
namespace GALDELIO.Pritalio.Machines.Alignment
{
    public class TopographyAlignmentParameters
    {
        private int m_AutoFocusRepetitions;
        private bool m_ShowAutoFocusResults;
        private bool m_ShowErrorMessages;

        public TopographyAlignmentParameters()
        {
            this.m_AutoFocusRepetitions = 1;
            this.m_ShowAutoFocusResults = false;
            this.m_ShowErrorMessages = false;
        }

        public int AutoFocusRepetitions
        {
            get
            {
                return this.m_AutoFocusRepetitions;
            }
            set
            {
                // No range check is made, so zero or negative repetition counts are stored as
                // given.
                this.m_AutoFocusRepetitions = value;
            }
        }

        public bool ShowAutoFocusResults
        {
            get
            {
                return this.m_ShowAutoFocusResults;
            }
            set
            {
                this.m_ShowAutoFocusResults = value;
            }
        }

        public bool ShowErrorMessages
        {
            get
            {
                return this.m_ShowErrorMessages;
            }
            set
            {
                this.m_ShowErrorMessages = value;
            }
        }

        public override string ToString()
        {
            // Every instance returns this same fixed text whatever its settings, so it names the
            // kind of parameters rather than their values.
            return "Topography alignment";
        }
    }
}
