using System;
// disables a warning of the compiler
#pragma warning disable 
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Utility;
using GALDELIO.Machines.Pritalio.Machine;
using GALDELIO.CAAManager;
using GALDELIO.Machines.Pritalio.Common;

namespace GALDELIO.Machines.Pritalio.Auxiliaries.AxisRangeControllers
{
    /// <summary>
    /// Calculates the range in which the axis can move without collision. <br/>
    /// Depends on the already existing hardware or software clip limits. <br/>
    /// Can be used to control these clip limit, i.e. to switch this axis off temporally.
    /// 
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public abstract class AxisRanges
    {
        /// <summary>
        /// The controller every measuring and limit switching call goes through. It is set once by
        /// the constructor.
        /// </summary>
        protected PritalioController m_Pritalio;

        /// <summary>
        /// hardware or software clip limits that are valid for this specific axis
        /// </summary>
        protected Point3D m_HardClipLimits; //in mm

        /// <summary>
        /// Calculates the hardware clip limit for this axis. <br/>
        /// </summary>
        public abstract Result GetHardClipLimits(ref Point3D thePoint);

        public abstract bool IsMeasuringRangePossible();

        public abstract Result ControlSoftFrame(GALDELIO.Machines.Pritalio.Machine.Axis theAxis, bool theIsOff);

        public abstract Result SetZLimitSwitch(GALDELIO.Core.Client.IContracts.Enumerations.State.SwitchState theState);

        public AxisRanges(PritalioController thePritalio)
        {
            m_Pritalio = thePritalio;
            // Stays null until a range measurement in a derived class succeeds, so readers must
            // allow for null.
            m_HardClipLimits = null;
        }

        /// <summary>
        /// Measures the real existing work area for the given axis. A tolerance of 0.1 mm is given to ensure freedom of movement.
        /// It restores the status of the status light after the measuring operation.
        /// 
        /// It is assumed that the machine is a well state for test measure operation available.
        /// </summary>        
        public Rect3D MeasureRange()
        {
            // Keeps Unknown if reading the lamp fails. The restore below is then skipped because
            // the read did not return OK.
            StatusLightColor originalState = StatusLightColor.Unknown;

            // safe the original state of the lamp, so we can restore it after measure operation:
            Result resultStatusLight = this.m_Pritalio.StatusLight.GetStatusLightColor(ref originalState);
            
            // during range measuring: set lamp state to yellow:
            this.m_Pritalio.StatusLight.SetLight(StatusLightColor.Yellow);

            Point3D point = new Point3D();
            // On failure no rectangle is built and null is returned.
            Result resultClip = this.GetHardClipLimits(ref point);
            // Each upper bound is the absolute limit minus 0.1 mm and each lower bound is 0. For
            // example, X = -320.0 gives 0 to 319.9.
            Rect3D currentLimit = null;
            if (resultClip == Result.OK)
                currentLimit = new Rect3D(0 ,
                                             (Math.Abs(point.X)) - 0.1,
                                             0 ,
                                             (Math.Abs(point.Y)) - 0.1,
                                             0 ,
                                             (Math.Abs(point.Z)) - 0.1);

            //return old status light
            if (resultStatusLight == Result.OK)
            {
                // Only Green, Yellow or Unknown are put back. Any other colour leaves the lamp at
                // Yellow after measuring.
                if (originalState == StatusLightColor.Green ||
                        originalState == StatusLightColor.Yellow ||
                        originalState == StatusLightColor.Unknown)
                {
                    if (originalState == StatusLightColor.Unknown)
                    {
                        // An unknown colour is restored as Green.
                        originalState = StatusLightColor.Green;
                    }
                    this.m_Pritalio.StatusLight.SetLight(originalState);
                }
            }
            return currentLimit;
        }

    }
        
    /// <summary>
    /// Calculates the range in which the axis can move without collision. <br/>
    /// Depends on the already existing hardware or software clip limits. <br/>
    /// Can be used to control these clip limit, i.e. to switch this axis off temporally.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public abstract class AxisRanges_SMCU2 : AxisRanges
    {
        protected AxisRanges_SMCU2(PritalioController thePritalio)
            : base(thePritalio)
        {
        }

        /// <summary>
        /// Uses main function of motion IO DLL to move to hard clipping position and asks the status info of the axis then. <br/>
        /// Gets hardware clip limit status
        /// </summary>
        public override Result GetHardClipLimits(ref Point3D thePoint)
        {
            // The fast stop on the cover is switched off for the travel runs and switched back on
            // at the end. Any early return leaves it switched off.
            Result result;

            // ** DEKLARATIONEN UND INITIALISIERUNGEN **
            double MeasuredLengthFast = 0.0; // Vmax transmitted during MOVEREF command                
            double MaximumAccelerationMeasured = 0.0; // Amax transmitted during MOVEREF command
            double MeasuredVelocitySlow = 0.0; // Vref transmitted during MOVEREF command            
            double MeasuredMaxTravel = 0.0; // Measured range in steps

            // switch off cover switch first
            result = m_Pritalio.Cover.SwitchFastStop(true);
            if (result != Result.OK)
            {
                return result;
            }

            // ** PLUS-ANSCHLAG GEFUNDEN?
            int returnvalue = m_Pritalio.MotionIO.MoveMeasureAxisMotionRange((short)Axis.X, 0);

            if (returnvalue < 0)
            {                
                return MotionIOConstants.ConvertMotionIOReturnValue(returnvalue);
            }
            // Waits up to 600000 for the move to finish, the same timeout used for Y.
            returnvalue = m_Pritalio.MotionIO.WaitExecutionFinished(600000);
            if (returnvalue < 0)
            {                
                return MotionIOConstants.ConvertMotionIOReturnValue(returnvalue);
            }

            returnvalue = m_Pritalio.MotionIO.GetAxisLimits((short)Axis.X, ref MeasuredLengthFast,
                                                            ref MaximumAccelerationMeasured,
                                                            ref MeasuredVelocitySlow,
                                                            ref MeasuredMaxTravel);
            if (returnvalue < 0)
            {               
                return MotionIOConstants.ConvertMotionIOReturnValue(returnvalue);
            }
            // The travel is cut to an int, then divided by 1000. For example, 320456.7 gives
            // 320.456.
            thePoint.X = ((int)MeasuredMaxTravel) / 1000.0;

            // ** Y-Bereich bestimmen **
            // ------------------------
            if (m_Pritalio.MotionIO.MoveMeasureAxisMotionRange((short)Axis.Y, 0) < 0 || m_Pritalio.MotionIO.WaitExecutionFinished(600000) < 0)
            {
              
                return Result.ErrorBecauseOfRangeMeasuring;
            }
            if (m_Pritalio.MotionIO.GetAxisLimits((short)Axis.Y, ref MeasuredLengthFast,
                                                  ref MaximumAccelerationMeasured,
                                                  ref MeasuredVelocitySlow,
                                                  ref MeasuredMaxTravel) < 0)
            {                
                return Result.ErrorBecauseOfRangeMeasuring;
            }
            thePoint.Y = ((int)MeasuredMaxTravel) / 1000.0;

            // ** Z-Bereich bestimmen **
            // ------------------------

            if (m_Pritalio.ZAxis.MeasureAxisSizeZ(ref MeasuredMaxTravel) != Result.OK)
            {                
                return Result.ErrorBecauseOfRangeMeasuring;
            }
            // Z is taken as reported, with no int cast or division by 1000.
            thePoint.Z = MeasuredMaxTravel;

            // safe for future use:
            m_HardClipLimits = (Point3D)thePoint.DeepCopy();       

            // switch cover again
            result = m_Pritalio.Cover.SwitchFastStop(false);
            if (result != Result.OK)
            {
                return result;
            }

            return Result.OK;
        }


        /// <summary>
        /// Switches the travel limits off or on for one axis. Each change is two script commands, a
        /// parameter write and then a refresh. The non-short-circuit &amp; means the refresh runs
        /// and both results are checked.
        /// </summary>
        public override Result ControlSoftFrame(Axis theAxis, bool theIsOff)
        {           

            int equalreturn1 = 0, equalreturn2 = 0; // 0 bedeutet kein Fehler in den Methoden

            switch (theAxis)
            {
                case Axis.X:

                    if (theIsOff == true)
                    {
                        // Off writes the value masked with 0x0FFFE, which clears bit 0. On writes
                        // the plain value 9.
                        equalreturn1 = m_Pritalio.MotionIO.PutScriptCommand("set_parameter(smcu.acx.mc.axis_config, and(9,0x0FFFE));");
                    }
                    else
                    {
                        equalreturn1 = m_Pritalio.MotionIO.PutScriptCommand("set_parameter(smcu.acx.mc.axis_config, 9);");
                    }

                    // The refresh is sent even when the parameter write failed.
                    equalreturn2 = m_Pritalio.MotionIO.PutScriptCommand("execute(smcu.acx.mc.refresh_parameters);");

                    if (equalreturn1 >= 0 & equalreturn2 >= 0)
                    {
                        return Result.OK;
                    }
                    else
                    {
                        return Result.ErrorBecauseOfRangeMeasuring;
                    }

                case Axis.Y:
                
                    if (theIsOff == true)
                    {
                        equalreturn1 = m_Pritalio.MotionIO.PutScriptCommand("set_parameter(smcu.acy.mc.axis_config, and(9,0x0FFFE));");
                    }
                    else
                    {
                        equalreturn1 = m_Pritalio.MotionIO.PutScriptCommand("set_parameter(smcu.acy.mc.axis_config, 9);");
                    }

                    equalreturn2 = m_Pritalio.MotionIO.PutScriptCommand("execute(smcu.acy.mc.refresh_parameters);");

                    if (equalreturn1 >= 0 &  equalreturn2 >= 0)
                    {
                        return Result.OK;
                    }
                    else
                    {
                        return Result.ErrorBecauseOfRangeMeasuring;
                    }

                case Axis.Z:
                        
                    int XReturnMotionIO_Z = this.scriptCommandForControlSoftFrameAxisZ(theIsOff);                    
                    int XReturnMotionIO_Z2 = m_Pritalio.MotionIO.PutScriptCommand("execute(smcu.dmc0.mc.refresh_parameters);");

                    if (XReturnMotionIO_Z >= 0 & XReturnMotionIO_Z2 >= 0)
                    {
                        return Result.OK;
                    }
                    else
                    {                        
                        return Result.ErrorBecauseOfRangeMeasuring;
                    }

                case Axis.Z1:
                    
                    int XReturnMotionIO_Z1 = this.scriptCommandForControlSoftFrameAxisZ1(theIsOff);
                    int XReturnMotionIO_Z12 = m_Pritalio.MotionIO.PutScriptCommand("execute(smcu.dmc1.mc.refresh_parameters);");

                    if (XReturnMotionIO_Z1 >= 0 & XReturnMotionIO_Z12 >= 0)
                    {
                        return Result.OK;
                    }
                    else
                    {                        
                        return Result.ErrorBecauseOfRangeMeasuring;
                    }

                default:
                    // Axes other than X, Y, Z and Z1 give ErrorUndefined and send no command.
                    return Result.ErrorUndefined; // wrong axis parameters were used to set soft frame
            }
        }

        /// <summary>
        /// Limit parameter for Z, on controller dmc0. Returns the raw script result, where a
        /// negative value means failure.
        /// </summary>
        protected int scriptCommandForControlSoftFrameAxisZ(bool theIsOff)
        {
            if (theIsOff == true)
            {
                return m_Pritalio.MotionIO.PutScriptCommand("set_parameter(smcu.dmc0.mc.axis_config, and(9,0x0FFFE));");
            }
            else
            {
                return m_Pritalio.MotionIO.PutScriptCommand("set_parameter(smcu.dmc0.mc.axis_config, 9);");
            }
        }

        /// <summary>
        /// Same as for Z but on dmc1, using the value 14 in place of 9.
        /// </summary>
        protected int scriptCommandForControlSoftFrameAxisZ1(bool theIsOff)
        {
            if (theIsOff == true)
            {
                return m_Pritalio.MotionIO.PutScriptCommand("set_parameter(smcu.dmc1.mc.axis_config, and(14,0x0FFFE));");
            }
            else
            {
                return m_Pritalio.MotionIO.PutScriptCommand("set_parameter(smcu.dmc1.mc.axis_config, 14);");
            }
        }

        /// <summary>
        /// Cover actuator must be off!
        /// </summary>
        /// <returns></returns>
        public override bool IsMeasuringRangePossible()
        {
            return true;
        }


    }

}
