using System;
using System.Data;
using System.Reflection;
using GALDELIO.Core.Utility.Xml;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.EventArgs;

namespace GALDELIO.Core.ToolLibrary
{
	/// <summary>
	/// Helper and base class for all ToolValidator classes. Any ToolValidator for a specific
	/// parameter has to be derived from this class and has to overwrite at least the ValidatedConversion
	/// method to implement type-specific conversion.
	/// </summary>
	abstract class ToolValidator : XmlSerializableObject
	{
		#region Members

		/// <summary>
		/// Event fired when a validation message occurs during validation. The MsgEventArgs
		/// object contains the message.
		/// </summary>
		internal event EventHandler<MsgEventArgs> InternalValidationMessage;

		string myPropertyName;
		double myMinimumValue;
		double myMaximumValue;
		double myDefaultValue;
		bool myMinimumActive;
		bool myMaximumActive;
		bool myDefaultActive; 
	
		#endregion

		#region Properties

		/// <summary>
		/// Name of the validated property
		/// </summary>
		public string PropertyName
		{
			get { return myPropertyName; }
			set { myPropertyName = value; }
		}

		/// <summary>
		/// Lower bound of the allowed range
		/// </summary>
		public double MinimumValue
		{
			get { return myMinimumValue; }
			set { myMinimumValue = value; }
		}

		/// <summary>
		/// Upper bound of the allowed range
		/// </summary>
		public double MaximumValue
		{
			get { return myMaximumValue; }
			set { myMaximumValue = value; }
		}

		/// <summary>
		/// Default value of the property
		/// </summary>
		public double DefaultValue
		{
			get { return myDefaultValue; }
			set { myDefaultValue = value; }
		}

		/// <summary>
		/// Flag whether the lower bound is checked
		/// </summary>
		public bool MinimumActive
		{
			get { return myMinimumActive; }
			set { myMinimumActive = value; }
		}

		/// <summary>
		/// Flag whether the upper bound is checked
		/// </summary>
		public bool MaximumActive
		{
			get { return myMaximumActive; }
			set { myMaximumActive = value; }
		}

		/// <summary>
		/// Flag whether the default value is used
		/// </summary>
		public bool DefaultActive
		{
			get { return myDefaultActive; }
			set { myDefaultActive = value; }
		}

		#endregion
     
		#region Methods

		/// <summary>
		/// Performs a "soft" conversion of the given string to the corrcet output type.
		/// "Soft" means that if problems occur, an error message is put into the output parameter
		/// and a viable replacement value is generated. This method must be overwritten
		/// to convert a string to the desired object, must not throw exceptions, and always
		/// returns a valid object.
		/// </summary>
		/// <param name="theItem">A string to convert</param>
		/// <param name="theObjectInstance">The object instance to store the converted value in</param>
		/// <returns>A converted object of a type that corresponds with the given ToolValidator type</returns>
		public virtual object ValidatedConversion(string theItem, ToolTask theObjectInstance)
		{
			object result;
			string message = string.Empty;

			if (string.IsNullOrEmpty(theItem))
			{
				result = null;
				message = TranslationController.tr("No value was given - the value cannot be converted", this);
			}
			else
			{
	            // PropertyName must name a public property on the runtime type; it is looked up by
	            // reflection on each call.
	            PropertyInfo theProperty = theObjectInstance.GetType().GetProperty(PropertyName);
	            
				object value = theProperty.GetValue(theObjectInstance, null);
				// The current value of the property picks the parser, and on a failed parse it is
				// also the value kept.
				if (value is double)
	            {
	                result = ValidatedConversionDouble(theItem, (double)value, out message);
	            }
				else if (value is int)
				{
	                result = ValidatedConversionInt(theItem, (int)value, out message);
	            }
	            else
	            {
	            	// Properties that are neither double nor int yield null with no message, so no
	            	// event is raised for them.
	            	result = null;
	            }
			}
            // Raised on every path, but InvokeValidationMessage ignores an empty message, so a
            // clean conversion fires nothing.
            InvokeValidationMessage(message);
			return result;
		}
        /// <summary>
        /// Invokes the ValidationMessage event, adding an MsgEventArgs object that contains
        /// the string theMessageToInvoke.
        /// </summary>
        /// <param name="theMessageToInvoke">The message to put into the MsgEventArgs object</param>
        protected void InvokeValidationMessage( string theMessageToInvoke )
        {
        	// This must be done in two parts here - rather than in one statement - because between
        	// the null check and the actual calling of the delegate the InternalValidationMessage field
        	// could become null if all handlers are unsubscribed. Therefore, deal with the possibility
        	// that InternalValidationMessage becomes null here.
        	EventHandler<MsgEventArgs> localEvent = InternalValidationMessage;
            // An empty message means the value was accepted as typed, so only corrections and
            // failures reach subscribers.
            if ( localEvent != null && !string.IsNullOrEmpty( theMessageToInvoke ) )
            {
                localEvent( this, new MsgEventArgs( theMessageToInvoke ) );
            }
        }
	
		/// <summary>
		/// Validates a double.
		/// </summary>
		/// <param name="theItem">The string to convert</param>
		/// <param name="thePreviousValue">The previous value, if conversion fails</param>
		/// <returns>The double result</returns>
		protected double ValidatedConversionDouble(string theItem, double thePreviousValue, out string theMessage )
		{
			double returnValue;

            theMessage = "";

            // TryParse follows the current culture, so the decimal separator depends on the user's
            // regional settings.
            if (!double.TryParse(theItem, out returnValue))
            {
                returnValue = thePreviousValue;
                theMessage = TranslationController.tr("Unable to convert \"{0}\" to a valid internal type - using previous value \"{1}\"", this);
            }
            else if (MaximumActive && returnValue > MaximumValue)
            {
                // Out-of-range input is clamped to the bound it crossed rather than reverted, e.g.
                // 150 with an active maximum of 100 becomes 100.
                returnValue = MaximumValue;
                theMessage = generateOutOfRangeMessage();
            }
            else if (MinimumActive && returnValue < MinimumValue)
            {
                returnValue = MinimumValue;
                theMessage = generateOutOfRangeMessage();
            }
            else
            {
                // Repeats the blank set at the start so every branch assigns the out parameter on
                // its own.
                theMessage = string.Empty;
            }

			return returnValue;
		}

		/// <summary>
		/// Validates an integer.
		/// </summary>
		/// <param name="theItem">The item to convert</param>
		/// <param name="thePreviousValue">The previous value</param>
		/// <returns>Out message is cleared if everything is all right. If not, it is set</returns>
		protected int ValidatedConversionInt(string theItem, int thePreviousValue, out string theMessage)
		{
			int returnValue;

            theMessage = string.Empty;

            // Text with a fraction such as "2.5" fails int.TryParse and falls back to the previous
            // value instead of rounding.
            if (!int.TryParse(theItem, out returnValue))
            {
                returnValue = thePreviousValue;
                theMessage = TranslationController.tr("Unable to convert \"{0}\" to a valid internal type - using previous value \"{1}\"", this);
            }
            else if (MaximumActive && returnValue > MaximumValue)
            {
                // The cast truncates toward zero, e.g. a maximum of 4.7 clamps to 4.
                returnValue = (int)MaximumValue;
                theMessage = generateOutOfRangeMessage();
            }
            else if (MinimumActive && returnValue < MinimumValue)
            {
                // Truncation can put the result below the bound, e.g. a minimum of 2.5 clamps to
                // 2.
                returnValue = (int)MinimumValue;
                theMessage = generateOutOfRangeMessage();
            }
          
			return returnValue;
		}


		/// <summary>
		/// Generates a range problem message.
		/// </summary>
		/// <returns>returns a localized range problem message</returns>
		private string generateOutOfRangeMessage()
        {
			string temp;
			// Only reached after a bound was crossed, so at least one flag is set and the last
			// branch means just the minimum is active. Bounds print with three decimals, e.g. 0
			// and 100 as "0.000" and "100.000".
			if (MaximumActive && MinimumActive)
				temp = TranslationController.format("The value was out of its allowed range - the value will be automatically changed to be between {0:F3} and {1:F3}", this, new object[] { MinimumValue, MaximumValue });
			else if (MaximumActive)
				temp = TranslationController.format("The value was out of its allowed range - the value will be automatically changed to be smaller than {0:F3}", this, new object[] { MaximumValue });
			else
				temp = TranslationController.format("The value was out of its allowed range - the value will be automatically changed to be larger than {0:F3}", this, new object[] { MinimumValue });

			return temp;
		}


		#endregion

		#region Constructors

		/// <summary>
		/// Basic constructor.
		/// </summary>
		protected ToolValidator( )
		{
			// flag class as not supporting undo-operations
			IsUndoEnabled = false;
		}

		#endregion
	}
}
