/*
 * Turns a message request into a modal dialog and writes the user's answer back into the same args
 * object, as MessageResult and ReturnValues. ShowMessage first moves onto the UI thread of
 * ControlForInvoking when the caller is on another thread, then picks a handler by MessageType.
 * The camera picker keeps asking until the user makes a real selection, then stores the matching
 * camera description. The connection-failed handler builds its choices from the parameters and
 * maps the chosen index back to an option. Control.Invoke is synchronous, so the results are
 * filled in by the time ShowMessage returns to its caller.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.UI;
using GALDELIO.Machines.Pritalio.UI;
using GALDELIO.Machines.Pritalio.Auxiliaries.Camera;
using System.Runtime.InteropServices;

namespace GALDELIO.Machines.Pritalio
{
   namespace StateControlling
   {
      namespace Messages
      {
         [ComVisible(false)]
         internal static class MessageWithReturnValues
         {
            /// <summary>
            /// Delegate surrogat used to invoke from non user interface thread 
            /// </summary>
            private delegate void delegate_ShowMessage(MessageWithReturnValuesArgs theArgs);
            
            #region Internal member functions

            /// <summary>
            /// Shows a window with the Messagestring to the user
            /// </summary>
            /// <param name="theArgs">The message to show and the place for its results</param>
            internal static void ShowMessage(MessageWithReturnValuesArgs theArgs)
            {
               // With a null ControlForInvoking nothing is marshalled, and the dialog runs on
               // whatever thread called.
               if (theArgs.ControlForInvoking != null && theArgs.ControlForInvoking.InvokeRequired)
               {
                  /// Delegate surrogat used to invoke from non user interface thread 
                  delegate_ShowMessage lDelegate = new delegate_ShowMessage(ShowMessage);
                  // Invoke blocks until the re-entered ShowMessage has finished on the UI thread,
                  // so the caller can read the results right after this call.
                  theArgs.ControlForInvoking.Invoke(lDelegate, theArgs);
                  // Returning here keeps the dialog from also being shown on the calling thread.
                  return;
               }

               switch (theArgs.MessageType)
               {

                  case MessageWithReturnValuesArgs.Type.ConnectionFailed_AskHowToProceed:
                     showConnectionFailed(theArgs);
                  break;

                  case MessageWithReturnValuesArgs.Type.CameraPicking:
                     executeCameraPicking(theArgs);
                  break;

                  case MessageWithReturnValuesArgs.Type.AskForMountedDispenseTool:
                     // No dialog is shown for this type: ReturnValues is cleared and MessageResult
                     // is left as it was.
                     theArgs.ReturnValues = null;
                  break;

                  default:
                     // An unknown type only produces a service info, and MessageResult and
                     // ReturnValues are left untouched.
                     UIHelper.ShowServiceInfo(null, "Unknown message: " + theArgs.MessageType.ToString());
                  break;
               }
            }
            
            /// <summary>
            /// Asks the user to choose a camera from the candidate list and puts the chosen
            /// description into ReturnValues[0].
            /// </summary>
            private static void executeCameraPicking(MessageWithReturnValuesArgs theArgs)
            {
               CameraInfoDescription lInitialStartUpCam = null;
               List<CameraInfoDescription> lPossibleStartUpCams = null;

               // Only the first CameraInfoDescription (the preselected camera) and the first
               // List<CameraInfoDescription> (the candidates) are used, and later ones of either
               // kind are ignored.
               foreach (object laParam in theArgs.Parameters)
               {
                  if (laParam is CameraInfoDescription && lInitialStartUpCam == null)
                  {
                     lInitialStartUpCam = laParam as CameraInfoDescription;
                  }
                  else if (lPossibleStartUpCams == null && laParam is List<CameraInfoDescription>)
                  {
                     lPossibleStartUpCams = laParam as List<CameraInfoDescription>;
                  }
               }

               // Without candidates no dialog is shown: the result is OK and ReturnValues stays as
               // it was.
               if (lPossibleStartUpCams == null || lPossibleStartUpCams.Count < 1)
               {
                  theArgs.MessageResult = DialogResult.OK;
                  return;
               }

               DialogResult leResult = DialogResult.None;

               // Cancel and an empty selection both reset the result to None, so the dialog keeps
               // coming back until a camera is picked.
               while (leResult == DialogResult.None)
               {
                  List<string> laStrings = new List<string>();

                  foreach (CameraInfoDescription laCam in lPossibleStartUpCams)
                  {
                     laStrings.Add(laCam.FriendlyName + " - " + laCam.DeviceName);
                  }

                  // Placeholder put into the prompt when there is no preselected camera.
                  string lLastName = "--------------";

                  if (lInitialStartUpCam != null)
                  {
                     lLastName = lInitialStartUpCam.FriendlyName + " - " + lInitialStartUpCam.DeviceName;
                  }

                  PickFromStringsDialog lToShow = 
                        new PickFromStringsDialog(
                              TranslationController.tr("MSG_PICK_CAMERA","GALDELIO.Pritalio.UI.MachineMessages"), 
                              string.Format(TranslationController.tr("MSG_CHOSE_CAMERA", "GALDELIO.Pritalio.UI.MachineMessages"), lLastName), 
                              laStrings.ToArray());
                        
                  if (lInitialStartUpCam != null)
                  {
                     // The preselection uses the same "FriendlyName - DeviceName" format as the
                     // list entries, so it only matches if the previous camera is among the
                     // candidates.
                     lToShow.SelectedString = lLastName;
                  }

                  leResult = lToShow.ShowDialog(theArgs.MessageWindowOwner);

                  if (leResult == DialogResult.Cancel || 
                      string.IsNullOrEmpty(lToShow.SelectedString) == true)
                  {
                     leResult = DialogResult.None;
                     continue;
                  }

                  CameraInfoDescription lChosenCam = null;

                  foreach (CameraInfoDescription lDesc in lPossibleStartUpCams)
                  {
                     // The first candidate whose trimmed DeviceName is a suffix of the selected
                     // text wins. For "Cam A - dev1" that is the entry whose DeviceName is "dev1".
                     // If nothing matches, lChosenCam stays null and null is returned.
                     if (lToShow.SelectedString.TrimEnd().EndsWith(lDesc.DeviceName.TrimEnd().TrimStart()))
                     {
                        lChosenCam = lDesc;
                        break;
                     }
                  }

                  // An existing array is reused, so any further entries the caller put there are
                  // kept and only slot 0 is overwritten.
                  if (theArgs.ReturnValues == null || theArgs.ReturnValues.Length < 1)
                  {
                     theArgs.ReturnValues = new object[]{lChosenCam};
                  }
                  else
                  {
                     theArgs.ReturnValues[0] = lChosenCam;
                  }

                  // Any result other than None, with a non-empty selection, ends the loop and is
                  // stored.
                  theArgs.MessageResult = leResult;
               }
            }

            /// <summary>
            /// Lets the user choose how to proceed after a failed connection and returns that
            /// choice as the single entry of ReturnValues.
            /// </summary>
            private static void showConnectionFailed(MessageWithReturnValuesArgs theArgs)
            {
               List<ConnectionFailed_ProceedingOptions> lAllOptions = 
                  new List<ConnectionFailed_ProceedingOptions>();                  

               if (theArgs.Parameters != null && theArgs.Parameters.Length > 0)
               {
                  for (int lCurrParameter = 0; lCurrParameter < theArgs.Parameters.Length; lCurrParameter++)
                  {
                     // Every parameter that is an enumerable of options is appended in order, so
                     // several lists are joined and duplicates are kept.
                     if (theArgs.Parameters[lCurrParameter] is IEnumerable<ConnectionFailed_ProceedingOptions>)
                     {
                        lAllOptions.AddRange(theArgs.Parameters[lCurrParameter] as IEnumerable<ConnectionFailed_ProceedingOptions>);
                     }
                  }
               }
               

               ConnectionFailed_ProceedingOptions lDefaultOption = ConnectionFailed_ProceedingOptions.CANCEL;

               List<string> lAllTexts = new List<string>();                
                  
               // With no options supplied, PICK and CANCEL are offered.
               if (lAllOptions == null || lAllOptions.Count < 1)
               {
                  lAllOptions.Add(ConnectionFailed_ProceedingOptions.PICK);
                  lAllOptions.Add(ConnectionFailed_ProceedingOptions.CANCEL);
               }

               // RETRY is preselected when it is offered; otherwise the preselection stays CANCEL.
               if (lAllOptions != null && lAllOptions.Contains(ConnectionFailed_ProceedingOptions.RETRY))
               {
                  lDefaultOption = ConnectionFailed_ProceedingOptions.RETRY;
               }

               // The texts are built in the same order as lAllOptions, so the dialog's
               // SelectedIndex can index lAllOptions directly.
               foreach (ConnectionFailed_ProceedingOptions laOption in lAllOptions)
               {
                  string lText = getTextForOption(laOption);                  

                  lAllTexts.Add(lText);
               }

               PickFromStringsDialog lToShow =
                  new PickFromStringsDialog(TranslationController.tr("MSG_CONNECTION_FAILED", "GALDELIO.Pritalio.UI.MachineMessages"),
                                            TranslationController.tr("MSG_CONNECTION_FAILED_HOW2PROCEED", "GALDELIO.Pritalio.UI.MachineMessages"), 
                                            lAllTexts.ToArray());

               lToShow.SelectedString = getTextForOption(lDefaultOption);
                                 

               // Any close other than OK counts as cancel, and the CANCEL option is returned.
               if (lToShow.ShowDialog(theArgs.MessageWindowOwner) != DialogResult.OK)
               {
                  theArgs.MessageResult = DialogResult.Cancel;
                  theArgs.ReturnValues = new object[] { ConnectionFailed_ProceedingOptions.CANCEL };
               }
               else
               {
                  theArgs.MessageResult = DialogResult.OK;
                  int lIndex = lToShow.SelectedIndex;

                  // An index outside the list, for example -1 when nothing is selected, falls back
                  // to CANCEL.
                  if (lIndex >= 0 && lIndex < lAllOptions.Count)
                  {
                     theArgs.ReturnValues = new object[] { lAllOptions[lIndex] };
                  }
                  else
                  {
                     theArgs.ReturnValues = new object[] { ConnectionFailed_ProceedingOptions.CANCEL };
                  }
               }
            }

            /// <summary>
            /// Gives the translated label for an option; an option not handled in the switch yields
            /// an empty string.
            /// </summary>
            private static string getTextForOption(ConnectionFailed_ProceedingOptions anOption)
            {
               string lText = string.Empty;

               switch (anOption)
               {
                  case ConnectionFailed_ProceedingOptions.CANCEL:
                     lText = TranslationController.tr("BTN_ABORT");
                     break;
                  case ConnectionFailed_ProceedingOptions.PICK:
                     lText = TranslationController.tr("MSG_CONNECTION_PICK", "GALDELIO.Pritalio.UI.MachineMessages");
                     break;
                  case ConnectionFailed_ProceedingOptions.SEARCH_DEVICES:
                     lText = TranslationController.tr("MSG_CONNECTION_SEARCH", "GALDELIO.Pritalio.UI.MachineMessages");
                     break;
                  case ConnectionFailed_ProceedingOptions.RETRY:
                     lText = TranslationController.tr("MSG_CONNECTION_RETRY", "GALDELIO.Pritalio.UI.MachineMessages");
                     break;

                  default:
                     break;
               }
               return lText;
            }
            #endregion Internal member functions
         }
      }
   }
}
