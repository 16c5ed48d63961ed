using GALDELIO.Core.UI.Common;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.CPro2DBase.Machines.Settings;
using GALDELIO.Pritalio.Machines.Machine;


namespace GALDELIO.Pritalio.Machines.SettingsManagement {
	public class SettingsContainer {

		#region CONSTRUCTORS *******************************************************************

		public SettingsContainer(PritalioController thePritalio) {
			
			m_Pritalio = thePritalio;

		}

		#endregion

		#region PUBLIC METHODS *****************************************************************

		/// <summary>
		/// Null when no controller was given.
		/// </summary>
		public Settings PritalioSettings => m_Pritalio?.PritalioSettings;

		#endregion

		#region INTERNAL METHODS ***************************************************************

		/// <summary>
		/// The dimensions are read-only while a vacuum table is mounted. This step runs for every
		/// system type, before the S74 early return.
		/// </summary>
		internal static void checkReadOnlyAttributes(Settings theSettings) {

			bool Setting;

			string Attribute;

			// Both remaining properties are set to editable (false), not locked.
			Setting = false;

			Attribute = CoreResources.MachineDynDimensions;
			Core.Utility.UI.AttributeChanger.SetReadOnlyAttribute(theSettings.Dimensions, Attribute, theSettings.IsVacuumTableMounted);

			// For S74 systems the clamp retries and Pritalio entries are left with whatever
			// read-only state they already have.
			if (theSettings.Pritalio.SystemType == Core.MotionIO.Enumerations.MotionIOConstants.SystemType.S74) {
				return;
			}

			Attribute = CoreResources.RetriesForClampOperations;
			Core.Utility.UI.AttributeChanger.SetReadOnlyAttribute(theSettings, Attribute, Setting);

			Attribute = CoreResources.Pritalio;
			Core.Utility.UI.AttributeChanger.SetReadOnlyAttribute(theSettings, Attribute, Setting);

		}

		/// <summary>
		/// Visibility of each grid row follows the matching ShouldSerialize result, so a value that
		/// is not persisted is also hidden.
		/// </summary>
		internal static void checkBrowsableAttributes(Settings theSettings) {

			Core.Utility.UI.AttributeChanger.SetBrowsableAttribute(theSettings, CoreResources.RetriesForClampOperations, theSettings.ShouldSerializeRetriesForClampOperations());

			Core.Utility.UI.AttributeChanger.SetBrowsableAttribute(theSettings, CoreResources.OfSensorZ, theSettings.ShouldSerializeToolMagazineChangeHeight_mm());

			Core.Utility.UI.AttributeChanger.SetBrowsableAttribute(theSettings, CoreResources.ExchangeOffsetDrillingTool, theSettings.ShouldSerializeToolExchangePickUpOffsetForDrillingTools_mm());

			Core.Utility.UI.AttributeChanger.SetBrowsableAttribute(theSettings, CoreResources.WithPartslControl, theSettings.ShouldSerializeAxisAccelerationPenDownXY_m_s());

			Core.Utility.UI.AttributeChanger.SetBrowsableAttribute(theSettings, CoreResources.OfTheRefToolCriticalOverlap, theSettings.ShouldSerializeToolExchangeWithAdjustment_PickUpOffsetForRefHoleTools_mm());

			Core.Utility.UI.AttributeChanger.SetBrowsableAttribute(theSettings, CoreResources.OfTheDrillingToolCriticalOverlap, theSettings.ShouldSerializeToolExchangeWithAdjustment_PickUpOffsetForDrillingTools_mm());

			Core.Utility.UI.AttributeChanger.SetBrowsableAttribute(theSettings, CoreResources.ExchangeOffsetToolWithReferenceHole, theSettings.ShouldSerializeToolExchangePickUpOffsetForRefHole_mm());

			// The tool magazine row is shown only when a magazine object exists, not by a
			// ShouldSerialize check.
			Core.Utility.UI.AttributeChanger.SetBrowsableAttribute(theSettings, CoreResources.ToolMagazine, theSettings.ToolHolderMagazine != null);

			Core.Utility.UI.AttributeChanger.SetBrowsableAttribute(theSettings, CoreResources.ToolDepthSensor, theSettings.ShouldSerializeToolDepthSensor());

			// Tool exchange settings may be null; their rows are then left with their previous
			// visibility.
			if (theSettings.ToolExchangeSettings != null) {
				Core.Utility.UI.AttributeChanger.SetBrowsableAttribute(theSettings.ToolExchangeSettings, CoreResources.NormClamp, theSettings.ToolExchangeSettings.ShouldSerializeToolExchangePositionForMainClamp_mm());
				Core.Utility.UI.AttributeChanger.SetBrowsableAttribute(theSettings.ToolExchangeSettings, CoreResources.AuxClamp, theSettings.ToolExchangeSettings.ShouldSerializeToolExchangePositionForAuxiliaryClamp_mm());
				Core.Utility.UI.AttributeChanger.SetBrowsableAttribute(theSettings.ToolExchangeSettings, CoreResources.ToolMagazineOutwardMovement_mm, theSettings.ToolExchangeSettings.ShouldSerializeToolMagazineOutwardMovement_mm());
			}

			// The camera-mounted flag depends on the controller rather than on the camera
			// settings, and is skipped when no camera settings exist.
			if (theSettings.Camera != null) {
				Core.Utility.UI.AttributeChanger.SetBrowsableAttribute(theSettings.Camera, CoreResources.WithCamera, Settings_Camera.ShouldShowIsCameraMounted(theSettings.Pritalio));
			}
		}

		#endregion

		#region PRIVATE FIELDS ****************************************************************

		private PritalioController m_Pritalio;

		#endregion
	}
}
