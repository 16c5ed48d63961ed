using GALDELIO.Core.Client.IContracts.Enumerations;

namespace GALDELIO.Core.Client.IContracts
{
    /// <summary>
    /// A dialog that a client registers under its dialog ID and shows or hides on request.
    /// </summary>
    public interface IClientView
    {
        Result ShowView();

        void HideView();
    }
}
