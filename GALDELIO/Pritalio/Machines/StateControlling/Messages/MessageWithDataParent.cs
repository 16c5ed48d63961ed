/*
 * Message arguments that carry an arbitrary list of extra values along with the control to invoke
 * on, the info type and the button set. The same control is passed to both of the base
 * constructor's control parameters.
 */
using System.Windows.Forms;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Communication;

namespace GALDELIO.Pritalio.Machines.StateControlling.Messages
{
#region Using

#endregion //Using

public class MessageWithDataParent : MessageArgsBase
	{
	#region Construction

	/// <summary>
	/// Because of params, a call with no extra values gives an empty Parameters array; only an
	/// explicit null gives null.
	/// </summary>
	public MessageWithDataParent(Control theControlToInvoke, InfoType theInfoType, MessageBoxButtons theButtonTypes, params object[] theParameters)
		: base(theControlToInvoke, theControlToInvoke, theInfoType, theButtonTypes)
	{
		Parameters = theParameters;
	}

	#endregion //Construction

	#region public

	public object[] Parameters { get; set; }
	#endregion //public

	#region internal

	#endregion //internal

	#region protected

	protected MessageWithDataType m_MessageType;

	#endregion //protected

	#region private

	#endregion //private
	}
}
