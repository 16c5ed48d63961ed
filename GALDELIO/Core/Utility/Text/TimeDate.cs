/*
 * Builds a text stamp of the current local time in one of seven layouts, chosen by an integer id,
 * and returns it through an out parameter with a bool for success. An unknown id gives an empty
 * string and false. An exception is shown in a message box with translated texts and also gives
 * false.
 */
using System;
using System.Windows.Forms;

namespace GALDELIO.Core.Utility.Text
{
  public class TimeDate
  {

    public bool GetFormatted(int theFormatID, out string theTimeDate)
    {
      bool myResult = false;
      int myYear, myMonth, myDay, myHour, myMinute, mySecond, myMillisecond;
      string myWeek = null;
      // Set first so the out parameter has a value on every path, the catch included.
      theTimeDate = string.Empty;

      try
      {
        // Read once so every part comes from the same instant. Parts are not zero-padded: day 5,
        // month 3, hour 9, minute 7, second 3 and millisecond 45 give "5.3.<year> 9:7:3.45" for id
        // 1.
        DateTime myNowTime = DateTime.Now;
        myYear = myNowTime.Year;
        myMonth = myNowTime.Month;
        myDay = myNowTime.Day;
        myHour = myNowTime.Hour;
        myMinute = myNowTime.Minute;
        mySecond = myNowTime.Second;
        myMillisecond = myNowTime.Millisecond;
        myWeek = myNowTime.DayOfWeek.ToString();
        switch (theFormatID)
        {
          case 1:
            theTimeDate = string.Format("{0}.{1}.{2} {3}:{4}:{5}.{6}", myDay, myMonth, myYear, myHour, myMinute, mySecond, myMillisecond);
            break;

          case 2:
            // Puts the year first and adds the day-of-week enum name, such as Monday.
            theTimeDate = string.Format("{0}.{1}.{2} {3} {4}:{5}:{6}.{7}", myYear, myMonth, myDay, myWeek, myHour, myMinute, mySecond, myMillisecond);
            break;

          case 3:
            // Gives the same text as id 4, just as ids 1 and 5 match each other.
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

          default:
            // Returns before myResult is set, so the caller gets false.
            theTimeDate = string.Empty;
            return false;
        }

        myResult = true;
      }
      catch (Exception eError)
      {
        // The translated text is a format string whose placeholders 0 to 2 take the source, the
        // stack trace and the message.
        string myMessage = String.Concat(TranslationController.tr("erMessageProgramError", this), "\r\n", TranslationController.tr("erMessageProgramErrorDetails", this), "\r\n");
        string myCaption = TranslationController.tr("erCaptionProgramError", this);
        MessageBox.Show(string.Format(myMessage, eError.Source, eError.StackTrace, eError.Message), myCaption, MessageBoxButtons.OK, MessageBoxIcon.Stop);
      }

      return myResult;
    }
  }
}
