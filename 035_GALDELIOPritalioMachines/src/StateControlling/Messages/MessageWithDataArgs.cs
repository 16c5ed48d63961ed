using System.Runtime.InteropServices;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Communication;
namespace GALDELIO.Pritalio.Machines.StateControlling.Messages
{
	[ComVisible(false)]
	public class MessageWithDataArgs : MessageWithDataParent
	{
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
