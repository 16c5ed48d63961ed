/*
 * Holds the settings for a tool-exchange stress test: per-tool instructions, the number of runs,
 * milling and drilling areas with line length, line spacing and point spacing, spindle speed and a
 * log file location. The constructor calls the initializeFields hook first and then sets its own
 * defaults, so those defaults win over anything the hook sets. The public read/write properties
 * are what XmlSerializer writes and reads. LogFileLocation is excluded, so a deserialized instance
 * keeps the value its constructor built.
 */
using GALDELIO.Core.Utility.Maths;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace GALDELIO.Pritalio.Machines.ToolControlling
{
    public partial class ToolExchangeStressTestConfiguration
    {
        /// <summary>
        /// One entry per tool; the configuration itself does not filter by the tools'
        /// UseThisToolForTestRun flags.
        /// </summary>
        List<ToolExchangeStressTestOneTool> m_StressTestToolInstructions;
        int m_NumberOfRuns;
        string m_LogFileLocation;
        /// <summary>
        /// Both areas start as zero-sized rectangles, so callers must set them before any milling
        /// or drilling uses them.
        /// </summary>
        Rect2D m_MillingArea;
        Rect2D m_DrillingArea;
        /// <summary>
        /// The milling and drilling distances are in millimetres; the defaults give 5 mm lines
        /// spaced 1 mm apart and drill points 1 mm apart.
        /// </summary>
        double m_MillingLineLength_mm;
        double m_MillingLineDistance_mm;
        double m_DrillingPointDistance_mm;
        /// <summary>
        /// The speed is in revolutions per minute and is shared by milling and drilling; the
        /// default is 40000.
        /// </summary>
        int m_MotorRotationForMillingAndDrilling_rpm;

        // The fields have no initializers, so this hook has no body.
        static partial void initializeFields(ToolExchangeStressTestConfiguration theInstance);

        #region Construction and Destruction
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ToolExchangeStressTestConfiguration()
        {
            // The hook runs before the assignments below, so every value it might set is
            // overwritten by them.
            initializeFields(this);
            m_StressTestToolInstructions = new List<ToolExchangeStressTestOneTool>();
            // One run by default.
            m_NumberOfRuns = 1;
            // The date parts are read from DateTime.Today once, at construction, and are not
            // refreshed later.
            m_LogFileLocation = string.Format("", DateTime.Today.Year.ToString(""), DateTime.Today.Month.ToString(""), DateTime.Today.Day.ToString(""));
            m_DrillingArea = new Rect2D(0, 0, 0, 0);
            m_MillingArea = new Rect2D(0, 0, 0, 0);
            m_MillingLineDistance_mm = 1;
            m_MillingLineLength_mm = 5;
            m_MotorRotationForMillingAndDrilling_rpm = 40000;
            m_DrillingPointDistance_mm = 1;
        }
        #endregion

        /// <summary>
        /// The setter replaces the whole list. The constructor's empty list keeps this non-null
        /// until a caller assigns null.
        /// </summary>
        public List<ToolExchangeStressTestOneTool> StressTestToolInstructions { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get => m_StressTestToolInstructions; [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set => m_StressTestToolInstructions = value; }

        public int NumberOfRuns { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get => m_NumberOfRuns; [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set => m_NumberOfRuns = value; }

        /// <summary>
        /// Kept out of XML, so after deserialization it holds the constructor's value rather than a
        /// saved one.
        /// </summary>
        [XmlIgnore]
        public string LogFileLocation { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get => m_LogFileLocation; [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set => m_LogFileLocation = value; }

        public Rect2D MillingArea { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get => m_MillingArea; [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set => m_MillingArea = value; }

        public Rect2D DrillingArea { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get => m_DrillingArea; [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set => m_DrillingArea = value; }

        public double MillingLineLength_mm { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get => m_MillingLineLength_mm; [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set => m_MillingLineLength_mm = value; }

        public double MillingLineDistance_mm { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get => m_MillingLineDistance_mm; [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set => m_MillingLineDistance_mm = value; }

        public double DrillingPointDistance_mm { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get => m_DrillingPointDistance_mm; [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set => m_DrillingPointDistance_mm = value; }

        public int MotorRotationForMillingAndDrilling_rpm { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get => m_MotorRotationForMillingAndDrilling_rpm; [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set => m_MotorRotationForMillingAndDrilling_rpm = value; }
    }
}
