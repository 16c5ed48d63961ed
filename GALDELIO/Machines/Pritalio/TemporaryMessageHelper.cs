/*
 * Keeps one shared please-wait window that shows the most recently added wait message which is
 * still pending. ShowMessageWindow adds the message type for any status other than Completed, and
 * removes every copy of it on Completed. showLastMessage then either updates and shows the window
 * for the last pending type, or closes the window once nothing is pending. All state is static, so
 * every caller shares the same list and window, and the window is rebuilt only after it has been
 * disposed. Window work is moved onto the owner form's UI thread when needed.
 */
using System;
using System.Collections.Generic;

using GALDELIO.Machines.Pritalio.Common;

using GALDELIO.Machines.Pritalio.UI;
using System.Windows.Forms;
using GALDELIO.Core.Utility.UI;
using System.Runtime.InteropServices;

namespace GALDELIO.Machines.Pritalio
{
   namespace StateControlling
   {
      namespace Messages
      {
         [ComVisible(false)]
         public static class TemporaryMessageHelper
         {
            #region Internal Types

           /// <summary>
           /// Pending message types in arrival order; duplicates are allowed, and the last entry is
           /// the one displayed.
           /// </summary>
           internal static List<TemporaryMessageEventArgs.Type> m_MessagesToShow = null;
            /// <summary>
            /// The single window reused across messages. Once closed it is disposed, and the next
            /// message creates a new one.
            /// </summary>
            internal static PleaseWaitWindow m_PleaseWaitWindow = null;
            public static string ComplexHelperText = string.Empty;

            /// <summary>
            /// Delegate surrogat used to invoke from non user interface thread 
            /// </summary>
            private delegate void delegate_showLastMessage(Form theWindowOwner);

            #endregion
          

            #region Private member functions



            /// <summary>
            /// Brings the shared window in line with the pending list: it closes the window when
            /// the list is empty, and otherwise shows the newest entry.
            /// </summary>
            static private void showLastMessage(Form theWindowOwner)
            {
               // A null or disposed owner skips marshalling, and the work runs on the calling
               // thread.
               if (theWindowOwner != null && !theWindowOwner.IsDisposed && theWindowOwner.InvokeRequired)
               {
                  /// Delegate surrogat used to invoke from non user interface thread 
                  delegate_showLastMessage lDelegate = new delegate_showLastMessage(showLastMessage);
                  // Invoke waits until the window has been updated on the owner's UI thread.
                  theWindowOwner.Invoke(lDelegate, theWindowOwner);
                  return;
               }

               // With nothing pending the window is closed, which also disposes it, so the
               // IsDisposed check further down creates a fresh window next time.
               if (m_MessagesToShow == null || m_MessagesToShow.Count == 0)
               {
                  if (m_PleaseWaitWindow != null && !m_PleaseWaitWindow.IsDisposed)
                  {
                     m_PleaseWaitWindow.Close();
                  }
               }
               else
               {
                  // Newest pending entry. Example: Startup is added, then AutoFocus; AutoFocus is
                  // shown, and when AutoFocus completes Startup is shown again.
                  TemporaryMessageEventArgs.Type lLastType =
                     m_MessagesToShow[m_MessagesToShow.Count - 1];
                  string lMessageString;
                  string aTitle;
                  getMessage(lLastType, out lMessageString, out aTitle);

                  // An existing live window only gets its title and text changed instead of being
                  // replaced.
                  if (m_PleaseWaitWindow == null ||
                      m_PleaseWaitWindow.IsDisposed == true)
                  {
                     m_PleaseWaitWindow = new PleaseWaitWindow(aTitle, lMessageString);                    
                  }
                  else
                  {
                      m_PleaseWaitWindow.Title = aTitle;
                      m_PleaseWaitWindow.WaitText = lMessageString;
                  }

                  m_PleaseWaitWindow.Owner = theWindowOwner;

                  // Without an owner the window is shown top-most so it is not hidden behind other
                  // windows.
                  if (theWindowOwner == null)
                  {
                     m_PleaseWaitWindow.ShowTopMost();  
                  }
                  else
                  {
                      // The window is hidden and made non-top-most before Show(owner), so it is
                      // shown again under the owner and brought to the front.
                      m_PleaseWaitWindow.InvokeIfRequired(() =>
                      {
                          m_PleaseWaitWindow.TopMost = false;
                          m_PleaseWaitWindow.Visible = false;

                          m_PleaseWaitWindow.Show(theWindowOwner);

                          m_PleaseWaitWindow.BringToFront();
                          m_PleaseWaitWindow.Focus();
                      });
                  }


                  // Refresh repaints right away, so the new text appears even while the UI thread
                  // goes on with other work.
                  m_PleaseWaitWindow.Refresh();
               }
            }

            #endregion Private member functions

            #region Internal member functions

            /// <summary>
            /// Shows a window with the Messagestring to the user
            /// </summary>
            /// <param name="theWindowOwner">The window which shall be the owner of the please wait window</param>
            /// <param name="theType">The Type of the message Received</param>
            internal static void ShowMessageWindow(Form theWindowOwner, TemporaryMessageEventArgs.Type theType, TemporaryMessageEventArgs.Status theStatus)
            {
               // Completed removes every copy of the type; any other status adds one more entry.
               // Either way the window is then updated.
               if (theStatus == TemporaryMessageEventArgs.Status.Completed)
               {
                  removeFromMessageList(theType);
                  showLastMessage(theWindowOwner);
               }
               else
               {
                  if (m_MessagesToShow == null)
                  {
                     m_MessagesToShow = new List<TemporaryMessageEventArgs.Type>();
                  }

                  m_MessagesToShow.Add(theType);

                  showLastMessage(theWindowOwner);
               }
            }

            private static void removeFromMessageList(TemporaryMessageEventArgs.Type theType)
            {
               if (m_MessagesToShow != null)
               {
                  // Removes all copies: completing A in [A, B, A] leaves [B].
                  while (m_MessagesToShow.Contains(theType))
                  {
                     m_MessagesToShow.Remove(theType);
                  }
               }
            }

            /// <summary>
            /// Maps a message type to a fixed English title and text. Unhandled types get a generic
            /// title containing the enum name.
            /// </summary>
            private static void getMessage(TemporaryMessageEventArgs.Type theType, out string aMessageString, out string aTitle)
            {
               aMessageString = string.Empty;
               aTitle = string.Empty;

               switch (theType)
               {
                  case TemporaryMessageEventArgs.Type.WaitWhileConfigurationWrittenToMachine:
                     aTitle = "Setting Synchronization";
                     aMessageString = "Please wait while the settings are written to the machine. Don't abort this operation and don't switch off the machine.";
                     break;

                  case TemporaryMessageEventArgs.Type.WaitWhileConfigurationRead:
                     aTitle = "Synchronizing Settings";
                     aMessageString = "Please wait while the configuration is read from the machine.";
                     break;

                  case TemporaryMessageEventArgs.Type.WaitWhileAdjustTool:
                     aTitle = "Milling Width Adjustment";
                     aMessageString = "Please wait while the tool is adjusted";
                     break;

                  case TemporaryMessageEventArgs.Type.WaitWhileLayDownTool:
                     aTitle = "Tool Exchange";
                     aMessageString = "Please wait while the tool is being laid down";
                     break;

                  case TemporaryMessageEventArgs.Type.WaitWhilePickUpTool:
                     aTitle = "Tool Exchange";
                     aMessageString = "Please wait while the tool is being picked up";
                     break;


                  case TemporaryMessageEventArgs.Type.WaitWhileEnteringSafeState:
                     aTitle = "Entering safe state";
                     aMessageString = "Please wait while the machine enters a safe state.";
                     break;

                  case TemporaryMessageEventArgs.Type.WaitWhileStartup:
                     aTitle = "Startup";
                     aMessageString = "Please wait while the machine starts up.";
                     break;

                  case TemporaryMessageEventArgs.Type.WaitWhileLookingForConnectedMachines:
                     aTitle = "Searching connected devices";
                     aMessageString = "Please wait while the program looks for connected devices.";
                     break;

                  case TemporaryMessageEventArgs.Type.WaitWhileConnectingCamera:
                     aTitle = "Connecting camera";
                     aMessageString = "Please wait while the camera is being connected.";
                     break;

                  case TemporaryMessageEventArgs.Type.WaitWhileDisconnectingCamera:
                     aTitle = "Disconnecting camera";
                     aMessageString = "Please wait while the camera is being disconnected.";
                     break;

                  case TemporaryMessageEventArgs.Type.WaitWhileConnectingDevice:
                     aTitle = "Connecting Pritalio";
                     aMessageString = "Please wait while the pritalio device is being connected.";
                     break;

                  case TemporaryMessageEventArgs.Type.WaitWhileAutoFocus:
                     aTitle = "Auto Focus";
                     aMessageString = "Please wait while auto focus is in progress.";
                     break;

                  case TemporaryMessageEventArgs.Type.CheckDeviceBeforeReferencing:
                     aTitle = "Check Hardware";
                     aMessageString = "Please wait while checking the hardware state.";
                     break;

                  case TemporaryMessageEventArgs.Type.CheckDeviceState:
                     aTitle = "Check Device";
                     aMessageString = "Please wait while checking the device.";
                     break;

                  case TemporaryMessageEventArgs.Type.MovingToStartupDonePosition:
                     aTitle = "Move to Pause";
                     aMessageString = "Please wait while moving to pause position.";
                     break;

                  case TemporaryMessageEventArgs.Type.ReferencingMachine:
                     aTitle = "Referencing";
                     aMessageString = "Please wait while referencing the machine.";
                     break;

                  case TemporaryMessageEventArgs.Type.SynchonizingSettings:
                     aTitle = "Synchronizing Settings";
                     aMessageString = "Please wait while synchronizing settings.";
                     break;

                  default:
                     aTitle = "Message " + theType.ToString();
                     aMessageString = "Please Wait. ";
                     break;
               }
            }

            #endregion Internal member functions
         }
      }
   }
}
