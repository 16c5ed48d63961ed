/*
 * Exposes, for one user level, a yes/no availability for each view and operation of the Pritalio
 * UI, as string-valued properties grouped by localized category. Each setter turns the shown
 * string into a Boolean through AvailabilityConverter.IsAvailable and stores it in the inherited
 * myViewsAvailability (keyed by ViewType) or myOperationsAvailability (indexed by the int value of
 * OperationType). Each getter turns the stored flag back into a string with
 * GetAvailableValueString. Several setters write more than one flag, so one visible setting
 * controls a group of flags, while the getter reports only one flag of that group. The constructor
 * sets the flags to defaults after the base constructor runs, and the ReadSettings and
 * WriteSettings overrides keep Design2DForMach equal to Design2D around the base persistence
 * calls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Security;
using System.Windows.Forms;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility;

namespace GALDELIO.Pritalio.UI
{
	/// <summary>
	/// Derives from the core class of the same simple name, so every nameof(SettingsUserLevels) in
	/// the attributes yields the string "SettingsUserLevels" whichever of the two types it resolves
	/// to. Each public String property here holds no value of its own; it is a text view over a
	/// flag kept in the base class's collections.
	/// </summary>
	class SettingsUserLevels : GALDELIO.Core.UI.SettingsUserLevels
	{
		/// <summary>
		/// The three Localized attributes choose the category, display name and description by
		/// resource key, with the nameof string as their second argument. The System.ComponentModel
		/// TypeConverter attribute attaches AvailabilityConverter, which type-descriptor based
		/// editors consult to convert between the shown text and the property value.
		/// </summary>
		[LocalizedCategory("CAT_AVAILABLE_VIEWS", nameof(SettingsUserLevels))]
		[LocalizedDisplayName("PR_2D_VIEW_NAME", nameof(SettingsUserLevels))]
		[LocalizedDescription("PR_2D_VIEW_DESCR", nameof(SettingsUserLevels))]
		[TypeConverter(typeof(AvailabilityConverter))]
		public String View2D
		{
			// One value drives four flags: the Design2D and Design2DForMach views and the
			// Measure2D and Edit2D operations. Turning the 2D view off therefore also withdraws 2D
			// measuring and editing, and none of those three dependents has a property of its own
			// in this class.
			set
			{
				// The converted value is stored here first because the next three lines copy from
				// this entry instead of converting value again. Keep this line first so they read
				// the new value rather than the old one.
				myViewsAvailability[ViewType.Design2D] = AvailabilityConverter.IsAvailable(value);
				myViewsAvailability[ViewType.Design2DForMach] = myViewsAvailability[ViewType.Design2D];
				// Operations are addressed through an int index, so OperationType is cast. Views
				// are keyed by ViewType directly.
				myOperationsAvailability[(int)OperationType.Measure2D] = myViewsAvailability[ViewType.Design2D];
				myOperationsAvailability[(int)OperationType.Edit2D] = myViewsAvailability[ViewType.Design2D];
			}
			get
			{
				// Reads only the Design2D entry. The dependents stay equal to it while they are
				// written only through this setter, and the constructor's all-false defaults for
				// Design2D, Measure2D and Edit2D also keep them equal at the start.
				return AvailabilityConverter.GetAvailableValueString(myViewsAvailability[ViewType.Design2D]);
			}
		}

		[LocalizedCategory("CAT_AVAILABLE_VIEWS", nameof(SettingsUserLevels))]
		[LocalizedDisplayName("PR_GEOMETRICAL_VIEW_NAME", nameof(SettingsUserLevels))]
		[LocalizedDescription("PR_GEOMETRICAL_VIEW_DESCR", nameof(SettingsUserLevels))]
		[TypeConverter(typeof(AvailabilityConverter))]
		public String GeometricalView
		{
			// One value, one flag: the property maps straight to ViewType.GeometricView with no
			// coupled entries. The remaining view properties below View2D follow the same pattern.
			set { myViewsAvailability[ViewType.GeometricView] = AvailabilityConverter.IsAvailable(value); }
			get { return AvailabilityConverter.GetAvailableValueString(myViewsAvailability[ViewType.GeometricView]); }
		}

		[LocalizedCategory("CAT_AVAILABLE_VIEWS", nameof(SettingsUserLevels))]
		[LocalizedDisplayName("PR_TOOLPATH_VIEW_NAME", nameof(SettingsUserLevels))]
		[LocalizedDescription("PR_TOOLPATH_VIEW_DESCR", nameof(SettingsUserLevels))]
		[TypeConverter(typeof(AvailabilityConverter))]
		public String ToolpathView
		{
			set { myViewsAvailability[ViewType.ToolpathView] = AvailabilityConverter.IsAvailable(value); }
			get { return AvailabilityConverter.GetAvailableValueString(myViewsAvailability[ViewType.ToolpathView]); }
		}

		[LocalizedCategory("CAT_AVAILABLE_VIEWS", nameof(SettingsUserLevels))]
		[LocalizedDisplayName("PR_FAULT_MONITOR_NAME", nameof(SettingsUserLevels))]
		[LocalizedDescription("PR_FAULT_MONITOR_DESCR", nameof(SettingsUserLevels))]
		[TypeConverter(typeof(AvailabilityConverter))]
		public String FaultMonitor
		{
			set { myViewsAvailability[ViewType.FaultMonitorView] = AvailabilityConverter.IsAvailable(value); }
			get { return AvailabilityConverter.GetAvailableValueString(myViewsAvailability[ViewType.FaultMonitorView]); }
		}


		[LocalizedCategory("CAT_AVAILABLE_VIEWS", nameof(SettingsUserLevels))]
		[LocalizedDisplayName("PR_LAYER_VIEW_NAME", nameof(SettingsUserLevels))]
		[LocalizedDescription("PR_LAYER_VIEW_DESCR", nameof(SettingsUserLevels))]
		[TypeConverter(typeof(AvailabilityConverter))]
		public String LayerView
		{
			// LayerView reads and writes the ViewType.ProcessingView entry. To find the view gated
			// by this property, search for ProcessingView, not for a layer-named key.
			set { myViewsAvailability[ViewType.ProcessingView] = AvailabilityConverter.IsAvailable(value); }
			get { return AvailabilityConverter.GetAvailableValueString(myViewsAvailability[ViewType.ProcessingView]); }
		}

		/// <summary>
		/// The display name and description come from the PR_PROCESSING_VIEW_* keys, but the setter
		/// and getter below use ViewType.PositioningView. The resource keys decide only the label;
		/// the enum value decides which view is gated.
		/// </summary>
		[LocalizedCategory("CAT_AVAILABLE_VIEWS", nameof(SettingsUserLevels))]
		[LocalizedDisplayName("PR_PROCESSING_VIEW_NAME", nameof(SettingsUserLevels))]
		[LocalizedDescription("PR_PROCESSING_VIEW_DESCR", nameof(SettingsUserLevels))]
		[TypeConverter(typeof(AvailabilityConverter))]
		public String PositioningView
		{
			set { myViewsAvailability[ViewType.PositioningView] = AvailabilityConverter.IsAvailable(value); }
			get { return AvailabilityConverter.GetAvailableValueString(myViewsAvailability[ViewType.PositioningView]); }
		}


		[LocalizedCategory("CAT_AVAILABLE_VIEWS", nameof(SettingsUserLevels))]
		[LocalizedDisplayName("PR_MACHINING_VIEW_NAME", nameof(SettingsUserLevels))]
		[LocalizedDescription("PR_MACHINING_VIEW_DESCR", nameof(SettingsUserLevels))]
		[TypeConverter(typeof(AvailabilityConverter))]
		public String Mach2DView
		{
			// Mach2DView is independent of View2D. Design2DForMach follows Design2D, not this
			// flag.
			set { myViewsAvailability[ViewType.Mach2DView] = AvailabilityConverter.IsAvailable(value); }
			get { return AvailabilityConverter.GetAvailableValueString(myViewsAvailability[ViewType.Mach2DView]); }
		}


		/// <summary>
		/// The operations category starts here. Every property from here to the constructor writes
		/// myOperationsAvailability through an (int)OperationType index.
		/// </summary>
		[LocalizedCategory("CAT_AVAILABLE_OPERATIONS", nameof(SettingsUserLevels))]
		[LocalizedDisplayName("PR_APERTURE_LISTS_NAME", nameof(SettingsUserLevels))]
		[LocalizedDescription("PR_APERTURE_LISTS_DESCR", nameof(SettingsUserLevels))]
		[TypeConverter(typeof(AvailabilityConverter))]
		public String ApertureLists
		{
			set
			{
				myOperationsAvailability[(int)OperationType.ApertureLists] = AvailabilityConverter.IsAvailable(value);
			}
			get
			{
				return AvailabilityConverter.GetAvailableValueString(myOperationsAvailability[(int)OperationType.ApertureLists]);
			}
		}


		[LocalizedCategory("CAT_AVAILABLE_OPERATIONS", nameof(SettingsUserLevels))]
		[LocalizedDisplayName("PR_INSULATE_NAME", nameof(SettingsUserLevels))]
		[LocalizedDescription("PR_INSULATE_DESCR", nameof(SettingsUserLevels))]
		[TypeConverter(typeof(AvailabilityConverter))]
		public String InsulateMillDrill
		{
			set { myOperationsAvailability[(int)OperationType.Insulate] = AvailabilityConverter.IsAvailable(value); }
			get { return AvailabilityConverter.GetAvailableValueString(myOperationsAvailability[(int)OperationType.Insulate]); }
		}


		[LocalizedCategory("CAT_AVAILABLE_OPERATIONS", nameof(SettingsUserLevels))]
		[LocalizedDisplayName("PR_CONTOUR_ROUTING_NAME", nameof(SettingsUserLevels))]
		[LocalizedDescription("PR_CONTOUR_ROUTING_DESCR", nameof(SettingsUserLevels))]
		[TypeConverter(typeof(AvailabilityConverter))]
		public String ContourRouting
		{
			set
			{
				myOperationsAvailability[(int)OperationType.ContourRouting] = AvailabilityConverter.IsAvailable(value);
			}
			get
			{
				return AvailabilityConverter.GetAvailableValueString(myOperationsAvailability[(int)OperationType.ContourRouting]);
			}
		}


		[LocalizedCategory("CAT_AVAILABLE_OPERATIONS", nameof(SettingsUserLevels))]
		[LocalizedDisplayName("PR_OPERATION_STACK_MANAGEMENT_NAME", nameof(SettingsUserLevels))]
		[LocalizedDescription("PR_OPERATION_STACK_MANAGEMENT_DESCR", nameof(SettingsUserLevels))]
		[TypeConverter(typeof(AvailabilityConverter))]
		public String Stack
		{
			// Stack writes only OperationType.Stack, with no coupled operations.
			set { myOperationsAvailability[(int)OperationType.Stack] = AvailabilityConverter.IsAvailable(value); }
			get { return AvailabilityConverter.GetAvailableValueString(myOperationsAvailability[(int)OperationType.Stack]); }
		}


		[LocalizedCategory("CAT_AVAILABLE_OPERATIONS", nameof(SettingsUserLevels))]
		[LocalizedDisplayName("PR_MACRO_PROCESSING_NAME", nameof(SettingsUserLevels))]
		[LocalizedDescription("PR_MACRO_PROCESSING_DESCR", nameof(SettingsUserLevels))]
		[TypeConverter(typeof(AvailabilityConverter))]
		public String Macro
		{
			set { myOperationsAvailability[(int)OperationType.Macro] = AvailabilityConverter.IsAvailable(value); }
			get { return AvailabilityConverter.GetAvailableValueString(myOperationsAvailability[(int)OperationType.Macro]); }
		}


		[LocalizedCategory("CAT_AVAILABLE_OPERATIONS", nameof(SettingsUserLevels))]
		[LocalizedDisplayName("PR_UI_CUSTOMIZATION_NAME", nameof(SettingsUserLevels))]
		[LocalizedDescription("PR_UI_CUSTOMIZATION_DESCR", nameof(SettingsUserLevels))]
		[TypeConverter(typeof(AvailabilityConverter))]
		public String UICustomization
		{
			set
			{
				myOperationsAvailability[(int)OperationType.UICustomization] = AvailabilityConverter.IsAvailable(value);
			}
			get
			{
				return AvailabilityConverter.GetAvailableValueString(
					myOperationsAvailability[(int)OperationType.UICustomization]);
			}
		}

		[LocalizedCategory("CAT_AVAILABLE_OPERATIONS", nameof(SettingsUserLevels))]
		[LocalizedDisplayName("PR_SHOW_HIDE_VIEWS_NAME", nameof(SettingsUserLevels))]
		[LocalizedDescription("PR_SHOW_HIDE_VIEWS_DESCR", nameof(SettingsUserLevels))]
		[TypeConverter(typeof(AvailabilityConverter))]
		public String ShowHideViews
		{
			set
			{
				myOperationsAvailability[(int)OperationType.ShowHideViews] = AvailabilityConverter.IsAvailable(value);
			}
			get
			{
				return AvailabilityConverter.GetAvailableValueString(
					myOperationsAvailability[(int)OperationType.ShowHideViews]);
			}
		}

		[LocalizedCategory("CAT_AVAILABLE_OPERATIONS", nameof(SettingsUserLevels))]
		[LocalizedDisplayName("PR_ASSIGN_TO_PHASE_NAME", nameof(SettingsUserLevels))]
		[LocalizedDescription("PR_ASSIGN_TO_PHASE_DESCR", nameof(SettingsUserLevels))]
		[TypeConverter(typeof(AvailabilityConverter))]
		public String AssignToPhase
		{
			set
			{
				myOperationsAvailability[(int)OperationType.AssignToPhase] = AvailabilityConverter.IsAvailable(value);
			}
			get
			{
				return AvailabilityConverter.GetAvailableValueString(
					myOperationsAvailability[(int)OperationType.AssignToPhase]);
			}
		}


		[LocalizedCategory("CAT_AVAILABLE_OPERATIONS", nameof(SettingsUserLevels))]
		[LocalizedDisplayName("PR_ATTACH_TOOL_NAME", nameof(SettingsUserLevels))]
		[LocalizedDescription("PR_ATTACH_TOOL_DESCR", nameof(SettingsUserLevels))]
		[TypeConverter(typeof(AvailabilityConverter))]
		public String ToolAttachment
		{
			// ToolAttachment uses the OperationType.AttachTool slot. The property name and the
			// enum name differ, so search for AttachTool when tracing where this flag is read.
			set { myOperationsAvailability[(int)OperationType.AttachTool] = AvailabilityConverter.IsAvailable(value); }
			get
			{
				return AvailabilityConverter.GetAvailableValueString(
					myOperationsAvailability[(int)OperationType.AttachTool]);
			}
		}

		[LocalizedCategory("CAT_AVAILABLE_OPERATIONS", nameof(SettingsUserLevels))]
		[LocalizedDisplayName("PR_CREATE_NEW_PHASE_NAME", nameof(SettingsUserLevels))]
		[LocalizedDescription("PR_CREATE_NEW_PHASE_DESCR", nameof(SettingsUserLevels))]
		[TypeConverter(typeof(AvailabilityConverter))]
		public String CreateNewPhase
		{
			set { myOperationsAvailability[(int)OperationType.CreateNewPhase] = AvailabilityConverter.IsAvailable(value); }
			get
			{
				return AvailabilityConverter.GetAvailableValueString(
					myOperationsAvailability[(int)OperationType.CreateNewPhase]);
			}
		}


		[LocalizedCategory("CAT_AVAILABLE_OPERATIONS", nameof(SettingsUserLevels))]
		[LocalizedDisplayName("PR_PROCESS_ALL_NAME", nameof(SettingsUserLevels))]
		[LocalizedDescription("PR_PROCESS_ALL_DESCR", nameof(SettingsUserLevels))]
		[TypeConverter(typeof(AvailabilityConverter))]
		public String ProcessAllToolpath
		{
			set
			{
				// The value is converted once into a local and written to three operations. After
				// this setter runs, ProcessAllToolpathes, ProcessFollowingPhases and
				// PreviewPostprocessor are always equal.
				Boolean availability = AvailabilityConverter.IsAvailable(value);
				myOperationsAvailability[(int)OperationType.ProcessAllToolpathes] = availability;
				// ProcessFollowingPhases below writes the same three flags, so changing either
				// property also changes what the other returns. For example, setting this one to
				// unavailable makes ProcessFollowingPhases read as unavailable too.
				myOperationsAvailability[(int)OperationType.ProcessFollowingPhases] = availability;
				// The constructor sets PreviewPostprocessor to true while the other two start
				// false. The first call of either grouped setter brings it into line with them.
				myOperationsAvailability[(int)OperationType.PreviewPostprocessor] = availability;
			}
			get
			{
				// Reports ProcessAllToolpathes only. PreviewPostprocessor has no getter of its own
				// here, so a true default for it is not visible through these properties.
				return AvailabilityConverter.GetAvailableValueString(
					myOperationsAvailability[(int)OperationType.ProcessAllToolpathes]);
			}
		}


		[LocalizedCategory("CAT_AVAILABLE_OPERATIONS", nameof(SettingsUserLevels))]
		[LocalizedDisplayName("PR_PROCESS_FOLLOWING_NAME", nameof(SettingsUserLevels))]
		[LocalizedDescription("PR_PROCESS_FOLLOWING_DESCR", nameof(SettingsUserLevels))]
		[TypeConverter(typeof(AvailabilityConverter))]
		public String ProcessFollowingPhases
		{
			set
			{
				// Writes the same three flags as the ProcessAllToolpath setter. The two properties
				// differ only in which flag their getter reads, and those two flags are always
				// written together by both setters.
				Boolean availability = AvailabilityConverter.IsAvailable(value);
				myOperationsAvailability[(int)OperationType.ProcessAllToolpathes] = availability;
				myOperationsAvailability[(int)OperationType.ProcessFollowingPhases] = availability;
				myOperationsAvailability[(int)OperationType.PreviewPostprocessor] = availability;
			}
			get
			{
				// The constructor sets ProcessAllToolpathes and ProcessFollowingPhases to the same
				// value, and both setters write them together. So this getter and
				// ProcessAllToolpath's getter always return the same string.
				return AvailabilityConverter.GetAvailableValueString(
					myOperationsAvailability[(int)OperationType.ProcessFollowingPhases]);
			}
		}

		[LocalizedCategory("CAT_AVAILABLE_OPERATIONS", nameof(SettingsUserLevels))]
		[LocalizedDisplayName("PR_TEACH_TOOLHOLDER_POSITIONS_NAME", nameof(SettingsUserLevels))]
		[LocalizedDescription("PR_TEACH_TOOLHOLDER_POSITIONS_DESCR", nameof(SettingsUserLevels))]
		[TypeConverter(typeof(AvailabilityConverter))]
		public String TeachToolHolderPosition
		{
			set
			{
				// Teach tool-holder positions, the tool magazine assignment and milling-width
				// measuring are separate single flags. Each one can be switched without affecting
				// the others.
				myOperationsAvailability[(int)OperationType.TeachToolHolderPosition] = AvailabilityConverter.IsAvailable(value);
			}
			get
			{
				return AvailabilityConverter.GetAvailableValueString(
					myOperationsAvailability[(int)OperationType.TeachToolHolderPosition]);
			}
		}


		[LocalizedCategory("CAT_AVAILABLE_OPERATIONS", nameof(SettingsUserLevels))]
		[LocalizedDisplayName("PR_TOOL_MAGAZIN_ASSIGNMENT_NAME", nameof(SettingsUserLevels))]
		[LocalizedDescription("PR_TOOL_MAGAZIN_ASSIGNMENT_DESCR", nameof(SettingsUserLevels))]
		[TypeConverter(typeof(AvailabilityConverter))]
		public String ToolMagazinAssignment
		{
			set
			{
				myOperationsAvailability[(int)OperationType.ToolMagazinAssignment] = AvailabilityConverter.IsAvailable(value);
			}
			get
			{
				return AvailabilityConverter.GetAvailableValueString(
					myOperationsAvailability[(int)OperationType.ToolMagazinAssignment]);
			}
		}

		[LocalizedCategory("CAT_AVAILABLE_OPERATIONS", nameof(SettingsUserLevels))]
		[LocalizedDisplayName("PR_MEASURE_MILLING_WIDTH_NAME", nameof(SettingsUserLevels))]
		[LocalizedDescription("PR_MEASURE_MILLING_WIDTH_DESCR", nameof(SettingsUserLevels))]
		[TypeConverter(typeof(AvailabilityConverter))]
		public String MeasureMillingWidth
		{
			set
			{
				myOperationsAvailability[(int)OperationType.MeasureMillingWidth] = AvailabilityConverter.IsAvailable(value);
			}
			get
			{
				return AvailabilityConverter.GetAvailableValueString(
					myOperationsAvailability[(int)OperationType.MeasureMillingWidth]);
			}
		}

		[LocalizedCategory("CAT_AVAILABLE_OPERATIONS", nameof(SettingsUserLevels))]
		[LocalizedDisplayName("PR_PLACEMENT_NAME", nameof(SettingsUserLevels))]
		[LocalizedDescription("PR_PLACEMENT_DESCR", nameof(SettingsUserLevels))]
		[TypeConverter(typeof(AvailabilityConverter))]
		public String Placement
		{
			// Placement is kept apart from the anchor and zero-point group below. Changing it does
			// not touch those five flags.
			set { myOperationsAvailability[(int)OperationType.Placement] = AvailabilityConverter.IsAvailable(value); }
			get
			{
				return AvailabilityConverter.GetAvailableValueString(myOperationsAvailability[(int)OperationType.Placement]);
			}
		}


		[LocalizedCategory("CAT_AVAILABLE_OPERATIONS", nameof(SettingsUserLevels))]
		[LocalizedDisplayName("PR_ANCHOR_AND_ZERO_POINT_OPERATIONS_NAME", nameof(SettingsUserLevels))]
		[LocalizedDescription("PR_ANCHOR_AND_ZERO_POINT_OPERATIONS_DESCR", nameof(SettingsUserLevels))]
		[TypeConverter(typeof(AvailabilityConverter))]
		public String AnchorPoint
		{
			set
			{
				// Five anchor and zero-point operations follow one setting. Each line converts the
				// same value again, so all five receive the same Boolean.
				myOperationsAvailability[(int)OperationType.AnchorPoint] = AvailabilityConverter.IsAvailable(value);
				myOperationsAvailability[(int)OperationType.AnchorPointShow] = AvailabilityConverter.IsAvailable(value);
				myOperationsAvailability[(int)OperationType.AnchorPointMove] = AvailabilityConverter.IsAvailable(value);
				myOperationsAvailability[(int)OperationType.ProcessingZeroPoint] = AvailabilityConverter.IsAvailable(value);
				myOperationsAvailability[(int)OperationType.AnchorPointShiftRotation] = AvailabilityConverter.IsAvailable(value);
			}
			// Reads only the AnchorPoint entry as the representative of the group. The constructor
			// also sets all five entries to false, so they start equal.
			get { return AvailabilityConverter.GetAvailableValueString(myOperationsAvailability[(int)OperationType.AnchorPoint]); }
		}


		[LocalizedCategory("CAT_AVAILABLE_OPERATIONS", nameof(SettingsUserLevels))]
		[LocalizedDisplayName("PR_MATERIAL_SETTINGS_NAME", nameof(SettingsUserLevels))]
		[LocalizedDescription("PR_MATERIAL_SETTINGS_DESCR", nameof(SettingsUserLevels))]
		[TypeConverter(typeof(AvailabilityConverter))]
		public String MaterialParameters
		{
			set
			{
				// Material parameters, reference-hole drilling and alignment each map one to one
				// onto their OperationType entries.
				myOperationsAvailability[(int)OperationType.MaterialParameters] = AvailabilityConverter.IsAvailable(value);
			}
			get
			{
				return AvailabilityConverter.GetAvailableValueString(
					myOperationsAvailability[(int)OperationType.MaterialParameters]);
			}
		}


		[LocalizedCategory("CAT_AVAILABLE_OPERATIONS", nameof(SettingsUserLevels))]
		[LocalizedDisplayName("PR_DRILL_REFERENCE_HOLES_NAME", nameof(SettingsUserLevels))]
		[LocalizedDescription("PR_DRILL_REFERENCE_HOLES_DESCR", nameof(SettingsUserLevels))]
		[TypeConverter(typeof(AvailabilityConverter))]
		public String DrillReferenceHole
		{
			set
			{
				myOperationsAvailability[(int)OperationType.DrillReferenceHoles] = AvailabilityConverter.IsAvailable(value);
			}
			get
			{
				return AvailabilityConverter.GetAvailableValueString(
					myOperationsAvailability[(int)OperationType.DrillReferenceHoles]);
			}
		}

		[LocalizedCategory("CAT_AVAILABLE_OPERATIONS", nameof(SettingsUserLevels))]
		[LocalizedDisplayName("PR_ALIGNMENT_NAME", nameof(SettingsUserLevels))]
		[LocalizedDescription("PR_ALIGNMENT_DESCR", nameof(SettingsUserLevels))]
		[TypeConverter(typeof(AvailabilityConverter))]
		public String Alignment
		{
			set { myOperationsAvailability[(int)OperationType.Alignment] = AvailabilityConverter.IsAvailable(value); }
			get
			{
				return AvailabilityConverter.GetAvailableValueString(
					myOperationsAvailability[(int)OperationType.Alignment]);
			}
		}

		[LocalizedCategory("CAT_AVAILABLE_OPERATIONS", nameof(SettingsUserLevels))]
		[LocalizedDisplayName("PR_SERVICE_DIALOGS_NAME", nameof(SettingsUserLevels))]
		[LocalizedDescription("PR_SERVICE_DIALOGS_DESCR", nameof(SettingsUserLevels))]
		[TypeConverter(typeof(AvailabilityConverter))]
		public String Service
		{
			// Service and MachineConnect are single, uncoupled flags. Making the service dialogs
			// unavailable does not withdraw the machine connection, and the reverse also holds.
			set { myOperationsAvailability[(int)OperationType.Service] = AvailabilityConverter.IsAvailable(value); }
			get { return AvailabilityConverter.GetAvailableValueString(myOperationsAvailability[(int)OperationType.Service]); }
		}

		[LocalizedCategory("CAT_AVAILABLE_OPERATIONS", nameof(SettingsUserLevels))]
		[LocalizedDisplayName("PR_CONNECT_TO_MACHINE_NAME", nameof(SettingsUserLevels))]
		[LocalizedDescription("PR_CONNECT_TO_MACHINE_DESCR", nameof(SettingsUserLevels))]
		[TypeConverter(typeof(AvailabilityConverter))]
		public String MachineConnect
		{
			set
			{
				myOperationsAvailability[(int)OperationType.MachineConnect] = AvailabilityConverter.IsAvailable(value);
			}
			get
			{
				return AvailabilityConverter.GetAvailableValueString(
					myOperationsAvailability[(int)OperationType.MachineConnect]);
			}
		}

		/// <summary>
		/// Reading and setting topography are two separate flags, TopographyRead and TopographySet,
		/// with no coupling. One can be available while the other is not.
		/// </summary>
		[LocalizedCategory("CAT_AVAILABLE_OPERATIONS", nameof(SettingsUserLevels))]
		[LocalizedDisplayName("PR_READ_TOPOGRAPHY_NAME", nameof(SettingsUserLevels))]
		[LocalizedDescription("PR_READ_TOPOGRAPHY_DESCR", nameof(SettingsUserLevels))]
		[TypeConverter(typeof(AvailabilityConverter))]
		public String ReadTopography
		{
			set
			{
				myOperationsAvailability[(int)OperationType.TopographyRead] = AvailabilityConverter.IsAvailable(value);
			}
			get
			{
				return AvailabilityConverter.GetAvailableValueString(
					myOperationsAvailability[(int)OperationType.TopographyRead]);
			}
		}


		[LocalizedCategory("CAT_AVAILABLE_OPERATIONS", nameof(SettingsUserLevels))]
		[LocalizedDisplayName("PR_SET_TOPOGRAPHY_NAME", nameof(SettingsUserLevels))]
		[LocalizedDescription("PR_SET_TOPOGRAPHY_DESCR", nameof(SettingsUserLevels))]
		[TypeConverter(typeof(AvailabilityConverter))]
		public String SetTopography
		{
			set
			{
				myOperationsAvailability[(int)OperationType.TopographySet] = AvailabilityConverter.IsAvailable(value);
			}
			get
			{
				return AvailabilityConverter.GetAvailableValueString(
					myOperationsAvailability[(int)OperationType.TopographySet]);
			}
		}

		/// <summary>
		/// The base constructor runs first with the panel controller and the user level name. The
		/// assignments below then overwrite the listed entries, so a new instance starts with every
		/// listed view and operation unavailable except PreviewPostprocessor. Design2DForMach is
		/// not assigned here; the View2D setter, ReadSettings and WriteSettings copy Design2D into
		/// it.
		/// </summary>
		public SettingsUserLevels(SettingsPanelController theTreePanelControll, String theUserLevel) :
			base(theTreePanelControll, theUserLevel)
		{
			// The view defaults cover each view exposed by a property above: seven ViewType
			// entries, all false.
			myViewsAvailability[ViewType.Design2D] = false;
			myViewsAvailability[ViewType.GeometricView] = false;
			myViewsAvailability[ViewType.ToolpathView] = false;
			myViewsAvailability[ViewType.FaultMonitorView] = false;
			myViewsAvailability[ViewType.ProcessingView] = false;
			myViewsAvailability[ViewType.PositioningView] = false;
			myViewsAvailability[ViewType.Mach2DView] = false;

			myOperationsAvailability[(int)OperationType.ApertureLists] = false;
			myOperationsAvailability[(int)OperationType.Insulate] = false;
			myOperationsAvailability[(int)OperationType.ContourRouting] = false;


			// Measure2D and Edit2D start false to match the false Design2D default, because the
			// View2D setter treats the three as one group.
			myOperationsAvailability[(int)OperationType.Measure2D] = false;
			myOperationsAvailability[(int)OperationType.Edit2D] = false;


			myOperationsAvailability[(int)OperationType.Stack] = false;
			myOperationsAvailability[(int)OperationType.Macro] = false;
			myOperationsAvailability[(int)OperationType.UICustomization] = false;
			myOperationsAvailability[(int)OperationType.ShowHideViews] = false;
			myOperationsAvailability[(int)OperationType.AttachTool] = false;
			myOperationsAvailability[(int)OperationType.AssignToPhase] = false;
			myOperationsAvailability[(int)OperationType.CreateNewPhase] = false;

			// The three flags written together by the ProcessAllToolpath and
			// ProcessFollowingPhases setters get their defaults here.
			myOperationsAvailability[(int)OperationType.ProcessAllToolpathes] = false;
			myOperationsAvailability[(int)OperationType.ProcessFollowingPhases] = false;
			// Set to true, unlike its two group partners. It stays true until one of the two
			// grouped setters runs and copies their value into it.
			myOperationsAvailability[(int)OperationType.PreviewPostprocessor] = true;

			myOperationsAvailability[(int)OperationType.TeachToolHolderPosition] = false;
			myOperationsAvailability[(int)OperationType.ToolMagazinAssignment] = false;
			myOperationsAvailability[(int)OperationType.MeasureMillingWidth] = false;
			myOperationsAvailability[(int)OperationType.Placement] = false;
			// The five anchor-related entries all start false, matching the way the AnchorPoint
			// setter writes them as one group.
			myOperationsAvailability[(int)OperationType.AnchorPoint] = false;
			myOperationsAvailability[(int)OperationType.AnchorPointShow] = false;
			myOperationsAvailability[(int)OperationType.AnchorPointMove] = false;
			myOperationsAvailability[(int)OperationType.ProcessingZeroPoint] = false;
			myOperationsAvailability[(int)OperationType.AnchorPointShiftRotation] = false;
			myOperationsAvailability[(int)OperationType.MaterialParameters] = false;
			myOperationsAvailability[(int)OperationType.DrillReferenceHoles] = false;
			myOperationsAvailability[(int)OperationType.Alignment] = false;
			myOperationsAvailability[(int)OperationType.Service] = false;
			myOperationsAvailability[(int)OperationType.MachineConnect] = false;
			myOperationsAvailability[(int)OperationType.TopographyRead] = false;
			myOperationsAvailability[(int)OperationType.TopographySet] = false;
		}

		/// <summary>
		/// The base call loads the stored flags first. Copying afterwards makes Design2DForMach
		/// follow the loaded Design2D value, whatever value was stored for Design2DForMach itself.
		/// Swapping the two lines would let the base read overwrite the copy.
		/// </summary>
		public override void ReadSettings(PreferencesController thePreferencesController)
		{
			base.ReadSettings(thePreferencesController);
			myViewsAvailability[ViewType.Design2DForMach] = myViewsAvailability[ViewType.Design2D];           
		}

		/// <summary>
		/// The copy runs before the base write, so the persisted Design2DForMach matches Design2D
		/// even if Design2D was changed by a route other than the View2D setter. Moving it after
		/// base.WriteSettings would let a Design2DForMach value that no longer matches be
		/// persisted.
		/// </summary>
		public override void WriteSettings(PreferencesController thePreferencesController)
		{
			myViewsAvailability[ViewType.Design2DForMach] = myViewsAvailability[ViewType.Design2D];
			base.WriteSettings(thePreferencesController);
		}
	}
}
