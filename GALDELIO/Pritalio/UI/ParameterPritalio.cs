/*
 * Keys for Pritalio setup parameters, numbered from 2000 so they take their own integer range.
 */
namespace GALDELIO.Pritalio.UI
{
	/// <summary>
	/// Holds the common parameters of an Pritalio setup
	/// </summary>
	public enum ParameterPritalio
	{
		// some pritalio specific common parameters
		DispenseParameters = 2000,
		/// <summary>
		/// Members without initializers count up one by one, so RampDistance is 2001,
		/// OverlapDistance 2002 and so on; inserting or moving a member mid-list renumbers every
		/// member after it, and any value kept by its number would then point at a different key.
		/// </summary>
		RampDistance,
		OverlapDistance,
		SafetyDistance,
		ToolRotation,
		MaximumZLevel_Pocketing,
		MaximumZLevel_25Milling,
		Milling25DTolerance,
		MaxJoinablePinLength,
		MaxCuttingLinkLength,
		MaxRemainingSize,
		DefaultSpikeWidth,
		DefaultSpikeAngle,
		OverlapNbLaserTracks,
		UseStartDrill,
		IsBurrRemoval,
		ToolRampColor,
		ReferenceHoleColor,
		TopographyDisplayColor,
		TopographyDistanceX_mm,
		TopographyDistanceY_mm,
		MaterialType,
		MaterialSizeX_mm,
		MaterialSizeY_mm,
		MaterialSizeZ_mm,
		MaterialSizeSurface_mm,
		DefaultMaterialType,
		DefaultMaterialSizeX_mm,
		DefaultMaterialSizeY_mm,
		DefaultMaterialSizeZ_mm,
		MaterialLowerLeftX_mm,
		MaterialLowerLeftY_mm,
		MaterialUpperRightX_mm,
		MaterialUpperRightY_mm,
		RfApplication,
		TechDialogSaving,
		/// <summary>
		/// Members ending in PM cover the same process switches and method choices the tech dialog
		/// exposes, followed by option groups for insulation, contour, pockets, fiducials and
		/// drills.
		/// </summary>
		InsulateModePM,
		ContourRoutingModePM,
		InsulateProcessOnPM,
		ContourProcessOnPM,
		DrillProcessOnPM,
		FiducialProcessOnPM,
		PocketsProcessOnPM,
		IsRemoveExistingPM,
		IsInnerInsulationPM,
		IsRemoveSpikesPM,
		IsEnforceInsulationPM,
		IsOptimizedInsulationPM,
		IsDesignRuleCheckPM,
		TolerancePM,
		RuboutObjectIDPM,
		RuboutStylePM,
		PadsWidthPM,
		PadsChannelsPM,
		PrimaryWidthPM,
		SourceObjectIDPM,
		PrimaryToolIndexPM,
		SelectedToolsPM,
		IsRemoveExistingContourPM,
		IsUseStartDrillPM,
		SourceObjectIDContourPM,
		TabPositionPM,
		ToolContourPM,
		IsInsidePM,
		GapWidthPM,
		DistancePM,
		ToleranceContourPM,
		IsRemoveExistingPocketsPM,
		TolerancePocketsPM,
		SelectedToolsPocketsPM,
		IsRemoveExistingFiducialsPM,
		ToleranceFiducialsPM,
		PhaseIDFiducialsPM,
		ToolFiducialsPM,
		SourceObjectIDFiducialsPM,
		DoMarkDrillsPM,
		MarkPhaseIDPM,
		MarkToolPM,
		IsRemoveExistingDrillsPM,
		ToleranceDrillsPM,
		PhaseIDDrillsPM,
		ToolDrillsPM,
		SourceObjectIDDrillsPM,
		ContourDustBuster,
		DrillingChipBuster,
		KeepToolDuringOpticalAlignment,
		VacuumCleanerMonitoring,
		BackgroundColor3D,
		ServiceAreaColor,
		ServiceAreaWidth,
		ServiceAreaHeight,
		GlobalOperationRadius,
		RoutTecOperationRadius,
		ToolsOptionsOnLoad,
		AutomaticPrepath,
	}
}
