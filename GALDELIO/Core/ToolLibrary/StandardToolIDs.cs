using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Collections;

namespace GALDELIO.Core.ToolLibrary
{
	/// <summary>
	/// Defines the ID of the standard tools
	/// </summary>
	public class StandardToolIDs
	{
		public enum ToolsetType
		{
			Toolset,
			ToolsetRF,
			Unknown
		}

		private static string[] myDeprecatedToolIDs;
		private static IList<StandardTools> myToolset;
		private static IList<StandardTools> myToolsetRF;
		private static IList<StandardTools> myPritalioLaserTools;
		private static IList<StandardTools> m_ProtoweldTools;
		private static Dictionary<StandardTools, string> myToolToClassID;

		static StandardToolIDs()
		{
			// The class IDs are the localized display-name strings, so a tool's class ID follows
			// the resource text. Each tool may be added only once; a second Add with the same key
			// throws ArgumentException and the type initializer fails, making every member of this
			// class unusable.
			myToolToClassID = new Dictionary<StandardTools, string>();
			myToolToClassID.Add(StandardTools.EndMill_38mm_1mm, Properties.Strings.StandardTool_EndMill_38mm_1mm_DisplayName);
			myToolToClassID.Add(StandardTools.EndMill_38mm_2mm, Properties.Strings.StandardTool_EndMill_38mm_2mm_DisplayName);
			myToolToClassID.Add(StandardTools.ContourRouter_38mm_1mm, Properties.Strings.StandardTool_ContourRouter_38mm_1mm_DisplayName);
			myToolToClassID.Add(StandardTools.ContourRouter_38mm_2mm, Properties.Strings.StandardTool_ContourRouter_38mm_2mm_DisplayName);
			myToolToClassID.Add(StandardTools.EndMill_36mm_1mm, Properties.Strings.StandardTool_EndMill_36mm_1mm_DisplayName);
			myToolToClassID.Add(StandardTools.EndMill_36mm_2mm, Properties.Strings.StandardTool_EndMill_36mm_2mm_DisplayName);
			myToolToClassID.Add(StandardTools.EndMill_36mm_3mm, Properties.Strings.StandardTool_EndMill_36mm_3mm_DisplayName);
			myToolToClassID.Add(StandardTools.EndMill_36mm_08mm, Properties.Strings.StandardTool_EndMill_36mm_08mm_DisplayName);
			myToolToClassID.Add(StandardTools.SpiralDrill_38mm_02mm, Properties.Strings.StandardTool_SpiralDrill_38mm_02mm_DisplayName);
			myToolToClassID.Add(StandardTools.SpiralDrill_38mm_03mm, Properties.Strings.StandardTool_SpiralDrill_38mm_03mm_DisplayName);
			myToolToClassID.Add(StandardTools.SpiralDrill_38mm_04mm, Properties.Strings.StandardTool_SpiralDrill_38mm_04mm_DisplayName);
			myToolToClassID.Add(StandardTools.SpiralDrill_38mm_05mm, Properties.Strings.StandardTool_SpiralDrill_38mm_05mm_DisplayName);
			myToolToClassID.Add(StandardTools.SpiralDrill_38mm_06mm, Properties.Strings.StandardTool_SpiralDrill_38mm_06mm_DisplayName);
			myToolToClassID.Add(StandardTools.SpiralDrill_38mm_07mm, Properties.Strings.StandardTool_SpiralDrill_38mm_07mm_DisplayName);
			myToolToClassID.Add(StandardTools.SpiralDrill_38mm_08mm, Properties.Strings.StandardTool_SpiralDrill_38mm_08mm_DisplayName);
			myToolToClassID.Add(StandardTools.SpiralDrill_38mm_085mm, Properties.Strings.StandardTool_SpiralDrill_38mm_085mm_DisplayName);
			myToolToClassID.Add(StandardTools.SpiralDrill_38mm_09mm, Properties.Strings.StandardTool_SpiralDrill_38mm_09mm_DisplayName);
			myToolToClassID.Add(StandardTools.SpiralDrill_38mm_1mm, Properties.Strings.StandardTool_SpiralDrill_38mm_1mm_DisplayName);
			myToolToClassID.Add(StandardTools.SpiralDrill_38mm_11mm, Properties.Strings.StandardTool_SpiralDrill_38mm_11mm_DisplayName);
			myToolToClassID.Add(StandardTools.SpiralDrill_38mm_12mm, Properties.Strings.StandardTool_SpiralDrill_38mm_12mm_DisplayName);
			myToolToClassID.Add(StandardTools.SpiralDrill_38mm_13mm, Properties.Strings.StandardTool_SpiralDrill_38mm_13mm_DisplayName);
			myToolToClassID.Add(StandardTools.SpiralDrill_38mm_14mm, Properties.Strings.StandardTool_SpiralDrill_38mm_14mm_DisplayName);
			myToolToClassID.Add(StandardTools.SpiralDrill_38mm_15mm, Properties.Strings.StandardTool_SpiralDrill_38mm_15mm_DisplayName);
			myToolToClassID.Add(StandardTools.SpiralDrill_38mm_16mm, Properties.Strings.StandardTool_SpiralDrill_38mm_16mm_DisplayName);
			myToolToClassID.Add(StandardTools.SpiralDrill_38mm_17mm, Properties.Strings.StandardTool_SpiralDrill_38mm_17mm_DisplayName);
			myToolToClassID.Add(StandardTools.SpiralDrill_38mm_18mm, Properties.Strings.StandardTool_SpiralDrill_38mm_18mm_DisplayName);
			myToolToClassID.Add(StandardTools.SpiralDrill_38mm_19mm, Properties.Strings.StandardTool_SpiralDrill_38mm_19mm_DisplayName);
			myToolToClassID.Add(StandardTools.SpiralDrill_38mm_20mm, Properties.Strings.StandardTool_SpiralDrill_38mm_20mm_DisplayName);
			myToolToClassID.Add(StandardTools.SpiralDrill_38mm_21mm, Properties.Strings.StandardTool_SpiralDrill_38mm_21mm_DisplayName);
			myToolToClassID.Add(StandardTools.SpiralDrill_38mm_22mm, Properties.Strings.StandardTool_SpiralDrill_38mm_22mm_DisplayName);
			myToolToClassID.Add(StandardTools.SpiralDrill_38mm_23mm, Properties.Strings.StandardTool_SpiralDrill_38mm_23mm_DisplayName);
			myToolToClassID.Add(StandardTools.SpiralDrill_38mm_24mm, Properties.Strings.StandardTool_SpiralDrill_38mm_24mm_DisplayName);
			myToolToClassID.Add(StandardTools.SpiralDrill_38mm_295mm, Properties.Strings.StandardTool_SpiralDrill_38mm_295mm_DisplayName);
			myToolToClassID.Add(StandardTools.SpiralDrill_38mm_3mm, Properties.Strings.StandardTool_SpiralDrill_38mm_3mm_DisplayName);
			myToolToClassID.Add(StandardTools.Laser_01mm, Properties.Strings.StandardTool_Laser_01mm_DisplayName);
			myToolToClassID.Add(StandardTools.LaserC_01mm, Properties.Strings.StandardTool_LaserC_01mm_DisplayName);
			myToolToClassID.Add(StandardTools.LaserCT_01mm, Properties.Strings.StandardTool_LaserCT_01mm_DisplayName);
			myToolToClassID.Add(StandardTools.LaserPD_01mm, Properties.Strings.StandardTool_LaserPD_01mm_DisplayName);
			myToolToClassID.Add(StandardTools.MicroCutter_36mm_01mm, Properties.Strings.StandardTool_MicroCutter_36mm_01mm_DisplayName);
			myToolToClassID.Add(StandardTools.UniversalCutter_36mm_02mm, Properties.Strings.StandardTool_UniversalCutter_36mm_02mm_DisplayName);
			myToolToClassID.Add(StandardTools.EndMill_RF_36mm_015mm, Properties.Strings.StandardTool_EndMill_RF_36mm_015mm_DisplayName);
			myToolToClassID.Add(StandardTools.EndMill_RF_36mm_025mm, Properties.Strings.StandardTool_EndMill_RF_36mm_025mm_DisplayName);
			myToolToClassID.Add(StandardTools.EndMill_RF_36mm_04mm, Properties.Strings.StandardTool_EndMill_RF_36mm_04mm_DisplayName);
			myToolToClassID.Add(StandardTools.Laser_PW104_08mm, Properties.Strings.StandardTool_Laser_PW104_08mm_DisplayName);
			myToolToClassID.Add(StandardTools.LaserC_PW104_08mm, Properties.Strings.StandardTool_LaserC_PW104_08mm_DisplayName);
			// UNKNOWN must stay in the map: ToolToClassID falls back to this entry and
			// ClassIDToTool returns it when nothing matches.
			myToolToClassID.Add(StandardTools.UNKNOWN, Properties.Strings.StandardTool_UNKNOWN_DisplayName);
			myToolToClassID.Add(StandardTools.SpiralDrillLarge, "SpiralDrillLarge");
			myToolToClassID.Add(StandardTools.SpiralDrillSmall, "SpiralDrillSmall");
			myToolToClassID.Add(StandardTools.UniversalDrillLarge, "UniversalDrillLarge");
			myToolToClassID.Add(StandardTools.UniversalDrillSmall, "UniversalDrillSmall");

			// These are class IDs of retired drills that no longer have enum members; they are
			// kept only as strings so callers can recognise them.
			string[] deprecatedToolIDs = new string[] 
			{ 
				Properties.Strings.StandardTool_SpiralDrill_38mm_28mm_DisplayName 
				, Properties.Strings.StandardTool_SpiralDrill_38mm_29mm_DisplayName
		   };
			myDeprecatedToolIDs = deprecatedToolIDs;
		}

		/// <summary>
		/// Translates the description of a tool to be used in the user interface. This method evaluates the Description attribute
		/// of the tool enum which allows different description and translation methods
		/// </summary>
		public static string TranslateDescription(StandardTools theStdTool)
		{
			// Stays empty when the enum member has no single Description attribute or the value
			// has no named member.
			string result = string.Empty;

			// Find the description attribute of the tool type
			Type type = typeof(StandardTools);
			// ToString yields a number for an undefined value or a comma-separated list for
			// combined flags; GetMember then finds no single member and the result stays empty.
			MemberInfo[] memInfo = type.GetMember(theStdTool.ToString());
			if (memInfo != null)
			{
				if (memInfo.Length == 1)
				{
					object[] attributes = memInfo[0].GetCustomAttributes(typeof(System.ComponentModel.DescriptionAttribute), false);
					// Exactly one Description attribute is required; without one the tool has no
					// translatable text and an empty string is returned.
					if ((attributes != null) && (attributes.Length == 1))
					{
						// The attribute text is the translation key, not the displayed text, so
						// changing it changes which translation is looked up.
						result = GALDELIO.Core.Utility.TranslationController.tr(((System.ComponentModel.DescriptionAttribute)attributes[0]).Description);
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Convert a classID to a standard tool
		/// </summary>
		public static StandardTools ClassIDToTool(string theClassID)
		{
			// Walks every enum value in declaration order, so if two tools share a class ID the
			// first declared wins. Every enum value must have an entry in myToolToClassID, because
			// the indexer throws KeyNotFoundException for a value that was never added in the
			// static constructor.
			foreach (StandardTools iter in System.Enum.GetValues(typeof(StandardTools)))
			{
				// The comparison is ordinal and case-sensitive, so a class ID differing only in
				// case does not match.
				if (myToolToClassID[iter] == theClassID)
				{
					return iter;
				}
			}

			// A null or unmatched class ID falls through to UNKNOWN rather than throwing.
			return StandardTools.UNKNOWN;
		}

		/// <summary>
		/// Get the classid of a standard tool
		/// </summary>
		public static string ToolToClassID(StandardTools theTool)
		{
			string result = string.Empty;
			// TryGetValue covers enum values that have no map entry, including values cast from
			// integers outside the declared set.
			if (myToolToClassID.TryGetValue(theTool, out result))
			{
				return result;
			}

			return myToolToClassID[StandardTools.UNKNOWN];
		}

		/// <summary>
		/// Returns a list with all lasers of the pritalio which diameter is equal to 0.1mm
		/// </summary>
		public static IList<StandardTools> PritalioLaserTools
		{
			get
			{
				// The list is built on first access and shared afterwards; the check is not
				// synchronized, so concurrent first calls may each build a list. Callers receive
				// the same mutable instance, so an Add or Remove by one caller is seen by all.
				if (myPritalioLaserTools == null)
				{
					myPritalioLaserTools = new List<StandardTools>();
					myPritalioLaserTools.Add(StandardTools.Laser_01mm);
					myPritalioLaserTools.Add(StandardTools.LaserC_01mm);
					myPritalioLaserTools.Add(StandardTools.LaserCT_01mm);
					myPritalioLaserTools.Add(StandardTools.LaserPD_01mm);
				}

				return myPritalioLaserTools;
			}
		}

		/// <summary>
		/// Returns a list with all lasers of the ProtoWeld which diameter is equal to 0.8mm
		/// </summary>
		public static IList<StandardTools> ProtoWeldLaserTools
		{
			get
			{
				// Built lazily like the Pritalio list and shared as the same mutable instance.
				if (m_ProtoweldTools == null)
				{
					m_ProtoweldTools = new List<StandardTools>();
					m_ProtoweldTools.Add(StandardTools.Laser_PW104_08mm);
					m_ProtoweldTools.Add(StandardTools.LaserC_PW104_08mm);
				}

				return m_ProtoweldTools;
			}
		}

		/// <summary>
		/// Returns a list with all available tools for GALDELIO Toolset without RF
		/// </summary>
		public static IList<StandardTools> GALDELIOToolset
		{
			get
			{
				// The list is filled once from the catalog quantities and cached for the process
				// lifetime, so later changes to the catalog's toolset are not reflected. Tools
				// appear in enum declaration order and only when their quantity is above zero.
				if (myToolset == null)
				{
					myToolset = new List<StandardTools>();
					foreach (StandardTools iter in System.Enum.GetValues(typeof(StandardTools)))
					{
						if (ToolXMLHandler.Instance.CatalogModel.GALDELIOToolSet.GetQuantity(iter) > 0)
						{
							myToolset.Add(iter);
						}
					}
				}

				return myToolset;
			}
		}

		/// <summary>
		/// Returns a list with all available tools for GALDELIO Toolset with RF
		/// </summary>
		public static IList<StandardTools> GALDELIOToolsetRF
		{
			get
			{
				// Same caching rule as the non-RF toolset, based on the RF toolset quantities.
				if (myToolsetRF == null)
				{
					myToolsetRF = new List<StandardTools>();
					foreach (StandardTools iter in System.Enum.GetValues(typeof(StandardTools)))
					{
						if (ToolXMLHandler.Instance.CatalogModel.GALDELIOToolSetRF.GetQuantity(iter) > 0)
						{
							myToolsetRF.Add(iter);
						}
					}
				}

				return myToolsetRF;
			}
		}

		/// <summary>
		/// Returns the number of tools of the provided <paramref name="theTool"/> that is in the toolset
		/// </summary>
		public static int GetNumberOfToolInToolsetRF(StandardTools theTool)
		{
			// Reads the catalog on every call, unlike the cached GALDELIOToolsetRF list, so the
			// two can differ if the catalog changes after the list was built.
			return ToolXMLHandler.Instance.CatalogModel.GALDELIOToolSetRF.GetQuantity(theTool);
		}

		/// <summary>
		/// Returns the number of tools of the provided <paramref name="theTool"/> that is in the toolset
		/// </summary>
		public static int GetNumberOfToolInToolset(StandardTools theTool)
		{
			// Reads the catalog each time, so it can disagree with the cached GALDELIOToolset list
			// after a catalog change. A quantity of zero or less means the tool is not in the
			// toolset.
			return ToolXMLHandler.Instance.CatalogModel.GALDELIOToolSet.GetQuantity(theTool);
		}
		/// <summary>
		/// Returns a String array with the deprecated Tool-IDs
		/// </summary>
		public static string[] DeprecatedToolIds
		{
			get
			{
				// Returns the stored array itself, so a caller that writes to an element changes
				// it for everyone.
				return myDeprecatedToolIDs;
			}
		}
	}
}
