using System;
using System.Collections.Generic;
using GALDELIO.Core.OCC.Common;

namespace GALDELIO.CPro2DBase.OCC.Algo
{
    /// <summary>
    /// Evaluation parameter for a machine
    /// </summary>
    public class ToolpathEvaluationParameter
    {
        /// <summary>
        /// Inputs for estimating machining time. The constructor sets nothing, so times, speeds and
        /// positions start at 0 and ToolDependent starts null.
        /// </summary>
        private double myExchangeTime;
        /// <summary>
        /// Specifies the exchange time for the toolpath
        /// </summary>
        public double ExchangeTime
        {
            get { return myExchangeTime; }
            set { myExchangeTime = value; }
        }

        private double myPenUpSpeed;
        /// <summary>
        /// Specifies the pen up speed for the toolpath
        /// </summary>
        public double PenUpSpeed
        {
            get { return myPenUpSpeed; }
            set { myPenUpSpeed = value; }
        }

        /// <summary>
        /// Hold the tool dependent parameters for the evaluation
        /// </summary>
        public class ToolDependentParameter
        {
            /// <summary>
            /// Per-tool values, found in ToolDependent under a string key.
            /// </summary>
            private double myPenDownSpeed;
            /// <summary>
            /// Specifies the pen down speed for the toolpath
            /// </summary>
            public double PenDownSpeed
            {
                get { return myPenDownSpeed; }
                set { myPenDownSpeed = value; }
            }

            private double myHeadUpTime;
            /// <summary>
            /// Specifies the amount of time for the head to bigin the motion of is starting position
            /// </summary>
            public double HeadUpTime
            {
                get { return myHeadUpTime; }
                set { myHeadUpTime = value; }
            }

            private double myHeadDownTime;
            /// <summary>
            /// Specifies the time the tool needs to stop the motion for each start point
            /// </summary>
            public double HeadDownTime
            {
                get { return myHeadDownTime; }
                set { myHeadDownTime = value; }
            }
        }

        private Dictionary<String, ToolDependentParameter> myToolDependent;
        /// <summary>
        /// Hold the tool dependent parameters for the evaluation
        /// </summary>
        public Dictionary<String, ToolDependentParameter> ToolDependent
        {
            // The dictionary is kept by reference and uses the default ordinal, case-sensitive
            // string comparison. Keys that differ only in case therefore count as different tools.
            get { return myToolDependent; }
            set { myToolDependent = value; }
        }

        private double myToolExchagePositionX;
        /// <summary>
        /// Specifies the position of the tool exchange position on the X-Axis
        /// </summary>
        public double ToolExchagePositionX
        {
            get { return myToolExchagePositionX; }
            set { myToolExchagePositionX = value; }
        }
        private double myToolExchagePositionY;
        /// <summary>
        /// Specifies the position of the tool exchange position on the Y-Axis
        /// </summary>
        public double ToolExchagePositionY
        {
            get { return myToolExchagePositionY; }
            set { myToolExchagePositionY = value; }
        }

        /// <summary>
        /// Standard Constructor for ToolpathEvaluationParameter
        /// </summary>
        public ToolpathEvaluationParameter() { }
    }
}
