using System;
using System.Collections.Generic;
using System.Reflection;
using GALDELIO.Core.Utility.EventArgs;

namespace GALDELIO.Core.ToolLibrary
{
    /// <summary>
    /// Holds the validators of the product catalog, one per tool task property, and forwards their
    /// messages.
    /// </summary>
    internal class ToolValidatorController
    {
        private static readonly ToolValidatorController myInstance = new ToolValidatorController();

        private readonly Dictionary<string, ToolValidator> myValidators = new Dictionary<string, ToolValidator>();

        public event EventHandler<MsgEventArgs> ValidationMessage;

        public static ToolValidatorController Instance
        {
            get { return myInstance; }
        }

        public void Clear()
        {
            foreach (ToolValidator aValidator in myValidators.Values)
                aValidator.InternalValidationMessage -= onValidationMessage;
            myValidators.Clear();
        }

        public void RegisterToolValidator(ToolValidator theValidator)
        {
            if (theValidator == null || string.IsNullOrEmpty(theValidator.PropertyName)) return;
            ToolValidator aOld;
            if (myValidators.TryGetValue(theValidator.PropertyName, out aOld))
                aOld.InternalValidationMessage -= onValidationMessage;
            myValidators[theValidator.PropertyName] = theValidator;
            theValidator.InternalValidationMessage += onValidationMessage;
        }

        public ToolValidator FindToolValidator(string thePropertyName)
        {
            ToolValidator aValidator;
            return thePropertyName != null && myValidators.TryGetValue(thePropertyName, out aValidator) ? aValidator : null;
        }

        /// <summary>
        /// Sets each property that has an active default value to that default.
        /// </summary>
        public void InitializeDefaultTool(ref ToolTask theToolTask)
        {
            if (theToolTask == null) return;
            foreach (ToolValidator aValidator in myValidators.Values)
            {
                if (!aValidator.DefaultActive) continue;
                PropertyInfo aProperty = theToolTask.GetType().GetProperty(aValidator.PropertyName);
                if (aProperty == null || !aProperty.CanWrite) continue;
                if (aProperty.PropertyType == typeof(double))
                    aProperty.SetValue(theToolTask, aValidator.DefaultValue, null);
                else if (aProperty.PropertyType == typeof(int))
                    aProperty.SetValue(theToolTask, (int)aValidator.DefaultValue, null);
            }
        }

        private void onValidationMessage(object theSender, MsgEventArgs theArgs)
        {
            if (ValidationMessage != null) ValidationMessage(theSender, theArgs);
        }
    }
}
