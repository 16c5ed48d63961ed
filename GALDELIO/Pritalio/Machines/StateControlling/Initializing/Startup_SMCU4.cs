/*
 * Startup_SMCU4 fills in the startup steps of Startup for one controller variant, and most of its
 * branches depend on whether the machine has an automatic tool exchange. With tool exchange, Y is
 * referenced before X, Y is parked at 12000 after the X reference, and the startup-done position
 * is the pause position; PW104 also uses the pause position. Other machines go to (0.5, 0.5) and
 * then to (0, 0). Before clamping, a closed clamp in the magazine is put into its safe state, and
 * a tool flagged for safe switching off is removed. Movements cast m_Pritalio to Machine2D, and a
 * failing Result ends the step early.
 */
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Core.Client.IContracts.Enumerations.ID;
using GALDELIO.Core.Device.SyreDex;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.StatusLightControlling;
using GALDELIO.Pritalio.Machines.ToolControlling;
using GALDELIO.Pritalio.Machines.Auxiliaries.ToolClampControllers;
using GALDELIO.Pritalio.Machines.Auxiliaries.SpindleMotor;
using GALDELIO.Pritalio.Machines.SettingsManagement;
using GALDELIO.Core.Client.IContracts.Enumerations.Mode;

namespace GALDELIO.Pritalio.Machines.StateControlling.Initializing
{
        public class Startup_SMCU4 : Startup
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] public Startup_SMCU4(PritalioController thePritalio) : base(thePritalio) { }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] protected override Result moveToSafePositionAfterReferenceX()
            {
                Result theResult = default(Result);
                // Without auto tool exchange, nothing moves and OK is returned. Otherwise the Y
                // move is followed by SynchronizeMachine, and the first failing Result is returned
                // as it is.
                if ((m_Pritalio.HasAutoToolExchange == true))
                {
                    theResult = ((GALDELIO.CPro2DBase.Machines.Controller.Machine2D)m_Pritalio).MotionIO.MoveAxisAbsolute(AxisID.Y, 12000);
                    if ((theResult != Result.OK)) { return theResult; }//check result
                    theResult = ((GALDELIO.CPro2DBase.Machines.Controller.Machine2D)m_Pritalio).SynchronizeMachine();
                    if ((theResult != Result.OK)) { return theResult; }//check result
                }
                return Result.OK;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] public override Result MoveToStartupDonePosition()
            {
                Result theResult = default(Result);
                // PW104 takes the pause position even without auto tool exchange.
                if ((m_Pritalio.HasAutoToolExchange == true) || (m_Pritalio.MachineType == PritalioTypes.PW104))
                {
                    theResult = ((GALDELIO.CPro2DBase.Machines.Controller.Machine2D)m_Pritalio).Movement.MoveToPause();
                }
                else
                {
                    // The move to (0, 0) only happens if the move to (0.5, 0.5) returned OK.
                    // Whichever move ran last supplies the returned Result.
                    theResult = ((GALDELIO.CPro2DBase.Machines.Controller.Machine2D)m_Pritalio).Movement.MoveAbs(0.5, 0.5);
                    if ((theResult == Result.OK))
                    {
                        theResult = ((GALDELIO.CPro2DBase.Machines.Controller.Machine2D)m_Pritalio).Movement.MoveAbs(0, 0);
                    }
                }
                return theResult;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] protected override void enterSafeStateForClamp()
            {
                Result theResult = default(Result);
                int toolId = default(int);
                // Because this method returns void, a failed step can only end it early, and no
                // Result reaches the caller.
                if ((m_Pritalio.HasAutoToolExchange == false))
                {
                    return;
                }
                // The clamp safe state is only needed when the tool is in the magazine with the
                // clamp closed. If it fails, the tool removal and the final check are skipped.
                if (m_Pritalio.ToolController.ToolExchangeState == ToolExchangeState.InMagazineWithClampClosed)
                {
                    theResult = m_Pritalio.Clamp.CreateSafeStateForClamp();
                    if ((theResult != Result.OK)) { return; }
                }
                // Only when no tool is active (id 0) is the exchange asked for a tool to remove. A
                // positive id leads to RemoveTool, and a failed removal skips the final check.
                if (m_Pritalio.ToolController.ActiveToolId == 0)
                {
                    m_Pritalio.ToolController.ToolExchange.getToolIdForSafeSwitchingOff(out toolId,out PritalioToolType type);
                    if (toolId > 0)
                    {
                        Result n = m_Pritalio.ToolController.RemoveTool();
                        if ((n != Result.OK)) { return; }
                    }
                }
                m_Pritalio.ToolController.checkToolForSafeStateNeeded();
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] protected override Result setStartupValues()
            {
                // Only H103 machines get WarmupExecuted reset to false on each startup. All other
                // types keep their value.
                if ((m_Pritalio.MachineType == PritalioTypes.H103)) { m_Pritalio.PritalioSettings.WarmUpInfo.WarmupExecuted = false; }
                return Result.OK;
            }

            /// <summary>
            /// Reports OK without stopping anything.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] public override Result StopProcesses() { return Result.OK; }

            /// <summary>
            /// Follows HasAutoToolExchange, so the Y-before-X referencing order is on exactly when
            /// the machine has auto tool exchange.
            /// </summary>
            protected override bool referenceYBeforeX
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get { return m_Pritalio.HasAutoToolExchange; }
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal override Result InitializizeAxes()
            {            
                // When m_Pritalio is null, only the status-light step is skipped, and the standard
                // axis initialization still runs.
                if ((m_Pritalio != null))
                {
                    //set light sign for initialisation
                    ((GALDELIO.CPro2DBase.Machines.Controller.Machine2D)m_Pritalio).StatusLight.CurrentLEDStatus = LEDStatus.InitializingAndUndefined;
                }

                return initializizeAxes_Standard();
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] protected override Result createSafeStateForStartup()
            {
                if ((m_Pritalio != null))
                {
                    // Spindles of type L20_sew and L20X_SSK81 are left untouched and give OK. Any
                    // other spindle is set to rotation 0, and that Result is returned.
                    if ((m_Pritalio.SpindleMotorType != SpindleType.L20_sew) && (m_Pritalio.SpindleMotorType != SpindleType.L20X_SSK81))
                    {
                        return m_Pritalio.SpindleMotor.SetRotation(0L);
                    }                    
                }
                return Result.OK;
            }

        }
    }
