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
using GALDELIO.Pritalio.Machines.SettingsManagement;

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

            if ((m_Pritalio == null) || !m_Pritalio.IsConnected)
                return Result.DeviceNotReady;

            if (m_CurrentlyLoadedTool == null)
                return Result.NoToolLoaded;

            ToolType aToolType = m_CurrentlyLoadedTool.ToolClass.Type;
            if (!ToolTypeExtensions.IsPritalioTool(aToolType))
                return Result.NoToolLoaded;

            aTask = m_CurrentlyLoadedTool.CurrentToolTask;
            if ((aTask == null) && (m_CurrentlyLoadedTool is DummyTools)
                && ((m_CurrentlyLoadedTool as DummyTools).DummyType == DummyTools.DummyToolTypes.RefHoleDrill))
            {
                m_CurrentlyLoadedTool.CurrentToolTask = new GALDELIO.Pritalio.Machines.Common.DummyPritalioTask(DummyTools.DummyToolTypes.RefHoleDrill);
                aTask = m_CurrentlyLoadedTool.CurrentToolTask;
            }

            Result aResult = Result.OK;
            // A task is re-resolved when none exists for a non-dummy tool, or when it is made for
            // another material than the inserted one. If aTask is null and the tool is a dummy of
            // another kind, aTask.Material is still evaluated on the null task.
            if (((aTask == null) && !(m_CurrentlyLoadedTool is DummyTools))
                || (aTask.Material != null && (aTask.Material.GUID != m_Pritalio.PritalioSettings.Material.Material_InsertedType)))
            {
                //get ToolTask of loaded tool instance
                aResult = ToolControllerUtility.GetToolTask(m_CurrentlyLoadedTool, m_Pritalio, out aTask);
            }

            if ((aTask == null) || (aResult != Result.OK))
            {
                m_Pritalio.EventsAndMessages.ExecuteMessageNeeded(this, MessageEventType.NoTaskFoundForCurrentTool, InfoType.ToolNotValid);
                return Result.ToolTaskUndefined;
            }

            if (!IsToolTaskValidForMachine(aTask))
            {
                m_Pritalio.EventsAndMessages.ExecuteMessageNeeded(this, MessageEventType.NoTaskFoundForCurrentTool, InfoType.ToolNotValid);
                return Result.ToolNotValidForMachine;
            }

            // The head-down time of the task goes into the drilling times for drilling tools and
            // into the milling times for all others, and is written to the machine.
            if (aToolType == ToolType.Drilling)
            {
                m_Pritalio.PritalioSettings.DrillingTimes_ms = new double[] { 0, aTask.HeadDownTime, 0, 0 };
                aResult = SettingSynchronization.setDrillingTimes(m_Pritalio, m_Pritalio.PritalioSettings);
            }
            else
            {
                m_Pritalio.PritalioSettings.MillingTimes_ms = new double[] { 0, aTask.HeadDownTime, 0, 0 };
                aResult = SettingSynchronization.setMillingTimes(m_Pritalio, m_Pritalio.PritalioSettings);
            }
            if (aResult != Result.Successfull)
                return aResult;

            if (aToolType == ToolType.Laser)
            {
                SettingSynchronization.setLaserPowerTarget(m_Pritalio, aTask.LaserPower);
            }

            // Speeds of the task replace the settings' values only when they are positive.
            if (aTask.ZSpeed > 0.0)
                m_Pritalio.PritalioSettings.PenDownVelocity_mm = aTask.ZSpeed;

            if (aTask.FeedSpeed > 0.0)
            {
                m_Pritalio.PritalioSettings.TrajectoryVelocity_PenDown_mm_s = aTask.FeedSpeed;
                SettingSynchronization.setTrajectoryVelocityPenDown(m_Pritalio, m_Pritalio.PritalioSettings);
            }

            // A spindle speed of -1 is stored when the task defines no positive speed.
            if (aTask.RotationSpeed > 0)
                m_Pritalio.PritalioSettings.DefaultRotationForCurrentTool_rpm = aTask.RotationSpeed;
            else
                m_Pritalio.PritalioSettings.DefaultRotationForCurrentTool_rpm = -1L;

            // Listeners are notified only after every limit and speed write has succeeded. Each
            // earlier failure returns before this point.
            m_Pritalio.EventsAndMessages.fireLoadedToolTaskChanged(this, m_CurrentlyLoadedTool, aTask);

            if (m_CurrentlyLoadedTool != null)
            {
                m_ActiveToolOffsetOnRamp_mm = m_CurrentlyLoadedTool.OffsetOnRamp;
                m_LifeCycleOfCurrentTool = m_CurrentlyLoadedTool.LifeCycle;

                // Only holder numbers from 1 to MaxToolPositions are mirrored into the
                // magazine. Zero, negative or larger IDs leave the magazine untouched.
                if ((ToolHolderMagazine != null) && (ActiveToolId <= ToolHolderMagazine.MaxToolPositions) && (ActiveToolId > 0)) //operational holder
                {
                    ToolHolderMagazine[ActiveToolId].OffsetOnRamp_mm = m_ActiveToolOffsetOnRamp_mm;
                    ToolHolderMagazine[ActiveToolId].PresentCycle = m_LifeCycleOfCurrentTool;
                }
            }
            else if (ActiveToolId > 0)
            {
                if ((ToolHolderMagazine != null) && (ActiveToolId <= ToolHolderMagazine.MaxToolPositions)) //operational holder
                    m_ActiveToolOffsetOnRamp_mm = ToolHolderMagazine[ActiveToolId].OffsetOnRamp_mm;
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

			_ActiveTOOLType = m_Pritalio.Pen.CurrentToolType;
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
                m_Pritalio.EventsAndMessages.fireToolControllerInfo(this, theEventArgs);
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
            PritalioToolType aTheToolTypeCPro2Native = ToolTypeExtensions.ConvertToolType(theToolType);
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
                // Reference-hole drilling uses its own depth below the material. For example, a
                // depth of 0.5 with a material thickness of 1.5 gives 2.0.
                if (theToolType == PritalioToolType.REFHOLEDRILLING)
                {
                    theDepth_mm = m_Pritalio.ReferenceHoleDepth_mm + m_Pritalio.PritalioSettings.Material.MaterialThickness_mm;
                    return Result.OK;
                }

                if (theToolType.IsMillingTool())
                {
                    // Below the material the tool goes 0.5 mm deep, as in the older generation.
                    aDefault_drill_depth_mm = 0.5;

                    // With an adjuster ramp, the milling depth is at least 0.8, and then gets the
                    // material thickness added.
                    if (this.MillingDepthAdjuster.HasAdjusterRamp)
                    {
                        aDefault_drill_depth_mm = Math.Max(0.8, aDefault_drill_depth_mm);  //this is to ensure that the drill is working well, we must drill deeper
                    }

                    theDepth_mm = aDefault_drill_depth_mm + m_Pritalio.PritalioSettings.Material.MaterialThickness_mm;
                    return Result.OK;
                }

                if (theToolType.IsLaserTool())
                {
                    // The laser focus height is used as it stands; no material thickness is added.
                    theDepth_mm = m_Pritalio.PritalioSettings.Laser.FocusHeight_mm;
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
