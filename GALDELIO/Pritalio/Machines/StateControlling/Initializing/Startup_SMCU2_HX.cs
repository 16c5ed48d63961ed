/*
 * Prepares the HX series for startup. setCommonStartupValues repairs a missing or non-positive
 * soft frame with default sizes, pushing it to the machine only when something was changed. It
 * then queues a fixed series of script commands, sets the simulated pen port, queues more commands
 * and synchronizes the machine, returning the first non-SUCCESS result it meets.
 * configurePortsForStop queues three port commands. createSafeStateForStartup switches off the
 * vacuum cleaner and air cushion and raises the pen before handing over to the base class.
 */
using Result=GALDELIO.Core.Client.IContracts.Enumerations.Result;
using System.Collections.Generic;
using GALDELIO.CPro2DBase.Machines.Settings;
using GALDELIO.Core.Utility.Maths;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.SettingsManagement;
using static GALDELIO.Pritalio.Machines.Properties.Resources;

namespace GALDELIO.Pritalio.Machines.StateControlling.Initializing
{
	/// <summary>
	/// <para/>Description: Startup procedure for the PritaLio HX series.
	/// <para/>System: GALDELIO.Pritalio.Machines
	/// </summary>
	public abstract class Startup_SMCU2_HX : Startup_SMCU2
	{
		public Startup_SMCU2_HX(PritalioController thePritalio)
			: base(thePritalio)
		{}

		/// <summary>
		/// The steps run in the order of their regions, and each one runs only if every earlier
		/// step returned SUCCESS. Later script commands and the final machine synchronization
		/// therefore never run after an earlier failure.
		/// </summary>
		protected Result setCommonStartupValues()
		{
			#region 0. Soft frame

			Settings_Dimensions theDimensions = m_Pritalio.PritalioSettings.Dimensions;

			// Records whether any soft-frame value was replaced, so that an unchanged frame is not
			// sent to the machine again.
			bool bSoftFrameChanged = false;

			if (theDimensions.SoftFrame_mm == null)
			{
				// A missing frame is built from the default width and height constants. It then
				// already passes the two checks below.
				theDimensions.SoftFrame_mm = new Rect3D(0d, CONST_SF_WIDTH_420, 0d, CONST_SF_HEIGHT_378, 0d, 0d);
				bSoftFrameChanged = true;
			}

			// Non-positive extents are replaced one axis at a time. For example, XMax 0 and YMax
			// 300 become XMax 420 and YMax 300, and the flag is set.
			if (theDimensions.SoftFrame_mm.XMax <= 0d)
			{
				theDimensions.SoftFrame_mm.XMax = CONST_SF_WIDTH_420;
				bSoftFrameChanged = true;
			}

			if (theDimensions.SoftFrame_mm.YMax <= 0d)
			{
				theDimensions.SoftFrame_mm.YMax = CONST_SF_HEIGHT_378;
				bSoftFrameChanged = true;
			}

			if (bSoftFrameChanged)
			{
				Result theSFstate = SettingSynchronization.setSoftFrame(m_Pritalio, m_Pritalio.PritalioSettings);

				// Results are compared as integers, so any value other than SUCCESS counts as a
				// failure and is returned unchanged.
				if ((int) theSFstate != (int) Result.SUCCESS)
				{
					return theSFstate;
				}
			}

			#endregion

			#region 1. Startup script commands

			Result theScriptState;

			// Commands are queued in this fixed order, and the first one that fails stops the
			// sequence.
			if ((int) (theScriptState = m_Pritalio.MotionIO.PutScriptCommand(g_strResSequencingMach2DSetBeamviewTryOnTable)) != (int) Result.SUCCESS) { return theScriptState; }
			if ((int) (theScriptState = m_Pritalio.MotionIO.PutScriptCommand(g_strResSequencingMach2DSetSoftFrameFailed)) != (int) Result.SUCCESS) { return theScriptState; }
			if ((int) (theScriptState = m_Pritalio.MotionIO.PutScriptCommand(g_strResSequencingMach2DSetSoftFrameSuccess)) != (int) Result.SUCCESS) { return theScriptState; }
			if ((int) (theScriptState = m_Pritalio.MotionIO.PutScriptCommand(g_strResSequencing2DNoPositionForHoleMeasurementSetBySystem)) != (int) Result.SUCCESS) { return theScriptState; }
			if ((int) (theScriptState = m_Pritalio.MotionIO.PutScriptCommand(g_strResSequencingMach2DHasFSFailed)) != (int) Result.SUCCESS) { return theScriptState; }
			if ((int) (theScriptState = m_Pritalio.MotionIO.PutScriptCommand(g_strResSequencingMach2DHasFSSuccess)) != (int) Result.SUCCESS) { return theScriptState; }
			if ((int) (theScriptState = m_Pritalio.MotionIO.PutScriptCommand(g_strResSequencingMach2DSetPenUp)) != (int) Result.SUCCESS) { return theScriptState; }
			if ((int) (theScriptState = m_Pritalio.MotionIO.PutScriptCommand(g_strResSequencingMach2DSetPenUpFailed)) != (int) Result.SUCCESS) { return theScriptState; }
			if ((int) (theScriptState = m_Pritalio.MotionIO.PutScriptCommand(g_strResSequencingMach2DSetPenUpSuccess)) != (int) Result.SUCCESS) { return theScriptState; }

			#endregion

			#region 2. Set pen

			// A failure here ends startup before the substrate and working-part commands are
			// queued.
			Result thePenState = m_Pritalio.MotionIO.SetSimulatePenWithPort(22u, 0);

			if ((int) thePenState != (int) Result.SUCCESS)
			{
				return thePenState;
			}

			if ((int) (theScriptState = m_Pritalio.MotionIO.PutScriptCommand(g_strResSequencingMach2DSetSubstrate)) != (int) Result.SUCCESS) { return theScriptState; }
			if ((int) (theScriptState = m_Pritalio.MotionIO.PutScriptCommand(g_strResSequencingMach2DInvalidSettingSetByTMC)) != (int) Result.SUCCESS) { return theScriptState; }
			if ((int) (theScriptState = m_Pritalio.MotionIO.PutScriptCommand(g_strResSequencingMach2DSetWorkingPartByOperator)) != (int) Result.SUCCESS) { return theScriptState; }

			#endregion

			#region 3. Synchronize machine

			// Synchronization runs last, after the soft frame and all script commands are in
			// place.
			Result theSyncState = m_Pritalio.SynchronizeMachine();

			if ((int) theSyncState != (int) Result.SUCCESS)
			{
				return theSyncState;
			}

			#endregion

			return Result.SUCCESS;
		}

		protected override Result configurePortsForStop()
		{
			// All three commands are sent before any result is checked, so a failed command does
			// not stop the later ones. The first failure in sending order is the one returned.
			List<Result> theReadState = new List<Result>();

			theReadState.Add(m_Pritalio.MotionIO.PutScriptCommand(g_strResSequencingMach2DSetPortForClampError));
			theReadState.Add(m_Pritalio.MotionIO.PutScriptCommand(g_strResSequencingMach2DSetPortForReferenceControl));
			theReadState.Add(m_Pritalio.MotionIO.PutScriptCommand(g_strResSequencingMach2DSetPortForDoorControl));

			foreach (Result theState in theReadState)
			{
				if ((int) theState != (int) Result.SUCCESS)
				{
					return theState;
				}
			}

			return Result.SUCCESS;
		}

		protected override Result createSafeStateForStartup()
		{
		    Result theResult;

            // Without a controller, the machine-specific switch-offs are skipped and only the base
            // procedure runs.
            if (m_Pritalio == null)
            {
                theResult = base.createSafeStateForStartup();

                return theResult;
            }

            // The return value is not checked, so the air cushion is switched off in any case.
            m_Pritalio.VacuumCleaner.ForceSwitchOff();

            theResult = m_Pritalio.Pressure.SwitchAirCushion(SwitchState.TurnedOff);

            if ((int)theResult != (int)Result.SUCCESS)
            {
                return theResult;
            }

		    theResult = m_Pritalio.Pen.ExecutePenUp();

		    if ((int)theResult != (int)Result.SUCCESS)
		    {
		        return theResult;
		    }

			// The base safe-state procedure runs only after the air cushion and pen steps both
			// succeeded.
			return base.createSafeStateForStartup();
		}

		/// <summary>
		/// Default soft-frame extents, used when the stored frame is missing or its XMax or YMax is
		/// zero or negative.
		/// </summary>
		private const double CONST_SF_HEIGHT_378 = 378d;
		private const double CONST_SF_WIDTH_420 = 420d;
	}
}
