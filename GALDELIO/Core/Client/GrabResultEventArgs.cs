/*
 * Carries one set of values from a sender to its event handlers as an EventArgs payload: a module
 * identifier, an instance index, a found count and six doubles whose names carry their units. The
 * full constructor fixes all nine values, and getter-only properties read them back, so handlers
 * cannot change what other subscribers see. Nothing is computed, converted or checked here.
 */
using System;
using System.Runtime.InteropServices;
using GALDELIO.Core.Client.IContracts.Enumerations.ID;

namespace GALDELIO.Core.Client
{
    /// <summary>
    /// ComVisible(false) hides this type from COM clients even if its assembly is exposed to COM.
    /// </summary>
    [ComVisible(false)]
    public class GrabResultEventArgs : System.EventArgs
    {
        #region Constructors

        /// <summary>
        /// Leaves every field at its default: zero for the numbers and the zero value of ModuleID,
        /// so ModelsFound reads 0.
        /// </summary>
        public GrabResultEventArgs()
        {
            return;
        }

        public GrabResultEventArgs(GALDELIO.Core.Client.IContracts.Enumerations.ID.ModuleID theModuleID, int theInstanceIndex, int theModelsFound, double theDevX_mm, double theDevY_mm, double theAngle_deg, double theScale, double theScore_Percent, double theTime_ms)
        {
            // Values are stored exactly as passed, with no range check; a negative score or
            // instance index passes through unchanged.
            this.m_ModuleID = theModuleID; this.m_InstanceIndex = theInstanceIndex; this.m_ModelsFound = theModelsFound; this.m_DevX_mm = theDevX_mm; this.m_DevY_mm = theDevY_mm; this.m_Angle_deg = theAngle_deg; this.m_Scale = theScale; this.m_Score_Percent = theScore_Percent; this.m_Time_ms = theTime_ms;

            return;
        }

        #endregion

        #region Accessors

        /// <summary>
        /// No setters and no other writes to the fields, so these values cannot change after
        /// construction.
        /// </summary>
        public double Angle_deg { get { return this.m_Angle_deg; } }
        public double DevX_mm { get { return this.m_DevX_mm; } }
        public double DevY_mm { get { return this.m_DevY_mm; } }
        public int InstanceIndex { get { return this.m_InstanceIndex; } }
        public int ModelsFound { get { return this.m_ModelsFound; } }
        public GALDELIO.Core.Client.IContracts.Enumerations.ID.ModuleID ModuleID { get { return this.m_ModuleID; } }
        public double Scale { get { return this.m_Scale; } }
        public double Score_Percent { get { return this.m_Score_Percent; } }
        public double Time_ms { get { return this.m_Time_ms; } }

        #endregion

        #region Variables

        private double m_Angle_deg;
        private double m_DevX_mm;
        private double m_DevY_mm;
        private int m_InstanceIndex;
        private int m_ModelsFound;
        private GALDELIO.Core.Client.IContracts.Enumerations.ID.ModuleID m_ModuleID;
        private double m_Scale;
        private double m_Score_Percent;
        private double m_Time_ms;

        #endregion
    }
}
