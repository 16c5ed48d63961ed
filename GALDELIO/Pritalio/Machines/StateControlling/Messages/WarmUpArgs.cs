/*
 * Carries warm-up progress as event data: the seconds left, the total and minimum seconds, and
 * which kind of warm-up is running, either a spindle or laser variant or Unknown.
 */
namespace GALDELIO.Pritalio.Machines.StateControlling.Messages
{
   public class WarmUpArgs : GALDELIO.Core.IContracts.EventArgs.EventArgs
   {
      private double m_TimeLeft_s;
      private double m_TotalTime_s;
      private double m_MinimumTime_s;
      private WarmupTypes myWarmUpType;

      /// <summary>
      /// Verbleibende Zeit des Warmup in Sekunden
      /// </summary>
      public double TimeLeft_s
      {
         get { return m_TimeLeft_s; }
         set { m_TimeLeft_s = value; }
      }

      /// <summary>
      /// Gesamte Zeit des Warmup in Sekunden
      /// </summary>
      public double TotalTime_s
      {
         get { return m_TotalTime_s; }
         set { m_TotalTime_s = value; }
      }

      /// <summary>
      /// Mindestdauer des Warmup in Sekunden.
      /// </summary>
      public double MinimumTime_s
      {
         get { return m_MinimumTime_s; }
         set { m_MinimumTime_s = value; }
      }

      public WarmupTypes WarmUpType
      {
         get { return myWarmUpType; }
         set { myWarmUpType = value; }
      }

      /// <summary>
      /// Stores the three times and the type as given, without range checks; the public setters let
      /// any holder change them afterwards.
      /// </summary>
      public WarmUpArgs( double theTimeLeft_s, double theTotalTime_s, double theMinimumTime_s, WarmupTypes theType )
      {
         m_TimeLeft_s = theTimeLeft_s;
         m_TotalTime_s = theTotalTime_s;
         m_MinimumTime_s = theMinimumTime_s;
         myWarmUpType = theType;
      }

      /// <summary>
      /// No explicit values are given, so the members are numbered 0 to 4 in declaration order,
      /// with Spindle as 0 and Unknown as 4.
      /// </summary>
      public enum WarmupTypes
      {
         Spindle,
         SpindleSkippable,
         SpindleInitial,
         Laser,
         Unknown
      }
   }
}
