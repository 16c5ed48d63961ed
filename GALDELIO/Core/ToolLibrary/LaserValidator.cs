using System;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Xml;

/*
 * <summary>
 * These are SSChecker which contains all settings which can be checked und are installed at the rules.
 * </summary>
 */
namespace GALDELIO.Core.ToolLibrary
{
    /// <summary>
    /// The specialization class of the ToolValidator.
    /// Contains the checks for the laser tool properties.
    /// </summary>
    internal class LaserValidator: ToolValidator
    {
#region Attributes and properties

        private static readonly LaserValidatorXmlDriver myDriverInstance = new LaserValidatorXmlDriver ();

#endregion

#region Methods

        public LaserValidator ()
        {
        }

        /// <summary>
        /// Check the beam compensation:
        /// The maximum is the beam diameter.
        /// </summary>
        protected double ValidatedBeamCompensation ( string theNewValue, Double thePreviousValue, double theBeamDiameter, out String theMessage )
        {
            MaximumActive = true;
            MaximumValue = theBeamDiameter;

            return ValidatedConversionDouble ( theNewValue, thePreviousValue, out theMessage );
        }

        /// <summary>
        /// Returns the xml driver for this Laser Validator.
        /// </summary>
        public override XmlSerializeDriver GetXmlDriver ()
        {
            return ( myDriverInstance );
        }

        /// <summary>
        /// Check the given values.
        /// </summary>
        /// <param name="theNewValue">The value should be tested.</param>
        /// <param name="theObjectInstance">The tool task.</param>
        /// <returns>The new valid value in the correct data type.</returns>
        public override object ValidatedConversion ( string theNewValue, ToolTask theObjectInstance )
        {
            object myObject = null;
            string myOutMassage = string.Empty;

            if ( ! string.IsNullOrEmpty ( theNewValue ) )
            {
                System.Reflection.PropertyInfo myPropertyInfo = theObjectInstance.GetType().GetProperty ( PropertyName );
                // The current property value is read by reflection and passed on, so a rejected
                // entry can fall back to it. For beam compensation it must be a boxed double or
                // the cast throws.
                Object myBeforeValue = myPropertyInfo.GetValue ( theObjectInstance, null );

                if ( PropertyName == ObjectNames.TOOLTASK_BEAM_COMPENSATION )
                {
                    myObject = ValidatedBeamCompensation ( theNewValue, (double)myBeforeValue, theObjectInstance.BeamDiameter, out myOutMassage );

                    // The message is raised even when the conversion succeeded, which may pass an
                    // empty message.
                    InvokeValidationMessage ( myOutMassage );
                }
                else
                {
                    myObject = base.ValidatedConversion ( theNewValue, theObjectInstance );
                }
            }

            return myObject;
        }

#endregion
    }
}
