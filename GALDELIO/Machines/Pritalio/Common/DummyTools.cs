using System;
using System.Drawing;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Machines.Pritalio.Common;
using GALDELIO.Machines.Pritalio.Machine;

namespace GALDELIO.Machines.Pritalio.Common
{
    /// <summary>
    /// Builds a complete tool instance, with class, task and parameter set, from a DummyToolTypes
    /// value alone.
    /// </summary>
    public class DummyTools : ToolInstance
    {
        /// <summary>
        /// tool type according to Controller
        /// </summary>
        public PritalioToolType PritalioToolType
        {
            get
            {
                // Derived from ToolClass.Type each time it is read, so it follows any later change
                // to the type.
                return ToolClass.Type.ConvertToolType();
            }
        }

        DummyToolTypes m_DummyType;
        /// <summary>
        /// internal type of dummy tool
        /// </summary>
        public DummyToolTypes DummyType{ get => m_DummyType; set => m_DummyType = value; }
        
        /// <summary>
        /// internal types for dummy-tools, each tool must be added here to be used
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
            RefHoleDrill,
            DummyDispenser,
            Unknown
        }

        /// <summary>
        /// internal constructor for dummytool for automation
        /// </summary>
        /// <param name="theType">aimed type</param>
        public DummyTools(DummyToolTypes theType, PritalioController thePritalio)
        {
            // ToolClass must exist before the fields below are set on it.
            ToolClass = new ToolClass();

            m_DummyType = theType;

            ToolClass.Color = Color.AliceBlue;
            // No separator is added, e.g. "Dummy tool" + "MicroCutter" gives "Dummy
            // toolMicroCutter".
            ToolClass.Description = "Dummy tool" + theType.ToString();
            ToolClass.Name = "Dummy";
            ToolClass.FluteLength = 0.5;
            
            CurrentToolTask = new DummyPritalioTask(theType);
            // Without a controller, the task keeps Model60 from DummyPritalioTask.
            if (thePritalio != null)
                CurrentToolTask.SpindleType = thePritalio.SpindleMotorType;

            // The same instance is shared by the task and the tool class, so a diameter set below
            // shows in both.
            DefaultParameterSet dp = new DefaultParameterSet();
            CurrentToolTask.CurrentParameterSet = dp; // assigns a DefaultParameterSet
            ToolClass.DefaultParameterSet = dp;
            
            // Each case sets an end mill's tolerance to ±0.05 mm around its diameter, e.g. 0.8
            // gives 0.75 to 0.85; the drills use an exact diameter.
            switch (theType)
            {
                case DummyToolTypes.EndMill0_8:
                    ToolClass.ShapeAngle = ToolShapeType.Angle180; // end mill
                    ToolClass.Name = ToolClass.Name + "EM0_8";
                    ToolClass.Type = ToolType.EndMill;
                    ToolClass.FluteLength = 0.8;
                    ToolClass.ToolLength = 36; // in mm
                    dp.Diameter = 0.8; // in mm
                    ToolClass.DiameterMin = 0.75; // in mm
                    ToolClass.DiameterMax = 0.85; // in mm
                    break;
                case DummyToolTypes.EndMill1_0:
                    ToolClass.ShapeAngle = ToolShapeType.Angle180; // end mill
                    ToolClass.Name = ToolClass.Name + "EM1_0";
                    ToolClass.Type = ToolType.EndMill;
                    dp.Diameter = 1; // in mm
                    ToolClass.DiameterMin = 0.95; // in mm
                    ToolClass.DiameterMax = 1.05; // in mm
                    ToolClass.ToolLength = 36; // in mm
                    ToolClass.FluteLength = 1;
                    break;
                case DummyToolTypes.EndMill2_0:
                    ToolClass.ShapeAngle = ToolShapeType.Angle180; // end mill
                    ToolClass.Name = ToolClass.Name + "EM2_0";
                    ToolClass.Type = ToolType.EndMill;
                    ToolClass.FluteLength = 2;
                    ToolClass.ToolLength = 36; // in mm
                    dp.Diameter = 2; // in mm
                    ToolClass.DiameterMin = 1.95; // in mm
                    ToolClass.DiameterMax = 2.05; // in mm
                    break;
                case DummyToolTypes.EndMill3_0:
                    ToolClass.ShapeAngle = ToolShapeType.Angle180; // end mill
                    ToolClass.Name = ToolClass.Name + "EM3_0";
                    ToolClass.Type = ToolType.EndMill;
                    ToolClass.FluteLength = 3;
                    ToolClass.ToolLength = 36; // in mm
                    dp.Diameter = 3; // in mm
                    ToolClass.DiameterMin = 2.95; // in mm
                    ToolClass.DiameterMax = 3.05; // in mm
                    break;
                case DummyToolTypes.MicroCutter:
                    ToolClass.ShapeAngle = ToolShapeType.Angle60;
                    ToolClass.Name = ToolClass.Name + "MC";
                    ToolClass.Type = ToolType.MicroCutter;
                    dp.Diameter = 0.1; // in mm
                    ToolClass.DiameterMax = 0.15; // in mm
                    ToolClass.DiameterMin = 0.1; // in mm
                    ToolClass.FluteLength = 0.5;
                    ToolClass.ToolLength = 36; // in mm
                    break;
                case DummyToolTypes.RefHoleDrill:
                    ToolClass.ShapeAngle = ToolShapeType.NoTip; // no cutter tip
                    ToolClass.Name = ToolClass.Name + "RHD";
                    ToolClass.Type = ToolType.Spiral;
                    dp.Diameter = 2.95; // in mm
                    ToolClass.DiameterMax = 2.95; // in mm
                    ToolClass.DiameterMin = 2.95; // in mm
                    ToolClass.FluteLength = 10;
                    ToolClass.ToolLength = 38; // in mm
                    break;
                case DummyToolTypes.SpiralDrill1_0:
                    ToolClass.ShapeAngle = ToolShapeType.NoTip; // no cutter tip
                    ToolClass.Name = ToolClass.Name + "Spiral1_0";
                    ToolClass.Type = ToolType.MicroDrill;
                    dp.Diameter = 1; // in mm
                    ToolClass.DiameterMax = 1; // in mm
                    ToolClass.DiameterMin = 1; // in mm
                    ToolClass.FluteLength = 8;
                    ToolClass.ToolLength = 38; // in mm
                    break;
                case DummyToolTypes.UniCutter0_2:
                    ToolClass.ShapeAngle = ToolShapeType.Angle90;
                    ToolClass.Name = ToolClass.Name + "UC0_2";
                    ToolClass.Type = ToolType.UniCutter;
                    dp.Diameter = 0.2; // in mm
                    ToolClass.DiameterMax = 0.5; // in mm
                    ToolClass.DiameterMin = 0.17; // in mm
                    ToolClass.FluteLength = 0.5;
                    ToolClass.ToolLength = 36; // in mm
                    break;
                case DummyToolTypes.DummyDispenser:
                    ToolClass.ShapeAngle = ToolShapeType.NoTip; // no cutter tip
                    ToolClass.Name = ToolClass.Name + "Dispenser";
                    ToolClass.Type = ToolType.CutterWheel;
                    dp.Diameter = 0.26; // in mm
                    ToolClass.DiameterMax = 0.5; // in mm
                    ToolClass.DiameterMin = 0.17; // in mm
                    ToolClass.FluteLength = 0.5;
                    ToolClass.ToolLength = 36; // in mm
                    break;

                default:
                     // Unknown keeps ShapeAngle and ToolLength at their defaults and FluteLength
                     // at 0.5.
                     ToolClass.Name = ToolClass.Name + "UnknownType";
                    ToolClass.Type = ToolType.Unknown;
                    break;
            }
            // The GUID is the composed name, e.g. "DummyEM0_8", so two dummy tools of the same
            // type share one GUID.
            base.GUID = ToolClass.Name;
        }
    }
}
