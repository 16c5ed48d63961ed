/*
 * Holds timing, speed and tool-exchange position settings for evaluating a toolpath, with per-tool
 * values kept in ToolDependent.
 */
using System.Collections.Generic;

namespace GALDELIO.Pritalio.OCC.Algo
{
    public class ToolpathEvaluationParameter
    {
        public double ExchangeTime { get; set; }

        public double PenUpSpeed { get; set; }

        public class ToolDependentParameter
        {
            public double PenDownSpeed { get; set; }

            public double HeadUpTime { get; set; }

            public double HeadDownTime { get; set; }
        }

        /// <summary>
        /// Keyed by string. The dictionary is null until assigned, and indexing it with a missing
        /// key throws KeyNotFoundException.
        /// </summary>
        public Dictionary<string, ToolDependentParameter> ToolDependent { get; set; }

        public double ToolExchagePositionX { get; set; }

        public double ToolExchagePositionY { get; set; }

    }
}
