using System;
using System.Collections.Generic;
using GALDELIO.Core.Machine.Instruction;
using GALDELIO.Core.Utility;

namespace GALDELIO.Machines.Pritalio.Calibration
{
    public class SimplePoint2D : Point2D
    {
        public SimplePoint2D(double theX, double theY)
        {
            // m_X and m_Y are set directly on the inherited fields, so no check or conversion runs
            // on the coordinates.
            m_X = theX;
            m_Y = theY;
        }

        /// <summary>
        /// Defaults to the origin (0, 0).
        /// </summary>
        public SimplePoint2D()
            : this(0, 0)
        {

        }
    }

    /// <summary>
    /// Configuration of stress test for axes performance
    /// </summary>
    internal class MovementStressTestConfig
    {
        /// <summary>
        /// Stored without a range check, so zero or negative values are accepted here.
        /// </summary>
        private Int32 m_NumberOfRounds;
        private List<CommonMachineCommands> m_Instructions;
        private MovementStressTestType m_StressTestType;
        /// <summary>
        /// Corners of the outline used for milling; read alongside StressTestType, which picks
        /// milling or plain movement.
        /// </summary>
        private List<SimplePoint2D> m_MillingPolygon;
        private Boolean m_SwitchOffCamera;

        /// <summary>
        /// No. of rounds to run stress test
        /// </summary>
        public Int32 NumberOfRounds
        {
            get { return m_NumberOfRounds; }
            set { m_NumberOfRounds = value; }
        }

        /// <summary>
        /// List of machine codes to run stress test.
        /// </summary>
        public List<CommonMachineCommands> Instructions
        {
            get { return m_Instructions; }
            set { m_Instructions = value; }
        }

        public MovementStressTestType StressTestType
        {
            get { return m_StressTestType; }
            set { m_StressTestType = value; }
        }

        /// <summary>
        /// List of points of the milling polygon.
        /// </summary>
        public List<SimplePoint2D> MillingPolygon
        {
            get { return m_MillingPolygon; }
            set { m_MillingPolygon = value; }            
        }
        
        /// <summary>
        /// True if all cameras should be switched off
        /// </summary>
        public Boolean SwitchOffCamera
        {
            get { return m_SwitchOffCamera; }
            set { m_SwitchOffCamera = value; }
        }

        public MovementStressTestConfig(Int32 theNumberOfRounds, MovementStressTestType theType, List<CommonMachineCommands> theInstructions, 
                                        List<SimplePoint2D> theMillingPolygon)
        {
            // The lists are stored as given, not copied, so later changes by the caller show up
            // here, and null is accepted.
            m_Instructions = theInstructions;
            m_NumberOfRounds = theNumberOfRounds;
            m_StressTestType = theType;
            m_MillingPolygon = theMillingPolygon;
            // Cameras stay on unless a caller sets SwitchOffCamera after construction; the
            // constructor takes no argument for it.
            m_SwitchOffCamera = false;
        }

        internal enum MovementStressTestType
        {
            Movement,
            Milling
        }
    }
}
