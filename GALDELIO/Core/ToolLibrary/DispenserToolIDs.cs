/*
 * Maps each dispenser tool value to a class ID string and back, using one static dictionary that
 * the static constructor fills before either lookup runs.
 */
using System;
using System.Collections.Generic;

namespace GALDELIO.Core.ToolLibrary
{
	public class DispenserToolIDs
	{
		#region class members, begin
		static Dictionary<DispenserTools, string> myToolToClassID;

		/// <summary>
		/// Scans the enum values in declared order and returns the first one whose stored ID equals
		/// theClassID exactly, with case mattering; a null or unmatched ID yields UNKNOWN.
		/// </summary>
		public static DispenserTools ClassIDToTool(string theClassID)
		{
			foreach (DispenserTools anEnumComponent in Enum.GetValues(typeof(DispenserTools)))
			{
				if (myToolToClassID[anEnumComponent] == theClassID)
				{
					return anEnumComponent;
				}
			}

			return DispenserTools.UNKNOWN;
		}

		public static string ToolToClassID(DispenserTools theTool)
		{
			string anID = string.Empty;
			// A tool without an entry falls back to the ID stored for UNKNOWN rather than
			// returning an empty string.
			if (myToolToClassID.TryGetValue(theTool, out anID))
			{
				return anID;
			}

			return myToolToClassID[DispenserTools.UNKNOWN];
		}

		static DispenserToolIDs()
		{
			myToolToClassID = new Dictionary<DispenserTools, string>();
			myToolToClassID.Add(DispenserTools.DispenserTip_161, "ProtoPlacer_Dispensing_Tip_1.6mm");
			myToolToClassID.Add(DispenserTools.DispenserTip_026, "ProtoPlacer_Dispensing_Tip_0.26mm");
			myToolToClassID.Add(DispenserTools.DispenserTip_092, "ProtoPlacer_Dispensing_Tip_0.92mm");
			myToolToClassID.Add(DispenserTools.DispenserTip_062, "ProtoPlacer_Dispensing_Tip_0.62mm");
			myToolToClassID.Add(DispenserTools.UNKNOWN, "ProtoPlacer_Dispensing_Tip_Unknown");
			myToolToClassID.Add(DispenserTools.DispenserTip_043, "ProtoPlacer_Dispensing_Tip_0.43mm");
			myToolToClassID.Add(DispenserTools.DispenserTip_122, "ProtoPlacer_Dispensing_Tip_1.22mm");
		}
		#endregion
	}
}
