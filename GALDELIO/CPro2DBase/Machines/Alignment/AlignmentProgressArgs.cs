/*
 * Carries alignment progress in an event payload: how many fiducials remain and a description of
 * the fiducial currently being handled. The constructor sets both values, and the public setters
 * let a handler or raiser change them afterwards.
 */
using System;

using GALDELIO.Core.IContracts.EventArgs;
using GALDELIO.Core.Client.IContracts.Enumerations;


namespace GALDELIO.CPro2DBase.Machines.Alignment
{
    public class AlignmentProgressArgs : GALDELIO.Core.IContracts.EventArgs.EventArgs
    {   
        private int m_FiducialsLeft;
        /// <summary>
        /// Kept exactly as passed to the constructor or setter, with no null check, so consumers
        /// must handle a missing description themselves.
        /// </summary>
        private FiducialDescription m_CurrentFiducial;


        /// <summary>
        /// Quantity of the fiducials.
        /// 0 equals 100% completed alignment process.
        /// </summary>
        public int FiducialsLeft
        {
            get { return m_FiducialsLeft; }
            set { m_FiducialsLeft = value; }
        }

        /// <summary>
        /// FiducialDescription of the current fiducial
        /// </summary>
        public FiducialDescription CurrentFiducial
        {
            get { return m_CurrentFiducial; }
            set { m_CurrentFiducial = value; }
        }

        //**************************************************************************
        public AlignmentProgressArgs(int theFiducialsLeft, FiducialDescription theCurrentFiducial)
        {
            m_FiducialsLeft = theFiducialsLeft;
            m_CurrentFiducial = theCurrentFiducial;
        }
    }
}
