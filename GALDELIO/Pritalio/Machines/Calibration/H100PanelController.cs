/*
 * Gives a small panel for adjusting the H100 tool clamps and magazine by hand. The constructor
 * builds three clamp helpers that share one PritalioController. StartPanel opens the form and
 * subscribes to its command event. Each event ID is cast to an action and dispatched to a toolbox,
 * clamp or movement call. Exceptions from a command are caught and shown to the user with the ID
 * that caused them.
 */
using System;
using System.Windows.Forms;
using System.Text.RegularExpressions;


using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.Utility.EventArgs;


using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.Auxiliaries.ToolBoxControlling;
using GALDELIO.Pritalio.Machines.Auxiliaries.ToolClampControllers;
using GALDELIO.Pritalio.Machines.UI;

namespace GALDELIO.Pritalio.Machines.Calibration
{
   public class H100PanelController
   {
      #region Members and Properties
      private AuxiliaryClamp_H100     m_AuxClamp;
      private ToolClamp_H100_ExchangePosition    m_ExClamp;
      private ToolClamp_SMCU2_HX      m_MainClamp;
      private PritalioController      m_Pritalio;
      private H100PanelForm           m_Dialog;

      #endregion

      #region Construction / Destruction


      /// <summary>
      /// init, store all members. 
      /// </summary>
      public H100PanelController( PritalioController thePritalio) 
      {
         // Each clamp helper receives the same controller, so all commands act on one machine; a
         // null controller still builds the helpers, and every command is then skipped by its null
         // check.
         m_Pritalio = thePritalio;  
         m_AuxClamp = new AuxiliaryClamp_H100(thePritalio);
         m_ExClamp = new ToolClamp_H100_ExchangePosition(thePritalio);
         m_MainClamp = new ToolClamp_SMCU2_HX(thePritalio);
      }
 
      #endregion

      #region Controlling


      /// <summary>
      /// Starts the panel for tool clamp adjusting.
      /// </summary>
      public void StartPanel()
      {
         // The form is reused while it is alive; once the user closes a form shown with Show it is
         // disposed, so the next call builds a new one.
         if ( m_Dialog == null || m_Dialog.IsDisposed)
         {
            m_Dialog = new H100PanelForm();
            // The subscription is made only when a form is created, so reopening an existing form
            // never wires the handler twice.
            m_Dialog.H100PActionsCommandEvent += new EventHandler<IdEventArgs>(H100PActionsCommandEventHandler);
         }
         // Show is non-modal, so StartPanel returns at once and commands arrive later through the
         // event.
         m_Dialog.Show();

      }

      /// <summary>
      /// event handler
      /// </summary>
      private void H100PActionsCommandEventHandler(object sender, IdEventArgs e)
      {
         try
         {
            // Casting an int to an enum never throws in C#, so an ID with no matching action
            // reaches the default case and does nothing.
            H100PanelForm.H100PActions action = (H100PanelForm.H100PActions)e.ID;
            executeCommand( action);
         }
         catch (Exception exc)
         {
            // Any exception thrown by the chosen command ends here and is reported with the raw
            // ID, so the form stays usable.
            UIHelper.ServiceExceptionMessage(this, exc, "executing command {0}", e.ID);
         }
      }

      /// <summary>
      /// Takes commands from sender.
      /// </summary>
      private void executeCommand( H100PanelForm.H100PActions theCommand)
      {
         // Starts as UnknownError and keeps that value for the default case or when the controller
         // is null.
         GALDELIO.Core.Client.IContracts.Enumerations.Result res = GALDELIO.Core.Client.IContracts.Enumerations.Result.UnknownError;

         switch ( theCommand)
         {
            case H100PanelForm.H100PActions.EnablePneumatic:
               if ( m_Pritalio != null)
               {
                  res = m_Pritalio.ToolBox.SetPneumaticState( SwitchState.On);
               }
               break;
            case H100PanelForm.H100PActions.DisablePneumatic:
               if ( m_Pritalio != null)
               {
                  res = m_Pritalio.ToolBox.SetPneumaticState( SwitchState.Off);
               }
               break;          
            case H100PanelForm.H100PActions.MoveMagUp:
               if ( m_Pritalio != null)
               {
                  res = m_Pritalio.ToolBox.MoveUp();
               }
            break;          
            case H100PanelForm.H100PActions.MoveMagDown:
               if ( m_Pritalio != null)
               {
                  res = m_Pritalio.ToolBox.MoveDown();
               }
            break;          
            case H100PanelForm.H100PActions.OpenAuxClamp:
            // Both aux-clamp actions share one block, and the comparison below picks Open or
            // Close.
            case H100PanelForm.H100PActions.CloseAuxClamp:
               if( (theCommand ==  H100PanelForm.H100PActions.OpenAuxClamp))
               {
                  if (m_Pritalio != null)
                  {
                     res = m_AuxClamp.Open();
                  }
               }
               else
               {
                  if (m_Pritalio != null)
                  {
                     res = m_AuxClamp.Close();
                  }
               }
               break;
            case H100PanelForm.H100PActions.OpenMainClamp:
               if ( m_Pritalio != null)
               {
                  res = m_MainClamp.Open();
               }
               break;
            case H100PanelForm.H100PActions.CloseMainClamp:
               if ( m_Pritalio != null)
               {
                  res = m_MainClamp.Close();
               }
               break;
            case H100PanelForm.H100PActions.OpenExchangeHelper:
               if ( m_Pritalio != null)
               {
                  res = m_ExClamp.Open();
               }
               break;
            case H100PanelForm.H100PActions.CloseExchangeHelper:
               if ( m_Pritalio != null)
               {
                  res = m_ExClamp.Close();
               }
               break;
            case H100PanelForm.H100PActions.MoveMainHeadToExchangePos:
               if ( m_Pritalio != null)
               {
                  // The target is read from the settings at the moment of the call, so a changed
                  // exchange position takes effect without rebuilding the controller.
                  res = m_Pritalio.Movement.MoveAbs( m_Pritalio.PritalioSettings.ToolExchangeSettings.ToolExchangePositionForMainClamp_mm);
               }
            break;          
            case H100PanelForm.H100PActions.MoveAuxHeadToExchangePos:
               if ( m_Pritalio != null)
               {
                  // Same absolute move as the main-head case, but to the position stored for the
                  // auxiliary clamp.
                  res = m_Pritalio.Movement.MoveAbs( m_Pritalio.PritalioSettings.ToolExchangeSettings.ToolExchangePositionForAuxiliaryClamp_mm);
               }
               break;
            default:
               break;
         }
      }

      #endregion


      #region Auxiliaries


      /// <summary>
      /// The pattern matches a single character that is not a digit; in "a1" it matches only "a".
      /// </summary>
      private static Regex digitsOnly = new Regex(@"[^\d]");

      #endregion

   }
}
