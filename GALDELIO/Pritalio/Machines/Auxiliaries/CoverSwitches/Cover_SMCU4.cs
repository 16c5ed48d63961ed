using System;
using System.Runtime.InteropServices;
using GALDELIO.CPro2DBase.Machines.Controller;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.MotionIO.Enumerations;
using GALDELIO.CPro2DBase.Machines;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.StatusLightControlling;
using System.Windows.Forms;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.Client;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.Machine.DeviceInfoControlling;
using GALDELIO.Core.Utility;
using Result = GALDELIO.Core.Client.IContracts.Enumerations.Result;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.CoverSwitches;
using GALDELIO.Core.MotionIO;
using Laser;

namespace GALDELIO.Pritalio.Machines.Auxiliaries.CoverSwitches
{
    /// <summary>
    /// This class (compare 2DBaseLibrary manual!) controls the cover of SMCU4 machines.
    /// </summary>
    [ComVisible(false)]
    public partial class Cover_SMCU4 : Cover
    {
        protected static int m_CoverPort;
        protected static int m_PressurePort;
        protected static int m_FastStopEventId;
        protected static string m_FirmwareForDiversifiedFastStop;
        protected static string m_DeactivateFastStop;
        protected static string m_ActivateEventOnOpening;
        protected static string m_EventOnOpeningAndClosing;
        protected static string m_ActivateEventOnLowPressure;
        protected static string m_EventChangingPressure;
        protected static string m_ActivateFastStop;
        protected static string m_NoEvent;
        protected static string m_FastStopOpening_EventClosing;
        protected static string m_FastStopLowPressure_EventNormal;

        /// <summary>With an extension board the pressure input is port 442, with the opposite polarity.</summary>
        private bool m_HasExtensionBoard;

        public Cover_SMCU4( PritalioController thePritalio, bool isPressureControlNecessary, bool hasExtensionBoard )
            : base( thePritalio )
        {
            m_IsPressureControlNecessary = isPressureControlNecessary;
            m_HasExtensionBoard = hasExtensionBoard;
        }

        #region Public Constructor

        /// <summary>
        /// Public constructor of class 'Cover_SMCU4'.
        /// </summary>
        /// <param name="thePritalio">The second generation Pritalio machine instance, which holds this cover instance.</param>
        /// <param name="isPressureControlNecessary">Knowing that the second generation Pritalios are calling hardware events, which are based on pressure events, this status is a must!</param>
        public Cover_SMCU4( PritalioController thePritalio, bool isPressureControlNecessary )
            : this( thePritalio, isPressureControlNecessary, false )
        {
        }

        #endregion Public Constructor

        #region Public Properties
        /// <summary>
        /// Gets a value indicating whether the instance of the cover class really represents a cover.
        /// </summary>
        public override bool IsRealCover
        {
            get
            {
                // Always true, so this class always counts as a real cover.
                return true;
            }
        }
        #endregion Public Properties

        #region Public Methods

        #region public GALDELIO.Core.Client.IContracts.Enumerations.Result SwitchCoverControl(bool isControlled)
        /// <summary>
        /// Switchs the cover in general controlling mode.
        /// </summary>
        /// <param name="isControlled">Indicates if control is on or off.</param>
        /// <returns>The result of this operation.</returns>
        public override Result SwitchCoverControl( bool isControlled )
        {
            // Every hardware operation in this class first checks the connection and reports a
            // board error when it is down. No command is sent in that case.
            if( this.m_Pritalio.IsConnected == false )
            {
                return Result.SMALL_UNITED_MOTIONIO_BOARD_ERROR;
            }

            string command;
            Result commandResult;
            if( isControlled == true )
            {
                // Nothing to do, if the cover is already controlled and its state is known.
                if( (m_IsCoverControlled == true) && (m_CoverState != CoverState.Unknown) )
                {
                    return Result.NO_ERROR;
                }

                // Getting the cover state only takes effect, if cover control is activated.
                command = string.Format( "{0} {1}", m_CoverPort, m_EventOnOpeningAndClosing );
                // Each command is the port index followed by the command text, for example "5 "
                // plus m_EventOnOpeningAndClosing for the cover. Only results below NO_ERROR count
                // as failures, so non-negative warnings are accepted.
                commandResult = this.m_Pritalio.MotionIO.PutScriptCommand( command );
                if( commandResult < Result.NO_ERROR )
                {
                    return Result.COVER_SWITCHING_FAILED;
                }

                // Getting the pressure state only takes effect, if pressure control is necessary.
                if( this.m_IsPressureControlNecessary == true )
                {
                    command = string.Format( "{0} {1}", m_PressurePort, m_EventChangingPressure );
                    commandResult = this.m_Pritalio.MotionIO.PutScriptCommand( command );
                    if( commandResult < Result.NO_ERROR )
                    {
                        return Result.COVER_SWITCHING_FAILED;
                    }
                }
            }
            else
            {
                // Turn off the event capturing
                command = string.Format( "{0} {1}", m_CoverPort, m_NoEvent );
                commandResult = this.m_Pritalio.MotionIO.PutScriptCommand( command );
                if( commandResult < Result.NO_ERROR )
                {
                    return Result.COVER_SWITCHING_FAILED;
                }

                // The pressure port is only reconfigured when pressure control is necessary. This
                // mirrors the activation branch so the two ports stay in step.
                if( this.m_IsPressureControlNecessary == true )
                {
                    command = string.Format( "{0} {1}", m_PressurePort, m_NoEvent );
                    commandResult = this.m_Pritalio.MotionIO.PutScriptCommand( command );
                    if( commandResult < Result.NO_ERROR )
                    {
                        return Result.COVER_SWITCHING_FAILED;
                    }
                }
            }

            // Activate/Deactivate the cover control.
            m_IsCoverControlled = isControlled;

            return Result.NO_ERROR;
        }

        #endregion public GALDELIO.Core.Client.IContracts.Enumerations.Result SwitchCoverControl(bool isControlled)

        #endregion Public Methods

        #region Protected Methods

        #region protected override GALDELIO.Core.Client.IContracts.Enumerations.Result executeGetCoverState( ref bool isCoverOpen )
        /// <summary>
        /// Queries the cover state.
        /// </summary>
        /// <param name="isCoverOpen">A boolean value, which indicates whether the cover is open or not.</param>
        /// <returns>The result of this operation.</returns>
        protected override GALDELIO.Core.Client.IContracts.Enumerations.Result executeGetCoverState( ref bool isCoverOpen )
        {
            int isHighValue;

            if( this.m_Pritalio.IsConnected == false )
            {
                return Result.SMALL_UNITED_MOTIONIO_BOARD_ERROR;
            }

            // Start pessimistic: every early return after this point leaves the cover reported as
            // open. The connection check above returns before this, so there the caller's value is
            // left unchanged.
            isCoverOpen = true;
            // The wait of 5.0 is set before the port read and reset to 0.0 afterwards. It applies
            // only to this query. The reset is skipped when the read fails and the method returns
            // early.
            this.m_Pritalio.MotionIO.TimeToWait( 5.0 );

            // The cover input is addressed as 410 plus the cover port index. With m_CoverPort = 5
            // this is 415. If 415 is not a member of DigitalPorts, the state is reported as not
            // available and nothing is read.
            int portNumber = 410 + m_CoverPort;
            if( Enum.IsDefined( typeof( GALDELIO.Core.MotionIO.Enumerations.MotionIOConstants.DigitalPorts ), portNumber ) == false )
            {
                return Result.COVER_STATE_NOT_AVAILABLE;
            }
            GALDELIO.Core.MotionIO.Enumerations.MotionIOConstants.DigitalPorts digitalPort = (GALDELIO.Core.MotionIO.Enumerations.MotionIOConstants.DigitalPorts)Enum.ToObject( typeof( GALDELIO.Core.MotionIO.Enumerations.MotionIOConstants.DigitalPorts ), portNumber );

            // Ask for state port, which indicates, if the cover is closed or not
            Result commandResult = this.m_Pritalio.GetIOPort( digitalPort, out isHighValue );
            if( commandResult != Result.NO_ERROR )
            {
                return commandResult;
            }

            this.m_Pritalio.MotionIO.TimeToWait( 0.0 );

            // Only 0 and 1 are valid switch levels. Any other value throws instead of returning a
            // Result, so callers get an exception rather than an error code.
            if( (isHighValue != 0) && (isHighValue != 1) )
            {
                throw new System.ArgumentException( "Invalid switch value: <" + isHighValue.ToString() );
            }

            // A low level (0) means the cover is open and a high level (1) means it is closed. An
            // open cover also sets the status light to blinking green.
            isCoverOpen = isHighValue == 0;
            if( isCoverOpen )
            {
                this.m_Pritalio.StatusLight.CurrentLEDStatus = LEDStatus.GreenBlink;
            }

            return Result.NO_ERROR;
        }

        #endregion protected override GALDELIO.Core.Client.IContracts.Enumerations.Result executeGetCoverState( ref bool isCoverOpen )

        #region protected override GALDELIO.Core.Client.IContracts.Enumerations.Result executeGetPressureState( ref bool isPressureOK )
        /// <summary>
        /// Queries the pressure state.
        /// </summary>
        /// <param name="isPressureOK">A boolean value, which indicates whether the pressure is good or not.</param>
        /// <returns>The result of this operation.</returns>
        protected override GALDELIO.Core.Client.IContracts.Enumerations.Result executeGetPressureState( ref bool isPressureOK )
        {
            if( this.m_Pritalio.IsConnected == false )
            {
                return Result.SMALL_UNITED_MOTIONIO_BOARD_ERROR;
            }
            // Without pressure control, pressure always counts as OK. No port is read and no
            // PressureStateChanged notification is raised.
            if( this.m_IsPressureControlNecessary == false )
            {
                // If pressure control is not necessary do not care about pressure state.
                isPressureOK = true;
                return Result.NO_ERROR;
            }

            int isHighD01;
            this.m_Pritalio.MotionIO.TimeToWait( 5.0 );

            GALDELIO.Core.MotionIO.Enumerations.MotionIOConstants.DigitalPorts digitalPort;
            // With an extension board the pressure input is fixed at port 442. Without one it is
            // 410 plus the pressure port, which is 416 for m_PressurePort = 6.
            if( m_HasExtensionBoard == true )
            {
                digitalPort = (GALDELIO.Core.MotionIO.Enumerations.MotionIOConstants.DigitalPorts)Enum.ToObject( typeof( GALDELIO.Core.MotionIO.Enumerations.MotionIOConstants.DigitalPorts ), 442 );
            }
            else
            {
                int portNumber = 410 + m_PressurePort;
                if( Enum.IsDefined( typeof( GALDELIO.Core.MotionIO.Enumerations.MotionIOConstants.DigitalPorts ), portNumber ) == false )
                {
                    return Result.COVER_STATE_NOT_AVAILABLE;
                }
                digitalPort = (GALDELIO.Core.MotionIO.Enumerations.MotionIOConstants.DigitalPorts)Enum.ToObject( typeof( GALDELIO.Core.MotionIO.Enumerations.MotionIOConstants.DigitalPorts ), portNumber );
            }

            Result commandResult = this.m_Pritalio.GetIOPort( digitalPort, out isHighD01 );
            // A failed read is reported as a cover switching failure, not passed on. The cover
            // query above passes its read error through unchanged.
            if( commandResult != Result.NO_ERROR )
            {
                return Result.COVER_SWITCHING_FAILED;
            }

            this.m_Pritalio.MotionIO.TimeToWait( 0.0 );

            // The two boards have opposite polarity. On the extension board a high level (1) means
            // pressure is OK. On the base board a low level (0) means pressure is OK.
            if( m_HasExtensionBoard == true )
            {
                isPressureOK = isHighD01 == 1;
            }
            else
            {
                isPressureOK = isHighD01 == 0;
            }

            // Every successful query raises PressureStateChanged, even if the state has not
            // changed since the last read.
            if( isPressureOK )
            {
                PressureStateChanged( PressureState.OK );
            }
            else
            {
                PressureStateChanged( PressureState.LOW );
            }

            return Result.NO_ERROR;
        }

        #endregion protected override GALDELIO.Core.Client.IContracts.Enumerations.Result executeGetPressureState( ref bool isPressureOK )

        #region protected override GALDELIO.Core.Client.IContracts.Enumerations.Result executeSwitchFastStop( bool theFastStopActive )
        /// <summary>
        /// Switches the fast stop of the specific cover.
        /// </summary>
        /// <param name="theFastStopActive">Specify if the fast stop should be active (true) or deactivated (false) by this cover</param>
        /// <returns>The result of this operation.</returns>
        protected override GALDELIO.Core.Client.IContracts.Enumerations.Result executeSwitchFastStop( bool theFastStopActive )
        {
            if( this.m_Pritalio.IsConnected == false )
            {
                return Result.SMALL_UNITED_MOTIONIO_BOARD_ERROR;
            }

            if( theFastStopActive == false )
            {
                // Cover event control is switched on before the fast stop is cleared.
                this.SwitchCoverControl( true );

                // Nothing to do, if the fast stop is already inactive and the cover state is known.
                if( (this.m_IsFastStopActive == false) && (m_CoverState != CoverState.Unknown) )
                {
                    return Result.NO_ERROR;
                }

                // Deactivate the fast stop events on the ports
                string command = string.Format( "{0} {1}", m_CoverPort, m_DeactivateFastStop );
                Result commandResult = this.m_Pritalio.MotionIO.PutScriptCommand( command );
                if( commandResult < Result.NO_ERROR )
                {
                    return Result.COVER_SWITCHING_FAILED;
                }

                if( m_IsPressureControlNecessary == true )
                {
                    command = string.Format( "{0} {1}", m_PressurePort, m_DeactivateFastStop );
                    commandResult = this.m_Pritalio.MotionIO.PutScriptCommand( command );
                    if( commandResult < Result.NO_ERROR )
                    {
                        return Result.COVER_SWITCHING_FAILED;
                    }
                }
            }
            else
            {
                // There are two techniques (depending on the firmware) to perform a Fast Stop.

                // We activate the fast stop event only if is necessary. This method can perform better than the old one.
                bool isNewer;
                // The newer activation is used only when the firmware check itself succeeds and
                // reports a firmware newer than m_FirmwareForDiversifiedFastStop. A failed check
                // falls back to the older activation.
                Result performCheck = m_Pritalio.DeviceInfo.CheckFirmwareNewerThan( m_FirmwareForDiversifiedFastStop, out isNewer );
                Result eventCommandResult;
                if( (performCheck == Result.NO_ERROR) && (isNewer == true) )
                {
                    // Use the diversified Fast Stop activation.
                    eventCommandResult = activateDiversifiedFastStop();
                }
                else
                {
                    // Use the old activation.
                    eventCommandResult = activateOlderFastStop();
                }
                // Any activation failure returns before the machine is synchronized. In that case
                // m_IsFastStopActive keeps its old value.
                if( eventCommandResult != Result.NO_ERROR )
                {
                    return eventCommandResult;
                }
            }

            // The axises may have been moved by turning back the cover. Therefore the axises have to be referenced.
            Result deviceResult = this.m_Pritalio.SynchronizeMachine( -1, 2000 );
            if( deviceResult != Result.NO_ERROR )
            {
                return deviceResult;
            }

            // Set fast stop in base.
            this.m_IsFastStopActive = theFastStopActive;

            return Result.NO_ERROR;
        }
        #endregion protected override GALDELIO.Core.Client.IContracts.Enumerations.Result executeSwitchFastStop( bool theFastStopActive )

        #region private GALDELIO.Core.Client.IContracts.Enumerations.Result activateOlderFastStop()
        /// <summary>
        /// Activate that type of fast stop, that performs in the older firmware versions.
        /// </summary>
        /// <returns>The result of this operation.</returns>
        private Result activateOlderFastStop()
        {
            // Configure the events on the ports.
            string command = string.Format( "{0} {1}", m_CoverPort, m_ActivateEventOnOpening );
            Result commandResult = this.m_Pritalio.MotionIO.PutScriptCommand( command );
            if( commandResult < Result.NO_ERROR )
            {
                return Result.COVER_SWITCHING_FAILED;
            }

            // If this second command fails, the opening event configured just before stays active.
            command = string.Format( "{0} {1}", m_CoverPort, m_ActivateFastStop );
            commandResult = this.m_Pritalio.MotionIO.PutScriptCommand( command );
            if( commandResult < Result.NO_ERROR )
            {
                return Result.COVER_SWITCHING_FAILED;
            }

            if( m_IsPressureControlNecessary == true )
            {
                command = string.Format( "{0} {1}", m_PressurePort, m_ActivateEventOnLowPressure );
                commandResult = this.m_Pritalio.MotionIO.PutScriptCommand( command );
                if( commandResult < Result.NO_ERROR )
                {
                    return Result.COVER_SWITCHING_FAILED;
                }

                command = string.Format( "{0} {1}", m_PressurePort, m_ActivateFastStop );
                commandResult = this.m_Pritalio.MotionIO.PutScriptCommand( command );
                if( commandResult < Result.NO_ERROR )
                {
                    return Result.COVER_SWITCHING_FAILED;
                }
            }

            return Result.NO_ERROR;
        }

        #endregion private GALDELIO.Core.Client.IContracts.Enumerations.Result activateOlderFastStop()

        #region private GALDELIO.Core.Client.IContracts.Enumerations.Result activateDiversifiedFastStop()
        /// <summary>
        /// Activate that type of fast stop that activates only necessary events.
        /// </summary>
        /// <returns>The result of this operation</returns>
        private Result activateDiversifiedFastStop()
        {
            // Cover event control must be active before the combined commands are sent. A failure
            // here is returned unchanged rather than mapped to COVER_SWITCHING_FAILED.
            Result commandResult = this.SwitchCoverControl( true );
            if( commandResult != Result.NO_ERROR )
            {
                return commandResult;
            }

            // A single command per port sets both the hardware stop and the event. On the cover
            // port, opening triggers the hardware stop and closing raises an event.
            string command = string.Format( "{0} {1}", m_CoverPort, m_FastStopOpening_EventClosing );
            commandResult = this.m_Pritalio.MotionIO.PutScriptCommand( command );
            if( commandResult < Result.NO_ERROR )
            {
                return Result.COVER_SWITCHING_FAILED;
            }

            if( this.m_IsPressureControlNecessary == true )
            {
                // On the pressure port, low pressure triggers the normal hardware stop together
                // with its event.
                command = string.Format( "{0} {1}", m_PressurePort, m_FastStopLowPressure_EventNormal );
                commandResult = this.m_Pritalio.MotionIO.PutScriptCommand( command );
                if( commandResult < Result.NO_ERROR )
                {
                    return Result.COVER_SWITCHING_FAILED;
                }
            }

            return Result.NO_ERROR;
        }

        #endregion private GALDELIO.Core.Client.IContracts.Enumerations.Result activateDiversifiedFastStop()

        #region Static constructor
        /// <summary>
        /// Internal static constructor.
        /// </summary>
        static Cover_SMCU4()
        {
            // Port indices are offsets into the digital port range that starts at 410. They are
            // shared by every instance because they are static.
            m_CoverPort                      = 5;
            m_PressurePort                   = 6;
            // Firmware versions newer than this string use the diversified fast stop.
            m_FirmwareForDiversifiedFastStop = "2.14.04";

            // These command texts are appended after the port index by string.Format in the
            // methods above.
            m_DeactivateFastStop                   = @"gpio clearevent";
            m_ActivateEventOnOpening               = @"gpio onopening";
            m_EventOnOpeningAndClosing             = @"gpio onopeningandclosing";
            m_ActivateEventOnLowPressure           = @"gpio onlowpressure";
            m_EventChangingPressure                = @"gpio onchangingpressure";
            m_ActivateFastStop                     = @"stop fast";
            m_NoEvent                              = "noevent";
            m_FastStopEventId                      = 3;
            m_FastStopOpening_EventClosing         = "eventclosingwithopeninghardwarestop";
            m_FastStopLowPressure_EventNormal      = "eventonlowpressurewithnormalhardwarestop";

        }
        #endregion Static constructor

        #endregion Protected Methods
    }
}
