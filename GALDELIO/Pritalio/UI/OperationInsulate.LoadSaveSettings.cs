/*
 * Saves, restores and defaults the insulation operation's parameter panel (myParametersPanel),
 * reading and writing each value through SettingsDialog under the same Settings keys in
 * loadSettings and saveSettings. Tool selection is stored as a list of ClassID strings and is
 * matched again against the current tool library when loading. setDefaultValues picks values from
 * the InsulateMode and the IsRfApplication flag, and uses getOutlineLayer to choose the layer in
 * Full mode. loadSettings and setDefaultValues do nothing to the panel when it is null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GALDELIO.CPro2DBase.OCC.Algo;
using GALDELIO.CPro2DBase.UI;
using GALDELIO.Core.Client;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.ParameterServer;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility;
using GALDELIO.Pritalio.Machines;
using GALDELIO.Pritalio.UI;

namespace GALDELIO.Pritalio.UI
{
	internal sealed partial class OperationInsulate : OperationMillingBase
	{
		/// <summary>
		/// Loads the settings.
		/// </summary>
		/// <param name="theSettings">The settings.</param>
		/// <returns>
		///   <c>true</c> if the the settings were loaded, <c>false</c> otherwise.
		/// </returns>
		public bool loadSettings(SettingsDialog theSettings)
		{
			// cInsulateShowVelocities serves as a marker that settings exist, because saveSettings
			// always writes true to it; until a save has happened, loading stops here and the
			// panel keeps its current values.
			if (!theSettings.LoadSettingBool(SettingsDialog.Settings.cInsulateShowVelocities))
			{
				return false;
			}
			if (myParametersPanel == null)
			{
				return false;
			}

			myParametersPanel.CreateMarginPass = theSettings.LoadSettingBool(SettingsDialog.Settings.cInsulateCreateMarginPass);
			myParametersPanel.DisableFillUnusedBoardMaterial = theSettings.LoadSettingBool(SettingsDialog.Settings.cInsulateDisableFillUnusedBoardMaterial);
			myParametersPanel.SetExpandInsulatedLayers(theSettings.LoadSettingBool(SettingsDialog.Settings.cInsulateExpandInsulatedLayers));
			// The travel-lines key feeds SetShowVelocites, matching the pairing used in
			// saveSettings.
			myParametersPanel.SetShowVelocites(theSettings.LoadSettingBool(SettingsDialog.Settings.cInsulateShowTravelLines));
			myParametersPanel.SetChipFeedLateralBoost(theSettings.LoadSettingBool(SettingsDialog.Settings.cInsulateEngravsChipFeedBoostEnabled));
			myParametersPanel.SetIsolationOffset(theSettings.LoadSettingBool(SettingsDialog.Settings.cInsulateIsolationOffsetEnabled));
			myParametersPanel.SetToolZOffset(theSettings.LoadSettingDouble(SettingsDialog.Settings.cInsulateToolZOffset));
			myParametersPanel.SourceObjectID = theSettings.LoadSetting(SettingsDialog.Settings.cInsulatePreferedLayer);
			myParametersPanel.SetNumberOfIdleCuts(theSettings.LoadSetting(SettingsDialog.Settings.cInsulateNoOfIdleCuts));
			myParametersPanel.PrimaryWidth = theSettings.LoadSettingDouble(SettingsDialog.Settings.cInsulateInsulationWidth);
			myParametersPanel.SetChipFeed(theSettings.LoadSetting(SettingsDialog.Settings.cInsulateChipFeed));

			// Keeps only library tools whose type this operation accepts; these are the candidates
			// for restoring the selection.
			List<ToolClass> aAvailableTools = new List<ToolClass>();
			foreach (ToolClass oAvailableTool in OperationTools.LibraryTools)
			{
				if (isAcceptableToolType(oAvailableTool.Type))
				{
					aAvailableTools.Add(oAvailableTool);
				}
			}
			// Collects accepted-type tools flagged as not available, which are excluded from the
			// selection below.
			List<ToolClass> aUnavailableTools = new List<ToolClass>();
			foreach (ToolClass oUnavailableTool in OperationTools.NotAvailableTools)
			{
				if (isAcceptableToolType(oUnavailableTool.Type) && !oUnavailableTool.Available)
				{
					aUnavailableTools.Add(oUnavailableTool);
				}
			}
			// Compares counts only, not which tools are in each list: with 3 accepted library
			// tools and 3 unavailable ones the difference is 0 and the saved drill speed is not
			// applied.
			if (aAvailableTools.Count - aUnavailableTools.Count > 0)
			{
				myParametersPanel.SetDrillSpeed(theSettings.LoadSetting(SettingsDialog.Settings.cInsulateDrillspeeds));
			}
			myParametersPanel.SetIsolationPasses(theSettings.LoadSetting(SettingsDialog.Settings.cInsulateIsolationPasses));
			myParametersPanel.SetIsolationOffsetWidth(theSettings.LoadSettingDouble(SettingsDialog.Settings.cInsulateIsolationOffsetWidth));

			// Each saved ClassID is matched against the candidate tools. A tool is added once for
			// every matching id, so a repeated id adds it again. Ids with no available match are
			// dropped without notice.
			List<ToolClass> theSelectedTools = new List<ToolClass>();
			List<string> aSelectedIds = theSettings.LoadSettingStringList(SettingsDialog.Settings.cInsulateSelectedTools);
			foreach (string aSelectId in aSelectedIds)
			{
				foreach (ToolClass aAvailableTool in aAvailableTools)
				{
					if (aAvailableTool.ClassID == aSelectId && !aUnavailableTools.Contains(aAvailableTool))
					{
						theSelectedTools.Add(aAvailableTool);
					}
				}
			}
			myParametersPanel.SelectedTools = theSelectedTools;

			return true;
		}
		/// <summary>
		/// Saves the settings.
		/// </summary>
		/// <param name="theSettings">The settings.</param>
		/// <returns><c>true</c> if any setting was saved, <c>false</c> otherwise.</returns>
		public bool saveSettings(SettingsDialog theSettings)
		{
			// The |= operator does not short-circuit, so every SaveSetting call runs and the
			// result is true if any one of them reported a save.
			bool isSettingSaved = false;
			// The marker's own result is ignored, so writing it alone never makes this method
			// return true.
			theSettings.SaveSetting(SettingsDialog.Settings.cInsulateShowVelocities, true);
			isSettingSaved |= theSettings.SaveSetting(SettingsDialog.Settings.cInsulateCreateMarginPass, this.myParametersPanel.CreateMarginPass);
			isSettingSaved |= theSettings.SaveSetting(SettingsDialog.Settings.cInsulateDisableFillUnusedBoardMaterial, this.myParametersPanel.DisableFillUnusedBoardMaterial);
			isSettingSaved |= theSettings.SaveSetting(SettingsDialog.Settings.cInsulateExpandInsulatedLayers, this.myParametersPanel.GetExpandInsulatedLayers());
			isSettingSaved |= theSettings.SaveSetting(SettingsDialog.Settings.cInsulateShowTravelLines, this.myParametersPanel.GetShowVelocites());
			isSettingSaved |= theSettings.SaveSetting(SettingsDialog.Settings.cInsulateEngravsChipFeedBoostEnabled, this.myParametersPanel.GetChipFeedLateralBoost());
			isSettingSaved |= theSettings.SaveSetting(SettingsDialog.Settings.cInsulateIsolationOffsetEnabled, this.myParametersPanel.GetIsolationOffset());
			isSettingSaved |= theSettings.SaveSetting(SettingsDialog.Settings.cInsulateToolZOffset, this.myParametersPanel.GetToolZOffset());
			isSettingSaved |= theSettings.SaveSetting(SettingsDialog.Settings.cInsulatePreferedLayer, this.myParametersPanel.SourceObjectID);
			isSettingSaved |= theSettings.SaveSetting(SettingsDialog.Settings.cInsulateNoOfIdleCuts, this.myParametersPanel.GetNumberOfIdleCuts());
			isSettingSaved |= theSettings.SaveSetting(SettingsDialog.Settings.cInsulateIsolationOffsetWidth, this.myParametersPanel.GetIsolationOffsetWidth());
			isSettingSaved |= theSettings.SaveSetting(SettingsDialog.Settings.cInsulateIsolationPasses, this.myParametersPanel.GetIsolationPasses());
			isSettingSaved |= theSettings.SaveSetting(SettingsDialog.Settings.cInsulateInsulationWidth, this.myParametersPanel.PrimaryWidth);
			isSettingSaved |= theSettings.SaveSetting(SettingsDialog.Settings.cInsulateChipFeed, this.myParametersPanel.GetChipFeed());
			isSettingSaved |= theSettings.SaveSetting(SettingsDialog.Settings.cInsulateDrillspeeds, this.myParametersPanel.GetDrillSpeed());

			// Tools are saved by ClassID, the same key loadSettings uses to find them again.
			List<string> selectedTools = new List<string>();
			foreach (ToolClass aTool in this.myParametersPanel.SelectedTools)
			{
				selectedTools.Add(aTool.ClassID);
			}
			isSettingSaved |= theSettings.SaveSetting(SettingsDialog.Settings.cInsulateSelectedTools, selectedTools);
			return isSettingSaved;
		}

		/// <summary>
		/// Sets the default values.
		/// </summary>
		/// <param name="theMode">The operation mode.</param>
		private void setDefaultValues(OperationTechDialog.InsulateMode theMode)
		{
			// -1 means not set by the chosen mode; aNumberOfIdleCuts checks for it below.
			int aChipFeed = -1;
			double aInsulationWidth = 0;
			double aIsolationOffsetWidth = 0;
			int aIsolationPasses = 0;
			int aSelectedLayer = -1;
			int aNumberOfIdleCuts = -1;
			// The Z offset default comes from preferences rather than from the mode.
			double aToolZOffset = UILogicController.PreferencesController.GetDoubleValue(null, SettingsDialog.Settings.cInsulateToolZOffset);
			bool aExpandInsulatedLayers = false;
			bool aShowTravellines = false;

			// An unknown mode returns at once, leaving the panel unchanged. Thin keeps zero offset
			// width and zero passes, and Full also keeps zero for both.
			switch (theMode)
			{
			case OperationTechDialog.InsulateMode.Normal:
				aIsolationOffsetWidth = 0.35;
				aIsolationPasses = 2;
				aExpandInsulatedLayers = true;
				aShowTravellines = true;
				break;
			case OperationTechDialog.InsulateMode.Thin:
				aExpandInsulatedLayers = true;
				aShowTravellines = true;
				break;
			case OperationTechDialog.InsulateMode.Precise:
				aIsolationOffsetWidth = 0.35;
				aIsolationPasses = 2;
				aSelectedLayer = -5;
				aNumberOfIdleCuts = 0;
				aExpandInsulatedLayers = true;
				aShowTravellines = true;
				break;
			// Full mode starts with layer -5 and replaces it with the first mechanical layer when
			// getOutlineLayer finds one. Expansion and travel lines are turned off for RF
			// applications.
			case OperationTechDialog.InsulateMode.Full:
				aSelectedLayer = -5;
				int aOutlineLayer = getOutlineLayer();
				if (aOutlineLayer != -1)
				{
					aSelectedLayer = aOutlineLayer;
				}
				aNumberOfIdleCuts = 0;
				aExpandInsulatedLayers = !IsRfApplication;
				aShowTravellines = !IsRfApplication;
				break;
			default:
				return;
			}
			// Chip feed and insulation width are shared by all known modes, with a wider 0.25 for
			// RF applications instead of 0.2.
			aChipFeed = -5;
			aInsulationWidth = 0.2;
			if (IsRfApplication)
			{
				aInsulationWidth = 0.25;
			}
			// The values are computed before this check, but nothing is applied without a panel.
			if (myParametersPanel == null)
			{
				return;
			}
			myParametersPanel.SetChipFeed(aChipFeed);
			myParametersPanel.PrimaryWidth = aInsulationWidth;
			myParametersPanel.SetIsolationOffsetWidth(aIsolationOffsetWidth);
			myParametersPanel.SetIsolationPasses(aIsolationPasses);
			myParametersPanel.SetToolZOffset(aToolZOffset);
			myParametersPanel.SourceObjectID = aSelectedLayer;
			// Called only after SourceObjectID has been assigned the chosen layer.
			checkOutlineRubout();
			// Only Precise and Full set idle cuts, so Normal and Thin keep the value already in
			// the panel.
			if (aNumberOfIdleCuts != -1)
			{
				myParametersPanel.SetNumberOfIdleCuts(aNumberOfIdleCuts);
			}
			myParametersPanel.SetExpandInsulatedLayers(aExpandInsulatedLayers);
			myParametersPanel.SetShowVelocites(aShowTravellines);
			myParametersPanel.DisableFillUnusedBoardMaterial = true;
			myParametersPanel.CreateMarginPass = true;
			myParametersPanel.SetIsolationOffset(false);
			// Tool choice depends on both the RF flag and the mode.
			selectTools(IsRfApplication, theMode);
		}

		/// <summary>
		/// Gets the preferred outline layer.
		/// </summary>
		/// <returns>The preferred layer; -1 if no layer available.</returns>
		private int getOutlineLayer()
		{
			// Returns the first layer with the mechanical descriptor; a null or empty result gives
			// -1, which setDefaultValues treats as "no outline layer".
			int outputLayer = -1;
			IList<int> outlineLayers = getLayersWithDescriptor(UILogicController.Document, LayerModel.TD_MECHANICAL);
			if ((outlineLayers != null) && (outlineLayers.Count > 0))
			{
				outputLayer = outlineLayers[0];
			}
			return outputLayer;
		}
	}
}
