/*
 * Carries the inputs of a milling-width teaching run as plain fields behind get/set properties,
 * grouped under "Input" for a property grid. ReadOnly(true) on three of them only stops editing in
 * such a grid; code can still set all six through their setters. Nothing here validates values, so
 * the -1 starting values set by the constructors stay in place until a caller overwrites them.
 */
using System.ComponentModel;
using System.Xml.Serialization;

using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.Utility.UI;

namespace GALDELIO.Pritalio.Machines.Auxiliaries.MillingDepthAdjusting
{
	public class MillingWidthTeachingInputParameters
	{
		private int m_ToolId;
		private PritalioToolType m_CurrentlyLoadedToolType;
		private ToolShapeType    m_AngleOfMeasuringTool;
		private double            m_LengthOfAdjusterRamp_mm;
		private double            m_DistanceUsedAtUpperTeachingPosition_mm;
		private double            m_DistanceUsedAtLowerTeachingPosition_mm;

		[Category("Input"), ReadOnly(true)]
		public int ToolId
		{
			get { return m_ToolId; }
			set { m_ToolId = value; }
		}

		[Category("Input"), ReadOnly(true)]
		public PritalioToolType CurrentlyLoadedToolType
		{
			get { return m_CurrentlyLoadedToolType; }
			set { m_CurrentlyLoadedToolType = value; }
		}

		[Category("Input")]
		public ToolShapeType AngleOfMeasuringTool
		{
			get { return m_AngleOfMeasuringTool; }
			set { m_AngleOfMeasuringTool = value; }
		}

		/// <summary>
		/// Neither constructor assigns this field, so it stays at 0 until its setter is called,
		/// unlike the other numeric inputs, which start at -1.
		/// </summary>
		[Category("Input"), DisplayName("Length Of Adjuster Ramp (mm)"), ReadOnly(true)]
		public double LengthOfAdjusterRamp_mm
		{
			get { return m_LengthOfAdjusterRamp_mm; }
			set { m_LengthOfAdjusterRamp_mm = value; }
		}

		[Category("Input")]
		public double DistanceUsedAtUpperTeachingPosition_mm
		{
			get { return m_DistanceUsedAtUpperTeachingPosition_mm; }
			set { m_DistanceUsedAtUpperTeachingPosition_mm = value; }
		}

		[Category("Input")]
		public double DistanceUsedAtLowerTeachingPosition_mm
		{
			get { return m_DistanceUsedAtLowerTeachingPosition_mm; }
			set { m_DistanceUsedAtLowerTeachingPosition_mm = value; }
		}

		public MillingWidthTeachingInputParameters()
		{
			m_ToolId                                 = -1;
			m_CurrentlyLoadedToolType                = PritalioToolType.UNKNOWN;
			// Casting -1 gives the enum a value outside its named members, which an int-backed
			// enum allows, so a switch over the named shapes matches none of them.
			m_AngleOfMeasuringTool                   = (ToolShapeType)(-1);
			m_DistanceUsedAtUpperTeachingPosition_mm = -1;
			m_DistanceUsedAtLowerTeachingPosition_mm = -1;
		}

		/// <summary>
		/// Takes every input except the loaded tool type and the ramp length, storing the given
		/// values without any range or sign check.
		/// </summary>
		public MillingWidthTeachingInputParameters(int theToolId, ToolShapeType theAngleOfMeasuringTool, double theDistanceUsedAtUpperTeachingPosition_mm, double theDistanceUsedAtLowerTeachingPosition_mm)
        {
            m_ToolId                                 = theToolId;
            // The tool type is not a parameter, so it is UNKNOWN here too whatever tool id is
            // passed; it changes only through its setter.
            m_CurrentlyLoadedToolType                = PritalioToolType.UNKNOWN;
            m_AngleOfMeasuringTool                   = theAngleOfMeasuringTool;
            m_DistanceUsedAtUpperTeachingPosition_mm = theDistanceUsedAtUpperTeachingPosition_mm;
            m_DistanceUsedAtLowerTeachingPosition_mm = theDistanceUsedAtLowerTeachingPosition_mm;
        }
	}
}
