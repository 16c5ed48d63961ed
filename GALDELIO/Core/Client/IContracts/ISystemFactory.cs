namespace GALDELIO.Core.Client.IContracts
{
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using GALDELIO.Core.Client.IContracts.Enumerations;

    /// <summary>Interface to provide access to the system factory "GALDELIO.Core.Client.ClientEngine".</summary>
    [ComVisible(false)]
    public interface ISystemFactory
    {
        /// <summary>The get available systems.</summary>
        /// <param name="theSystemList">The system list.</param>
        /// <returns>The <see cref="Result"/>.</returns>
        Result GetAvailableSystems(out IList<SystemCollection> theSystemList);

        /// <summary>The create system.</summary>
        /// <param name="theSystemType">The system type.</param>
        /// <param name="theIndex">The index.</param>
        /// <param name="theSystem">The system.</param>
        /// <returns>The <see cref="Result"/>.</returns>
        Result CreateSystem(SystemCollection theSystemType, int theIndex, out object theSystem);
    }
}
