/*
 * Drives an RGB status LED by sending script commands through the machine's motion I/O. SetLight
 * first runs the inherited light change, then maps the requested colour to an LEDStatus. Assigning
 * CurrentLEDStatus stores that status and calls updateLEDConfiguration, which sends a colour and
 * then a fading command. The stored m_CurrentLEDStatus is shared state that both the setter and
 * SetLight's Yellow rule read.
 */
namespace GALDELIO.Pritalio.Machines.Auxiliaries.StatusLight
{
   #region Using directives

using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.StatusLightControlling;
using GALDELIO.CPro2DBase.Machines.Enumerations;

#endregion

#region Usings

using GALDELIO.Core.Utility;

#endregion

/// <summary>
   /// Special functions for the status light at H103
   /// </summary>
   public partial class StatusLight_H103 : StatusLight_SMCU4
   {
       public StatusLight_H103(GALDELIO.CPro2DBase.Machines.Controller.Machine2D theMachine)
           : base(theMachine)
       {
       }

      /// <summary>
      /// Sends one script command per channel, in red, green, blue order, and returns Result.Ok
      /// without checking what PutScriptCommand reports.
      /// </summary>
      private Result setLEDColor(int theRed, int theGreen, int theBlue)
      {
         m_Machine.MotionIO.PutScriptCommand("P 116656 " + theRed.ToString() + " P"); //sets red
         m_Machine.MotionIO.PutScriptCommand("P 116682 " + theGreen.ToString() + " P"); //sets green
         m_Machine.MotionIO.PutScriptCommand("P 116708 " + theBlue.ToString() + " P"); //sets blue
         return Result.Ok;

      }

      private Result setLEDFading(LEDBlinkingMode theFadingMode)
      {
         string fadingParameters;
         // Maps each mode to the code sent in the fading command; Off, On, Steady and any unlisted
         // mode all send "3".
         switch (theFadingMode)
         {
            case LEDBlinkingMode.Off:
            case LEDBlinkingMode.On:
            case LEDBlinkingMode.Steady:
               fadingParameters = "3";
               break;
            case LEDBlinkingMode.Pulsing:
            	fadingParameters = "1";
               break;
            case LEDBlinkingMode.Blinking:
            	fadingParameters = "2";
               break;
            case LEDBlinkingMode.Heartbeat:
            	fadingParameters = "0";
               break;
            case LEDBlinkingMode.Regular:
            	fadingParameters = "4";
            	break;
            default: fadingParameters = "3";                     
               break;
         }
         m_Machine.MotionIO.PutScriptCommand("P 116796 " + fadingParameters + " P"); //sets fading
         return Result.Ok;
      }





      /// <summary>
      /// current led status
      /// </summary>
      public override LEDStatus CurrentLEDStatus
      {
         set
         {
            // Commands are sent only when the status changes and the machine is connected. A value
            // set while disconnected is not stored, so setting the same value after reconnecting
            // still pushes it to the LED.
            if(!(value == m_CurrentLEDStatus) && m_Machine.IsConnected)
            {
               m_CurrentLEDStatus = value;
            	updateLEDConfiguration();
            }
         }
         get { return m_CurrentLEDStatus; }
      }



      private Result updateLEDConfiguration()
      {
         // Each case sets the colour first and the fading second. Channel values used here are 0,
         // 20 or 50; for example, error sends (50, 20, 0) and then fading code "4".
         switch (m_CurrentLEDStatus)
         {
            case LEDStatus.stopped: //stop -> fast red pulse
               setLEDColor(50,0,0);
               setLEDFading(LEDBlinkingMode.Blinking);
               break;
            case LEDStatus.error: //error-> steady orange light
               setLEDColor(50, 20, 0);
               setLEDFading(LEDBlinkingMode.Regular);
               break;
            case LEDStatus.standby: //Standby -> heartbeat, blue
               setLEDColor(0, 0, 20);
               setLEDFading(LEDBlinkingMode.Heartbeat);
               break;
            case LEDStatus.suspend: //suspend-> pulsing, blue
               setLEDColor(0, 0, 50);
               setLEDFading(LEDBlinkingMode.Pulsing);
               break;
            case LEDStatus.maintenance: //maintenance -> steady blue
               setLEDColor(0, 0, 50);
               setLEDFading(LEDBlinkingMode.Regular);
               break;
            case LEDStatus.ready: //ready, normaloperation -> white
               setLEDColor(50,50,50);
               setLEDFading(LEDBlinkingMode.Regular);
               break;
            case LEDStatus.start: //start process-> green light
               setLEDColor(0, 50, 0);
               setLEDFading(LEDBlinkingMode.Regular);
               break;
            case LEDStatus.startingUp: //starting up -> pulsing, white
               setLEDColor(50,50,50);
               setLEDFading(LEDBlinkingMode.Pulsing);
               break;
            // Falls back to the same green, Regular output as the start case.
            default:
               setLEDColor(0, 50, 0);
            	setLEDFading(LEDBlinkingMode.Regular);
               break;
         }
         return Result.Ok;
      }


		public override Result SetLight(StatusLightColor theStatusLightColor, bool theForceAsynchronous)
		{
			// The inherited light change runs before the LED status is updated, and its result is
			// what SetLight returns; the LED update's own result is not used.
			Result execution_result = executeLightChange(theStatusLightColor, theForceAsynchronous);
			switch (theStatusLightColor)
			{
				case StatusLightColor.Green:
					CurrentLEDStatus = LEDStatus.start;
					break;
				case StatusLightColor.Yellow:
					// Yellow moves the LED to error only from start or stopped; from any other
					// status, for example standby, the LED is left unchanged.
					if (m_CurrentLEDStatus == LEDStatus.start || m_CurrentLEDStatus == LEDStatus.stopped) CurrentLEDStatus = LEDStatus.error;
					break;
				case StatusLightColor.Red:
					// While IsNormalStartingUp is true, Red leaves the LED status untouched.
					// Colours not listed in this switch change no LED status.
					if(IsNormalStartingUp)break; CurrentLEDStatus = LEDStatus.stopped;
					break;
			}
			return execution_result;
		}
  }
}
