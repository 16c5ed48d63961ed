/*
 * Answers machine messages and tool events for the machine UI controller, and switches the
 * machining menu commands on or off. A leaving message is answered directly with the router
 * spindle tool whose diameter is nearest 0.26. Any other message is passed to the Messages
 * dialogs. When the current tool is needed, the user is offered the magazine positions plus
 * translated "none" and "unknown" entries, and the choice is recorded on the tool controller.
 * Those two strings are stored in fields and later compared by value, so they must be set before
 * either selection dialog runs.
 */
namespace GALDELIO.Pritalio.UI
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using GALDELIO.CPro2DBase.UI;
    using GALDELIO.Core.Client;
    using GALDELIO.Core.Client.IContracts.Enumerations;
    using GALDELIO.Core.Client.IContracts.Enumerations.Type;
    using GALDELIO.Core.ToolLibrary;
    using GALDELIO.Core.UI;
    using GALDELIO.Core.UI.Common;
    using GALDELIO.CPro2DBase;
    using GALDELIO.Pritalio.Machines;
    using GALDELIO.Pritalio.Machines.Machine;
    using GALDELIO.Pritalio.Machines.StateControlling.Messages;
    using GALDELIO.Pritalio.Machines.ToolControlling;
    using ToolType = GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolType;
    using CoreEventArgs = GALDELIO.Core.IContracts.EventArgs.EventArgs;

    /*******************************************************************************/
    /// <since>3.0.12</since>
    public partial class MachineLogicController : GALDELIO.CPro2DBase.UI.MachineLogicController
    {
        /****************************************************************************/

        #region Event Handling

        /*************************************************************************/
        private void onMessageWithReturnValuesNeeded( object theSender, MessageWithReturnValuesArgs theArgs )
        {
            // Only leaving messages are answered here; every other message, and null args, goes
            // straight to the generic dialog at the end.
            if( theArgs != null && theArgs.MessageType == MessageWithReturnValuesArgs.Type.LEAVING )
            {
                IList<ToolInstance> t_Instances = ProcessTools.GetAllToolInstances( ToolType.RouterSpindle );
                // The one-slot array is set before the search, so the slot stays null if no
                // instance is found.
                theArgs.ReturnValues = new object[1];

                ToolInstance t_Result = null;

                // Keeps the instance whose diameter is closest to 0.26, and the strict comparison
                // keeps the earlier one on ties. Example: diameters 0.2, 0.3 and 0.25 give
                // distances 0.06, 0.04 and 0.01, so the third one wins.
                foreach( ToolInstance t_Instance in t_Instances )
                {
                    if( t_Result == null )
                        t_Result = t_Instance;
                    else if( Math.Abs( (double)t_Instance.ToolClass.Diameter - 0.26 ) < Math.Abs( (double)t_Result.ToolClass.Diameter - 0.26 ) )
                        t_Result = t_Instance;
                }

                // A found tool answers the message with OK and skips the dialog.
                if( t_Result != null )
                {
                    ((object[])theArgs.ReturnValues)[0] = t_Result;
                    theArgs.MessageResult = System.Windows.Forms.DialogResult.OK;
                    return;
                }

                // With no router spindle instance, head availability is refreshed and the message
                // then falls through to the dialog.
                updateHeadAvailability();
            }

            Messages.MachineMessageWithDataAndReturn( theArgs );
        }

        /*************************************************************************/
        private void onMachineMessageWithDataNeeded( object theSender, MessageWithDataArgs theArgs )
        {
            Messages.MachineMessageWithData( theArgs );
        }

        /*************************************************************************/
        private string connectionToolHandlingH100( string theActiveTool, string[] theToolList, ToolController theToolController )
        {
            FormSafeToolDrop t_Form = new FormSafeToolDrop( Pritalio.ToolController.ToolHolderMagazine.MaxToolPositions );
            t_Form.Text = GALDELIO.Core.Utility.TranslationController.tr( "LS_ToolChangeWizard", this );

            // Preselects the form: "none" selects no location, and a numeric id selects its
            // pocket. "Unknown" leaves the form's default selection. Any other non-numeric text
            // would make int.Parse throw.
            if( theActiveTool == m_NoneToolString )
            {
                t_Form.Selection = ToolLocation.None;
            }
            else if( theActiveTool != m_UnknownToolString )
            {
                t_Form.Selection = ToolLocation.Pocket;
                t_Form.HolderNumber = int.Parse( theActiveTool );
            }

            t_Form.ShowDialog( Form.ActiveForm );

            // The form's final selection is mapped back to the string form used by
            // onCurrentToolNeeded.
            switch( t_Form.Selection )
            {
                case ToolLocation.Pocket:
                    // A pocket is accepted only if its number is positive and the library finds a
                    // tool instance for that magazine slot's GUID; otherwise the tool is reported
                    // as unknown.
                    if( t_Form.HolderNumber > 0
                     && Pritalio.ToolController.ToolLibrary.ToolDataHandler.FindToolInstancesByGUID( Pritalio.ToolController.ToolHolderMagazine[t_Form.HolderNumber].ToolInstance_GUID ) != null )
                    {
                        return t_Form.HolderNumber.ToString();
                    }
                    return m_UnknownToolString;

                case ToolLocation.Spindle:
                case ToolLocation.AuxiliaryClamp:
                    // The tool is dropped from the collet or the auxiliary collet. Success means
                    // nothing is loaded, and failure leaves the tool state unknown.
                    if( theToolController.RemoveToolByDropping( t_Form.Selection == ToolLocation.Spindle ? ToolExchangeWithAuxiliaryClamp.ToolLocation.Collet : ToolExchangeWithAuxiliaryClamp.ToolLocation.AuxiliaryCollet ) == Result.Ok )
                        return m_NoneToolString;
                    return m_UnknownToolString;

                case ToolLocation.None:
                default:
                    return m_NoneToolString;
            }
        }

        /*************************************************************************/
        private void onCurrentToolNeeded( object theSender, CoreEventArgs theArgs )
        {
            ToolController t_ToolController = Pritalio.ToolController;

            // Without a controller, a magazine or any positions, no dialog is shown and the loaded
            // tool stays as it was.
            if( t_ToolController == null || t_ToolController.ToolHolderMagazine == null )
                return;

            int t_NumberOfTools = t_ToolController.ToolHolderMagazine.MaxToolPositions;

            if( t_NumberOfTools <= 0 )
                return;

            // These fields are read later by connectionToolHandlingH100 and by the comparisons
            // below, so they are refreshed before either dialog.
            m_NoneToolString = GALDELIO.Core.Utility.TranslationController.tr( "NoneToolText" );
            m_UnknownToolString = GALDELIO.Core.Utility.TranslationController.tr( "UnknownToolText", this );

            // The list holds "none" at index 0, the position numbers at 1..N and "unknown" at N+1.
            // Example: N = 3 gives none, "1", "2", "3", unknown.
            string[] t_ToolList = new string[t_NumberOfTools + 2];
            t_ToolList[0] = m_NoneToolString;
            t_ToolList[t_NumberOfTools + 1] = m_UnknownToolString;

            for( int t_dummy = 1; t_dummy <= t_NumberOfTools; t_dummy++ )
            {
                t_ToolList[t_dummy] = t_dummy.ToString();
            }

            // A negative id means no tool and zero means unknown. A positive id stays as its
            // position number.
            string t_ActiveTool = t_ToolController.ActiveToolId.ToString();

            if( t_ToolController.ActiveToolId < 0 )
                t_ActiveTool = m_NoneToolString;
            else if( t_ToolController.ActiveToolId == 0 )
                t_ActiveTool = m_UnknownToolString;

            // The side exchange with helper uses the safe-drop form, which can also unload a tool;
            // other exchange types use the plain selection dialog.
            if( Pritalio.TypeOfToolExchange == ToolExchangeType.FROMSIDE_WITHHELPER )
                t_ActiveTool = connectionToolHandlingH100( t_ActiveTool, t_ToolList, t_ToolController );
            else
                t_ActiveTool = Messages.SelectToolInClampDialog( t_ActiveTool, t_ToolList );

            // The choice maps back as none to -1 and unknown to 0. A position number is parsed and
            // passed with the instance found for its magazine slot.
            if( t_ActiveTool == m_NoneToolString )
            {
                t_ToolController.SetCurrentlyLoadedTool( -1 );
            }
            else if( t_ActiveTool == m_UnknownToolString )
            {
                t_ToolController.SetCurrentlyLoadedTool( 0 );
            }
            else
            {
                ToolInstance t_Instance = Pritalio.ToolController.ToolLibrary.ToolDataHandler.FindToolInstancesByGUID( Pritalio.ToolController.ToolHolderMagazine[int.Parse( t_ActiveTool )].ToolInstance_GUID );
                t_ToolController.SetCurrentlyLoadedTool( int.Parse( t_ActiveTool ), t_Instance );
            }
        }

        /*************************************************************************/
        private void onMachineActiveToolInfo( object theSender, ActiveToolInfoEventArgs theEventArgs )
        {
            // The event's id is used directly as the magazine index to find the tool instance.
            ToolInstance t_ActiveTool = Pritalio.ToolController.ToolLibrary.ToolDataHandler.FindToolInstancesByGUID( Pritalio.ToolController.ToolHolderMagazine[theEventArgs.ActiveToolId].ToolInstance_GUID );
            Pritalio.ToolController.SetCurrentlyLoadedTool( theEventArgs.ActiveToolId, t_ActiveTool );
        }

        #endregion

        /*************************************************************************/
        public void SwitchOnMachiningMenus( bool isOn )
        {
            // While disconnected or while a reference run is pending nothing is toggled, so the
            // commands keep their previous state.
            if( !IsMachineConnected )
                return;

            if( IsReferenceNecessary )
                return;

            // The user assistant command can only be enabled on SC105.
            bool t_IsAssistantSupported = Pritalio.MachineType == PritalioTypes.SC105;

            updateCommandStatus( isOn && t_IsAssistantSupported, OperationID2DBase.UserAssistant );
            updateCommandStatus( isOn, OperationID2DBase.MachiningManual );

            // Camera commands are touched only when a camera exists. The milling image also needs
            // a mill connection, and calibration is limited to the listed machine types.
            if( IsCameraAvailable )
            {
                updateCommandStatus( isOn, OperationID2DBase.ActualizeHoleImage );
                updateCommandStatus( Pritalio.HasMillConnection && isOn, OperationID2DBase.ActualizeMillingImage );
                updateCommandStatus(
                    isOn && ( Pritalio.MachineType == PritalioTypes.SC105
                           || Pritalio.MachineType == PritalioTypes.LPKFST103
                           || Pritalio.MachineType == PritalioTypes.LPKFSC98
                           || Pritalio.MachineType == PritalioTypes.LPKFST62
                           || Pritalio.MachineType == PritalioTypes.LPKFST64 ),
                    OperationID2DBase.CalibrateCamera
                );
            }

            // do not switch if no measurement system is present
            if( Pritalio.StatisticsService == null )
                return;

            // Measure material is switched only when a statistics service exists and
            // IsMeasuringMachine is false.
            if( Pritalio.StatisticsService.IsMeasuringMachine )
                return;

            updateCommandStatus( isOn, OperationID2DBase.MeasureMaterial );
        }

        /*************************************************************************/
        public void UpdateMachineAndCameraMenus()
        {
            // Forwards to the overload with false.
            UpdateMachineAndCameraMenus( false );
        }
    }
}
