/*
 * Declares the integer-backed enumerations for production phases: phase identifiers, phase kinds,
 * what a processing run covers, main or auxiliary toolpaths, and the technology values of phases
 * that hold fiducials. Each member has an explicit value. A stored or exchanged integer therefore
 * maps back only through these numbers, not through the order of the members.
 */
namespace GALDELIO.CPro2DBase.UI
{
	////////////////////////////////////////
	#region PhaseID
	public enum PhaseID : int
	{
		DrillFiducial = 1,
		MountMaterial = 5,
		DismountMaterial = 11,
		FlipMaterial = 17,
		MillingTop = 23,
		MillingLayer2 = 25,
		MillingLayer3 = 26,
		MillingLayer4 = 27,
		MillingLayer5 = 28,
		MillingLayer6 = 29,
		MillingLayer7 = 30,
		MillingBottom = 31,
		DrillingPlated = 32,
		DrillingUnplated = 33,
		ReadFiducialsTop = 34,
		ReadFiducialLayer2 = 36,
		ReadFiducialLayer3 = 37,
		ReadFiducialLayer4 = 38,
		ReadFiducialLayer5 = 39,
		ReadFiducialLayer6 = 40,
		ReadFiducialLayer7 = 41,
		ReadFiducialsBottom = 42,
		ThroughHolePlating = 43,
		ApplyProtectionFilm = 44,
		ProcessProConduct = 45,
		ProcessEasyContac = 46,
		PressLayerTop_Bottom = 47,
		PressLayer2_Layer7 = 48,
		PressLayer3_Layer6 = 49,
		/// <summary>
		/// Numbered 64 although it is listed among the press phases between 49 and 50, so sorting
		/// by value differs from the order of this list.
		/// </summary>
		PressLayer2_Layer5 = 64,
		PressAllLayer = 50,
		ContourRouting = 51,
		BoardProductionFinished = 52,
		DispenseTop = 54,
		/// <summary>
		/// Numbered 84, apart from DispenseTop at 54.
		/// </summary>
		DispenseBottom = 84,
		MaterialSettings = 55,
		MarkingDrills = 56,
		Placement = 57,
		MountLaminat = 58,
		MountMaterialTop = 59,
		MountMaterialBottom = 60,
		PrepareCore = 61,
		PrepareLaminatTop = 62,
		PrepareLaminatBottom = 63,
		MillingTextTop = 65,
		MillingTextLayer2 = 66,
		MillingTextLayer3 = 67,
		MillingTextLayer4 = 68,
		MillingTextLayer5 = 69,
		MillingTextLayer6 = 70,
		MillingTextLayer7 = 71,
		MillingTextBottom = 72,
		ReadTopographyTop = 73,
		ReadTopographyLayer2 = 74,
		ReadTopographyLayer3 = 75,
		ReadTopographyLayer4 = 76,
		ReadTopographyLayer5 = 77,
		ReadTopographyLayer6 = 78,
		ReadTopographyLayer7 = 79,
		ReadTopographyBottom = 80,
		Milling25DTop = 82,
		Milling25DBottom = 83,
		Process25DTop = 85,
		Process25DBottom = 86,
		StandardFiducial = 87,
		RFID = 88,
	}
	#endregion

	////////////////////////////////////////
	#region PhaseTyp
	public enum PhaseTyp : int
	{
		Data = 0,
		EmptyData = 1,
		ReadFiducial = 2,
		UserInfo = 3,
		UserAction = 4,
	}
	#endregion

	////////////////////////////////////////
	#region ProcessTask
	public enum ProcessTask : int
	{
		AllPhases = 0,
		SelectedElements = 1,
		SinglePhase = 2,
		FollowingPhases = 3,
		SelectedToolpaths = 4,
		/// <summary>
		/// The wizard tasks and None sit well above the plain task values 0 to 4, so a value below
		/// 100 identifies a non-wizard task.
		/// </summary>
		WizardAll = 100,
		WizardSingle = 101,
		None = 1000,
	}
	#endregion

	////////////////////////////////////////
	#region ToolpathType
	public enum ToolpathType : int
	{
		/// <summary>
		/// Main is 0, so a default ToolpathType value is Main.
		/// </summary>
		Main = 0,
		Auxiliary = 1,
	}
	#endregion

	#region PhaseTDTypes
	/// <summary>
	/// Technologies of the phases that hold fiducials, with the values of the layer technology
	/// descriptors (LayerModel.TD_DRILLING, LayerModel.TD_FIDUCIALS).
	/// </summary>
	public enum PhaseTDTypes : int
	{
		Drilling = 2,
		Fiducial = 9
	}
	#endregion
}
