/*
 * Measures elapsed milliseconds between a start call and later readings. It uses the Windows
 * high-resolution performance counter when its frequency is available, and DateTime ticks
 * otherwise. Both methods share m_LastCount and choose the same clock from m_Frequency, so
 * StartTimeMeasurement must run before GetElapsedTime. Any exception is shown in an error message
 * box and reported as a false return.
 */
namespace GALDELIO.Core.Utility.Runtime
{
  using System;
  using System.Runtime.InteropServices;
  using System.Windows.Forms;

  /// <summary>
  /// Class provides a high performance timer
  /// </summary>
  public class Performance
  {
    /// <summary>
    /// query performance counter 
    /// </summary>
    [DllImport("Kernel32.dll")] 
    private static extern bool QueryPerformanceCounter(out long lpPerformanceCount);

    /// <summary>
    /// query performance frequency
    /// </summary>
    [DllImport("Kernel32.dll")] 
    private static extern bool QueryPerformanceFrequency(out long lpFrequency);

    private long m_CurrentCount;
    /// <summary>
    /// Start stamp in the unit of whichever clock was chosen; readings never reset it, so repeated
    /// calls all measure from the same start.
    /// </summary>
    private long m_LastCount;
    /// <summary>
    /// Counts per millisecond, or 0 to select the DateTime fallback.
    /// </summary>
    private long m_Frequency;

    /// <summary>
    /// Initializes a new instance of the <see cref="Performance"/> class.
    /// </summary>
    public Performance()
    {
      if (QueryPerformanceFrequency(out m_Frequency))
      {
        // Integer division to counts per millisecond; a frequency below 1000 yields 0 and so also
        // selects the DateTime path.
        m_Frequency = m_Frequency / 1000;
      }
      else
      {
        m_Frequency=0;
      }
    }

    /// <summary>
    /// starts the time measurement
    /// </summary>
    public bool StartTimeMeasurement()
    {
      bool bReturn = false;

      try
      {
        if (m_Frequency>0)
        {
          QueryPerformanceCounter(out m_LastCount);
        }
        else
        {
          m_LastCount = DateTime.Now.Ticks;
        }

        bReturn = true;
      }
      catch (Exception ex)
      {
        string e = string.Format(
          "Class: Performance\nQueryPerformanceCounter()\nSource:{0}\n{1}\nMessage:{2}",
          ex.Source, ex.StackTrace, ex.Message);

        MessageBox.Show(e, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        bReturn = false;
      }

      return bReturn;
    }

    /// <summary>
    /// get the elapsed time
    /// </summary>
    public bool GetElapsedTime(out double theTime_ms)
    {
      bool bReturn = false;
      theTime_ms = 0;

      try
      {
        if (m_Frequency>0)
        {
          QueryPerformanceCounter(out m_CurrentCount);
          // For example, 25,000 counts at 10,000 counts per millisecond gives 2.5 ms.
          theTime_ms= (double)(m_CurrentCount-m_LastCount)/(double)m_Frequency;
        }
        else
        {
          // DateTime ticks are 100 ns, so 50,000 ticks divided by 10,000 gives 5 ms.
          theTime_ms= (DateTime.Now.Ticks - m_LastCount)/(double)TimeSpan.TicksPerMillisecond;
        }

        bReturn=true;
      }
      catch (Exception ex)
      {
        string e = string.Format(
          "Class: Performance\nGetTime()\nSource:{0}\n{1}\nMessage:{2}",
          ex.Source, ex.StackTrace, ex.Message);

        MessageBox.Show(e, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        bReturn = false;
      }

      return bReturn;
    }
  }
}
