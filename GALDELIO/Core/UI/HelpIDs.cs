using System.Collections.Generic;

namespace GALDELIO.Core.UI 
{
	public class HelpIDs
	{
		/// <summary>
		/// Values are grouped by thousands per area, and the CustomID values are not in numeric
		/// order.
		/// </summary>
		public enum CustomID
		{
			// Toolbars
			ToolbarView3D=1002001,
			ToolbarModify=1002002,
			ToolbarView2D=1002003,
			ToolbarInsert=1002004,
			ToolbarLayouts=1002005, 
			ToolbarUserView3=1002006,
			ToolbarPrototyping=1002007,
			ToolbarStandard =1002008,
			
			//Menu's
			MenuFile=1003001,
			MenuEdit=1003002,
			MenuInsert=1003003,
			MenuToolpath=1003004, 
			MenuModify=1003005,
			MenuView=1003006, 
			MenuSelect=1003007,
			MenuWizards=1003008,
			MenuMachining=1003009,
			MenuExtras=1003010,
			MenuHelp=1003011,
			
			// Submenus
			SubMenuCamActions = 1003101,
			SubMenuCamMeasuringMode = 1003102,
			
			// Option Menu
			OptionsDisplay=1004001,
			OptionsMeasurement=1004002,
			OptionsImportExport=1004003,
			OptionsExportConfigurations=1004004,
			OptionsFormats=1004005,
			OptionsMiscellaneous=1004006 ,
			OptionsCamSettings = 1004007, 
            OptionsMachine = 1004008,
			
			// Form 'Measure Milling Width_S63/103'
			MeasureMillingWidth_S63S103 = 1003201,
			
			// Form 'ToolMagazine_S63_S103'
			ToolMagazine_S63_S103 = 1003202, 
			
			// Recent Files Menu Options
			RecentFilesImported=1005002, 
			RecentFiles3D=1005003,
			RecentFiles=1005004,
			MaintenanceClamp = 1005005,
			
			// Aperture Library
			ApertureListLibrary=1005001,
		}
		
		/// <summary>
		/// Allows to replace an ID with another one
		/// </summary>
		private static Dictionary<int, int> myReplacementIDs = new Dictionary<int, int>();
		
		/// <summary>
		/// Get the custom ID for a Windows Form (derived from ViewBase)
		/// </summary>
		/// <param name="theViewType">The view type to get the ID for</param>
		public static int GetIDViewType(IContracts.ViewType theViewType)
		{
			// Offsets the view type into the 1000000 range, so view type 5 gives 1000005. The
			// offset is meant to keep view IDs apart from the CustomID values, which start at
			// 1002001.
			return (int)theViewType+1000000; 
		}
		
		/// <summary>
		/// Set a new ID for an old one
		/// </summary>
		/// <param name="theOriginalID">The ID that should be replaced</param>
		/// <param name="theReplacementID">The new ID to use</param>
		public static void SetReplacementID(int theOriginalID, int theReplacementID)
		{
			// Removing first lets a second call for the same ID overwrite the mapping instead of
			// throwing on Add. Only one replacement is held per original ID.
			if (myReplacementIDs.ContainsKey(theOriginalID))
				myReplacementIDs.Remove(theOriginalID);
			
			myReplacementIDs.Add(theOriginalID, theReplacementID);
		}
		
		/// <summary>
		/// Allows to clear an replacement ID
		/// </summary>
		/// <param name="theOriginalID"></param>
		public static void ResetReplacementID(int theOriginalID)
		{
			if (myReplacementIDs.ContainsKey(theOriginalID))
				myReplacementIDs.Remove(theOriginalID);
		}
		
		/// <summary>
		/// Gets an replacement ID or the original if no customization exists
		/// </summary>
		/// <param name="theOriginalID">The original ID</param>
		public static int GetReplacementID(int theOriginalID)
		{
			int aReplacementID;
			// Replacements are not followed in chains. If 1 maps to 2 and 2 maps to 3, asking for
			// 1 still gives 2.
			if (myReplacementIDs.TryGetValue(theOriginalID, out aReplacementID))
				return aReplacementID; 
			
			// Without a registered replacement the caller's ID comes back unchanged.
			return theOriginalID;
		}
	}
}
