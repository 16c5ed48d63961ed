/*
 * Converts between ChapterID and PhaseID by matching member names, not numeric values.
 */
namespace GALDELIO.Pritalio.UI.Wizard
{
    using System;
    using GALDELIO.CPro2DBase.UI;

	public class ChapterToX
	{
		public static PhaseID ChapterIDToPhaseID(ChapterID theChapterID)
		{
			// Enum.Parse throws if the value has no ChapterID name or PhaseID lacks that exact
			// name.
			return (PhaseID)Enum.Parse(typeof(PhaseID), Enum.GetName(typeof(ChapterID),(object)theChapterID));
		}

		public static ChapterID PhaseIDToChapterID(PhaseID thePhaseID)
		{
			return (ChapterID)Enum.Parse(typeof(ChapterID), Enum.GetName(typeof(PhaseID),(object)thePhaseID));
		}
	}
}
