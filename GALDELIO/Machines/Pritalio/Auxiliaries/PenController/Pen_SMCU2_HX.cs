#region Imports

using System;
using System.Runtime.InteropServices;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Machines.Pritalio.Common;
using GALDELIO.Machines.Pritalio.Machine;
using GALDELIO.Machines.Pritalio.SettingsManagement;
using GALDELIO.Machines.Pritalio.StateControlling.TransactionHandling;

#endregion Imports

namespace GALDELIO.Machines.Pritalio.Auxiliaries.PenController
{
	/// <summary>
	/// controller class for pen
	/// </summary>
	public class Pen_SMCU2_HX: Pen // MotionIO_V2
	{
		public Pen_SMCU2_HX(PritalioController thePritalio): base (thePritalio)
		{
		}

		#region Properties

		/// <summary>
		/// overridden
		/// </summary>
		public override bool SupportsRemovingDepthLimiter
		{
			get
			{
				return false;
			}
		}
		protected override double PenUpHeightForReferenceHole_mm 
		{	
			get
			{
				return 0;
			}
		}
		protected override double PenDownHubForReferenceHole_mm 
		{
			get
			{
				return 0;
			}
		}
		#endregion Properties

		#region PenController Implemetation

		/// <summary>
		/// executeSetPenState
		/// </summary>
		/// <param name="theState"></param>
		/// <param name="theForceMoving"></param>
		/// <returns></returns>
		protected override Result executeSetPenState(PenState theState, ForceType theForceMoving, TransactionData theTransaction)
		{	
			// In case of ForceTypes.ForceHeightAndDownSpeed
			// the FAS-HXi requires the velocity and depth limiter settings to
			// be send with every PL_PLUNGE command.
			// However, in contrast to SCMU2/3 this is not neccessary by
			// setting the MACHINEDATA ?PE<REF>2
			// and the PenState transactions are being handled locally.
			// The necessary settings are being updated before performing the real
			// PenState change.

			MotionIOConstants.PenState penState = MotionIOConstants.PenState.UP;
			// Only DOWN needs preparation; UP goes straight to the board.
			if(theState == PenState.DOWN)
			{

				penState = MotionIOConstants.PenState.DOWN;
				
				//  move request range to limits defined in MACHINEDATA-Table
				//	This updates the drilling depth limiter
				synchronizeWorkingMode();
				// A second DOWN request after synchronizing sends nothing to the board and keeps
				// the current transaction untouched.
				if(ExpectedState == PenState.DOWN)
					return Result.Ok;

				// When pressing pen down
				// with STRG-Key
				// then switch drill depth protection off
				if(theForceMoving == Pen.ForceType.ForceAndSwitchAirCushion)
					m_Pritalio.Pressure.SwitchAirCushion(SwitchState.OFF);
			}
			
			// The caller's transaction becomes current so the board reports completion under its
			// id.
			m_Pritalio.Transactions.CurrentTransactionData = theTransaction;
			m_Pritalio.Transactions.SetTransactionIdInMotionIO();

			int iRet = m_Pritalio.MotionIO.SetPenState((int)penState);
					
			if(iRet < 0)
			{
				return MotionIOConstants.ConvertMotionIOReturnValue (iRet);
			}

			// ExpectedState changes only once the board accepted the command; CurrentState follows
			// after confirmed execution, or never in asynchronous mode.
			ExpectedState = theState;

			if(m_Pritalio.ProcessingMode != ProcessingMode.ASYNCHRONOUS)
			{
				iRet = m_Pritalio.MotionIO.WaitExecutionFinished(Int32.MaxValue);
			
				if(iRet < 0)
					return MotionIOConstants.ConvertMotionIOReturnValue (iRet);

				CurrentState = theState;
			}

			return Result.Ok;
		}
		
		#endregion PenController Implemetation


		protected override Result ExecutePenDown(TransactionData theTransaction)
		{
			return executeSetPenState(PenState.DOWN, Pen.ForceType.NonForced, theTransaction);
		}
		protected override Result executeForcePenUp(TransactionData theTransaction)
		{
			// The air cushion is switched back on only after the pen is confirmed up, restoring
			// depth protection removed by a forced plunge.
			Result result = ExecutePenUp(theTransaction);
			if(result != Result.Ok)
				return result;

			m_Pritalio.Pressure.SwitchAirCushion(SwitchState.ON);
			return result;
		}

		protected override Result ExecutePenUp(TransactionData theTransaction)
		{
			return executeSetPenState(PenState.UP, Pen.ForceType.NonForced, theTransaction);
		}
		/// <summary>
		/// The heights are ignored here; this controller uses the limits set by
		/// SynchronizeZValuesSoftFrame.
		/// </summary>
		protected override Result ExecutePenDown(double thePenUpHeight_mm, double thePenDownHeight_mm, TransactionData theTransaction)
		{
			return ExecutePenDown(theTransaction);
		}

		/// <summary>
		/// Only SCMU4 knows current Up-/DownHeight. 
		/// </summary>
		/// <param name="theCurrentHeight_mm">the returned current height in "mm"</param>
		/// <returns>Result.Ok</returns>
		internal override Result GetCurrentPenDownHeight (out Double theCurrentHeight_mm)
		{
			// Always reports 0 mm, since this controller has no readable down height.
			theCurrentHeight_mm = 0;
			return Result.Ok;
		}

		/// <summary>
		/// Synchronize application data and machine data for the drill depth protection (8051 firmware-specific)
		/// </summary>
		/// <returns>Result of the synchronization execution</returns>
		public override Result SynchronizeZValuesSoftFrame(PritalioController thePritalio, Settings theSettings, bool theForceUpdate)
		{
			// Inform the motionIO-Board about changed max & min Z values
			if(thePritalio.ZAxis.IsMoveableAxis)
			{
				// The soft frame is in mm and the board takes thousandths, so ZMin -2.5 becomes
				// -2500.
				int iRet = thePritalio.MotionIO.SetAxisLimits (
					(short) m_Pritalio.ZAxis.ZAxisCode, theSettings.SoftFrame_mm.ZMin * 1000, theSettings.SoftFrame_mm.ZMax * 1000);

				return MotionIOConstants.ConvertMotionIOReturnValue (iRet);
			}

			return Result.Ok;
		}

		/// <summary>
		/// not supported by this controller.
		/// </summary>
		/// <param name="theValue"></param>
		/// <returns></returns>
		public override Result GetPenDownVelocityFromMachine (ref double theValue)
		{
			return Result.Failed;
		}

		///<summary>
		///not supported by this controller.
		///</summary>
		///<param name="theValue"></param>
		public override Result SetPenDownVelocity(double theValue)
		{
			return Result.Failed;
		}

		/// <summary>
		/// not supported by this controller.
		/// </summary>
		/// <param name="theValue"></param>
		/// <returns></returns>
		public override Result GetPenDownHubFromMachine(ref double theValue)
		{
			return Result.Failed;
		}

		///<summary>
		///not supported by this controller.
		///</summary>
		///<param name="theValue"></param>
		public override Result SetPenDownHub (double theValue)
		{
			return Result.Failed;
		}

		///<summary>
		///not supported by this controller.
		///</summary>
		///<param name="theValue"></param>
		public override Result SetPenUpHeight (double theValue)
		{
			// Unlike the other unsupported setters this returns Ok, so callers see no error.
			return Result.Ok;
		}

		/// <summary>
		/// Not supported by this SMCU2 Firmwaresource.
		/// </summary>
		/// <param name="theState"></param>
		/// <param name="thePenUpHeight_mm"></param>
		/// <param name="thePenDownHub_mm"></param>
		/// <param name="theTransaction"></param>
		protected override Result executeSetPenState2_5D(PenState theState, double thePenUpHeight_mm, 
			double thePenDownHub_mm, TransactionData theTransaction)
		{
			return Result.Failed;
		}
	}
}
