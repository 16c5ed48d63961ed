#region Using directives

using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;

using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.State;

using GALDELIO.Machines.Pritalio.Machine;
#endregion

namespace GALDELIO.Machines.Pritalio.Auxiliaries.ToolBoxControlling
{
	/// <summary>
	/// Tool-magazine lift driven by two output ports, with position read from inputs at the port
	/// number plus 10.
	/// </summary>
	public class ToolBox_H100 : ToolBox
	{
		#region Public methods but only internal usage within this Program

		public ToolBox_H100(PritalioController theController)
			: base(theController)
		{
			// Ports 0 and 1 work as a pair: up sets port 0 and clears port 1, down does the
			// reverse. Both dictionaries must hold the same keys, because GetToolBoxState looks up
			// Down with the Up keys.
			m_PortValues_ToolBox_Up = new Dictionary<UInt32, Int32>();
			m_PortValues_ToolBox_Up[0] = 1;
			m_PortValues_ToolBox_Up[1] = 0;

			m_PortValues_ToolBox_Down = new Dictionary<UInt32, Int32>();
			m_PortValues_ToolBox_Down[0] = 0;
			m_PortValues_ToolBox_Down[1] = 1;
		}

		#endregion Public methods but only internal usage within this Program


		#region Overridden Methodes from ToolBox

		/// <summary>
		/// Fährt den Tool-Carousel in die UP-Position!
		/// </summary>
		/// <returns>Result, ob das fahren funktioniert hat</returns>
		public override Result MoveUp(Int32 theTimeToWait_ms)
		{
			// A negative wait selects the 1000 ms default.
			if (theTimeToWait_ms < 0)
			{
				theTimeToWait_ms = m_DefaultTimeToWait;
			}
			Result vResult = moveToolBox(ToolBoxState.Up, theTimeToWait_ms);
			return vResult;
		}

		/// <summary>
		/// Fährt den Tool-Carousel in die Down-Position!
		/// </summary>
		/// <returns>Result, ob das fahren funktioniert hat</returns>
		public override Result MoveDown(Int32 theTimeToWait_ms)
		{
			if (theTimeToWait_ms < 0)
			{
				theTimeToWait_ms = m_DefaultTimeToWait;
			}
			Result vResult = moveToolBox(ToolBoxState.Down, theTimeToWait_ms);
			return vResult;
		}


		/// <summary>
		/// es gibt leider keine Möglichkeit den Positionssensor bei der
		/// H100 abzufragen gib daher immer true zurück
		/// </summary>
		public override Result CheckToolBoxState(out Boolean isStateValid)
		{
			isStateValid = true; // gibt es leider bei der H100 nicht 
			return Result.Ok;    //Dass die Toolbox überhaupt in der Lage ist diese
		}                        // Rückmeldung zu machen

		#endregion Overridden Methodes from ToolBox


		#region new protected Methods

		/// <summary>
		/// moves the lid of to the state theState
		/// </summary>
		/// <param name="theState"></param>
		/// <param name="theTimeToWait">time to wait in ms</param>
		/// <remarks>
		/// please use MoveDown or MoveUp with a time to wait parameter if fail part is called
		/// </remarks>
		internal Result moveToolBox(ToolBoxState theState, Int32 theTimeToWait)
		{
			Dictionary<UInt32, Int32> vUsedPortValues;
			if (theState == ToolBoxState.Up)
			{
				vUsedPortValues = m_PortValues_ToolBox_Up;
			}
			else if (theState == ToolBoxState.Down)
			{
				vUsedPortValues = m_PortValues_ToolBox_Down;
			}
			else
			{
				return Result.InvalidParameter;
			}

			if (vUsedPortValues.Count <= 0)
			{
				return Result.NotImplemented;
			}

			// set ports
			foreach (KeyValuePair<UInt32, Int32> vItem in vUsedPortValues)
			{
				Result vRes = m_Pritalio.SetIOPort(vItem.Key, vItem.Value);
				if (vRes != Result.Ok)
				{
					return vRes;
				}
			}

			// wait until toolbox should be in this state
			Int32 vTimesToWait = m_Pritalio.MotionIO.TimeToWait(theTimeToWait);
			if (vTimesToWait < 0)
			{
				return Result.Failed;
			}

			Result vResult = m_Pritalio.SynchronizeMachine();

			// check state until in state
			DateTime vStart = DateTime.Now;
			TimeSpan vCheck = DateTime.Now - vStart;
			TimeSpan vMaxCheck = new TimeSpan(0, 0, 2); // max time to wait until the toolbox is in defined state
			while (vCheck < vMaxCheck)
			{
				Application.DoEvents();
				Thread.Sleep(200);
				// retry until toolbox state could be fetched correctly

				ToolBoxState vToolboxState;
				vResult = GetToolBoxState(out vToolboxState);
				if (vResult != Result.Ok || (vToolboxState == ToolBoxState.Down && theState == ToolBoxState.Down) || (vToolboxState == ToolBoxState.Up && theState == ToolBoxState.Up))
				{
					break;
				}
				else if (vToolboxState == ToolBoxState.Closed)
				{
					vResult = Result.ToolBoxError;
					break;
				}
				else
				{
					// toolbox made an error
					vResult = Result.ToolBoxError;
				}

				vCheck = DateTime.Now - vStart;
			}

			return vResult;
		}

		/// <summary>
		/// device has 2 modes, this is for the unsafe mode without sensors for up, down and closed
		/// </summary>
		/// <param name="theState"></param>
		/// <returns></returns>
		public override Result GetToolBoxState(out ToolBoxState theState)
		{
			// check state
			Boolean vIsDown = false;
			Boolean vIsUp = false;

			foreach (KeyValuePair<UInt32, Int32> vItem in m_PortValues_ToolBox_Up)
			{
				Int32 vState = 0;
				// Inputs are low-active: a zero on input 10 means up and a zero on input 11 means
				// down. Both zero gives Unknown, and neither gives Moving.
				Result vResult = m_Pritalio.GetIOPort(vItem.Key + 10, out vState);
				if (vResult != Result.Ok)
				{
					theState = ToolBoxState.Unknown;
					return vResult;
				}

				if (m_PortValues_ToolBox_Down[vItem.Key] != 0 && vState == 0)
				{
					vIsDown = true;
				}

				if (m_PortValues_ToolBox_Up[vItem.Key] != 0 && vState == 0)
				{
					vIsUp = true;
				}
			}

			if (!vIsUp && !vIsDown)
			{
				theState = ToolBoxState.Moving;
			}
			else if (vIsUp && !vIsDown)
			{
				theState = ToolBoxState.Up;
			}
			else if (!vIsUp && vIsDown)
			{
				theState = ToolBoxState.Down;
			}
			else
			{
				theState = ToolBoxState.Unknown;
			}
			return Result.Ok;
		}

		/// <summary>
		/// H100 is always in pneumatic and free mode
		/// if one sets the PneumaticState to ON, then the tool will be moved down
		/// if one sets the PneumaticState to OFF, then the tool will be moved up
		/// </summary>
		/// <param name="theState"></param>
		/// <returns></returns>
		public override Result SetPneumaticState(State.SwitchState theState)
		{
			// On moves down only when the lift is not already reported On. Off clears both output
			// ports without checking the position afterwards.
			if (theState == State.SwitchState.On)
			{
				State.SwitchState vState;
				Result vRes = GetPneumaticState(out vState);
				if (vRes == Result.Ok && vState != State.SwitchState.On)
				{
					return MoveDown();
				}
				return vRes;
			}
			foreach (KeyValuePair<UInt32, Int32> vItem in m_PortValues_ToolBox_Up)
			{
				Result vResult = m_Pritalio.SetIOPort(vItem.Key, 0);
				if (vResult != Result.Ok)
				{
					return vResult;
				}
			}

			// wait until toolbox should be in this state
			// it is a pneumatic but not mechanical switch
			Int32 vTimesToWait = m_Pritalio.MotionIO.TimeToWait(m_DefaultTimeToWait);
			if (vTimesToWait < 0)
			{
				return Result.Failed;
			}
			return Result.Ok;
		}

		/// <summary>
		/// H100 is always in pneumatic and free mode
		/// </summary>
		/// <param name="theState"></param>
		/// <returns></returns>
		public override Result GetPneumaticState(out State.SwitchState theState)
		{
			// Reports On as soon as any up output port reads non-zero. A result below zero counts
			// as a read failure and reports Off.
			foreach (KeyValuePair<UInt32, Int32> vItem in m_PortValues_ToolBox_Up)
			{
				Int32 vState = 0;
				Result vResult = m_Pritalio.GetIOPort(vItem.Key, out vState);
				if (vResult < 0)
				{
					theState = State.SwitchState.Off;
					return vResult;
				}
				if (vState != 0)
				{
					theState = State.SwitchState.On;
					return Result.Ok;
				}
			}
			theState = State.SwitchState.Off;
			return Result.Ok;
		}

		#endregion new protected Methods

		#region Member variables

		/// <summary>
		/// these are the default time values for MoveDown and MoveUp
		/// </summary>
		protected const Int32 m_DefaultTimeToWait = 1000; // ms

		/// <summary>
		/// these are the default port values to move the toolbox up
		/// by using PritalioController.SetIOPort.
		/// </summary>
		protected readonly Dictionary<UInt32, Int32> m_PortValues_ToolBox_Up;

		/// <summary>
		/// these are the default port values to move the toolbox down
		/// by using PritalioController.SetIOPort  
		/// </summary>
		protected readonly Dictionary<UInt32, Int32> m_PortValues_ToolBox_Down;

		#endregion Member variables


	}
}
