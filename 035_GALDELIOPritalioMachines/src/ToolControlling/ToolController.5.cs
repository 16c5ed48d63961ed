using System;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using GALDELIO.Core;
using GALDELIO.Core.Client;
using GALDELIO.Core.Client.IContracts;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.Client.IContracts.Enumerations.Mode;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.IContracts;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Communication;
using GALDELIO.Core.MotionIO.Enumerations;
using Laser;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.CPro2DBase.Machines.Common;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Core.Utility;
using System.ServiceModel;
using GALDELIO.Pritalio.Machines.Common;

namespace GALDELIO.Pritalio.Machines.ToolControlling
{
    /// <summary>
    /// Contains all tools and their defined holders. Any change of tool and holder must accomplished through the instance of the class ToolController.
    /// 
    /// This class is used for managing tools in machines.
    /// 
    /// A ToolController holds the information which tool is loaded, tool holder magazine...
    /// </summary>
    public partial class ToolController
    {
		/// <summary>
		/// This function synchronises the tool settings of the loaded tool to the device.
		/// If there is no tool present, nothing is transferred.
		/// This is important for machine tool offsets!
		/// </summary>
		/// <returns>Tool loading result</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal Result SyncToolParameters()
        {
            ToolTask aTask = null;

            if ((m_Pritalio == null) || !m_Pritalio.IsInitialized)
                return Result.DeviceNotReady;

            if (m_CurrentlyLoadedTool == null)
                return Result.NoToolLoaded;

            ToolType aToolType = m_CurrentlyLoadedTool.ToolData.Type;
            if (!ToolControllerUtility.IsSupportedToolType(aToolType))
                return Result.NoToolLoaded;

            aTask = (ToolTask)m_CurrentlyLoadedTool.Task;
            if ((aTask == null) && (m_CurrentlyLoadedTool is DummyTools)
                && ((m_CurrentlyLoadedTool as DummyTools).DummyToolType == DummyTools.DummyToolTypes.RefHoleDrill))
            {
                m_CurrentlyLoadedTool.Task = new GALDELIO.Pritalio.Machines.Common.DummyPritalioTask(DummyTools.DummyToolTypes.RefHoleDrill);
                aTask = (ToolTask)m_CurrentlyLoadedTool.Task;
            }

            Result aResult = Result.OK;
            // A task is re-resolved when none exists for a non-dummy tool, or when it is tied to a
            // machine other than this one. If aTask is null and the tool is a dummy of another
            // kind, aTask.IsMachineSpecific is still evaluated on the null task.
            if (((aTask == null) && !(m_CurrentlyLoadedTool is DummyTools))
                || (aTask.IsMachineSpecific && (aTask.MachineData.MachineName != m_Pritalio.MotionControl.MachineData.MachineName)))
            {
                //get ToolTask of loaded tool instance
                aResult = ToolControllerUtility.GetToolTask(m_CurrentlyLoadedTool, m_Pritalio, out aTask);
            }

            if ((aTask == null) || (aResult != Result.OK))
            {
                m_Pritalio.Messenger.fireMessage(this, MessageEventType.Error, InfoType.ToolNotValid);
                return Result.ToolTaskUndefined;
            }

            if (!IsToolTaskValidForMachine(aTask))
            {
                m_Pritalio.Messenger.fireMessage(this, MessageEventType.Error, InfoType.ToolNotValid);
                return Result.ToolNotValidForMachine;
            }

            double lastToolSpeed = aTask.TaskToolSpeed;
            if ((aToolType == ToolType.Milling) || (aToolType == ToolType.Drilling))
            {
                // On the simulation system only the speed slot of the existing limits array is
                // overwritten. On the real system the whole array is replaced, so slots 0, 2 and 3
                // are reset to zero.
                if (m_Pritalio.MotionSystemType == MotionIOConstants.SystemType.Simulation)
                    m_Pritalio.MotionControl.XYTableRelativeLimits[1] = lastToolSpeed;
                else
                    m_Pritalio.MotionControl.XYTableRelativeLimits = new double[] { 0, lastToolSpeed, 0, 0 };

                aResult = m_Pritalio.WriteXYTableLimits(m_Pritalio.MotionControl);
                if (aResult != Result.OK)
                    return aResult;
            }
            else
            {
                if (m_Pritalio.MotionSystemType == MotionIOConstants.SystemType.Simulation)
                    m_Pritalio.MotionControl.JoystickRelativeLimits[1] = lastToolSpeed;
                else
                    m_Pritalio.MotionControl.JoystickRelativeLimits = new double[] { 0, lastToolSpeed, 0, 0 };

                // For a dispenser on these device types, the tool-speed limits built above are
                // replaced by the defaults before writing. Each default is copied into a new array
                // instead of sharing the default array.
                if (((m_Pritalio.DeviceType == PritalioTypes.H103) || (m_Pritalio.DeviceType == PritalioTypes.VIRTUALLASER) || (m_Pritalio.DeviceType == PritalioTypes.VIRTUAL))
                    && (aToolType == ToolType.Dispenser))
                {
                    m_Pritalio.MotionControl.JoystickRelativeLimits = new double[]
                    {
                        m_Pritalio.MotionControl.DefaultJoystickRelativeLimits[0],
                        m_Pritalio.MotionControl.DefaultJoystickRelativeLimits[1],
                        m_Pritalio.MotionControl.DefaultJoystickRelativeLimits[2],
                        m_Pritalio.MotionControl.DefaultJoystickRelativeLimits[3]
                    };
                }

                aResult = m_Pritalio.WriteJoystickLimits(m_Pritalio.MotionControl);
                if (aResult != Result.OK)
                    return aResult;
            }

            // Speeds are reset to the defaults first, so a previous dispenser or laser tool does
            // not leave its special speeds active. The branch below overrides them again for those
            // tool types.
            m_Pritalio.ActiveAxisSpeeds = m_Pritalio.MotionControl.DefaultAxisSpeeds;

            if ((aToolType == ToolType.Dispenser) || (aToolType == ToolType.Laser))
            {
                m_Pritalio.SetToolHeadParameters(aTask.TaskHeadHeight, aTask.TaskHeadOffset);
                m_Pritalio.ActiveAxisSpeeds = m_Pritalio.MotionControl.SpecialToolAxisSpeeds;
                m_Pritalio.ActiveAxisAccelerations = m_Pritalio.MotionControl.SpecialToolAxisAccelerations;
            }
            else if (m_Pritalio.ToolHeadOptionState != OptionState.Installed)
                m_Pritalio.ResetToolHead(m_Pritalio.MotionControl);

            if (aToolType == ToolType.Laser)
            {
                m_Pritalio.LaserPower = aTask.TaskLaserPower;
                m_Pritalio.LaserFrequency = aTask.TaskLaserFrequency;
                m_Pritalio.LaserSpeed = aTask.TaskLaserSpeed;
            }

            // Expert mode uses the plunge speed if it is positive and otherwise keeps the current
            // Z speed. Other modes prefer the lift speed and fall back to the plunge speed, even
            // when that is zero or negative.
            if (m_Pritalio.MachineSettings.WorkingMode == WorkingMode.Expert)
            {
                if (aTask.TaskPlungeSpeed > 0.0)
                    m_Pritalio.MotionControl.ZAxisSpeed = aTask.TaskPlungeSpeed;
            }
            else if (aTask.TaskLiftSpeed > 0.0)
                m_Pritalio.MotionControl.ZAxisSpeed = aTask.TaskLiftSpeed;
            else
                m_Pritalio.MotionControl.ZAxisSpeed = aTask.TaskPlungeSpeed;

            aResult = m_Pritalio.WriteZAxisSpeed(m_Pritalio.MotionControl);
            if (aResult != Result.OK)
                return aResult;

            // The dwell time is written only when it is positive, and its write result is not
            // checked. A zero dwell time keeps whatever value the device had before.
            if (aTask.TaskDwellTime > 0.0)
            {
                m_Pritalio.MotionControl.DwellTime = aTask.TaskDwellTime;
                m_Pritalio.WriteDwellTime(m_Pritalio.MotionControl);
            }

            // A spindle speed of -1 is stored when the task defines no positive speed.
            if (aTask.TaskSpindleSpeed > 0)
                m_Pritalio.MotionControl.SpindleSpeed = aTask.TaskSpindleSpeed;
            else
                m_Pritalio.MotionControl.SpindleSpeed = -1L;

            // Listeners are notified only after every limit and speed write has succeeded. Each
            // earlier failure returns before this point.
            m_Pritalio.Messenger.fireToolLoaded(this, m_CurrentlyLoadedTool, aTask);

            if (m_CurrentlyLoadedTool != null)
            {
                m_ActiveToolOffsetOnRamp_mm = m_CurrentlyLoadedTool.OffsetOnRamp_mm;
                m_LifeCycleOfCurrentTool = m_CurrentlyLoadedTool.LifeCycle;

                // Only holder numbers from 1 to MaximumNumberHolders are mirrored into the
                // magazine. Zero, negative or larger IDs leave the magazine untouched.
                if ((ToolHolderMagazine != null) && (ActiveToolId <= ToolHolderMagazine.MaximumNumberHolders) && (ActiveToolId > 0)) //operational holder
                {
                    ToolHolderMagazine[ActiveToolId].ActiveToolOffSetToMachineTopBorder = m_ActiveToolOffsetOnRamp_mm;
                    ToolHolderMagazine[ActiveToolId].ToolLifeCycle = m_LifeCycleOfCurrentTool;
                }
            }
            else if (ActiveToolId > 0)
            {
                if ((ToolHolderMagazine != null) && (ActiveToolId <= ToolHolderMagazine.MaximumNumberHolders)) //operational holder
                    m_ActiveToolOffsetOnRamp_mm = ToolHolderMagazine[ActiveToolId].ActiveToolOffSetToMachineTopBorder;
            }
            else if (ActiveToolId < 0)
                m_ActiveToolOffsetOnRamp_mm = 0.0;

            return Result.OK;
        }

		/// <summary>
		/// This function syncronises the tool parameters again, without changing the ActiveToolId or loaded Tool,
		/// so that it is possible to define the tool offsets to the INI File
		/// </summary>
		/// <param name="theTool">the Tool, which tool parameters should be used for syncronisation (normally m_CurrentlyLoadedTool</param>
		/// <returns>Result of syncronisation!</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Result ReSyncToolParameters(ToolInstance theTool)
		{
			// This forwards to the overload that takes a tool. ActiveToolId and the loaded tool
			// are not changed here.
			return SyncToolParameters(theTool);
		}

		/// <summary>
		/// This function makes a pick of the tool again, but without changing active Tool ID.
		/// It is necceessary to load the X Offset for the tool
		/// IMPORTANT: function does not save current Tool Offset to INI File!!
		/// </summary>
		/// <returns>Result of removing and picking the tool</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal Result RePickTool()
		{
			Result aResult;
			Result aPickResult;

			// save data before pick and restore after
			int	_ActiveToolIDbuffer = this.ActiveToolId;
			PritalioToolType		_ActiveTOOLType;
			ToolInstance _CurrentlyLoadedBuffer;
			double		_ActiveToolOfffsetOnRampBuffer;

			_ActiveTOOLType = m_Pritalio.MachineState.ActiveToolType;
			_CurrentlyLoadedBuffer = m_CurrentlyLoadedTool;
			_ActiveToolOfffsetOnRampBuffer = this.ActiveToolOffsetOnRamp_mm;

			// If the remove or the pick fails, the method returns early and the buffered tool and
			// offset are not restored.
			aResult = RemoveTool();
			if (aResult != Result.OK)
				return aResult;

			aPickResult = ExchangeTool(_ActiveToolIDbuffer, _ActiveTOOLType);
			if (aPickResult != Result.OK)
				return aPickResult;

			// The original tool instance is put back after the pick, so its stored state survives
			// the exchange. A null buffer leaves whatever tool ExchangeTool loaded.
			if (_CurrentlyLoadedBuffer != null)
				this.CurrentlyLoadedTool = _CurrentlyLoadedBuffer;
			// The ramp offset is restored even when no tool was buffered, so the value from the
			// pick is always discarded.
			this.ActiveToolOffsetOnRamp_mm = _ActiveToolOfffsetOnRampBuffer;
			return Result.OK;
		}


        /// <summary>
        /// This function raises the 'Info' event through the messenger of the Pritalio controller.
        /// </summary>
        /// <param name="theEventArgs">The info event args.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void fireInfo(InfoEventArgs theEventArgs)
        {
            // Without a controller the info is silently dropped.
            if (m_Pritalio != null)
                m_Pritalio.Messenger.fireInfo(this, theEventArgs);
        }

        /// <summary>
        /// returns the default adjusting depth for a given toolType.
        /// </summary>
        /// <param name="theToolType">the theToolType to operate on. The default overload just calls the overload which needs the ToolTypeCPro2Native</param>
        /// <param name="theDepth_mm">the theDepth_mm as out-Var. The parameter will be set to zero, if there is no suitable theToolType, or a failure in retrieval of information.</param>
        /// <returns>Result: Result.OK for success; nonzero, otherwise</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result GetDefaultAdjustingDepth(ToolType theToolType, out double theDepth_mm)
        {
            PritalioToolType aTheToolTypeCPro2Native = ToolControllerUtility.ToPritalioToolType(theToolType);
            return GetDefaultAdjustingDepth(aTheToolTypeCPro2Native, out theDepth_mm);
        }

		/// <summary>
		/// returns the default adjusting depth for a given toolType.
		/// </summary>
		/// <param name="theToolType">the theToolType to operate on.</param>
		/// <param name="theDepth_mm">the theDepth_mm as out-Var. The parameter will be set to zero, if there is no suitable theToolType, or a failure in retrieval of information.</param>
		/// <returns>Result: Result.OK for success; nonzero, otherwise</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
        internal Result GetDefaultAdjustingDepth(PritalioToolType theToolType, out double theDepth_mm)
        {
            double aDefault_drill_depth_mm;

            try
            {
                // Reference-hole drilling uses its own depth, measured from the top border of the
                // machine. For example, a depth of 0.5 with a border distance of 10.0 gives 10.5.
                if (theToolType == PritalioToolType.REFHOLEDRILLING)
                {
                    theDepth_mm = m_Pritalio.ReferenceHoleDrillDepth_mm + m_Pritalio.MotionControl.MachineTopBorderToCuttingGlassTop_mm;
                    return Result.OK;
                }

                if (ToolControllerUtility.IsMillingToolType(theToolType))
                {
                    aDefault_drill_depth_mm = m_Pritalio.MotionControl.MachineData.DefaultAdjustingDepth_mm;

                    // With the depth adjuster active, the milling depth is at least 0.8. A
                    // configured 0.3 becomes 0.8 and then gets the border distance added, while
                    // 1.2 stays 1.2.
                    if (this.MillingDepthAdjuster.IsActive)
                    {
                        aDefault_drill_depth_mm = Math.Max(0.8, aDefault_drill_depth_mm);  //this is to ensure that the drill is working well, we must drill deeper
                    }

                    theDepth_mm = aDefault_drill_depth_mm + m_Pritalio.MotionControl.MachineTopBorderToCuttingGlassTop_mm;
                    return Result.OK;
                }

                if (ToolControllerUtility.IsLaserToolType(theToolType))
                {
                    // The laser depth is used as it stands; no border distance is added.
                    theDepth_mm = m_Pritalio.MotionControl.MachineData.LaserAdjustingDepth_mm;
                    return Result.OK;
                }

                theDepth_mm = 0.0;
                return Result.ToolTypeNotSupported;
            }
            catch (Exception)
            {
                theDepth_mm = 0.0;
                return Result.ToolUndefined;
            }
        } //end
    }
}
