using System;
using GALDELIO.Core.IContracts;

namespace GALDELIO.Core.UI.Common
{
    /// <summary>
    /// class to store the value parsed from the tool definition XML
    /// </summary>
    public class CommandGaldelio
    {
        /// <summary> the category of the tool </summary>
        private string myCategory = string.Empty;
        /// <summary> operationID, the ID used for the internal communication </summary>
        private string myOperationID = string.Empty;
        /// <summary> internal value of operationID </summary>
        private int myOperationIDValue = -1;
        /// <summary> the parameter for the operation ID </summary>
        private string myParameter = string.Empty;
        /// <summary> the binding definition of the tool <see cref="CommandBindingValue"/></summary>
        private string myCommandBinding = string.Empty;
        /// <summary> Internal value of the CommandBinding </summary>
        private CommandBinding myCommandBindingValue = GALDELIO.Core.IContracts.CommandBinding.KeepOriginal;
        /// <summary> Category value to be shown on UX </summary>
        public string Category { get { return this.myCategory; } }
        /// <summary> OperationId value </summary>
        public string OperationID { get { return this.myOperationID; } }
        /// <summary> internal representation of operationID </summary>
        public int OperationIDValue { get { return this.myOperationIDValue; } }
        /// <summary> The parameter for teh operationID </summary>
        public string Parameter { get { return this.myParameter; } }
        /// <summary> the binding definition of the tool </summary>
        public string CommandBinding { get { return this.myCommandBinding; } }
        /// <summary> CommandBindingValue <see cref="GALDELIO.Core.IContracts.CommandBinding"/></summary>
        public CommandBinding CommandBindingValue { get { return this.myCommandBindingValue; } }

        /// <summary>
        /// Creates a new instance of the <see cref="CommandGaldelio"/> class.
        /// </summary>
        /// <param name="theCategory">Category of the tool</param>
        /// <param name="theOperationID">internal id of the tool</param>
        /// <param name="theParameter">Parameter for the ID</param>
        /// <param name="theBinding">binding of the tool</param>
        public CommandGaldelio(string theCategory, string theOperationID, string theParameter, string theBinding)
        {
            // The raw strings are kept as given, and the typed values below are derived from them
            // once.
            this.myCategory = theCategory;
            this.myOperationID = theOperationID;
            this.myParameter = theParameter;
            this.myCommandBinding = theBinding;
            // When the ID is not an integer, TryParse sets the value to 0, not -1, so the -1 field
            // default is lost on every path through this constructor.
            int.TryParse(theOperationID, out this.myOperationIDValue);
            // Matching is case-sensitive, and a numeric string is also accepted. Null, empty or
            // unknown names throw, so a bad binding stops the command from being built.
            this.myCommandBindingValue = (CommandBinding)Enum.Parse(typeof(CommandBinding), theBinding);
        }
    }
}
