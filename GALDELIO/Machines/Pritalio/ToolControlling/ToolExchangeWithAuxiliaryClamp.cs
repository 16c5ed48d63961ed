/*
 * Runs tool changes on a machine where an auxiliary clamp carries tools between the magazine and
 * an exchange position, and the main clamp takes the tool from or leaves it at that position. A
 * pick-up runs three steps: the auxiliary clamp takes the tool from the magazine, lays it at the
 * exchange position, and then the main clamp collects it. A lay-down runs the same chain in
 * reverse. Every step returns a Result, and the first value other than NONE stops the sequence and
 * is passed back to the caller. Both handover sequences start with preExchange, and several
 * base-class hooks are answered with fixed neutral values.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.IContracts.Enumerations;
using GALDELIO.Core.IContracts.Exceptions;
using GALDELIO.Core.Utility;
using GALDELIO.Machines.Pritalio.Clients;
using GALDELIO.Machines.Pritalio.Device;
using GALDELIO.Machines.Pritalio.Exceptions;
using GALDELIO.Machines.Pritalio.Machine;
using GALDELIO.Machines.Pritalio.Properties;
using GALDELIO.Core.Client.Contracts.Device;
using GALDELIO.Machines.Pritalio.Auxiliaries.ToolClampControllers;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using GALDELIO.Machines.Pritalio.Device.Movement;

namespace GALDELIO.Machines.Pritalio.ToolControlling
{
   [ComVisible( false )]
   public class ToolExchangeWithAuxiliaryClamp : ToolExchange
   {
      #region Parameter

      protected const int m_SettlingTime_ExchangePosition_ms =1000; 
      #endregion

      #region Fields

      /// <summary>
      /// Carries tools between the magazine and the exchange position; it is built in the
      /// constructor from the controller's Pritalio instance.
      /// </summary>
      private AuxiliaryClamp_H100 m_AuxClamp;
      /// <summary>
      /// Holds the tool at the exchange position and is opened or closed during each handover with
      /// the main clamp.
      /// </summary>
      private ToolClamp_H100_ExchangePosition m_ExchangePositionClamp;

      #endregion

      #region Properties

      internal AuxiliaryClamp_H100 AuxiliaryClamp
      {

         get
         { 
            return m_AuxClamp;
         }
      }
      internal ToolClamp_H100_ExchangePosition ExchangePositionClamp
      {

         get
         {
            return m_ExchangePositionClamp;
         }
      }

      #endregion

      #region Constructors

      /// <summary>
      /// Both clamps are built from theController.Pritalio, so that value must already be available
      /// when this object is constructed.
      /// </summary>
      public ToolExchangeWithAuxiliaryClamp( ToolController theController )
         :
         base( theController )
      {
         m_AuxClamp = new AuxiliaryClamp_H100( theController.Pritalio );
         m_ExchangePositionClamp = new ToolClamp_H100_ExchangePosition( theController.Pritalio );
      }
      #endregion

      #region Methods

      /// <summary>
      /// This layout needs no safety movement, so the out flag is always false and the result is
      /// NONE.
      /// </summary>
      internal override Result CheckSafetyMovementWorkingArea( Point2D aCurrentPosition_mm, Point2D aPositionToReach_mm, out bool isCheckForSafetyMovement )
      {
         isCheckForSafetyMovement = false;
         return Result.NONE;
      }

      /// <summary>
      /// A tool of 0 is rejected with TOOL_COLLECT_NOT_AVA. A negative value asks for all tools: if
      /// ActiveToolId is negative, nothing is to be done and NONE is returned; otherwise a tool is
      /// already in the clamp, so theTool -1 with ActiveToolId 3 gives TOOL_OBSTRUCTED.
      /// </summary>
      protected override Result executePickUp( int theTool, PritalioToolType theToolType )
      {
         if( theTool == 0 )
            return Result.TOOL_COLLECT_NOT_AVA;

         if( theTool < 0 )               // pick-up of all tools
         {
            if( m_Controller.ActiveToolId < 0 )          // no tool has to be removed
               return Result.NONE;

            return Result.TOOL_OBSTRUCTED;           // One Tool is already in the clamp  
         }

         // no tool must be in the clamp
         m_Controller.setCurrentToolValuesToDefault();
         // The old tool values and id are reset before any motion starts, so a failure in a later
         // step leaves the controller reporting tool 0 and not the previous tool.
         m_Controller.ActiveToolId = 0;

         Result aResult = m_AuxClamp.PickToolFromMagazine( theTool, theToolType );
         if( aResult != Result.NONE )
         {
            return aResult;
         }
         aResult = m_AuxClamp.LayDownToolInExchangePosition(); 
         if( aResult != Result.NONE )
         {
            return aResult;
         }
         aResult = pickUpToolFromExchangePosition();
         if( aResult != Result.NONE )
         {
            return aResult;
         }

         // When this line is reached, every step has returned NONE.
         return aResult;                
      }

      /// <summary>
      /// Reverses executePickUp: the main clamp leaves the tool at the exchange position, and the
      /// auxiliary clamp returns it to the magazine. ActiveToolId is not changed here.
      /// </summary>
      protected override Result executeLayDown()
      {
         Result aResult = layDownToolFromMainClampToExchangePosition();
         if( aResult != Result.NONE )
         {
            return aResult;
         }
         aResult = m_AuxClamp.PickToolFromExchangePosition();
         if( aResult != Result.NONE )
         {
            return aResult;
         }

         aResult = m_AuxClamp.LayDownToolToMagazine();
         if( aResult != Result.NONE )
         {
            return aResult;
         }         
         return aResult;          
      }
 
      /// <summary>
      /// Order matters here. The main clamp is open while the tool box moves up, and the exchange
      /// clamp releases the tool before the main clamp closes on it. The result of the final
      /// MoveDown is returned unchecked as the method's result.
      /// </summary>
      private Result pickUpToolFromExchangePosition()
      {
         Result aResult = preExchange();
         if( aResult != Result.NONE )
         {
            return aResult;         
         }
         
         PritalioController aController = m_Controller.Pritalio;
         //1.) open MainClamp
         aResult = aController.Clamp.SetClampState( ToolClampState.Open, false );
         if( aResult != Result.NONE )
         {
            return aResult;         
         }
         // 2.) Move ToolBox Up
         aResult = aController.ToolBox.MoveUp();
         if( aResult != Result.NONE )
         {
            return aResult;         
         }

         //3.) Open ExchangePositionClamp
         aResult = m_ExchangePositionClamp.SetClampState( ToolClampState.Open, false );
         if( aResult != Result.NONE )
         {
            return aResult;         
         }
      
         //4.) Close MainClamp  
         aResult = aController.Clamp.SetClampState( ToolClampState.Closed , false );
         if( aResult != Result.NONE )
         {
            return aResult;         
         }

         //5.) Move ToolBox down
         aResult = aController.ToolBox.MoveDown();

         return aResult;         
      }

      /// <summary>
      /// The exchange clamp opens first to receive the tool, and it closes through Close() only
      /// after the main clamp has opened. The tool box is then lowered, and the now-empty main
      /// clamp is closed last.
      /// </summary>
      private Result layDownToolFromMainClampToExchangePosition()
      {         
         Result aResult = preExchange();
         if( aResult != Result.NONE )
         {  
            return aResult;
         }
         PritalioController aController = m_Controller.Pritalio;

         // 1.) Open ExchangePositionClamp
         aResult = m_ExchangePositionClamp.SetClampState( ToolClampState.Open, false );
         if( aResult != Result.NONE )
         {
            return aResult;         
         }
         //2) Move ToolBox Up
         aResult = aController.ToolBox.MoveUp();
         if( aResult != Result.NONE )
         {
            return aResult;         
         }
         //3) open MainClamp
         aResult = aController.Clamp.SetClampState( ToolClampState.Open, false );
         if( aResult != Result.NONE )
         {
            return aResult;         
         }

         //4) Close ExchangePositionClamp
         aResult = m_ExchangePositionClamp.Close();
         if( aResult != Result.NONE )
         {
            return aResult;         
         }


         // 4.) Move ToolBox down
         aResult = aController.ToolBox.MoveDown();
         if( aResult != Result.NONE )
         {
            return aResult;         
         }

         //5.) Close MainClamp
         aResult = aController.Clamp.SetClampState( ToolClampState.Closed, false );
         return aResult;         
      }

      /// <summary>
      /// Brings the head into a known state before a handover: tool box down, pen up, then an
      /// absolute move to the main-clamp exchange position. The first failing step ends the method.
      /// </summary>
      private Result preExchange()
      {
         PritalioController aController = m_Controller.Pritalio;
         
         // Move ToolBox Down
         Result aResult =  aController.ToolBox.MoveDown();
         if( aResult != Result.NONE )
         {
            return aResult;         
         }

         aResult =   aController.Pen.ExecutePenUp();
         if( aResult != Result.NONE )
         {
            return aResult;         
         }

         //Move to ToolExchangePositionForMainClamp
         Point2D aP = aController.PritalioSettings.ToolExchangeSettings.ToolExchangePositionForMainClamp_mm;
         aResult = aController.Movement.MoveAbs( aP );
         if( aResult != Result.NONE )
         {
            return aResult;         
         }
         return Result.NONE;

      }

      /// <summary>
      /// There is no magazine behind which the head could stand, so this always returns false.
      /// </summary>
      internal override bool isHeadBehindMagazine( Point3D theCurrentPosition )
      {
         return false;
      }

      /// <summary>
      /// A safe path is never needed, and theSafePath is left as the caller passed it in.
      /// </summary>
      internal override Result createSafePath( Point2D theStartPoint, Point2D theEndPoint, ref List<Point2D> theSafePath, out bool isSafePathNeeded )
      {
         isSafePathNeeded = false;
         return Result.NONE;
      }

      /// <summary>
      /// No change height applies, so the value is always 0 and the result is NONE.
      /// </summary>
      internal override Result getCurrentChangeHeightLayDown_mm( out double theChangeHeight )
      {
         theChangeHeight = 0; 

         return Result.NONE;
      }


      /// <summary>
      /// Automatic recognition is not possible here; the offset is reset to (0, 0).
      /// </summary>
      public override void GetToolHolderOffsetForAutomaticPositioning( ref Point2D theOffset_mm, out bool isAutomaticRecognitionPossible )
      {
         theOffset_mm = new Point2D( 0, 0 );
         isAutomaticRecognitionPossible = false;
      }


      /// <summary>
      /// No state check is performed, so this always returns NONE.
      /// </summary>
      internal override Result CheckToolExchangeState()
      {
         return Result.NONE;
      }

      internal override Result GetCameraWorkingArea( out Rect2D theWorkingArea_mm )
      {
         // There is no camera working area; callers get null with UNKNOWN and must check the
         // result before they use the rectangle.
         theWorkingArea_mm = null;
         return Result.UNKNOWN;
      }

      #endregion

   }
}
