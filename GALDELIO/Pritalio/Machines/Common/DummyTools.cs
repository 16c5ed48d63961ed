/*
 * Builds placeholder tool instances for the machine. The constructor creates a fresh ToolClass, a
 * DummyPritalioTask and a DefaultParameterSet. A switch on the DummyToolTypes value then fills in
 * the shape, the tool type, a nominal diameter with its accepted min/max range, and the flute and
 * tool lengths. The optional controller only supplies the task's spindle type. The GUID is built
 * last from the name and the type. The chosen dummy type and a converted tool type are exposed
 * through two properties.
 */
using System;
using System.Drawing;

using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Pritalio.Machines.Machine;

namespace GALDELIO.Pritalio.Machines.Common
{
    public class DummyTools : ToolInstance
    {
        #region Member variables
        
		/// <summary>
		/// Set by the constructor from its type argument. The DummyType setter can overwrite it
		/// later, but nothing in this class reacts to that change.
		/// </summary>
		private DummyToolTypes m_DummyType;
        #endregion

        #region Constructors
		
		/// <summary>
		/// thePritalio may be null; then only the spindle type is skipped.
		/// </summary>
		public DummyTools(DummyToolTypes theType, PritalioController thePritalio)
		{
			// Create a new tool: 
			ToolClass     = new ToolClass();

			m_DummyType = theType;   

			// These values hold for every type. The default case leaves them as they are, so an
			// Unknown type ends with a flute length of 0.5 and no shape angle or tool length set
			// here.
			ToolClass.Color    = Color.AliceBlue;
			// The description is the resource text, a space and the enum member name, for example
			// the text followed by " EndMill1_0".
			ToolClass.Description = UI.CommonResources.S10069_Unknown + " " + theType;
			ToolClass.Name        = UI.CommonResources.S10012_UnloadedTool;
			ToolClass.FluteLength = 0.5;

			// The task is created before the spindle and parameter-set assignments, because both
			// of those lines write into it.
			CurrentToolTask = new DummyPritalioTask(theType);

			if (thePritalio != null)
                CurrentToolTask.SpindleType = thePritalio.SpindleMotorType;

			// One parameter set variable is handed to both the task and the tool class before the
			// switch. The switch then writes only its Diameter.
			DefaultParameterSet e = new DefaultParameterSet();

			CurrentToolTask.CurrentParameterSet = e;
			ToolClass.DefaultParameterSet = e;

			// Every case keeps the name from the start, since it only appends an empty string, so
			// all dummy tools share one name whatever their type.
			switch (theType)
			{
					//--------------------------------------------------------
					// Microcutter
					//--------------------------------------------------------
				case DummyToolTypes.MicroCutter:
					ToolClass.ShapeAngle   = ToolShapeType.Angle60;
					ToolClass.Name         = ToolClass.Name + "";
					ToolClass.Type         = ToolType.MicroCutter;
					// Unlike the end mills, the nominal diameter sits at the bottom of its range,
					// 0.1 to 0.15, rather than in the middle.
					e.Diameter = 0.1;
					ToolClass.DiameterMax  =  0.15;
					ToolClass.DiameterMin  =  0.1;
					ToolClass.FluteLength  =  0.5;
					ToolClass.ToolLength   = 36.0;
					break;

					//--------------------------------------------------------
					// Unicutter 0,2
					//--------------------------------------------------------
				case DummyToolTypes.UniCutter0_2:
					ToolClass.ShapeAngle   = ToolShapeType.Angle90;
					ToolClass.Name         = ToolClass.Name + "";
					ToolClass.Type         = ToolType.UniversalCutter;
					e.Diameter = 0.2;
					ToolClass.DiameterMax  =  0.5;
					ToolClass.DiameterMin  =  0.17;
					ToolClass.FluteLength  =  0.5;
					ToolClass.ToolLength   = 36.0;
					break;

					//--------------------------------------------------------
					// Endmill 0,8
					//--------------------------------------------------------
				case DummyToolTypes.EndMill0_8:
					ToolClass.ShapeAngle   = ToolShapeType.Angle180;
					ToolClass.Name         = ToolClass.Name + "";
					ToolClass.Type         = ToolType.EndMill;
					ToolClass.FluteLength  =  0.8;
					ToolClass.ToolLength   = 36.0;
					e.Diameter = 0.8;
					ToolClass.DiameterMin  =  0.75;
					ToolClass.DiameterMax  =  0.85;
					break;

					//--------------------------------------------------------
					// Endmill 1,0
					//--------------------------------------------------------
				case DummyToolTypes.EndMill1_0:
					ToolClass.ShapeAngle   = ToolShapeType.Angle180;
					ToolClass.Name         = ToolClass.Name + "";
					ToolClass.Type         = ToolType.EndMill;
					// End mills centre the nominal diameter in a band of plus or minus 0.05, so
					// 1.0 gives 0.95 to 1.05. Their flute length equals the diameter.
					e.Diameter = 1.0;
					ToolClass.DiameterMin  =  0.95;
					ToolClass.DiameterMax  =  1.05;
					ToolClass.ToolLength   = 36.0;
					ToolClass.FluteLength  =  1.0;
					break;

					//--------------------------------------------------------
					// Endmill 2,0
					//--------------------------------------------------------
				case DummyToolTypes.EndMill2_0:
					ToolClass.ShapeAngle   = ToolShapeType.Angle180;
					ToolClass.Name         = ToolClass.Name + "";
					ToolClass.Type         = ToolType.EndMill;
					ToolClass.FluteLength  =  2.0;
					ToolClass.ToolLength   = 36.0;
					e.Diameter = 2.0;
					ToolClass.DiameterMin  =  1.95;
					ToolClass.DiameterMax  =  2.05;
					break;

					//--------------------------------------------------------
					// Endmill 3,0
					//--------------------------------------------------------
				case DummyToolTypes.EndMill3_0:
					ToolClass.ShapeAngle   = ToolShapeType.Angle180;
					ToolClass.Name         = ToolClass.Name + "";
					ToolClass.Type         = ToolType.EndMill;
					ToolClass.FluteLength  =  3.0;
					ToolClass.ToolLength   = 36.0;
					e.Diameter = 3.0;
					ToolClass.DiameterMin  =  2.95;
					ToolClass.DiameterMax  =  3.05;
					break;

					//--------------------------------------------------------
					// Spiral drill 1,0
					//--------------------------------------------------------
				case DummyToolTypes.SpiralDrill1_0:
					ToolClass.ShapeAngle   = ToolShapeType.None;
					ToolClass.Name         = ToolClass.Name + "";
					ToolClass.Type         = ToolType.Drill;
					// Drills pin both min and max to the nominal diameter, so the accepted range
					// has zero width (1.0 to 1.0). Their tool length is 38 instead of 36.
					e.Diameter = 1.0;
					ToolClass.DiameterMax  =  1.0;
					ToolClass.DiameterMin  =  1.0;
					ToolClass.FluteLength  =  8.0;
					ToolClass.ToolLength   = 38.0;
					break;

					//--------------------------------------------------------
					// Spiral drill 1,5
					//--------------------------------------------------------
				case DummyToolTypes.SpiralDrill1_5:
					ToolClass.ShapeAngle   = ToolShapeType.None;
					ToolClass.Name         = ToolClass.Name + "";
					ToolClass.Type         = ToolType.Drill;
					e.Diameter = 1.5;
					ToolClass.DiameterMax  =  1.5;
					ToolClass.DiameterMin  =  1.5;
					ToolClass.FluteLength  =  8.0;
					ToolClass.ToolLength   = 38.0;
					break;

					//--------------------------------------------------------
					// Ref hole drill
					//--------------------------------------------------------
				case DummyToolTypes.RefHoleDrill:
					ToolClass.ShapeAngle   = ToolShapeType.None;
					ToolClass.Name         = ToolClass.Name + "";
					ToolClass.Type         = ToolType.RefHoleDrill;
					// This uses the same 2.95 diameter and 10.0 flute length as DummyTool. The two
					// differ only in ToolType and tool length (38 here, 36 there).
					e.Diameter = 2.95;
					ToolClass.DiameterMax  =  2.95;
					ToolClass.DiameterMin  =  2.95;
					ToolClass.FluteLength  = 10.0;
					ToolClass.ToolLength   = 38.0;
					break;

					//--------------------------------------------------------
					// Dummy tool
					//--------------------------------------------------------
				case DummyToolTypes.DummyTool:
					ToolClass.ShapeAngle   = ToolShapeType.None;
					ToolClass.Name         = ToolClass.Name + "";
					ToolClass.Type         = ToolType.Unknown;
					e.Diameter = 2.95;
					ToolClass.DiameterMax  =  2.95;
					ToolClass.DiameterMin  =  2.95;
					ToolClass.FluteLength  = 10.0;
					ToolClass.ToolLength   = 36.0;
					break;

					//--------------------------------------------------------
					// Glue tool
					//--------------------------------------------------------
				case DummyToolTypes.DummyDispenser:
					ToolClass.ShapeAngle  = ToolShapeType.None;
					ToolClass.Name        = ToolClass.Name + "";
					ToolClass.Type        = ToolType.Dispenser;
					// The range 0.17 to 0.5 is the same as UniCutter0_2's, but the nominal
					// diameter is 0.26 instead of 0.2.
					e.Diameter = 0.26;
					ToolClass.DiameterMax =  0.5;
					ToolClass.DiameterMin =  0.17;
					ToolClass.FluteLength =  0.5;
					ToolClass.ToolLength  = 36.0;
					break;

				// This case is reached by DummyToolTypes.Unknown and by any integer cast to the
				// enum outside the listed members. Only Type changes, and the parameter set's
				// Diameter is left unset.
				default:
					ToolClass.Name        = ToolClass.Name + "";
					ToolClass.Type        = ToolType.Unknown;
					break;
			}

			// Note: The GUID is a unique key for each tool in the system.
			GUID = ToolClass.Name + " " + theType;
		}
		#endregion

		#region Dummy tool types

		/// <summary>
		/// Declaration order fixes the underlying values: MicroCutter is 0 and Unknown is 11, so
		/// inserting a member shifts every value after it.
		/// </summary>
		public enum DummyToolTypes
		{
			MicroCutter,
			UniCutter0_2,
			EndMill0_8,
			EndMill1_0,
			EndMill2_0,
			EndMill3_0,
			SpiralDrill1_0,
			SpiralDrill1_5,
			RefHoleDrill,
			DummyTool,
			DummyDispenser,

			Unknown
		}

		#endregion

		#region Properties

		public PritalioToolType PritalioToolType
		{
			get
			{
                // The value is computed on each read from ToolClass.Type. Both DummyTool and
                // Unknown therefore convert from ToolType.Unknown.
                return ToolTypeExtensions.ConvertToolType(ToolClass.Type);
      
			}
		}
		
		public DummyToolTypes DummyType
		{
			get
			{
				return (m_DummyType);
			}

			// Only the field changes here. ToolClass, the task and the GUID keep the values built
			// for the type passed to the constructor.
			set
			{
				m_DummyType = value;
			}
		}
		#endregion
    }
}
