/*
 * Pairs a message type with the invoking control, info type, buttons and parameters handled by the
 * base message class, and lets callers read or replace that type afterwards.
 */
using System.Runtime.InteropServices;
using System.Windows.Forms;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Communication;
namespace GALDELIO.Pritalio.Machines.StateControlling.Messages
{
	[ComVisible(false)]
	public class MessageWithDataArgs : MessageWithDataParent
	{
		public MessageWithDataArgs(Control theControlToInvoke, InfoType theInfoType, MessageBoxButtons theButtonTypes, MessageWithDataType theType, params object[] theParameters)
			: base(theControlToInvoke, theInfoType, theButtonTypes, theParameters)
		{
			// Set only after the base constructor has run, so the base class never receives the
			// type.
			m_MessageType = theType;
		}

		/// <summary>
		/// Exposes the message type stored in the inherited field m_MessageType.
		/// </summary>
		public MessageWithDataType MessageType
		{
			get
			{
				return m_MessageType;
			}
			set
			{
				m_MessageType = value;
			}
		}
	}
}
