/*
 * Sets up and saves the dispense size measurement area, reusing the drag-and-click area operation
 * of its base class. Before the base start runs, it checks for a connected machine with a fiducial
 * camera head. It then fills the base's boundary, area and color: the boundary is the camera head
 * working area or the machine working area, the area comes from the dispenser settings with its
 * size taken from preferences, and the color is a preference. On stop, it writes the area back to
 * the dispenser settings if it still lies inside the boundary, and always stores its width and
 * height as preferences.
 */
using System.Runtime.CompilerServices;

using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.Utility;
using GALDELIO.Machines.Pritalio;
using GALDELIO.Machines.Pritalio.Machine;
using GALDELIO.Machines.Pritalio.SettingsManagement;

namespace GALDELIO.Pritalio.UI
{
	/// <summary>
	/// Default Service Area Operation
	/// </summary>
	internal class OperationServiceArea : OperationDefineArea
	{
		#region Constructor
		/// <summary>
		/// Default Constructor. Creates a serive area operation with predefined index.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public OperationServiceArea()
			: base((int)IconIndex.PritalioServiceArea)
		{}
		#endregion // Constructor

		#region Private Properties
		/// <summary>
		/// Gets a boolean value that represents the correctness of the connected machine.
		/// </summary>
		private bool isMachineOK
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				PritalioController pm = UILogicController.InstanceRP.MachineController.Pritalio;
				if(null == pm || !pm.IsConnected)
				{
					// Each failed check shows its own error over the main frame and returns false,
					// so startOperation aborts before any member is set.
					CProMessageBox.ShowErrorOn(UILogicController.MainFrame,
					GALDELIO.Core.Utility.TranslationController.tr("MSG_ERR_MACHINE"),
					GALDELIO.Core.Utility.TranslationController.tr("MSG_ERR_NO_MACHINE_ACCESS"));
					return false;
				}
				if(!pm.Head.IsHeadAvailableForMachine(HeadTypes.FiducialCameraHead))
				{
					CProMessageBox.ShowErrorOn(UILogicController.MainFrame,
					GALDELIO.Core.Utility.TranslationController.tr("MSG_ERR_MACHINE"),
					GALDELIO.Core.Utility.TranslationController.tr("MSG_ERR_NO_CAMERA_HEAD"));
					return false;
				}
				return true;
			}
		}

		/// <summary>
		/// Gets the line dispenser boundary rectangle.
		/// </summary>
		private Rect2D dispenseBoundaryRectangle
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				PritalioController pm = UILogicController.InstanceRP.MachineController.Pritalio;
				Rect2D boundaryRectangle = null;

				// Falls back to the machine working area if the camera head query returns
				// non-zero, gives null, gives a void rectangle, or gives a rectangle whose center
				// is more than 1500 from the origin.
				if (pm.Head.GetWorkingArea(HeadTypes.FiducialCameraHead, out boundaryRectangle) != 0 || 
					boundaryRectangle == null || boundaryRectangle.Center.DistanceTo(new Point2D(0,0)) > 1500 || boundaryRectangle.IsVoid())
				{
					// no usable camera head working area, use the machine working area
					boundaryRectangle = UILogicController.InstanceRP.MachineController.WorkingArea;
				}

				return boundaryRectangle;
			}
		}

		/// <summary>
		/// Gets the auxiliary rectangle.
		/// </summary>
		private Rect2D auxiliaryRectangle
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				PritalioController pm = UILogicController.InstanceRP.MachineController.Pritalio;
				// initialize default values
				Rect2D service_area = pm.PritalioSettings.DispenserSettings.DispenseSizeMeasurementArea_mm;
				if (service_area == null || service_area.IsVoid())
				{
					// Default area, with constructor order XMin, XMax, YMin, YMax: 0 to 40 on both
					// axes.
					service_area = new Rect2D(0, 40, 0, 40);
				}

				PreferencesController pref = UILogicController.PreferencesController;
				// The preferences set only the size, and the minimum corner stays fixed. For
				// example, settings X 10..50 with a stored dimension of 30 give X 10..40.
				if (pref.IsValueFound((string)null, (int)PreferencesController.PreferencesSections.PritalioServicableAreaDimension))
				{
					service_area.XMax = service_area.XMin + pref.GetDoubleValue((string)null, (int)PreferencesController.PreferencesSections.PritalioServicableAreaDimension);
				}
				if (pref.IsValueFound((string)null, (int)PreferencesController.PreferencesSections.PritalioServicableAreaDimensionWidth))
				{
					service_area.YMax = service_area.YMin + pref.GetDoubleValue((string)null, (int)PreferencesController.PreferencesSections.PritalioServicableAreaDimensionWidth);
				}

				return service_area;
			}
		}

		/// <summary>
		/// Gets the auxiliary rectangle color.
		/// </summary>
		private System.Drawing.Color auxiliaryRectangleColor
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
					if (UILogicController.PreferencesController.IsValueFound((string)null, (int)PreferencesController.PreferencesSections.PritalioServicableAreaColor))
					{
						return UILogicController.PreferencesController.GetColorValue((string)null, (int)PreferencesController.PreferencesSections.PritalioServicableAreaColor);
					}
					else
					{
						return System.Drawing.Color.Orange;
					}
			}
		}
		#endregion // Private Properties

		#region Override Methods
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void startOperation()
		{
			if (!isMachineOK)
			{
				Abort();
				return;
			}

			// These must be set before base.startOperation, which rejects an empty area, draws
			// this boundary and shifts the area inside it.
			BoundaryRectangle = dispenseBoundaryRectangle;
			AreaRectangle = auxiliaryRectangle;
			AreaColor = auxiliaryRectangleColor;

			base.startOperation();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void stopOperation()
		{
			Settings pritalioSettings = UILogicController.InstanceRP.MachineController.Pritalio.PritalioSettings;

			// An area outside the boundary is not written, so the dispenser settings keep their
			// previous values.
			if (pritalioSettings.DispenserSettings != null && IsValidArea())
			{
				pritalioSettings.DispenserSettings.DispenseSizeMeasurementArea_mm.XMax = AreaRectangle.XMax;
				pritalioSettings.DispenserSettings.DispenseSizeMeasurementArea_mm.XMin = AreaRectangle.XMin;
				pritalioSettings.DispenserSettings.DispenseSizeMeasurementArea_mm.YMax = AreaRectangle.YMax;
				pritalioSettings.DispenserSettings.DispenseSizeMeasurementArea_mm.YMin = AreaRectangle.YMin;

				// The center is assigned as well, after the four edges.
				pritalioSettings.DispenserSettings.DispenseSizeMeasurementArea_mm.Center.X = AreaRectangle.Center.X;
				pritalioSettings.DispenserSettings.DispenseSizeMeasurementArea_mm.Center.Y = AreaRectangle.Center.Y;
			}

			// This runs whether or not the area was valid, and auxiliaryRectangle reads these
			// values back on the next start.
			PreferencesController preferencesController = UILogicController.PreferencesController;
			// update preferences
			preferencesController.SetValue((string)null, (int)PreferencesController.PreferencesSections.PritalioServicableAreaDimension, AreaRectangle.XMax - AreaRectangle.XMin);
			preferencesController.SetValue((string)null, (int)PreferencesController.PreferencesSections.PritalioServicableAreaDimensionWidth, AreaRectangle.YMax - AreaRectangle.YMin);
		}
		#endregion // Override Methods
	}
}
