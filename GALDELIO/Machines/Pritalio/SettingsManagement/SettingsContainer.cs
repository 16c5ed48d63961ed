/*
 * Wraps a controller so its current settings can be read, and provides two static passes that
 * change a Settings object's property-grid attributes at runtime through AttributeChanger.
 * checkReadOnlyAttributes sets the read-only attribute of a few properties to false.
 * checkBrowsableAttributes shows or hides properties, including properties of the nested
 * ToolExchangeSettings and Camera objects. Both passes work on the Settings passed in, not on the
 * container's own controller.
 */
using GALDELIO.Core.Utility.UI;
using System.Runtime.CompilerServices;
using GALDELIO.Machines.Pritalio.Machine;

namespace GALDELIO.Machines.Pritalio.SettingsManagement
{
    public class SettingsContainer
    {
        /// <summary>
        /// The controller given at construction; it may be null, which the PritalioSettings getter
        /// handles.
        /// </summary>
        private PritalioController m_Pritalio;

        public Settings PritalioSettings
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Returns null instead of throwing when the container was built without a
                // controller.
                if (m_Pritalio == null)
                {
                    return null;
                }
                return m_Pritalio.PritalioSettings;
            }
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public SettingsContainer(PritalioController thePritalio)
        {
            m_Pritalio = thePritalio;
        }

        #region Methods - Internal Methods (Changing Attributes)

        /// <summary>
        /// theSettings must not be null; it is dereferenced at the Pritalio type check below.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void checkReadOnlyAttributes(Settings theSettings)
        {
            #region SoftFrames
            string propertyName = "SoftFrame_mm";
            // value stays false for every call in this method, so each named property gets its
            // read-only attribute set to false.
            bool value = false;
            AttributeChanger.SetReadOnlyAttribute(theSettings, propertyName, value);

            #endregion

            #region Tools (Predefined Tools and Tool additional information)

            // On Pritalio_SMCU4 machines this block is skipped, so both tool-magazine height
            // properties keep whatever read-only state they already had.
            if (!(theSettings.Pritalio is Pritalio_SMCU4))
            {
                propertyName = "ToolMagazineChangeHeight_mm";
                AttributeChanger.SetReadOnlyAttribute(theSettings, propertyName, value);

                propertyName = "ToolMagazineMaxChangeHeight_mm";
                AttributeChanger.SetReadOnlyAttribute(theSettings, propertyName, value);
            }
            #endregion
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void checkBrowsableAttributes(Settings theSettings)
        {
            // Each property is visible exactly when its ShouldSerialize method returns true, so a
            // value the serializer would leave out is also hidden from the grid. Each call touches
            // only one property, so the order of these calls has no effect.
            AttributeChanger.SetBrowsableAttribute(theSettings, "RetriesForClampOperations", theSettings.ShouldSerializeRetriesForClampOperations());

            AttributeChanger.SetBrowsableAttribute(theSettings, "ToolMagazineChangeHeight_mm", theSettings.ShouldSerializeToolMagazineChangeHeight_mm());

            AttributeChanger.SetBrowsableAttribute(theSettings, "ToolExchangePickUpOffsetForDrillingTools_mm", theSettings.ShouldSerializeToolExchangePickUpOffsetForDrillingTools_mm());

            AttributeChanger.SetBrowsableAttribute(theSettings, "AxisAccelerationPenDownXY_m_s", theSettings.ShouldSerializeAxisAccelerationPenDownXY_m_s());

            AttributeChanger.SetBrowsableAttribute(theSettings, "ToolExchangeWithAdjustment_PickUpOffsetForRefHoleTools_mm", theSettings.ShouldSerializeToolExchangeWithAdjustment_PickUpOffsetForRefHoleTools_mm());

            AttributeChanger.SetBrowsableAttribute(theSettings, "ToolExchangeWithAdjustment_PickUpOffsetForDrillingTools_mm", theSettings.ShouldSerializeToolExchangeWithAdjustment_PickUpOffsetForDrillingTools_mm());

            AttributeChanger.SetBrowsableAttribute(theSettings, "ToolExchangePickUpOffsetForRefHole_mm", theSettings.ShouldSerializeToolExchangePickUpOffsetForRefHole_mm());


            // The magazine entry is shown only when a magazine object exists.
            AttributeChanger.SetBrowsableAttribute(theSettings, "ToolHolderMagazine", theSettings.ToolHolderMagazine != null);

            //Subsettings 
            if (theSettings.ToolExchangeSettings != null)
            {
                // The sub-settings object gets its own attribute changes, and the whole block is
                // skipped when it is null, leaving those properties unchanged.
                AttributeChanger.SetBrowsableAttribute(theSettings.ToolExchangeSettings, "DepthSensorPosition_mm", theSettings.ToolExchangeSettings.ShouldSerializeDepthSensorPosition_mm());

                AttributeChanger.SetBrowsableAttribute(theSettings.ToolExchangeSettings, "ToolExchangePositionForMainClamp_mm", theSettings.ToolExchangeSettings.ShouldSerializeToolExchangePositionForMainClamp_mm());

                AttributeChanger.SetBrowsableAttribute(theSettings.ToolExchangeSettings, "ToolExchangePositionForAuxiliaryClamp_mm", theSettings.ToolExchangeSettings.ShouldSerializeToolExchangePositionForAuxiliaryClamp_mm());

                AttributeChanger.SetBrowsableAttribute(theSettings.ToolExchangeSettings, "ToolMagazineOutwardMovement_mm", theSettings.ToolExchangeSettings.ShouldSerializeToolMagazineOutwardMovement_mm());
            }

            if (theSettings.Camera != null)
            {
                // Whether this camera property is shown is decided from the machine controller,
                // not from the camera settings object.
                AttributeChanger.SetBrowsableAttribute(theSettings.Camera, "PropertyGridAccessToHasCamera", PritalioSettings_Camera.ShouldShowIsCameraMounted(theSettings.Pritalio));
            }
        }
        #endregion
    }
}
