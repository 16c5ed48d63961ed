/*
 * Declares the contract of a fault monitor that extends IClient: every member returns a Result,
 * and any value read back reaches the caller through a ref parameter. A fault is addressed by
 * client ID, unit ID, info type, fault time string and a Result used as its fault code. Accept,
 * hide and remove each come in single, by-code, selected and all forms, and send-info has by-code,
 * selected and all forms.
 */
namespace GALDELIO.Core.FaultMonitor
{
    using System;
    using GALDELIO.Core.Client;
    using GALDELIO.Core.Client.IContracts;
    using GALDELIO.Core.Client.IContracts.Enumerations;

    public interface IFaultMonitor : IClient
    {
        #region IClient members

        /// <summary>
        /// Re-declares IClient members; C# requires each ref argument to be definitely assigned
        /// before the call, so callers pass an initialised variable.
        /// </summary>
        Result GetDatabaseID(ref string theDatabaseID);
        Result GetLanguage(ref long theLanguageID);
        /// <summary>
        /// theParam is passed by ref, so an implementation may replace the array the caller holds.
        /// </summary>
        Result InitClient(long theModuleID, long theLanguageID, long theUserLevel, string theConfigFile, ref long[] theParam);
        Result SetLanguage(long theLanguageID);

        #endregion

        #region own interface members

        Result Accept(long theClientID, long theUnitID, GALDELIO.Core.Client.IContracts.Enumerations.Type.InfoType theFaultType, string theFaultTime, Result theFaultCode);
        Result AcceptAll();
        Result AcceptByFaultCode(string theFaultTime, Result theFaultCode);
        Result AcceptSelected();
        /// <summary>
        /// Takes a full fault record, including accepted flag, accept time and visibility.
        /// </summary>
        Result Add(long theClientID, string theClientDescription, long theUnitID, string theUnitDescription, long theFaultID, GALDELIO.Core.Client.IContracts.Enumerations.Type.InfoType theFaultType, string theFaultTime, Result theFaultCode, string theFaultDescription, bool theIsAccepted, string theAcceptTime, bool theIsVisible);
        Result ClearArchive();
        Result GetAutoArchive(ref GALDELIO.Core.Client.IContracts.Enumerations.State.GeneralState theState);
        Result GetTimeUntilRetire(ref long theTimeDays);
        /// <summary>
        /// The two flags narrow the count, which is returned through theCount.
        /// </summary>
        Result GetTypeCount(GALDELIO.Core.Client.IContracts.Enumerations.Type.InfoType theFaultType, bool theVisibleOnly, bool theNotAcceptedOnly, ref long theCount);
        Result Hide(long theClientID, long theUnitID, GALDELIO.Core.Client.IContracts.Enumerations.Type.InfoType theFaultType, string theFaultTime, Result theFaultCode);
        Result HideAll();
        Result HideByFaultCode(string theFaultTime, Result theFaultCode);
        Result HideSelected();
        Result IsExisting(long theClientID, long theUnitID, GALDELIO.Core.Client.IContracts.Enumerations.Type.InfoType theFaultType, Result theFaultCode, bool theVisibleOnly, bool theNotAcceptedOnly, ref long theState);
        Result Remove(long theClientID, long theUnitID, GALDELIO.Core.Client.IContracts.Enumerations.Type.InfoType theFaultType, string theFaultTime, Result theFaultCode);
        Result RemoveAll();
        Result RemoveByFaultCode(string theFaultTime, Result theFaultCode);
        Result RemoveSelected();
        Result ResetAll();
        Result SelectFirst();
        Result SelectLast();
        Result SelectNext();
        Result SelectPrevious();
        Result SendInfoForAllFaults();
        Result SendInfoByFaultCode(string theFaultTime, Result theFaultCode);
        Result SendInfoForSelectedFaults();
        /// <summary>
        /// Takes a bool, while GetAutoArchive reports a GeneralState.
        /// </summary>
        Result SetAutoArchive(bool theState);
        Result SetDatabaseID(string theDatabaseID);
        /// <summary>
        /// Measured in days, like GetTimeUntilRetire.
        /// </summary>
        Result SetTimeUntilRetire(long theTimeDays);
        Result UpdateView(long theState);

        #endregion
    }
}
