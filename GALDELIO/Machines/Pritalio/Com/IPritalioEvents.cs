/*
 * Declares the COM event interface through which the machine side reports position, spindle
 * rotation, finished transactions, errors, dialogs, tool exchange, camera, cover, pressure and
 * machine info to COM clients.
 */
using System;
using System.Runtime.InteropServices;
using GALDELIO.Core.UtilityServices;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;

namespace GALDELIO.Machines.Pritalio.Com
{
    /// <summary>
    /// Being an IDispatch-only interface, sinks are called late-bound by the DispId numbers below,
    /// so renumbering or reusing an id would break existing handlers even if the method names stay.
    /// </summary>
    [ComVisible(true),
   Guid("95D99971-BC16-456d-A3AB-4CFF1FCECD42"),
   InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPritalioEvents
    {
        [DispId(1)]
        void PositionChangedEvent(double theX, double theY, double theZ);

        [DispId(2)]
        void MotorRotationChangedEvent(double theCurrentRotation);

        [DispId(3)]
        void TransactionFinishedEvent(uint theTransactionId);

        [DispId(4)]
        void ErrorOccuredEvent(int theEventType, int theErrorCode, int theShortErrorCode);

        [DispId(5)]
        void VacuumTimeExceededEvent(int theCurrentVacuumTime_s, int theMaxVacuumTime_s);

        [DispId(6)]
        void DialogClosedEvent(Dialogs theDialog, int theToolMightHaveChanged);

        [DispId(7)]
        void ToolExchangeNeededEvent(int theToolId, int theUseMillingWidthAdjustment);

        /// <summary>
        /// Message and time are passed by ref, so a handler may write new strings back into the
        /// caller's variables.
        /// </summary>
        [DispId(8)]
        void CameraInfoEvent(CameraInfoCodes theCameraInfo, 
                             InfoType        theType, 
                             int             theInfoCode, 
                             ref string      theMessage,
                             ref string      theInfoTime);

        [DispId(9)]
        void CoverEvent(CoverState theCurrentState);

        [DispId(10)]
        void PressureEvent(PressureState theCurrentState);

        [DispId(11)]
        void PritalioInfoEvent(PritalioInfoCodes thePritalioInfo,
                               InfoType          theType,
                               ref string        theMessage);
    }
}
