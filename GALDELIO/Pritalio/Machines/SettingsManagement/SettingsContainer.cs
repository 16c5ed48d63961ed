/*
 * Wraps a controller to hand out its settings, and offers static helpers that set the ReadOnly and
 * Browsable attributes of individual Settings entries, found by resource-string names, from the
 * current machine setup. The helpers work on the Settings object passed in and never use the
 * wrapped controller. checkReadOnlyAttributes locks or unlocks entries. checkBrowsableAttributes
 * mostly reuses each entry's ShouldSerialize rule as its visibility rule, so an entry that would
 * not be serialized is also not shown.
 */
using GALDELIO.Core.UI.Common;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.CPro2DBase.Machines.Settings;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.Properties;


namespace GALDELIO.Pritalio.Machines.SettingsManagement {
	public class SettingsContainer {

		#region CONSTRUCTORS *******************************************************************

		/// <summary>
		/// A null controller is accepted, and PritalioSettings then yields null instead of
		/// throwing.
		/// </summary>
		public SettingsContainer(PritalioController thePritalio) {
			
			m_Pritalio = thePritalio;

		}

		#endregion

		#region PUBLIC METHODS *****************************************************************

		public Settings PritalioSettings => m_Pritalio?.PritalioSettings;

		#endregion

		#region INTERNAL METHODS ***************************************************************

		/// <summary>
		/// theSettings and its Pritalio controller must be non-null, because both are dereferenced
		/// before any entry is changed.
		/// </summary>
		internal static void checkReadOnlyAttributes(Settings theSettings) {

			bool Setting;

			string Attribute;

			Setting = false;

			// This lock is applied before the S74 early return, so on every system type Dimensions
			// is read-only exactly while a vacuum table is mounted.
			Attribute = Resources.MachineDynDimensions;
			Core.Utility.UI.AttributeChanger.SetReadOnlyAttribute(theSettings.Dimensions, Attribute, theSettings.IsVacuumTableMounted);

			// For S74 systems the clamp retries and Pritalio entries are left with whatever
			// read-only state they already have.
			if (theSettings.Pritalio.SystemType == Core.MotionIO.Enumerations.MotionIOConstants.SystemType.S74) {
				return;
			}

			Attribute = Resources.RetriesForClampOperations;
			// Setting is never changed from false, so on non-S74 systems these two entries are
			// always made editable.
			Core.Utility.UI.AttributeChanger.SetReadOnlyAttribute(theSettings, Attribute, Setting);

			Attribute = Resources.Pritalio;
			Core.Utility.UI.AttributeChanger.SetReadOnlyAttribute(theSettings, Attribute, Setting);

		}

		/// <summary>
		/// Each top-level entry is shown exactly when its ShouldSerialize method returns true, and
		/// is otherwise hidden. Calling it again after the settings change recomputes every flag.
		/// </summary>
		internal static void checkBrowsableAttributes(Settings theSettings) {

			Core.Utility.UI.AttributeChanger.SetBrowsableAttribute(theSettings, Resources.RetriesForClampOperations, theSettings.ShouldSerializeRetriesForClampOperations());

			Core.Utility.UI.AttributeChanger.SetBrowsableAttribute(theSettings, Resources.OfSensorZ, theSettings.ShouldSerializeToolMagazineChangeHeight_mm());

			Core.Utility.UI.AttributeChanger.SetBrowsableAttribute(theSettings, Resources.ExchangeOffsetDrillingTool, theSettings.ShouldSerializeToolExchangePickUpOffsetForDrillingTools_mm());

			Core.Utility.UI.AttributeChanger.SetBrowsableAttribute(theSettings, Resources.WithPartslControl, theSettings.ShouldSerializeAxisAccelerationPenDownXY_m_s());

			Core.Utility.UI.AttributeChanger.SetBrowsableAttribute(theSettings, Resources.OfTheRefToolCriticalOverlap, theSettings.ShouldSerializeToolExchangeWithAdjustment_PickUpOffsetForRefHoleTools_mm());

			Core.Utility.UI.AttributeChanger.SetBrowsableAttribute(theSettings, Resources.OfTheDrillingToolCriticalOverlap, theSettings.ShouldSerializeToolExchangeWithAdjustment_PickUpOffsetForDrillingTools_mm());

			Core.Utility.UI.AttributeChanger.SetBrowsableAttribute(theSettings, Resources.ExchangeOffsetToolWithReferenceHole, theSettings.ShouldSerializeToolExchangePickUpOffsetForRefHole_mm());

			// The tool magazine entry depends only on whether a magazine object exists, not on a
			// ShouldSerialize rule.
			Core.Utility.UI.AttributeChanger.SetBrowsableAttribute(theSettings, Resources.ToolMagazine, theSettings.ToolHolderMagazine != null);

			Core.Utility.UI.AttributeChanger.SetBrowsableAttribute(theSettings, Resources.ToolDepthSensor, theSettings.ShouldSerializeToolDepthSensor());

			// The nested settings objects may be null. Their attributes live on the nested object
			// itself, so each block is skipped when that object is absent.
			if (theSettings.ToolExchangeSettings != null) {
				Core.Utility.UI.AttributeChanger.SetBrowsableAttribute(theSettings.ToolExchangeSettings, Resources.NormClamp, theSettings.ToolExchangeSettings.ShouldSerializeToolExchangePositionForMainClamp_mm());
				Core.Utility.UI.AttributeChanger.SetBrowsableAttribute(theSettings.ToolExchangeSettings, Resources.AuxClamp, theSettings.ToolExchangeSettings.ShouldSerializeToolExchangePositionForAuxiliaryClamp_mm());
				Core.Utility.UI.AttributeChanger.SetBrowsableAttribute(theSettings.ToolExchangeSettings, Resources.ToolMagazineOutwardMovement_mm, theSettings.ToolExchangeSettings.ShouldSerializeToolMagazineOutwardMovement_mm());
			}

			if (theSettings.Camera != null) {
				// Whether the camera-mounted entry is visible is decided by a static rule on
				// Settings_Camera that reads the controller, not by the camera object's own state.
				Core.Utility.UI.AttributeChanger.SetBrowsableAttribute(theSettings.Camera, Resources.WithCamera, Settings_Camera.ShouldShowIsCameraMounted(theSettings.Pritalio));
			}
		}

		#endregion

		#region PRIVATE FIELDS ****************************************************************

		/// <summary>
		/// This is the only instance state, and it is read only through PritalioSettings.
		/// </summary>
		private PritalioController m_Pritalio;

		#endregion
	}
}
