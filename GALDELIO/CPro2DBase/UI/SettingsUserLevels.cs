/*
 * Exposes one user level's view and operation permissions as string properties for a settings
 * grid, each converting between AvailabilityConverter's display text and a bool in the view and
 * operation tables inherited from the base class. The constructor first clears the entries this
 * page controls. The properties then read and write those shared tables, and readSettings and
 * WriteSettings wrap the base load and save. Several setters fan one choice out to several entries
 * while their getters report a single entry: the 2D view also switches the CPDBase2DToolpath view
 * and two operation flags, the processing properties share three flags, and the anchor point
 * switches five. Both readSettings and WriteSettings copy the PCBDiagramm view flag onto the
 * CPDBase2DToolpath view flag, so that pair stays equal when loaded and when saved.
 */
using System.ComponentModel;
using System.Collections;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility;
using GALDELIO.Core.IContracts;

namespace GALDELIO.CPro2DBase.UI
{
	/// <summary>
	/// Provides settings for the user levels for control of the application.
	/// </summary>
	public class SettingsUserLevels : GALDELIO.Core.UI.SettingsUserLevels
	{
		/// <summary>
		/// Every view and operation this page switches starts out unavailable; the base class reads only the keys set here.
		/// </summary>
		public SettingsUserLevels(SettingsPanelController theTreePanelControll, string theUserLevel)
			: base(theTreePanelControll, theUserLevel)
		{
			// Only these eight view keys are cleared, so a ViewType left out of this array keeps
			// whatever value it had before. CPDBase2DToolpath is cleared even though no property
			// shows it, because View2D, readSettings and WriteSettings all copy the PCBDiagramm
			// flag into it.
			foreach (ViewType aView in new ViewType[] { ViewType.PCBDiagramm, ViewType.CPDBase2DToolpath, ViewType.Geometry, ViewType.Toolpath, ViewType.Mach2D, ViewType.Process, ViewType.FaultMonitor, ViewType.Layer })
				myViewsAvailability[aView] = false;
			// Unlike the views, operations are cleared by walking every member returned by
			// Enum.GetValues, so a newly added OperationType member also starts out false without
			// editing this loop. Members sharing a numeric value only repeat the same write, and
			// each member's integer value is its index into the operations table.
			foreach (OperationType anOperation in System.Enum.GetValues(typeof(OperationType)))
				myOperationsAvailability[(int)anOperation] = false;
		}

	#region Availability properties

		#region Available views

		/// <summary>
		/// Each Localized attribute takes a resource key plus the name SettingsUserLevels, and the
		/// TypeConverter hands editing of the string to AvailabilityConverter. Every property below
		/// repeats this pattern with its own keys.
		/// </summary>
		[LocalizedDisplayName("PR_2D_VIEW_NAME","SettingsUserLevels")]
		[LocalizedCategory("CAT_AVAILABLE_VIEWS","SettingsUserLevels")]
		[LocalizedDescription("PR_2D_VIEW_DESCR","SettingsUserLevels")]
		[TypeConverter(typeof(AvailabilityConverter))]
		public string View2D
		{
			// Only the PCBDiagramm entry is read, so the three other entries the setter writes are
			// never shown in the grid on their own.
			get{ return AvailabilityConverter.GetAvailableValueString(myViewsAvailability[ViewType.PCBDiagramm]); }
			set
			{
				// The string is parsed once and stored in the PCBDiagramm entry first, because the
				// next three lines copy from that entry instead of calling IsAvailable again;
				// moving them above this line would copy the old value. Example: setting the
				// available string makes the PCBDiagramm view, its operation flag, the
				// CPDBase2DToolpath view and its operation flag all true.
				myViewsAvailability[ViewType.PCBDiagramm]=AvailabilityConverter.IsAvailable(value); 
				myOperationsAvailability[(int)OperationType.PCBDiagrammAvailability] = myViewsAvailability[ViewType.PCBDiagramm];
				// No property exposes the CPDBase2DToolpath view, so this copy is the only way the
				// grid can change it.
				myViewsAvailability[ViewType.CPDBase2DToolpath] = myViewsAvailability[ViewType.PCBDiagramm];
				myOperationsAvailability[(int)OperationType.CPDBase2DToolpathAvailability] = myViewsAvailability[ViewType.PCBDiagramm];
			}		
		}

		/// <summary>
		/// Backed by ViewType.Geometry alone. This and the following single-entry views write one
		/// flag each and, unlike View2D, touch no operation flags.
		/// </summary>
		[LocalizedDisplayName("PR_GEOMETRICAL_VIEW_NAME","SettingsUserLevels")]
		[LocalizedCategory("CAT_AVAILABLE_VIEWS","SettingsUserLevels")]
		[LocalizedDescription("PR_GEOMETRICAL_VIEW_DESCR","SettingsUserLevels")]
		[TypeConverter(typeof(AvailabilityConverter))]
		public string GeometricalView
		{
			get{ return AvailabilityConverter.GetAvailableValueString(myViewsAvailability[ViewType.Geometry]); }
			set
			{
				myViewsAvailability[ViewType.Geometry]=AvailabilityConverter.IsAvailable(value);
			}		
		}

		[LocalizedDisplayName("PR_TOOLPATH_VIEW_NAME","SettingsUserLevels")]
		[LocalizedCategory("CAT_AVAILABLE_VIEWS","SettingsUserLevels")]
		[LocalizedDescription("PR_TOOLPATH_VIEW_DESCR","SettingsUserLevels")]
		[TypeConverter(typeof(AvailabilityConverter))]
		public string ToolpathView
		{
			get{ return AvailabilityConverter.GetAvailableValueString(myViewsAvailability[ViewType.Toolpath]); }
			set
			{
				myViewsAvailability[ViewType.Toolpath]=AvailabilityConverter.IsAvailable(value); 
			}		
		}

		/// <summary>
		/// Backed by the ViewType.Mach2D entry, while ViewType.Process belongs to Mach2DView below.
		/// Keep this pairing in mind when editing either property, since the property names do not
		/// follow the enum members.
		/// </summary>
		[LocalizedDisplayName("PR_PROCESSING_VIEW_NAME","SettingsUserLevels")]
		[LocalizedCategory("CAT_AVAILABLE_VIEWS","SettingsUserLevels")]
		[LocalizedDescription("PR_PROCESSING_VIEW_DESCR","SettingsUserLevels")]
		[TypeConverter(typeof(AvailabilityConverter))]
		public string PositioningView
		{
			get{ return AvailabilityConverter.GetAvailableValueString(myViewsAvailability[ViewType.Mach2D]); }
			set
			{
				myViewsAvailability[ViewType.Mach2D]=AvailabilityConverter.IsAvailable(value); 
			}		
		}

		/// <summary>
		/// Backed by the ViewType.Process entry; the ViewType.Mach2D entry is held by
		/// PositioningView above.
		/// </summary>
		[LocalizedDisplayName("PR_MACHINING_VIEW_NAME","SettingsUserLevels")]
		[LocalizedCategory("CAT_AVAILABLE_VIEWS","SettingsUserLevels")]
		[LocalizedDescription("PR_MACHINING_VIEW_DESCR","SettingsUserLevels")]
		[TypeConverter(typeof(AvailabilityConverter))]
		public string Mach2DView
		{
			get{ return AvailabilityConverter.GetAvailableValueString(myViewsAvailability[ViewType.Process]); }
			set
			{
				myViewsAvailability[ViewType.Process]=AvailabilityConverter.IsAvailable(value); 
			}		
		}

		/// <summary>
		/// The fault monitor and layer views follow the same one-entry pattern. Both were cleared
		/// in the constructor, so they stay unavailable until they are set here or a value for them
		/// is loaded.
		/// </summary>
		[LocalizedDisplayName("PR_FAULT_MONITOR_NAME","SettingsUserLevels")]
		[LocalizedCategory("CAT_AVAILABLE_VIEWS","SettingsUserLevels")]
		[LocalizedDescription("PR_FAULT_MONITOR_DESCR","SettingsUserLevels")]
		[TypeConverter(typeof(AvailabilityConverter))]
		public string FaultMonitor
		{
			get{ return AvailabilityConverter.GetAvailableValueString(myViewsAvailability[ViewType.FaultMonitor]); }
			set
			{
				myViewsAvailability[ViewType.FaultMonitor]=AvailabilityConverter.IsAvailable(value); 
			}		
		}

		[LocalizedDisplayName("PR_LAYER_VIEW_NAME","SettingsUserLevels")]
		[LocalizedCategory("CAT_AVAILABLE_VIEWS","SettingsUserLevels")]
		[LocalizedDescription("PR_LAYER_VIEW_DESCR","SettingsUserLevels")]
		[TypeConverter(typeof(AvailabilityConverter))]
		public string LayerView
		{
			get{ return AvailabilityConverter.GetAvailableValueString(myViewsAvailability[ViewType.Layer]); }
			set
			{
				myViewsAvailability[ViewType.Layer]=AvailabilityConverter.IsAvailable(value); 
			}		
		}


		#endregion


		#region Available operations

		/// <summary>
		/// Gets and sets whether the operation stack management is available.
		/// </summary>
		[LocalizedDisplayName("PR_OPERATION_STACK_MANAGEMENT_NAME","SettingsUserLevels")]
		[LocalizedCategory("CAT_AVAILABLE_OPERATIONS","SettingsUserLevels")]
		[LocalizedDescription("PR_OPERATION_STACK_MANAGEMENT_DESCR","SettingsUserLevels")]
		[TypeConverter(typeof(AvailabilityConverter))]
		public string Stack
		{
			// The enum member is cast to int because the operations table is indexed by number.
			// The member is named exactly as it is declared in OperationType.
			get{ return AvailabilityConverter.GetAvailableValueString(myOperationsAvailability[(int)OperationType.StackAvailablity]); }
			// Whatever counts as available is decided by AvailabilityConverter.IsAvailable. The
			// resulting bool overwrites this one flag and leaves every other entry untouched.
			set { myOperationsAvailability[(int)OperationType.StackAvailablity]=AvailabilityConverter.IsAvailable(value);}
		}

		/// <summary>
		/// Gets and sets whether macros are available.
		/// </summary>
		[LocalizedDisplayName("PR_MACRO_PROCESSING_NAME","SettingsUserLevels")]
		[LocalizedCategory("CAT_AVAILABLE_OPERATIONS","SettingsUserLevels")]
		[LocalizedDescription("PR_MACRO_PROCESSING_DESCR","SettingsUserLevels")]
		[TypeConverter(typeof(AvailabilityConverter))]
		public string Macro
		{
			get{ return AvailabilityConverter.GetAvailableValueString(myOperationsAvailability[(int)OperationType.MacroAvailability]); }
			set { myOperationsAvailability[(int)OperationType.MacroAvailability]=AvailabilityConverter.IsAvailable(value); }
		}


		/// <summary>
		/// InsulateMillDrill is backed by OperationType.MillDrillAvailability, and ContourRouting
		/// below by InterpolatingAvailability. The property names and enum members differ, so trace
		/// readers of these flags by the enum member.
		/// </summary>
		[LocalizedDisplayName("PR_INSULATE_NAME","SettingsUserLevels")]
		[LocalizedCategory("CAT_AVAILABLE_OPERATIONS","SettingsUserLevels")]
		[LocalizedDescription("PR_INSULATE_DESCR","SettingsUserLevels")]
		[TypeConverter(typeof(AvailabilityConverter))]
		public string InsulateMillDrill
		{
			get{ return AvailabilityConverter.GetAvailableValueString(myOperationsAvailability[(int)OperationType.MillDrillAvailability]); }
			set { myOperationsAvailability[(int)OperationType.MillDrillAvailability]=AvailabilityConverter.IsAvailable(value); }
		}

		[LocalizedDisplayName("PR_CONTOUR_ROUTING_NAME","SettingsUserLevels")]
		[LocalizedCategory("CAT_AVAILABLE_OPERATIONS","SettingsUserLevels")]
		[LocalizedDescription("PR_CONTOUR_ROUTING_DESCR","SettingsUserLevels")]
		[TypeConverter(typeof(AvailabilityConverter))]
		public string ContourRouting
		{
			get{ return AvailabilityConverter.GetAvailableValueString(myOperationsAvailability[(int)OperationType.InterpolatingAvailability]); }
			set { myOperationsAvailability[(int)OperationType.InterpolatingAvailability]=AvailabilityConverter.IsAvailable(value); }
		}

		[LocalizedDisplayName("PR_APERTURE_LISTS_NAME","SettingsUserLevels")]
		[LocalizedCategory("CAT_AVAILABLE_OPERATIONS","SettingsUserLevels")]
		[LocalizedDescription("PR_APERTURE_LISTS_DESCR","SettingsUserLevels")]
		[TypeConverter(typeof(AvailabilityConverter))]
		public string ApertureLists
		{
			get{ return AvailabilityConverter.GetAvailableValueString(myOperationsAvailability[(int)OperationType.ApertureListsAvailabilty]); }
			set { myOperationsAvailability[(int)OperationType.ApertureListsAvailabilty]=AvailabilityConverter.IsAvailable(value); }
		}

		[LocalizedDisplayName("PR_UI_CUSTOMIZATION_NAME","SettingsUserLevels")]
		[LocalizedCategory("CAT_AVAILABLE_OPERATIONS","SettingsUserLevels")]
		[LocalizedDescription("PR_UI_CUSTOMIZATION_DESCR","SettingsUserLevels")]
		[TypeConverter(typeof(AvailabilityConverter))]
		public string UICustomization
		{
			get{ return AvailabilityConverter.GetAvailableValueString(myOperationsAvailability[(int)OperationType.UICustomizationAvailability]); }
			set { myOperationsAvailability[(int)OperationType.UICustomizationAvailability]=AvailabilityConverter.IsAvailable(value); }
		}

		[LocalizedDisplayName("PR_SHOW_HIDE_VIEWS_NAME","SettingsUserLevels")]
		[LocalizedCategory("CAT_AVAILABLE_OPERATIONS","SettingsUserLevels")]
		[LocalizedDescription("PR_SHOW_HIDE_VIEWS_DESCR","SettingsUserLevels")]
		[TypeConverter(typeof(AvailabilityConverter))]
		public string ShowHideViews
		{
			get{ return AvailabilityConverter.GetAvailableValueString(myOperationsAvailability[(int)OperationType.ShowHideViewsAvailability]); }
			set { myOperationsAvailability[(int)OperationType.ShowHideViewsAvailability]=AvailabilityConverter.IsAvailable(value); }
		}

		[LocalizedDisplayName("PR_ASSIGN_TO_PHASE_NAME","SettingsUserLevels")]
		[LocalizedCategory("CAT_AVAILABLE_OPERATIONS","SettingsUserLevels")]
		[LocalizedDescription("PR_ASSIGN_TO_PHASE_DESCR","SettingsUserLevels")]
		[TypeConverter(typeof(AvailabilityConverter))]
		public string AssignToPhase
		{
			get{ return AvailabilityConverter.GetAvailableValueString(myOperationsAvailability[(int)OperationType.AssignPhaseAvailability]); }
			set { myOperationsAvailability[(int)OperationType.AssignPhaseAvailability]=AvailabilityConverter.IsAvailable(value); }
		}

		[LocalizedDisplayName("PR_ATTACH_TOOL_NAME","SettingsUserLevels")]
		[LocalizedCategory("CAT_AVAILABLE_OPERATIONS","SettingsUserLevels")]
		[LocalizedDescription("PR_ATTACH_TOOL_DESCR","SettingsUserLevels")]
		[TypeConverter(typeof(AvailabilityConverter))]
		public string ToolAttachment
		{
			get{ return AvailabilityConverter.GetAvailableValueString(myOperationsAvailability[(int)OperationType.ToolAttachmentAvailability]); }
			set { myOperationsAvailability[(int)OperationType.ToolAttachmentAvailability]=AvailabilityConverter.IsAvailable(value); }
		}

		[LocalizedDisplayName("PR_CREATE_NEW_PHASE_NAME","SettingsUserLevels")]
		[LocalizedCategory("CAT_AVAILABLE_OPERATIONS","SettingsUserLevels")]
		[LocalizedDescription("PR_CREATE_NEW_PHASE_DESCR","SettingsUserLevels")]
		[TypeConverter(typeof(AvailabilityConverter))]
		public string CreateNewPhase
		{
			get{ return AvailabilityConverter.GetAvailableValueString(myOperationsAvailability[(int)OperationType.NewPhaseAvailability]); }
			set { myOperationsAvailability[(int)OperationType.NewPhaseAvailability]=AvailabilityConverter.IsAvailable(value); }
		}

		[LocalizedDisplayName("PR_PROCESS_ALL_NAME","SettingsUserLevels")]
		[LocalizedCategory("CAT_AVAILABLE_OPERATIONS","SettingsUserLevels")]
		[LocalizedDescription("PR_PROCESS_ALL_DESCR","SettingsUserLevels")]
		[TypeConverter(typeof(AvailabilityConverter))]
		public string ProcessAllToolpath
		{
			// Reports only ProcessAllAvailability. ProcessCurrentAvailability has no property of
			// its own and changes only through this setter or ProcessFollowingPhases.
			get{ return AvailabilityConverter.GetAvailableValueString(myOperationsAvailability[(int)OperationType.ProcessAllAvailability]); }
			set 
			{
				// One parsed value goes to all three processing flags, so after this setter
				// ProcessFollowingPhases reads the same value. Example: choosing the unavailable
				// string here turns off processing of all, following and current phases together.
				bool helpBool = AvailabilityConverter.IsAvailable(value);
				myOperationsAvailability[(int)OperationType.ProcessFollowingAvailability] = helpBool;
				myOperationsAvailability[(int)OperationType.ProcessCurrentAvailability] = helpBool;
				myOperationsAvailability[(int)OperationType.ProcessAllAvailability]=helpBool;
			}
		}

		[LocalizedDisplayName("PR_PROCESS_FOLLOWING_NAME","SettingsUserLevels")]
		[LocalizedCategory("CAT_AVAILABLE_OPERATIONS","SettingsUserLevels")]
		[LocalizedDescription("PR_PROCESS_FOLLOWING_DESCR","SettingsUserLevels")]
		[TypeConverter(typeof(AvailabilityConverter))]
		public string ProcessFollowingPhases
		{
			// Reads the following-phases flag alone. It can differ from ProcessAllToolpath only
			// through values loaded by readSettings, since both setters write all three flags.
			get{ return AvailabilityConverter.GetAvailableValueString(myOperationsAvailability[(int)OperationType.ProcessFollowingAvailability]); }
			set
			{
				// Writes the same three flags as ProcessAllToolpath in a different order. The
				// order has no effect, because every line stores the same bool.
				bool helpBool = AvailabilityConverter.IsAvailable(value);
				myOperationsAvailability[(int)OperationType.ProcessCurrentAvailability] = helpBool;
				myOperationsAvailability[(int)OperationType.ProcessAllAvailability] = helpBool;
				myOperationsAvailability[(int)OperationType.ProcessFollowingAvailability] = helpBool;
			}
		}

		[LocalizedDisplayName("PR_TEACH_TOOLHOLDER_POSITIONS_NAME","SettingsUserLevels")]
		[LocalizedCategory("CAT_AVAILABLE_OPERATIONS","SettingsUserLevels")]
		[LocalizedDescription("PR_TEACH_TOOLHOLDER_POSITIONS_DESCR","SettingsUserLevels")]
		[TypeConverter(typeof(AvailabilityConverter))]
		public string TeachToolHolderPosition
		{
			get{ return AvailabilityConverter.GetAvailableValueString(myOperationsAvailability[(int)OperationType.TeachToolHolderAvailability]); }
			set { myOperationsAvailability[(int)OperationType.TeachToolHolderAvailability]=AvailabilityConverter.IsAvailable(value); }
		}

		[LocalizedDisplayName("PR_TOOL_MAGAZIN_ASSIGNMENT_NAME","SettingsUserLevels")]
		[LocalizedCategory("CAT_AVAILABLE_OPERATIONS","SettingsUserLevels")]
		[LocalizedDescription("PR_TOOL_MAGAZIN_ASSIGNMENT_DESCR","SettingsUserLevels")]
		[TypeConverter(typeof(AvailabilityConverter))]
		public string ToolMagazinAssignment
		{
			get{ return AvailabilityConverter.GetAvailableValueString(myOperationsAvailability[(int)OperationType.ToolMagazinAssignmentAvailability]); }
			set { myOperationsAvailability[(int)OperationType.ToolMagazinAssignmentAvailability]=AvailabilityConverter.IsAvailable(value); }
		}

		[LocalizedDisplayName("PR_MEASURE_MILLING_WIDTH_NAME","SettingsUserLevels")]
		[LocalizedCategory("CAT_AVAILABLE_OPERATIONS","SettingsUserLevels")]
		[LocalizedDescription("PR_MEASURE_MILLING_WIDTH_DESCR","SettingsUserLevels")]
		[TypeConverter(typeof(AvailabilityConverter))]
		public string MeasureMillingWidth
		{
			get{ return AvailabilityConverter.GetAvailableValueString(myOperationsAvailability[(int)OperationType.MeasureMillingWidthAvailability]); }
			set 
			{ 
				myOperationsAvailability[(int)OperationType.MeasureMillingWidthAvailability]=AvailabilityConverter.IsAvailable(value);
			}
		}

		[LocalizedDisplayName("PR_PLACEMENT_NAME","SettingsUserLevels")]
		[LocalizedCategory("CAT_AVAILABLE_OPERATIONS","SettingsUserLevels")]
		[LocalizedDescription("PR_PLACEMENT_DESCR","SettingsUserLevels")]
		[TypeConverter(typeof(AvailabilityConverter))]
		public string Placement
		{
			get{ return AvailabilityConverter.GetAvailableValueString(myOperationsAvailability[(int)OperationType.PlacementAvaiability]); }
			set 
			{ 
				myOperationsAvailability[(int)OperationType.PlacementAvaiability]=AvailabilityConverter.IsAvailable(value);
			}
		}

		[LocalizedDisplayName("PR_ANCHOR_AND_ZERO_POINT_OPERATIONS_NAME","SettingsUserLevels")]
		[LocalizedCategory("CAT_AVAILABLE_OPERATIONS","SettingsUserLevels")]
		[LocalizedDescription("PR_ANCHOR_AND_ZERO_POINT_OPERATIONS_DESCR","SettingsUserLevels")]
		[TypeConverter(typeof(AvailabilityConverter))]
		public string AnchorPoint
		{
			// Only AnchorPointAvailability is read back, so the four related flags the setter also
			// writes are not visible separately in the grid.
			get{ return AvailabilityConverter.GetAvailableValueString(myOperationsAvailability[(int)OperationType.AnchorPointAvailability]); }
			set 
			{
				// One grid choice switches five operation flags: anchor point, showing or hiding
				// the moving zero point, showing the anchor point, setting the zero point and
				// setting the anchor point. Each line parses the same string again instead of
				// reusing one bool as ProcessAllToolpath does, and any new related flag needs its
				// own line here.
				myOperationsAvailability[(int)OperationType.AnchorPointAvailability] = AvailabilityConverter.IsAvailable(value);
				myOperationsAvailability[(int)OperationType.ShowHideMovingZeroPointAvailability] = AvailabilityConverter.IsAvailable(value);
				myOperationsAvailability[(int)OperationType.ShowAnchorPointAvailability] = AvailabilityConverter.IsAvailable(value);
				myOperationsAvailability[(int)OperationType.SetZeroPointAvailability] = AvailabilityConverter.IsAvailable(value);
				myOperationsAvailability[(int)OperationType.SetAnchorPointAvailability] = AvailabilityConverter.IsAvailable(value);
			}
		}

		[LocalizedDisplayName("PR_MATERIAL_SETTINGS_NAME","SettingsUserLevels")]
		[LocalizedCategory("CAT_AVAILABLE_OPERATIONS","SettingsUserLevels")]
		[LocalizedDescription("PR_MATERIAL_SETTINGS_DESCR","SettingsUserLevels")]
		[TypeConverter(typeof(AvailabilityConverter))]
		public string MaterialParameters
		{
			get{ return AvailabilityConverter.GetAvailableValueString(myOperationsAvailability[(int)OperationType.MaterialParamsAvailability]); }
			set { myOperationsAvailability[(int)OperationType.MaterialParamsAvailability]=AvailabilityConverter.IsAvailable(value); }
		}

		[LocalizedDisplayName("PR_DRILL_REFERENCE_HOLES_NAME","SettingsUserLevels")]
		[LocalizedCategory("CAT_AVAILABLE_OPERATIONS","SettingsUserLevels")]
		[LocalizedDescription("PR_DRILL_REFERENCE_HOLES_DESCR","SettingsUserLevels")]
		[TypeConverter(typeof(AvailabilityConverter))]
		public string DrillReferenceHole
		{
			get{ return AvailabilityConverter.GetAvailableValueString(myOperationsAvailability[(int)OperationType.DrillReferenceHoleAvailability]); }
			set { myOperationsAvailability[(int)OperationType.DrillReferenceHoleAvailability]=AvailabilityConverter.IsAvailable(value); }
		}

		[LocalizedDisplayName("PR_ALIGNMENT_NAME","SettingsUserLevels")]
		[LocalizedCategory("CAT_AVAILABLE_OPERATIONS","SettingsUserLevels")]
		[LocalizedDescription("PR_ALIGNMENT_DESCR","SettingsUserLevels")]
		[TypeConverter(typeof(AvailabilityConverter))]
		public string Alignment
		{
			get{ return AvailabilityConverter.GetAvailableValueString(myOperationsAvailability[(int)OperationType.AlignmentAvailability]); }
			set { myOperationsAvailability[(int)OperationType.AlignmentAvailability]=AvailabilityConverter.IsAvailable(value); }
		}

		[LocalizedDisplayName("PR_SERVICE_DIALOGS_NAME","SettingsUserLevels")]
		[LocalizedCategory("CAT_AVAILABLE_OPERATIONS","SettingsUserLevels")]
		[LocalizedDescription("PR_SERVICE_DIALOGS_DESCR","SettingsUserLevels")]
		[TypeConverter(typeof(AvailabilityConverter))]
		public string Service
		{
			get{ return AvailabilityConverter.GetAvailableValueString(myOperationsAvailability[(int)OperationType.ServiceAvailability]); }
			set { myOperationsAvailability[(int)OperationType.ServiceAvailability]=AvailabilityConverter.IsAvailable(value); }
		}

		[LocalizedDisplayName("PR_CONNECT_TO_MACHINE_NAME","SettingsUserLevels")]
		[LocalizedCategory("CAT_AVAILABLE_OPERATIONS","SettingsUserLevels")]
		[LocalizedDescription("PR_CONNECT_TO_MACHINE_DESCR","SettingsUserLevels")]
		[TypeConverter(typeof(AvailabilityConverter))]
		public string MachineConnect
		{
			get{ return AvailabilityConverter.GetAvailableValueString(myOperationsAvailability[(int)OperationType.MachineConnectAvailability]); }
			set { myOperationsAvailability[(int)OperationType.MachineConnectAvailability]=AvailabilityConverter.IsAvailable(value); }
		}

		#endregion

		#region HPGL operations

		[LocalizedDisplayName("PR_READ_TOPOGRAPHY_NAME","SettingsUserLevels")]
		[LocalizedCategory("CAT_AVAILABLE_OPERATIONS","SettingsUserLevels")]
		[LocalizedDescription("PR_READ_TOPOGRAPHY_DESCR","SettingsUserLevels")]
		[TypeConverter(typeof(AvailabilityConverter))]
		public string ReadTopography
		{
			// The topography entries sit in their own region but use the same
			// CAT_AVAILABLE_OPERATIONS category key as the operations above. Each one toggles a
			// single flag.
			get{ return AvailabilityConverter.GetAvailableValueString(myOperationsAvailability[(int)OperationType.ReadTopographyAvailability]); }
			set { myOperationsAvailability[(int)OperationType.ReadTopographyAvailability]=AvailabilityConverter.IsAvailable(value); }
		}

		[LocalizedDisplayName("PR_SET_TOPOGRAPHY_NAME","SettingsUserLevels")]
		[LocalizedCategory("CAT_AVAILABLE_OPERATIONS","SettingsUserLevels")]
		[LocalizedDescription("PR_SET_TOPOGRAPHY_DESCR","SettingsUserLevels")]
		[TypeConverter(typeof(AvailabilityConverter))]
		public string SetTopography
		{
			get{ return AvailabilityConverter.GetAvailableValueString(myOperationsAvailability[(int)OperationType.SetTopographyAvailability]); }
			set { myOperationsAvailability[(int)OperationType.SetTopographyAvailability]=AvailabilityConverter.IsAvailable(value); }
		}

		#endregion

	#endregion

		/// <summary>
		/// Overrides the base method to keep the toolpath view availability in step with the 2D view.
		/// </summary>
		/// <param name="thePreferencesController"></param>
		protected override void readSettings(PreferencesController thePreferencesController)
		{
			// The base call runs first so that the copy below is the value that remains; copying
			// before it would be overwritten by anything the base call writes into that entry.
			// Only the view flag is re-synced here, so the two operation flags View2D also sets
			// keep whatever the base call left.
			base.readSettings(thePreferencesController);

			myViewsAvailability[ViewType.CPDBase2DToolpath] = myViewsAvailability[ViewType.PCBDiagramm];
		}

		/// <summary>
		/// Overrides the base method to keep the toolpath view availability in step with the 2D view before writing.
		/// </summary>
		/// <param name="thePreferencesController"></param>
		public override void WriteSettings(PreferencesController thePreferencesController)	
		{
			// Copying before the base write makes the saved CPDBase2DToolpath view flag equal to
			// the PCBDiagramm flag, even if the table was changed without going through View2D.
			myViewsAvailability[ViewType.CPDBase2DToolpath] = myViewsAvailability[ViewType.PCBDiagramm];
			
			//Call base afterwards
			base.WriteSettings(thePreferencesController);
		}

	}
}
