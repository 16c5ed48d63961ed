/*
 * Shows dialogs for state-machine messages that need an answer from the user and writes that
 * answer back onto the message object. ShowMessage first moves itself onto the UI thread through
 * the message's control, then picks a handler by message type. The camera-picking and
 * connection-failed handlers each show a PickFromStringsDialog and store MessageResult and
 * ReturnValues on the same args instance. Control.Invoke waits for the UI-thread call to finish,
 * so the caller can read those results as soon as ShowMessage returns.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using GALDELIO.Pritalio.Machines.Auxiliaries.Camera;
using GALDELIO.Pritalio.Machines.Common;
using GALDELIO.Pritalio.Machines.UI;

namespace GALDELIO.Pritalio.Machines.StateControlling.Messages
{
  /// <summary>
  /// A static helper class for things that might need a user dialog and therefore
  /// have to operate in the context of the actual user interface thread.
  /// </summary>
  [ComVisible( false )]
  internal static partial class MessageWithReturnValues
  {
    /// <summary>
    /// Entry point for every message type; when called off the UI thread it re-enters itself on
    /// that thread, otherwise it runs on the current thread, including when ControlForInvoking is
    /// null.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void ShowMessage( MessageWithReturnValuesArgs theArgs )
    {
      delegate_ShowMessage aLocalDelegate;

      // is the UI thread OK?
      if( ( theArgs.ControlForInvoking != null ) && theArgs.ControlForInvoking.InvokeRequired )
      {
        // call this method again in the UI thread
        aLocalDelegate = new delegate_ShowMessage( MessageWithReturnValues.ShowMessage );
        // Invoke blocks until the re-entered call has finished, so the args already carry the
        // results when this thread continues.
        theArgs.ControlForInvoking.Invoke( aLocalDelegate, new object[] { theArgs } );

        // Returning here keeps the dialog from also being shown on the calling thread.
        return;
      }

      MessageWithReturnValuesArgs.Type aMessageType = theArgs.MessageType;

      switch( aMessageType )
      {
        // MessageResult is left as it was; only ReturnValues is reset.
        case MessageWithReturnValuesArgs.Type.AskForMountedDispenseTool:
          // no UI dialog here; just clear the return values
          theArgs.ReturnValues = null;
          break;

        case MessageWithReturnValuesArgs.Type.CameraPicking:
          // handling camera picker info dialog
          executeCameraPicking( theArgs );
          break;

        case MessageWithReturnValuesArgs.Type.ConnectionFailed_AskHowToProceed:
          // handling connection failed info dialog
          showConnectionFailed( theArgs );
          break;

        default:
          // Unknown types only produce a service notice; neither MessageResult nor ReturnValues is
          // touched.
          UIHelper.ShowServiceInfo( null, MessageHelper.msg_UnknownMessageWithReturnValuesType + theArgs.MessageType.ToString() );
          break;
      }
    }


    #region Detailed UI dialogs

    /// <summary>
    /// Reads Parameters through MessageWithDataParent and writes results through
    /// MessageWithReturnValuesArgs, so the argument must be castable to both.
    /// </summary>
    [MethodImpl( MethodImplOptions.NoInlining )]
    private static void executeCameraPicking( object theArgs )
    {
      CameraInfoDescription aDevice = null;
      List<CameraInfoDescription> aDevices = null;
      String aString = null;
      PickFromStringsDialog aPickingDialog;
      DialogResult aResult;

      object[] aArgsArray = ( ( MessageWithDataParent )theArgs ).Parameters;

      // get the camera descriptor and the list of camera descriptors from the message arguments
      foreach( object anRawObject in aArgsArray )
      {
        // Only the first CameraInfoDescription and the first device list are taken; later ones of
        // either kind are ignored.
        if( ( anRawObject is CameraInfoDescription ) && ( aDevice == null ) )
        {
          aDevice = anRawObject as CameraInfoDescription;
        }
        else if( ( aDevices == null ) && ( anRawObject is List<CameraInfoDescription> ) )
        {
          aDevices = anRawObject as List<CameraInfoDescription>;
        }
      }

      // nothing to pick from
      if( ( aDevices == null ) || ( aDevices.Count < 1 ) )
      {
        ( ( MessageWithReturnValuesArgs )theArgs ).MessageResult = DialogResult.OK;

        // With no list or an empty list the result is OK and ReturnValues is left as it was.
        return;
      }

      aResult = DialogResult.None;

      // Shows the dialog again for as long as it returns DialogResult.None; any other result ends
      // the loop.
      do
      {
        List<string> aDevicelist = new List<string>();

        foreach( CameraInfoDescription anEntry in aDevices )
        {
          // Each entry ends with the device name, e.g. FriendlyName "Cam A" and DeviceName "dev1"
          // give "Cam A (dev1"; the EndsWith match below relies on this.
          aDevicelist.Add( anEntry.FriendlyName + " (" + anEntry.DeviceName );
        }

        // Text placed into the dialog message when no current device was passed in.
        aString = MessageHelper.error_msg_noDeviceSearchedButNoneFound;

        if( aDevice != null )
        {
          // Built in the same format as the list entries, so it can preselect the matching entry.
          aString = aDevice.FriendlyName + " (" + aDevice.DeviceName;
        }

        // show dialog for selection and check result
        aPickingDialog = new PickFromStringsDialog( MessageHelper.translate( MessageHelper.msg_SelectCamera ),
                                                    MessageHelper.format( MessageHelper.msg_CamerasSearchedButOnlyOneFound,
                                                                          aString ),
                                                    aDevicelist.ToArray() );

        if( aDevice != null )
        {
          // Preselects the current device so the user can simply confirm it.
          aPickingDialog.SelectedString = aString;
        }

        aResult = aPickingDialog.ShowDialog( ( ( MessageWithReturnValuesArgs )theArgs ).ControlForInvoking );

        // On Cancel or an empty selection, ReturnValues keeps whatever it held before.
        if( ( aResult != DialogResult.Cancel ) && !string.IsNullOrEmpty( aPickingDialog.SelectedString ) )
        {
          CameraInfoDescription aSelectedDevice = null;

          foreach( CameraInfoDescription anEntry in aDevices )
          {
            // The entry is found by name suffix; the first device whose trimmed DeviceName ends
            // the trimmed selection wins, and null is stored if none matches.
            if( aPickingDialog.SelectedString.TrimEnd().EndsWith( anEntry.DeviceName.TrimEnd().TrimStart() ) )
            {
              aSelectedDevice = anEntry;

              break;
            }
          }

          // prepare and store result for state machines return argument processing
          object[] aReturnValues = ( ( MessageWithReturnValuesArgs )theArgs ).ReturnValues;

          // Reuses slot 0 of an existing array so the caller's array reference stays valid;
          // otherwise a one-element array is created.
          if( ( aReturnValues == null ) || ( aReturnValues.Length < 1 ) )
          {
            ( ( MessageWithReturnValuesArgs )theArgs ).ReturnValues = new object[] { aSelectedDevice };
          }
          else
          {
            aReturnValues[0] = aSelectedDevice;
          }
        }
      }
      while( aResult == DialogResult.None );

      ( ( MessageWithReturnValuesArgs )theArgs ).MessageResult = aResult;
    }


    /// <summary>
    /// Builds the option list from the parameters, shows it, and always stores exactly one
    /// ConnectionFailed_ProceedingOptions as the return value.
    /// </summary>
    [MethodImpl( MethodImplOptions.NoInlining )]
    private static void showConnectionFailed( object theArgs )
    {
      List<ConnectionFailed_ProceedingOptions> aConnectionFailedOptions = new List<ConnectionFailed_ProceedingOptions>();

      // get the message argument objects to process; the parameter array
      // may have a larger number of parameters than we comprehend
      if( ( ( ( MessageWithDataParent )theArgs ).Parameters != null ) &&
          ( ( ( MessageWithDataParent )theArgs ).Parameters.Length > 0 ) )
      {
        // Options from every matching enumerable are appended in order, and duplicates are kept.
        for( int i = 0; ( i < ( ( MessageWithDataParent )theArgs ).Parameters.Length ); i++ )
        {
          if( !( ( ( MessageWithDataParent )theArgs ).Parameters[i] is IEnumerable<ConnectionFailed_ProceedingOptions> ) )
          {
            continue;
          }
          // if it's a list of connection failed options, collect it all in a list
          aConnectionFailedOptions.AddRange( ( ( MessageWithDataParent )theArgs ).Parameters[i] as IEnumerable<ConnectionFailed_ProceedingOptions> );
        }
      }

      // CANCEL is preselected unless RETRY is among the options.
      ConnectionFailed_ProceedingOptions aDefaultOption = ConnectionFailed_ProceedingOptions.CANCEL;

      // assure that there's at least a PICK and a CANCEL
      if( aConnectionFailedOptions.Count < 1 )
      {
        // With no options supplied, the user still gets the choice of picking another device or
        // cancelling.
        aConnectionFailedOptions.Add( ConnectionFailed_ProceedingOptions.PICK );
        aConnectionFailedOptions.Add( ConnectionFailed_ProceedingOptions.CANCEL );
      }

      if( aConnectionFailedOptions.Contains( ConnectionFailed_ProceedingOptions.RETRY ) )
      {
        aDefaultOption = ConnectionFailed_ProceedingOptions.RETRY;
      }

      // prepare dialog
      List<string> aStrings = new List<string>();

      foreach( ConnectionFailed_ProceedingOptions anOption in aConnectionFailedOptions )
      {
        // The strings keep the order of the options, so the dialog's SelectedIndex maps straight
        // back into aConnectionFailedOptions.
        aStrings.Add( getTextForOption( anOption ) );
      }

      PickFromStringsDialog aConnectionFailedDialog = new PickFromStringsDialog
                                                      (
                                                        MessageHelper.translate( MessageHelper.msg_HowToProceedFailedConnect ),
                                                        MessageHelper.translate( MessageHelper.msg_IfNoRetryCanceled ),
                                                        aStrings.ToArray()
                                                      );

      // Preselection goes by text; an option that getTextForOption maps to an empty string cannot
      // be matched here.
      aConnectionFailedDialog.SelectedString = getTextForOption( aDefaultOption );

      // show dialog for selection and check result
      DialogResult aDialogResult = aConnectionFailedDialog.ShowDialog( ( ( MessageWithReturnValuesArgs )theArgs ).ControlForInvoking );

      // Any result other than OK, including closing the dialog, is reported as Cancel with the
      // CANCEL option.
      if( aDialogResult == DialogResult.OK )
      {
        ( ( MessageWithReturnValuesArgs )theArgs ).MessageResult = DialogResult.OK;

        // prepare and store result for state machines return argument processing
        int aSelectedIndex = aConnectionFailedDialog.SelectedIndex;

        // An index of -1 or one beyond the list falls back to CANCEL, so the caller never receives
        // an empty ReturnValues.
        if( ( aSelectedIndex >= 0 ) && ( aSelectedIndex < aConnectionFailedOptions.Count ) )
        {
          ( ( MessageWithReturnValuesArgs )theArgs ).ReturnValues = new object[] { aConnectionFailedOptions[aSelectedIndex] };
        }
        else
        {
          ( ( MessageWithReturnValuesArgs )theArgs ).ReturnValues = new object[] { ConnectionFailed_ProceedingOptions.CANCEL };
        }
      }
      else
      {
        ( ( MessageWithReturnValuesArgs )theArgs ).MessageResult = DialogResult.Cancel;
        ( ( MessageWithReturnValuesArgs )theArgs ).ReturnValues = new object[] { ConnectionFailed_ProceedingOptions.CANCEL };
      }
    }


    /// <summary>
    /// Gives the display text for an option; values not listed below get an empty string.
    /// </summary>
    [MethodImpl( MethodImplOptions.NoInlining )]
    private static string getTextForOption( ConnectionFailed_ProceedingOptions anOption )
    {
      string aString;

      switch( anOption )
      {
        case ConnectionFailed_ProceedingOptions.CANCEL:
          aString = TranslationWrapper.tr( MessageHelper.msg_HowToProcceed_Cancel );
          break;

        case ConnectionFailed_ProceedingOptions.PICK:
          aString = MessageHelper.translate( MessageHelper.msg_HowToProceed_Pick );
          break;

        case ConnectionFailed_ProceedingOptions.RETRY:
          aString = MessageHelper.translate( MessageHelper.msg_HowToProceed_Retry );
          break;

        case ConnectionFailed_ProceedingOptions.SEARCH_DEVICES:
          aString = MessageHelper.translate( MessageHelper.msg_HowToProceed_SearchDevices );
          break;

        default:
          aString = string.Empty;
          break;
      }

      return aString;
    }

    #endregion

    /// <summary>
    /// Has the same signature as ShowMessage so Control.Invoke can call it back on the UI thread.
    /// </summary>
    private delegate void delegate_ShowMessage( MessageWithReturnValuesArgs theArgs );
  }
}
