/*
 * Holds the settings for a tool exchange stress test as plain mutable data. A configuration object
 * carries the run count, the milling and drilling areas and spacings, the spindle speed and a list
 * of per-tool entries. Each entry says whether its tool takes part, how often it is moved in and
 * out, and whether it mills or drills after pick-up. Neither class has logic beyond its
 * constructor defaults, so range checks are left to the code reading them. Public parameterless
 * constructors and read-write properties fit XmlSerializer, which the XmlIgnore below relies on.
 */
using System;
using System.Collections.Generic;

namespace GALDELIO.Machines.Pritalio.ToolControlling
{
	using System.ComponentModel;
	using System.Diagnostics.CodeAnalysis;
	using System.Xml.Serialization;

	using GALDELIO.Machines.Pritalio.Common.DummyTools;

	public class ToolExchangeStressTestOneTool
	{
		private bool m_UseThisToolForTestRun;

		private int m_ToolId;

		private String m_NameOfTool;

		private PritalioToolType m_ToolType;

		private bool m_MakeMillingWidthAdjustment;

		private bool m_MillOrDrillAfterPickingUp;

		private int m_NumberOfMovingInAndOut;

		/// <summary>
		/// Given in micrometres, while every other length in this file is in millimetres.
		/// </summary>
		private double m_WantedMillingWidth_um; // double!

		private DummyToolTypes m_ToolTypePattern;

		/// <summary>
		/// Zero keeps the pick-up height equal to the lay-down height; the sign is not restricted.
		/// </summary>
		private double m_PickUpHeightOffset_mm;

		public bool UseThisToolForTestRun
		{
			get
			{
				return m_UseThisToolForTestRun;
			}
			set
			{
				m_UseThisToolForTestRun = value;
			}
		}

		public int ToolId
		{
			get
			{
				return m_ToolId;
			}
			set
			{
				m_ToolId = value;
			}
		}

		public String NameOfTool
		{
			get
			{
				return m_NameOfTool;
			}
			set
			{
				m_NameOfTool = value;
			}
		}

		public PritalioToolType ToolType
		{
			get
			{
				return m_ToolType;
			}
			set
			{
				m_ToolType = value;
			}
		}

		
		public bool MakeMillingWidthAdjustment
		{
			get
			{
				return m_MakeMillingWidthAdjustment;
			}
			set
			{
				m_MakeMillingWidthAdjustment = value;
			}
		}


		public bool MillOrDrillAfterPickingUp
		{
			get
			{
				return m_MillOrDrillAfterPickingUp;
			}
			set
			{
				m_MillOrDrillAfterPickingUp = value;
			}
		}


		public int NumberOfMovingInAndOut
		{
			get
			{
				return m_NumberOfMovingInAndOut;
			}
			set
			{
				m_NumberOfMovingInAndOut = value;
			}
		}


		[DisplayName("Wanted Milling Width in µm")]
		public double WantedMillingWidth_um
		{
			get
			{
				return m_WantedMillingWidth_um;
			}
			set
			{
				m_WantedMillingWidth_um = value;
			}
		}


		public DummyToolTypes ToolTypePattern
		{
			get
			{
				return m_ToolTypePattern;
			}
			set
			{
				m_ToolTypePattern = value;
			}
		}

		[DisplayName("Change of pick up height compared to lay down height (mm)")]
		public double PickUpHeightOffset_mm
		{
			get
			{
				return m_PickUpHeightOffset_mm;
			}
			set
			{
				m_PickUpHeightOffset_mm = value;
			}
		}

		/// <summary>
		/// A fresh entry is left out of test runs and holds the sentinel values -1 for id and width
		/// and Unknown for both type fields.
		/// </summary>
		public ToolExchangeStressTestOneTool()
		{
			m_ToolType = PritalioToolType.UNKNOWN;
			m_NumberOfMovingInAndOut = 0;
			m_UseThisToolForTestRun = false;
			m_ToolId = -1;
			m_NameOfTool = String.Empty;
			m_ToolTypePattern = DummyToolTypes.Unknown;
			m_WantedMillingWidth_um = -1;

			m_PickUpHeightOffset_mm = 0;
		}

	

	}




	public class ToolExchangeStressTestConfiguration
	{
		/// <summary>
		/// Created empty by the constructor, so a new configuration has no tools; the getter
		/// returns the live list, so callers add entries to it directly.
		/// </summary>
		private List<ToolExchangeStressTestOneTool> m_StressTestToolInstructions;
	
		private int m_NumberOfRuns;

		private String m_LogFileLocation;

		private Rect2D m_MillingArea;

		private Rect2D m_DrillingArea;

		private double m_MillingLineLength_mm;

		private double m_MillingLineDistance_mm;

		private double m_DrillingPointDistance_mm;

		private int m_MotorRotationForMillingAndDrilling_rpm;

		public List<ToolExchangeStressTestOneTool> StressTestToolInstructions
		{
			get
			{
				return m_StressTestToolInstructions;
			}
			set
			{
				m_StressTestToolInstructions = value;
			}
		}

		public int NumberOfRuns
		{
			get
			{
				return m_NumberOfRuns;
			}
			set
			{
				m_NumberOfRuns = value;
			}
		}

		/// <summary>
		/// Not written to or read from XML, so a deserialized configuration keeps the date-based
		/// name its constructor built.
		/// </summary>
		[XmlIgnore]
		public String LogFileLocation
		{
			get
			{
				return m_LogFileLocation;
			}
			set
			{
				m_LogFileLocation = value;
			}
		}


		public Rect2D MillingArea
		{
			get
			{
				return m_MillingArea;
			}
			set
			{
				m_MillingArea = value;
			}
		}

		public Rect2D DrillingArea
		{
			get
			{
				return m_DrillingArea;
			}
			set
			{
				m_DrillingArea = value;
			}
		}

		public double MillingLineLength_mm
		{
			get
			{
				return m_MillingLineLength_mm;
			}
			set
			{
				m_MillingLineLength_mm = value;
			}
		}

		public double MillingLineDistance_mm
		{
			get
			{
				return m_MillingLineDistance_mm;
			}
			set
			{
				m_MillingLineDistance_mm = value;
			}
		}


		public double DrillingPointDistance_mm
		{
			get
			{
				return m_DrillingPointDistance_mm;
			}
			set
			{
				m_DrillingPointDistance_mm = value;
			}
		}


		public int MotorRotationForMillingAndDrilling_rpm
		{
			get
			{
				return m_MotorRotationForMillingAndDrilling_rpm;
			}
			set
			{
				m_MotorRotationForMillingAndDrilling_rpm = value;
			}
		}



		public ToolExchangeStressTestConfiguration()
		{
			m_StressTestToolInstructions = new List<ToolExchangeStressTestOneTool>();
			// A single run unless the caller sets more.
			m_NumberOfRuns = 1;
			// Produces StressTestLog_ followed by the year padded to four digits and the month and
			// day padded to two, joined by underscores, with no file extension.
			m_LogFileLocation = String.Format("StressTestLog_{0}_{1}_{2}",
				DateTime.Today.Year.ToString("0000"),
				DateTime.Today.Month.ToString("00"),
				DateTime.Today.Day.ToString("00"));

			// Both areas start as all-zero rectangles.
			m_DrillingArea = new Rect2D(0, 0, 0, 0);
			m_MillingArea = new Rect2D(0, 0, 0, 0);

			// Milling lines default to 5 mm long and 1 mm apart.
			m_MillingLineDistance_mm = 1;
			m_MillingLineLength_mm = 5;

			// One speed serves both milling and drilling; there is no separate value per
			// operation.
			m_MotorRotationForMillingAndDrilling_rpm = 40000;
			m_DrillingPointDistance_mm = 1;
		}







	
	}
}
