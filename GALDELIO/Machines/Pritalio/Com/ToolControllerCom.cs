/*
 * Exposes a machine's tool controller to COM clients through IToolControllerCom, translating each
 * call into the controller's API and its result codes. CreateToolController must run first: it
 * obtains the machine object from a PritalioCom, binds m_ToolController to that machine's existing
 * tool controller or a new one, and sets host and silent mode. Each other method checks
 * m_ToolController, plus whichever sub-object it needs (magazine, settings, tool box, depth
 * adjuster, tool exchange), and returns BadState when one is missing. Magazine methods take a
 * zero-based position and index the magazine with position + 1. Most other calls forward to the
 * controller and pass its Result through unchanged.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;

using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Utility;
using GALDELIO.Machines.Pritalio;

namespace GALDELIO.Machines.Pritalio.Com
{
	#region ToolControllerCom
	/// <summary>
	/// With ClassInterfaceType.None only the IToolControllerCom members are exposed to COM, and the
	/// fixed Guid is the class identifier COM clients use to create it.
	/// </summary>
	[ComVisible( true )]
	[ClassInterface( ClassInterfaceType.None )]
	[Guid( "C776BAB6-1DE8-41eb-9645-556D0175EE34" )]
	public class ToolControllerCom : IToolControllerCom
	{
		/// <summary>
		/// The wrapper starts unbound; until CreateToolController succeeds every interface call
		/// returns BadState.
		/// </summary>
		public ToolControllerCom()
		{
			m_ToolController = null;
		}



		#region IToolControllerCom Members

		/// <summary>
		/// On BadState the ref argument is left as the caller passed it.
		/// </summary>
		public GALDELIO.Core.Client.IContracts.Enumerations.Result GetActiveToolId( ref Int32 theActiveTool )
		{
			if ( m_ToolController != null )
			{
				theActiveTool = m_ToolController.ActiveToolId;
				return GALDELIO.Core.Client.IContracts.Enumerations.Result.Ok; 
			}
			return GALDELIO.Core.Client.IContracts.Enumerations.Result.BadState;
		}

		/// <summary>
		/// Binds this wrapper to the machine held by thePritalioCom; a failed GetPritalioObject
		/// result leaves no new controller bound.
		/// </summary>
		public Result CreateToolController( PritalioCom thePritalioCom )
		{
			GALDELIO.Machines.Pritalio.Machine.PritalioController tmpPritalio ;
			var tmpResult = thePritalioCom.GetPritalioObject( out tmpPritalio );

			if( tmpResult == Result.Ok )
			{
				// The machine may already own a tool controller; using it shares that instance
				// instead of building a second one for the same machine.
				m_ToolController = tmpPritalio.ToolController ;
				if ( m_ToolController == null )
				{
					// A controller is created only when the machine has none, and it is given the
					// machine object it works on.
					m_ToolController = new GALDELIO.Machines.Pritalio.ToolControlling.ToolController( tmpPritalio );
				}
			}
			if ( m_ToolController != null )
			{
				// The SetSilentMode result is not checked, so Ok is returned whenever a controller
				// is bound.
				tmpPritalio.Host = GALDELIO.Machines.Pritalio.HostApplication.BoardMaster;
				m_ToolController.SetSilentMode( true );
				return GALDELIO.Core.Client.IContracts.Enumerations.Result.Ok;
			}
			return GALDELIO.Core.Client.IContracts.Enumerations.Result.BadState;
		}

		/// <summary>
		/// Replaces the whole magazine spot with a fresh one built from the arguments, so any field
		/// not set here takes the new spot's default.
		/// </summary>
		public Result SetToolHolderMagazinePosition( Int32 thePosition, 
													 String theName, 
													 Double thePresentCycle, 
													 Double theOpt_ZPosition, 
													 Double theXPosition, 
													 Double theYPosition,
													 Double theOffsetForRamp_mm )
		{
			// Magazine access needs a controller, a magazine object and a defined magazine layout;
			// otherwise BadState.
			if ( m_ToolController != null && m_ToolController.ToolHolderMagazine != null && m_ToolController.ToolHolderMagazine.IsMagazineDefined )
			{
				 // Only positions below Count pass: with Count 10, positions 0 to 9 are accepted
				 // and map to magazine indexes 1 to 10; 10 returns ArgumentOutOfRange.
				 if ( m_ToolController.ToolHolderMagazine.Count <= thePosition )
				{
					return Result.ArgumentOutOfRange;
				}
				GALDELIO.Machines.Pritalio.ToolControlling.ToolHolderMagazineSpot tmpMagazineSpot =
					new GALDELIO.Machines.Pritalio.ToolControlling.ToolHolderMagazineSpot();

				tmpMagazineSpot.Opt_ZPosition = theOpt_ZPosition;
				tmpMagazineSpot.Position.X = theXPosition;
				tmpMagazineSpot.Position.Y = theYPosition;
				tmpMagazineSpot.PresentCycle = thePresentCycle;
				// The caller supplies only a tool name, so the tool type is marked as unknown.
				tmpMagazineSpot.ToolType_ClassId = GALDELIO.Machines.Pritalio.ToolControlling.ToolController.UnknownToolInToolHolder;
				tmpMagazineSpot.Tool = theName;
				tmpMagazineSpot.OffsetOnRamp_mm = theOffsetForRamp_mm;

				// The +1 maps the caller's zero-based position onto the magazine indexer's 1 to
				// Count range.
				m_ToolController.ToolHolderMagazine[ thePosition + 1 ] = tmpMagazineSpot ;
				return Result.Ok;
			}
			return Result.BadState;
		}

		/// <summary>
		/// Reads one spot into the ref arguments; on any non-Ok result they are left unchanged.
		/// </summary>
		public Result GetToolHolderMagazinePosition( Int32 thePosition,
													 ref String theName,
													 ref Double thePresentCycle,
													 ref Double theOpt_ZPosition,
													 ref Double theXPosition,
													 ref Double theYPosition, 
													 ref Double theOffsetForRamp_mm )
		{
			if ( m_ToolController != null && m_ToolController.ToolHolderMagazine != null && m_ToolController.ToolHolderMagazine.IsMagazineDefined )
			{
				if ( m_ToolController.ToolHolderMagazine.Count <= thePosition )
				{
					return Result.ArgumentOutOfRange;
				}
				GALDELIO.Machines.Pritalio.ToolControlling.ToolHolderMagazineSpot tmpMagazineSpot =
					m_ToolController.ToolHolderMagazine[ thePosition + 1 ];

				// A position inside Count can still hold no spot; that is reported the same way as
				// an out-of-range position.
				if ( tmpMagazineSpot == null )
				{
					return Result.ArgumentOutOfRange;
				}
				theOpt_ZPosition = tmpMagazineSpot.Opt_ZPosition;
				theXPosition = tmpMagazineSpot.Position.X;
				theYPosition = tmpMagazineSpot.Position.Y;
				thePresentCycle = tmpMagazineSpot.PresentCycle;
				theOffsetForRamp_mm = tmpMagazineSpot.OffsetOnRamp_mm;
				theName = tmpMagazineSpot.Tool;

				return Result.Ok;
			}
			return Result.BadState;
		}

		/// <summary>
		/// Count is the number of spots, which is also one more than the highest valid zero-based
		/// position.
		/// </summary>
		public Result GetToolHolderMagazineSize( ref Int32 theSize )
		{
			if ( m_ToolController != null && m_ToolController.ToolHolderMagazine != null && m_ToolController.ToolHolderMagazine.IsMagazineDefined )
			{
				theSize = m_ToolController.ToolHolderMagazine.Count;
				return Result.Ok ;
			}
			return Result.BadState;
		}
		
		/// <summary>
		/// Changes only the cycle value of the spot already at that position; its other fields stay
		/// as they are.
		/// </summary>
		public Result SetPresentCycle( Int32 thePosition, Double thePresentCycle )
		{
			if ( m_ToolController != null && m_ToolController.ToolHolderMagazine != null &&  m_ToolController.ToolHolderMagazine.IsMagazineDefined )
			{
				 if ( m_ToolController.ToolHolderMagazine.Count <= thePosition )
				{
					return Result.ArgumentOutOfRange;
				}
				 m_ToolController.ToolHolderMagazine[thePosition + 1].PresentCycle = thePresentCycle;
				 return Result.Ok;
			}
			return Result.BadState;
		}

		/// <summary>
		/// The Set methods here change only the spots held by the magazine; this forwards to the
		/// controller's save and returns its result.
		/// </summary>
		public GALDELIO.Core.Client.IContracts.Enumerations.Result SaveToolHolderSettings()
		{
			if ( m_ToolController != null && m_ToolController.ToolHolderMagazine != null && m_ToolController.ToolHolderMagazine.IsMagazineDefined )
			{
				return m_ToolController.SaveToolHolderMagazineSettings();
			}
			return Result.BadState;
		}
		
		/// <summary>
		/// The position is passed to the controller unchanged, without the +1 the magazine indexer
		/// calls use.
		/// </summary>
		public GALDELIO.Core.Client.IContracts.Enumerations.Result ExchangeTool( Int32 thePosition, PritalioToolType theToolType )
		{ 
			if ( m_ToolController != null )
			{
				return m_ToolController.ExchangeTool( thePosition, theToolType );
			}
			return Result.BadState;
		}
	
		/// <summary>
		/// Unlike SetToolHolderMagazinePosition this edits the existing spot in place, keeping its
		/// X/Y location and ramp offset and resetting only name, Z, cycle and tool type.
		/// </summary>
		public Result SetTool( Int32 thePosition, String theName, Double thePresentCycle, Double theOpt_ZPosition)
		{
			if ( m_ToolController != null && m_ToolController.ToolHolderMagazine != null && m_ToolController.ToolHolderMagazine.IsMagazineDefined )
			{
				if ( m_ToolController.ToolHolderMagazine.Count <= thePosition )
				{
					return Result.ArgumentOutOfRange;
				}
				if ( m_ToolController.ToolHolderMagazine[thePosition + 1] == null )
				{
					return Result.ArgumentOutOfRange;
				}
				m_ToolController.ToolHolderMagazine[thePosition + 1].Tool = theName;
				m_ToolController.ToolHolderMagazine[thePosition + 1].Opt_ZPosition = theOpt_ZPosition;
				m_ToolController.ToolHolderMagazine[thePosition + 1].PresentCycle = thePresentCycle;
				m_ToolController.ToolHolderMagazine[thePosition + 1].ToolType_ClassId = GALDELIO.Machines.Pritalio.ToolControlling.ToolController.UnknownToolInToolHolder;
				return Result.Ok;
			}
			return Result.BadState;
		}
		
		/// <summary>
		/// Moves the X/Y location of an existing spot and leaves its tool data untouched.
		/// </summary>
		public GALDELIO.Core.Client.IContracts.Enumerations.Result SetMagazineSpotLocation( Int32 thePosition, Double theX_mm, Double theY_mm )
		{
			if ( m_ToolController != null && m_ToolController.ToolHolderMagazine != null && m_ToolController.ToolHolderMagazine.IsMagazineDefined )
			{
				 if ( m_ToolController.ToolHolderMagazine.Count <= thePosition )
				{
					return Result.ArgumentOutOfRange;
				}
				 m_ToolController.ToolHolderMagazine[thePosition + 1].Position.X = theX_mm ;
				 m_ToolController.ToolHolderMagazine[thePosition + 1].Position.Y = theY_mm;
				 return Result.Ok;
			}
			return Result.BadState;
		}

		/// <summary>
		/// The range check runs before the state check, so a bad pair returns ArgumentOutOfRange
		/// even when no controller is bound; equal values are accepted, while change 10 with max 8
		/// is rejected.
		/// </summary>
		public Result SetToolMagazineChangeHeight( Double theChangeHeight, Double theMaxChangeHeight )
		{
			if ( theMaxChangeHeight < theChangeHeight )
			{
				return Result.ArgumentOutOfRange ;
			}
			if ( m_ToolController != null && m_ToolController.Pritalio != null && m_ToolController.Pritalio.PritalioSettings != null )
			{
				// The maximum is stored before the change height.
				m_ToolController.Pritalio.SetToolMagazineMaxChangeHeight( theMaxChangeHeight );
				m_ToolController.Pritalio.SetToolMagazineChangeHeight( theChangeHeight );
				return Result.Ok ;
			}
			return Result.BadState;
		}

		/// <summary>
		/// Written straight into the machine settings object with no range check.
		/// </summary>
		public Result SetToolExchangeAdditionalDownward( Double theAdditionalDownward_mm )
		{
			if ( m_ToolController != null && m_ToolController.Pritalio != null && m_ToolController.Pritalio.PritalioSettings != null )
			{
				m_ToolController.Pritalio.PritalioSettings.ToolExchangeAdditionalDownward_mm = theAdditionalDownward_mm;
				return Result.Ok ;
			}
			return Result.BadState;
		}

		/// <summary>
		/// The position is forwarded unchanged.
		/// </summary>
		public Result SetCurrentlyLoadedTool( Int32 thePosition )
		{
			if ( m_ToolController != null )
			{
				return m_ToolController.SetCurrentlyLoadedTool( thePosition ); 
			}
			return Result.BadState;
		}

		/// <summary>
		/// Forwards position, depth and tool type to the controller's combined exchange-and-adjust
		/// call.
		/// </summary>
		public Result ExchangeAndAdjustTool( Int32 thePosition, Double theMillingDepth_mm, PritalioToolType theToolType )
		{
			if ( m_ToolController != null )
			{
				return m_ToolController.ExchangeAndAdjust( thePosition, theMillingDepth_mm, theToolType );
			}
			return Result.BadState;
		}
	
		/// <summary>
		/// When the material settings mark a surface thickness as specified it is added to the
		/// requested depth: depth 0.1 mm with thickness 0.035 mm passes 0.135 mm to AdjustDepth.
		/// </summary>
		public Result AdjustTool( Double theMillingDepth_mm )
		{
			if ( m_ToolController != null && m_ToolController.MillingDepthAdjuster != null )
			{
				Double tmpValueToUse = theMillingDepth_mm;

				if ( m_ToolController.Pritalio.PritalioSettings.MaterialSettings.Material_SurfaceThickness_mmSpecified )
				{
					tmpValueToUse += m_ToolController.Pritalio.PritalioSettings.MaterialSettings.Material_SurfaceThickness_mm;
				}
				return m_ToolController.MillingDepthAdjuster.AdjustDepth( tmpValueToUse );
			}
			return Result.BadState;
		}

		/// <summary>
		/// Needs the depth adjuster; the dialog's result is returned unchanged.
		/// </summary>
		public Result ShowMillingDepthDialog( )
		{
			if ( m_ToolController != null && m_ToolController.MillingDepthAdjuster != null )
			{
				return m_ToolController.MillingDepthAdjuster.ShowConfigDialog();
			}
			return Result.BadState;
		}

		/// <summary>
		/// Requires the machine to be connected; the single hole is wrapped in a one-element array
		/// so both overloads share the controller's multi-hole call.
		/// </summary>
		public Result PickToolAndDrillReferenceHole( Int32 theToolPosition, Double theHolePositionX_mm, Double theHolePositionY_mm )
		{
			if ( m_ToolController != null && m_ToolController.Pritalio != null && m_ToolController.Pritalio.IsConnected )
			{
				Point2D[] tmpHoles = { new Point2D( theHolePositionX_mm, theHolePositionY_mm ) } ;
				return m_ToolController.PickToolAndDrillReferenceHoles( theToolPosition, tmpHoles ); 
			}
			return Result.BadState;
		}
		
		/// <summary>
		/// Same as the single-hole version, with the two holes passed in the order given.
		/// </summary>
		public Result PickToolAndDrillReferenceHoles( Int32 theToolPosition, Double theHole1_X_mm, Double theHole1_Y_mm, Double theHole2_X_mm, Double theHole2_Y_mm)
		{
			if ( m_ToolController != null && m_ToolController.Pritalio != null && m_ToolController.Pritalio.IsConnected )
			{
				Point2D[] tmpHoles = { new Point2D( theHole1_X_mm, theHole1_Y_mm ),
									   new Point2D( theHole2_X_mm , theHole2_Y_mm ) } ;
				return m_ToolController.PickToolAndDrillReferenceHoles( theToolPosition, tmpHoles ); 
			}
			return Result.BadState;
		}
		
		/// <summary>
		/// After the height is set directly, DeleteLastRestoredFromInfo is called so the stored
		/// restore information is discarded.
		/// </summary>
		public Result SetCurrentAdjustedHeight( Double theValue_mm )
		{
			if ( m_ToolController != null )
			{
				m_ToolController.ActiveToolAdjustedHeight = theValue_mm;
				m_ToolController.DeleteLastRestoredFromInfo();
				return Result.Ok;
			}
			return Result.BadState;
		}
	
		/// <summary>
		/// Returns the stored value without checking the machine's connection.
		/// </summary>
		public Result GetCurrentAdjustedHeight( ref Double theValue_mm )
		{
			if ( m_ToolController != null )
			{
				theValue_mm = m_ToolController.ActiveToolAdjustedHeight;
				return Result.Ok;
			}
			return Result.BadState;
		}
	
		/// <summary>
		/// Unlike AdjustTool, no material surface thickness is added here.
		/// </summary>
		public Result AdjustWidth( Double theWidth_mm, Double theCurrentToolAngle_deg )
		{
			if ( m_ToolController != null && m_ToolController.MillingDepthAdjuster != null )
			{
				return m_ToolController.MillingDepthAdjuster.AdjustWidth( theWidth_mm, theCurrentToolAngle_deg ) ;
			}
			return Result.BadState;
		}

		/// <summary>
		/// Forwards to the controller and returns its result.
		/// </summary>
		public Result SetCurrentToolType( PritalioToolType theToolType )
		{
			if ( m_ToolController != null )
			{
				return m_ToolController.SetCurrentToolType( theToolType );
			}
			return Result.BadState;
		}
		/// <summary>
		/// The controller fills the ref argument; its result is passed through.
		/// </summary>
		public Result GetCurrentToolType( ref PritalioToolType theToolType )
		{
			if ( m_ToolController != null )
			{
				return m_ToolController.GetCurrentToolType( ref theToolType );
			}
			return Result.BadState;
		}

		/// <summary>
		/// Only On maps to true; any other SwitchState value turns silent mode off.
		/// </summary>
		public Result SetSilentMode( GALDELIO.Core.Client.IContracts.Enumerations.State.SwitchState theSilentModeState )
		{
			if ( m_ToolController != null )
			{
				return m_ToolController.SetSilentMode( theSilentModeState == GALDELIO.Core.Client.IContracts.Enumerations.State.SwitchState.On );
			}
			return Result.BadState;
		}
			

		/// <summary>
		/// The controller stores an inverted "switched off" flag, so true reports Off and false
		/// reports On.
		/// </summary>
		public Result GetAutomaticExchangeState( ref GALDELIO.Core.Client.IContracts.Enumerations.State.SwitchState theAutomaticExchangeState )
		{
			if ( m_ToolController != null && m_ToolController.ToolExchange != null )
			{
				if ( m_ToolController.ToolExchange.IsAutomaticToolExchangeSwitchedOff )
				{
					theAutomaticExchangeState = GALDELIO.Core.Client.IContracts.Enumerations.State.SwitchState.Off;
				}
				else
				{
					theAutomaticExchangeState = GALDELIO.Core.Client.IContracts.Enumerations.State.SwitchState.On;
				}
				return Result.Ok; 
			}
			return Result.BadState;
		}
		public Result SetAutomaticExchangeState( GALDELIO.Core.Client.IContracts.Enumerations.State.SwitchState theAutomaticExchangeState )
		{
			if ( m_ToolController != null && m_ToolController.ToolExchange != null )
			{
				// Only Off disables automatic exchange; every other SwitchState value enables it.
				m_ToolController.ToolExchange.IsAutomaticToolExchangeSwitchedOff = ( theAutomaticExchangeState == GALDELIO.Core.Client.IContracts.Enumerations.State.SwitchState.Off );
				return Result.Ok; 
			}
			return Result.BadState;
		}
	
		/// <summary>
		/// ToolExchange must exist, though the dialog is opened through the controller itself.
		/// </summary>
		public Result ShowToolExchangeStressTestDialog()
		{
			if ( m_ToolController != null && m_ToolController.ToolExchange != null  )
			{
				return m_ToolController.ShowStressTestDialog(); 
			}
			return Result.BadState;
		}
		
		/// <summary>
		/// A missing depth adjuster is not an error: it reports Off with Ok, and only a missing
		/// controller gives BadState.
		/// </summary>
		public Result GetAvailabilityOfWidthAdjustingRamp( ref GALDELIO.Core.Client.IContracts.Enumerations.State.SwitchState theAvailibility )
		{
			if ( m_ToolController == null )
			{
				return Result.BadState;
			}
			if ( m_ToolController.MillingDepthAdjuster == null || !m_ToolController.MillingDepthAdjuster.HasAdjusterRamp  )
			{
				theAvailibility = GALDELIO.Core.Client.IContracts.Enumerations.State.SwitchState.Off ;
			}
			else
			{
				theAvailibility = GALDELIO.Core.Client.IContracts.Enumerations.State.SwitchState.On ;
			}
			return Result.Ok;
		}

		/// <summary>
		/// The tool box assigns the out value and its result is returned directly.
		/// </summary>
		public Result GetToolBoxState( ref ToolBoxState theState )
		{
			if ( m_ToolController == null || m_ToolController.Pritalio == null || m_ToolController.Pritalio.ToolBox == null )
			{
				return Result.BadState;
			}

			Result tmpResult = m_ToolController.Pritalio.ToolBox.GetToolBoxState( out theState ) ;
			return tmpResult;
		}

		/// <summary>
		/// Needs the machine's tool box; its result is returned directly.
		/// </summary>
		public Result SetToolBoxState( ToolBoxState theState )
		{
			if ( m_ToolController == null || m_ToolController.Pritalio == null || m_ToolController.Pritalio.ToolBox == null )
			{
				return Result.BadState;
			}

			GALDELIO.Core.Client.IContracts.Enumerations.Result tmpResult = m_ToolController.Pritalio.ToolBox.SetToolBoxState( theState );
			return tmpResult;
		}

		/// <summary>
		/// Only the controller is checked here; any further state checks are up to GetClampState.
		/// </summary>
		public Result GetClampState( ClampTypes theClamp, ref ToolClampState theState )
		{
			if ( m_ToolController == null )
			{
				return Result.BadState;
			}

			GALDELIO.Core.Client.IContracts.Enumerations.Result tmpResult = m_ToolController.GetClampState( theClamp, out theState );
			return tmpResult;
		}

		/// <summary>
		/// Forwards the clamp and requested state; the controller's result is returned.
		/// </summary>
		public Result SetClampState( ClampTypes theClamp, ToolClampState theState )
		{
			if ( m_ToolController == null )
			{
				return Result.BadState;
			}
			GALDELIO.Core.Client.IContracts.Enumerations.Result tmpResult = m_ToolController.SetClampState( theClamp, theState );
			return tmpResult;
		}

		/// <summary>
		/// Forwards the switch state to the tool box's pneumatic control.
		/// </summary>
		public Result SetToolBoxPneumatic( GALDELIO.Core.Client.IContracts.Enumerations.State.SwitchState theState )
		{
			if ( m_ToolController == null || m_ToolController.Pritalio == null || m_ToolController.Pritalio.ToolBox == null )
			{
				return Result.BadState;
			}
	
			GALDELIO.Core.Client.IContracts.Enumerations.Result tmpResult = m_ToolController.Pritalio.ToolBox.SetPneumaticState( theState );
			return tmpResult;
		}
		
		/// <summary>
		/// The tool box assigns the out value even when it returns a non-Ok result.
		/// </summary>
		public Result GetToolBoxPneumaticState( ref GALDELIO.Core.Client.IContracts.Enumerations.State.SwitchState theState )
		{
			if ( m_ToolController == null || m_ToolController.Pritalio == null || m_ToolController.Pritalio.ToolBox == null )
			{
				return Result.BadState;
			}
			
			GALDELIO.Core.Client.IContracts.Enumerations.Result tmpResult = m_ToolController.Pritalio.ToolBox.GetPneumaticState( out theState );
			return tmpResult;
		}	
		
		/// <summary>
		/// Stores a new point in the exchange settings, replacing the previous one.
		/// </summary>
		public Result SetExchangePositionLocation_Main( Double theX_mm, Double theY_mm)
		{
			if ( m_ToolController == null || 
			     m_ToolController.Pritalio == null ||
			     m_ToolController.Pritalio.PritalioSettings == null || 
			     m_ToolController.Pritalio.PritalioSettings.ToolExchangeSettings == null )
			{
				return Result.BadState;
			}
			m_ToolController.Pritalio.PritalioSettings.ToolExchangeSettings.ToolExchangePositionForMainClamp_mm = new Point2D(theX_mm, theY_mm);
			return Result.Ok;
		}
		/// <summary>
		/// The settings may exist with no position stored yet, which returns ArgumentNull rather
		/// than BadState.
		/// </summary>
		public Result GetExchangePositionLocation_Main( ref Double theX_mm, ref Double theY_mm )
		{
			if ( m_ToolController == null || 
			     m_ToolController.Pritalio == null ||
			     m_ToolController.Pritalio.PritalioSettings == null || 
			     m_ToolController.Pritalio.PritalioSettings.ToolExchangeSettings == null )
			{
				return Result.BadState;
			}
			if ( m_ToolController.Pritalio.PritalioSettings.ToolExchangeSettings.ToolExchangePositionForMainClamp_mm == null )
			{
				return Result.ArgumentNull;
			}
			theX_mm = m_ToolController.Pritalio.PritalioSettings.ToolExchangeSettings.ToolExchangePositionForMainClamp_mm.X;
			theY_mm = m_ToolController.Pritalio.PritalioSettings.ToolExchangeSettings.ToolExchangePositionForMainClamp_mm.Y;

			return Result.Ok;
		}

		/// <summary>
		/// Same as the main clamp setter, for the auxiliary clamp position.
		/// </summary>
		public Result SetExchangePositionLocation_Auxiliary( Double theX_mm, Double theY_mm)
		{
			if ( m_ToolController == null || 
			     m_ToolController.Pritalio == null ||
			     m_ToolController.Pritalio.PritalioSettings == null || 
			     m_ToolController.Pritalio.PritalioSettings.ToolExchangeSettings == null )
			{
				return Result.BadState;
			}
			m_ToolController.Pritalio.PritalioSettings.ToolExchangeSettings.ToolExchangePositionForAuxiliaryClamp_mm = new Point2D(theX_mm, theY_mm);
			return Result.Ok;
		}
	
		/// <summary>
		/// As with the main position, an unset auxiliary position returns ArgumentNull and leaves
		/// the ref arguments unchanged.
		/// </summary>
		public Result GetExchangePositionLocation_Auxiliary( ref Double theX_mm, ref Double theY_mm )
		{
			if ( m_ToolController == null || 
			     m_ToolController.Pritalio == null ||
			     m_ToolController.Pritalio.PritalioSettings == null || 
			     m_ToolController.Pritalio.PritalioSettings.ToolExchangeSettings == null )
			{
				return Result.BadState;
			}
			if ( m_ToolController.Pritalio.PritalioSettings.ToolExchangeSettings.ToolExchangePositionForAuxiliaryClamp_mm == null )
			{
				return Result.ArgumentNull;
			}
			theX_mm = m_ToolController.Pritalio.PritalioSettings.ToolExchangeSettings.ToolExchangePositionForAuxiliaryClamp_mm.X;
			theY_mm = m_ToolController.Pritalio.PritalioSettings.ToolExchangeSettings.ToolExchangePositionForAuxiliaryClamp_mm.Y;
			return Result.Ok;
		}

		/// <summary>
		/// Stores the depth sensor position as a new point in the exchange settings.
		/// </summary>
		public Result SetToolSensorLocation( Double theX_mm, Double theY_mm)
		{
			if ( m_ToolController == null || 
			     m_ToolController.Pritalio == null ||
			     m_ToolController.Pritalio.PritalioSettings == null || 
			     m_ToolController.Pritalio.PritalioSettings.ToolExchangeSettings == null )
			{
				return Result.BadState;
			}
			m_ToolController.Pritalio.PritalioSettings.ToolExchangeSettings.DepthSensorPosition_mm = new Point2D(theX_mm, theY_mm);
			return Result.Ok;
		}
	
		/// <summary>
		/// An unset sensor position returns ArgumentNull.
		/// </summary>
		public Result GetToolSensorLocation( ref Double theX_mm, ref Double theY_mm )
		{
			if ( m_ToolController == null || 
			     m_ToolController.Pritalio == null ||
			     m_ToolController.Pritalio.PritalioSettings == null || 
			     m_ToolController.Pritalio.PritalioSettings.ToolExchangeSettings == null )
			{
				return Result.BadState;
			}
			if ( m_ToolController.Pritalio.PritalioSettings.ToolExchangeSettings.DepthSensorPosition_mm == null )
			{
				return Result.ArgumentNull;
			}
			theX_mm = m_ToolController.Pritalio.PritalioSettings.ToolExchangeSettings.DepthSensorPosition_mm.X;
			theY_mm = m_ToolController.Pritalio.PritalioSettings.ToolExchangeSettings.DepthSensorPosition_mm.Y;
			return Result.Ok;
		}
		#endregion

		/// <summary>
		/// Set only by CreateToolController and null until then; every interface method reads it.
		/// </summary>
		GALDELIO.Machines.Pritalio.ToolControlling.ToolController m_ToolController ;
	}

	#endregion
}
