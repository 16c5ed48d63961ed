namespace GALDELIO.Pritalio.Machines.StateControlling.Messages
{


#region Using

using System.Runtime.InteropServices;
using System.Windows.Forms;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using System.Windows.Forms;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;

#endregion //Using

/// <summary>
/// Summary description for MessageWithReturnValuesArgs.
/// </summary>
[ComVisible(false)]
public class MessageWithReturnValuesArgs : MessageWithDataParent
	{
	#region Construction

    /// <summary>
    /// Marks how a receiver should treat the message; a new instance starts as Default.
    /// </summary>
    public enum Type
    {
        Default,
        /// <summary>
        /// Tags a message that belongs to a state transition rather than an ordinary call.
        /// </summary>
        StateTransition,
        AskForMountedDispenseTool,
        AskMachineforToolClass,
        CameraPicking,
        ComboboxConnectTo,
        ComboboxConnectToMultiple,
        ComboboxInsertToolAti,
        ConnectionFailed_AskHowToProceed,
        LEAVING,
        ToolParameterSetExchange
    }

    public MessageWithReturnValuesArgs(Control theControlToInvoke, InfoType theInfoType, MessageBoxButtons theButtonTypes, Type theType, params object[] theParameters)
        : base(theControlToInvoke, theInfoType, theButtonTypes, theParameters)
    {
        MessageType = theType;
    }
    
	#endregion //Construction

	#region public

	/// <summary>
	/// Gets or sets the return values.
	/// </summary>
	/// <value>The return values.</value>
	public object[] ReturnValues { get; set; }
	/// <summary>
	/// Gets or sets the type of the message.
	/// </summary>
	/// <value>The type of the message.</value>
	public Type MessageType { get; set; }

	#endregion //public

	#region internal

	#endregion //internal

	#region protected

	#endregion //protected

	#region private

	#endregion //private
	}
}
