using System;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Utility;

using GALDELIO.Pritalio.Machines.Auxiliaries.ToolBoxControlling;
using GALDELIO.Pritalio.Machines.Calibration;
using GALDELIO.Pritalio.Machines.Common;

namespace GALDELIO.Pritalio.Machines.Machine.SMCU2
{
    /// <summary>
    /// Is the HPritalio_SMCU2 machines.
    /// </summary>
    public abstract class HPritalio_SMCU2 : HXPritalio_SMCU2
    {
        #region Constructor

        /// <summary>
        /// Creates an empty instance
        /// </summary>
        /// <doc axis="Type" name="Usage">
        /// base
        /// </doc>
        protected HPritalio_SMCU2()
            : base()
        {
        }

        #endregion

        #region Function implementations

        /// <summary>
        /// This method gets the type of toolexchange. 
        /// </summary>
        /// <returns>type of toolexchange</returns>
        /// <doc axis="Type" name="Usage">
        /// typeOfToolExchange;
        /// </doc>
        public override ToolExchangeType TypeOfToolExchange
        {
            get
            {
                // Tools are changed from the side, and a helper is needed for this.
                return ToolExchangeType.FROMSIDE_WITHHELPER;
            }
        }

        /// <summary>
        /// this method gets a value indicating wheater tool exchange needs to be done by the tool chuck or manually.
        /// </summary>
        /// <returns>has tool change support?</returns>
        /// <doc axis="Function" name="Usage">
        /// hasAutoToolChange...
        /// </doc>
        public override bool HasAutoToolExchange
        {
            get
            {
                // Always true for this variant, so the change is done by the machine and not by
                // hand.
                return true;
            }
        }


        /// <summary>
        /// get supported tool position count.
        /// </summary>
        /// <doc axis="Type" name="Usage">
        /// maxToolPositions
        /// </doc>
        public override int MaxToolPositions
        {
            get
            {
                // Fixed at 30 tool slots for this machine variant.
                return 30;
            }
        }

        /// <summary>
        /// This method initializes the ToolBoxControl.
        /// </summary>
        /// <returns>success information</returns>
        protected override Result initMachineComponent_ToolBox()
        {
            // The tool box gets this machine as its owner; this must run before anything that uses
            // m_ToolBox.
            this.m_ToolBox = new ToolBox_H100(this);
            // Always reports success; a failure in the ToolBox_H100 constructor comes out as an
            // exception, not as a Result.
            return Result.OK;
        }

        #endregion
    }

} //-- NAMESPACE
//---------------------------------------------------------------------------
