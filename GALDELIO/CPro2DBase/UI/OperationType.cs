using GALDELIO.Core.UI;

namespace GALDELIO.CPro2DBase.UI
{
	/// <summary>
	/// Keys of the user levels' operation availability: each is the id of the operation it enables.
	/// </summary>
	public enum OperationType
	{
		StackAvailablity = OperationID.Stack,
		MacroAvailability = OperationID.Macro,
		UICustomizationAvailability = OperationID.UICustomization,
		ShowHideViewsAvailability = OperationID.ShowView,
		PCBDiagrammAvailability = OperationID.Display2D,
		CPDBase2DToolpathAvailability = OperationID.Hide2D,
		MillDrillAvailability = OperationID2DBase.InsulateMillDrill,
		InterpolatingAvailability = OperationID2DBase.ContourRouting,
		ApertureListsAvailabilty = OperationID2DBase.ApertureLists,
		AssignPhaseAvailability = OperationID2DBase.AssignToPhase,
		ToolAttachmentAvailability = OperationID2DBase.ToolAttachment,
		NewPhaseAvailability = OperationID2DBase.NewPhase,
		ProcessAllAvailability = OperationID2DBase.ProcessAll,
		ProcessFollowingAvailability = OperationID2DBase.ProcessFollowing,
		ProcessCurrentAvailability = OperationID2DBase.ProcessToolpath,
		TeachToolHolderAvailability = OperationID2DBase.TeachToolHolder,
		ToolMagazinAssignmentAvailability = OperationID2DBase.ToolMagazinAsignment,
		MeasureMillingWidthAvailability = OperationID2DBase.MeasureMillingWidth,
		PlacementAvaiability = OperationID2DBase.Placement,
		AnchorPointAvailability = OperationID2DBase.AnchorPoint,
		SetAnchorPointAvailability = OperationID2DBase.AnchorPointProvider,
		ShowAnchorPointAvailability = OperationID2DBase.MoveAnchorToCenterPoint,
		SetZeroPointAvailability = OperationID2DBase.SetZeroPoint,
		ShowHideMovingZeroPointAvailability = OperationID2DBase.MoveLayerToZero,
		MaterialParamsAvailability = OperationID2DBase.MaterialParameters,
		DrillReferenceHoleAvailability = OperationID2DBase.DrillReferenceHoles,
		AlignmentAvailability = OperationID2DBase.Alignment,
		ServiceAvailability = OperationID2DBase.ServiceMachining,
		MachineConnectAvailability = OperationID2DBase.MachineConnect,
		ReadTopographyAvailability = OperationID2DBase.ReadTopography,
		SetTopographyAvailability = OperationID2DBase.SetTopography
	}
}
