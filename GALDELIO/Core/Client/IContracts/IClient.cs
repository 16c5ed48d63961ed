using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.ID;
using GALDELIO.Core.Client.IContracts.Enumerations.State;

namespace GALDELIO.Core.Client.IContracts
{
    /// <summary>
    /// Interface of a GALDELIO client: its life cycle, version, user level and settings.
    /// </summary>
    public interface IClient
    {
        Result ExitClient();

        Result GetClientStatus(out int theStatus, out string theStatusText);

        Result GetUserLevel(out UserLevel theUserLevel);

        Result GetVersion(SubVersion theSubVersion, out string theVersion);

        Result InitClient(ClientInitParameter theInitParameter);

        Result LoadClientSettings(string theConfigFile);

        Result SaveClientSettings(string theConfigFile);

        Result SetUserLevel(UserLevel theUserLevel);

        Result ShowDialog(DialogID theDialogID, DialogState theDialogState);
    }
}
