/*
 * Initializes the serial communication client for one instance of this laser: it adjusts the
 * configuration file path, fills a client init parameter for the IPG_YLP_B1 module, and passes it
 * to InvokeInitClient while the dialog is locked. Failures are shown in a message box and returned
 * as a Result rather than thrown.
 */
using System;
using System.Windows.Forms;
using GALDELIO.Core;
using GALDELIO.Core.Client;
using GALDELIO.Core.Client.ClientDevice;
using GALDELIO.Core.Client.IContracts;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.ID;
using Infrastructure;
using Laser;
using GALDELIO.Core.SerialComm;
namespace GALDELIO.Core.IPGYLPB1;



public partial class IpgYlpB1Laser : ClientDeviceControl, IPlugin, ILaserIO, GALDELIO.Core.Client.IContracts.ILaser, ILaserPointer, IIPG_YLP_B1
{
   [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
   private Result initSerialCommControl(int theInstanceIndex, string theConfigFilePath)
   {
      ClientInitParameter aClientInitParameter;
      Result aResult;
      string aMessageString;

      Result retval;
      try
      {
         // An empty path passes through unchanged; a non-empty path gets the resource-defined
         // suffix appended only when it lacks the resource-defined ending.
         if (string.Empty != theConfigFilePath)
         {
            if (!theConfigFilePath.EndsWith(Strings.GetResString("M9582")))
            {
               theConfigFilePath = theConfigFilePath + Strings.GetResString("M9588");
            }
         }

         aClientInitParameter = new ClientInitParameter();
         SetInitModuleId(aClientInitParameter, ModuleID.IPG_YLP_B1);
         SetInitInstanceIndex(aClientInitParameter, theInstanceIndex);
         SetInitUserLevel(aClientInitParameter, UserLevel.New);
         SetInitConfigFile(aClientInitParameter, theConfigFilePath);
         aClientInitParameter.ValueList = null;
         // Lock the Dialog
         Lock();
         // Unlock sits in finally, so the dialog is released even when InvokeInitClient throws,
         // before the outer catch handles it.
         try
         {
            aResult = InvokeInitClient(m_GALDELIOSerialComm, aClientInitParameter); // den Kontroller Initialisieren
         }
         finally
         {
            Unlock();
         }
         // A non-OK result is still returned to the caller after the message.
         if (aResult != Result.OK)
         {
            // Fehlermeldung für Initialisierung schreiben
            aMessageString = string.Format(Strings.GetResString("M9594"), aResult);
            MessageBox.Show(aMessageString, Strings.GetResString("M9714"));
         }

         retval = aResult;
      }
      catch (Exception e)
      {
         // Any exception yields ANY_ERROR, including a null config path failing at EndsWith.
         string errorMessage = string.Format(Strings.GetResString("M9754"), e.Source, e.StackTrace, e.Message);
         MessageBox.Show(errorMessage, Strings.GetResString("M9820"), MessageBoxButtons.OK, MessageBoxIcon.Error);
         retval = Result.ANY_ERROR;
      }
      return retval;
   }
}
