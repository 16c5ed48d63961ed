namespace GALDELIO.Core.Client.IContracts
{
    using System.Runtime.InteropServices;
    using GALDELIO.Core.Client.IContracts.Enumerations;

    /// <summary>Interface to persist and read settings (e.g. to or from xml-files) "GALDELIO.Core.Client.ClientEngine" </summary>
    [ComVisible(false)]
    public interface ISettingsPersist
    {
        /// <summary>The save client settings.</summary>
        /// <param name="theConfigFile">The config file.</param>
        /// <returns>The <see cref="Result"/>.</returns>
        Result SaveClientSettings(string theConfigFile);

        /// <summary>The init client.</summary>
        /// <param name="theInitParameter">The init parameter.</param>
        /// <returns>The <see cref="Result"/>.</returns>
        Result InitClient(ClientInitParameter theInitParameter);

        /// <summary>The load client settings.</summary>
        /// <param name="theConfigFile">The config file.</param>
        /// <returns>The <see cref="Result"/>.</returns>
        Result LoadClientSettings(string theConfigFile);
    }
}
