using System;
using System.Windows.Forms;

namespace GALDELIO.Core.Utility.Text
{
  public class TimeDate
  {
    /// <summary>
    /// Gibt das formatierte aktuelle Datum und die Zeit zurück.
    /// </summary>
    /// <param name="theFormatID"> int: Format-ID, bestimmt die enthaltenen Datumsparameter:
    ///                            1    = Tag, Monat, Jahr, Stunde, Minute, Sekunde, Millisekunde
    ///                            2    = Jahr, Monat, Tag, Wochentag, Stunde, Minute, Sekunde, Millisekunde
    ///                            3, 4 = Tag, Monat, Jahr, Stunde, Minute, Sekunde
    ///                            5    = Tag, Monat, Jahr, Stunde, Minute, Sekunde, Millisekunde
    ///                            6    = Stunde, Minute, Sekunde, Millisekunde
    ///                            7    = Jahr, Monat, Tag, Stunde, Minute, Sekunde</param>
    /// <param name="theTimeDate">   string as out-Parameter: formatiertes aktuelles Datum und Zeit</param>
    /// <returns>              true bei fehlerfreier Ausführung und bekannter Format-ID, sonst false</returns>
    public bool GetFormatted(int theFormatID, out string theTimeDate)
    {
      bool myResult = false;
      int myYear, myMonth, myDay, myHour, myMinute, mySecond, myMillisecond;
      string myWeek = null;
      // The out parameter is set before the try, so callers get an empty string on every path that
      // does not write a result.
      theTimeDate = string.Empty;

      try
      {
        // Reading the clock once keeps every part of the result on the same instant, even across a
        // change of second or day.
        DateTime myNowTime = DateTime.Now;
        myYear = myNowTime.Year;
        myMonth = myNowTime.Month;
        myDay = myNowTime.Day;
        myHour = myNowTime.Hour;
        myMinute = myNowTime.Minute;
        mySecond = myNowTime.Second;
        myMillisecond = myNowTime.Millisecond;
        myWeek = myNowTime.DayOfWeek.ToString();
        // Numbers have no zero padding, so at 5 past 9 on 3 March 2024 format 3 gives "3.3.2024
        // 9:5:7" and format 7 gives "2024-3-3 9:5:7". Formats 3 and 4 give the same text, and so
        // do 1 and 5.
        switch (theFormatID)
        {
          case 1:
            theTimeDate = string.Format("{0}.{1}.{2} {3}:{4}:{5}.{6}", myDay, myMonth, myYear, myHour, myMinute, mySecond, myMillisecond);
            break;

          case 2:
            // DayOfWeek.ToString() gives the English enum name, such as "Monday", whatever the UI
            // language is.
            theTimeDate = string.Format("{0}.{1}.{2} {3} {4}:{5}:{6}.{7}", myYear, myMonth, myDay, myWeek, myHour, myMinute, mySecond, myMillisecond);
            break;

          case 3:
            theTimeDate = string.Format("{0}.{1}.{2} {3}:{4}:{5}", myDay, myMonth, myYear, myHour, myMinute, mySecond);
            break;

          case 4:
            theTimeDate = string.Format("{0}.{1}.{2} {3}:{4}:{5}", myDay, myMonth, myYear, myHour, myMinute, mySecond);
            break;

          case 5:
            theTimeDate = string.Format("{0}.{1}.{2} {3}:{4}:{5}.{6}", myDay, myMonth, myYear, myHour, myMinute, mySecond, myMillisecond);
            break;

          case 6:
            theTimeDate = string.Format("{0}:{1}:{2}.{3}", myHour, myMinute, mySecond, myMillisecond);
            break;

          case 7:
            theTimeDate = string.Format("{0}-{1}-{2} {3}:{4}:{5}", myYear, myMonth, myDay, myHour, myMinute, mySecond);
            break;

          // An unknown ID returns right away, without showing a dialog.
          default:
            theTimeDate = string.Empty;
            return false;
        }

        myResult = true;
      }
      catch (Exception eError)
      {
        // The details text is used as a format string with {0} for the source, {1} for the stack
        // trace and {2} for the message. The dialog blocks until the user confirms it, and then
        // false is returned.
        string myMessage = String.Concat(TranslationController.tr("erMessageProgramError", this), "\r\n", TranslationController.tr("erMessageProgramErrorDetails", this), "\r\n");
        string myCaption = TranslationController.tr("erCaptionProgramError", this);
        MessageBox.Show(string.Format(myMessage, eError.Source, eError.StackTrace, eError.Message), myCaption, MessageBoxButtons.OK, MessageBoxIcon.Stop);
      }

      return myResult;
    }
  }
}
