/*
 * Converts section, chapter and phase identifiers into each other by member name rather than
 * numeric value, by looking up the given member's name and parsing it in the target enum.
 */
using GALDELIO.CPro2DBase.UI;
using GALDELIO.Pritalio.Machines;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.ToolLibrary.Enumerations;

namespace GALDELIO.Pritalio.UI.Wizard
{
    public class SectionToX
    {
        public static ChapterID SectionIDToChapterID(SectionID theSectionID)
        {
            // A value with no named member gives a null name, and Parse throws. A name missing
            // from the target enum throws ArgumentException, and matching is case-sensitive.
            return (ChapterID)System.Enum.Parse(typeof(ChapterID), System.Enum.GetName(typeof(SectionID), theSectionID));
        }

        public static SectionID ChapterIDToSectionID(ChapterID theChapterID)
        {
            return (SectionID)System.Enum.Parse(typeof(SectionID), System.Enum.GetName(typeof(ChapterID), theChapterID));
        }

        public static GALDELIO.CPro2DBase.UI.PhaseID SectionIDToPhaseID(SectionID theSectionID)
        {
            return (GALDELIO.CPro2DBase.UI.PhaseID)System.Enum.Parse(typeof(GALDELIO.CPro2DBase.UI.PhaseID), System.Enum.GetName(typeof(SectionID), theSectionID));
        }

        public static SectionID PhaseIDToSectionID(GALDELIO.CPro2DBase.UI.PhaseID thePhaseID)
        {
            return (SectionID)System.Enum.Parse(typeof(SectionID), System.Enum.GetName(typeof(GALDELIO.CPro2DBase.UI.PhaseID), thePhaseID));
        }
    }
}
