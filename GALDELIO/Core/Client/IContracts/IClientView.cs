using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.State;

namespace GALDELIO.Core.Client.IContracts
{
    /// <summary>
    /// A dialog that a client registers under its dialog ID and shows or hides on request.
    /// </summary>
    public interface IClientView
    {
        DialogState State { get; }

        Result ShowView();

        void HideView();
    }
}
