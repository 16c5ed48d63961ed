/*
 * Holds the settings for autofocus during topography alignment: how many times autofocus is
 * repeated and whether its results and error messages are shown. The properties are plain get/set
 * pairs with no range checks, and ToString returns the fixed type name rather than the values.
 */
using GALDELIO.Core.IContracts.IMachine;
using GALDELIO.Core.DataAccess;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Xml;
using GALDELIO.Core.Xml;
using GALDELIO.Core.Xml.IContracts;
using GALDELIO.Core.Xml.Data;
using GALDELIO.Basics.Drawing;
using GALDELIO.Core.Settings;

namespace GALDELIO.Machines.Pritalio.Alignment
{
    public class TopographyAlignmentParameters
    {
        private int m_AutoFocusRepetitions;
        private bool m_ShowAutoFocusResults, m_ShowErrorMessages;

        /// <summary>
        /// A new instance runs autofocus once, with both result display and error display switched
        /// off.
        /// </summary>
        public TopographyAlignmentParameters()
        {
            this.m_AutoFocusRepetitions = 1;
            this.m_ShowAutoFocusResults = false;
            this.m_ShowErrorMessages = false;
        }

        public int AutoFocusRepetitions { get { return this.m_AutoFocusRepetitions; } set { this.m_AutoFocusRepetitions = value; } }
        public bool ShowAutoFocusResults { get { return this.m_ShowAutoFocusResults; } set { this.m_ShowAutoFocusResults = value; } }
        public bool ShowErrorMessages { get { return this.m_ShowErrorMessages; } set { this.m_ShowErrorMessages = value; } }

        public override string ToString()
        {
            return "TopographyAlignmentParameters";
        }
    }
}
