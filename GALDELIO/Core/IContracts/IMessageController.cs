using System.Runtime.InteropServices;

namespace GALDELIO.Core.IContracts
{
    /// <summary>
    /// Collects the messages of the program.
    /// </summary>
    [ComVisible(false)]
    public interface IMessageController
    {
        void AddMessage(MSG_TYPE theType, string theMessage);
        void AddMessage(MSG_TYPE theType, string theMessage, object theMessageParameter);
        void AddMessage(MSG_TYPE theType, string theMessage, object theMessageParameter, object theOperationParametersContainer);
        string GetMessagesAsText(MessageScope theScope);
        void Clear();
    }
}
