using GALDELIO.Core.Client.IContracts;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Machines.Pritalio.Auxiliaries.ToolBoxControlling;

namespace GALDELIO.Machines.Pritalio.Machine
{
    /// <summary>
    /// this class defines the interface for pritalio-models with Tool-Exchange and SMCU2-pritalio-controller.
    /// </summary>
    public abstract class HPritalio_SMCU2 : HXPritalio_SMCU2
    {
        protected HPritalio_SMCU2()
        {
        }

        #region overrides of base
       
        /// <summary>
        /// returns the typ of tool exchange which is supported by the hardware
        /// </summary>
        public override ToolExchangeType TypeOfToolExchange
        {
            get 
            {
                // Every model built on this class reports side exchange with helper, which makes
                // the clamp and magazine settings get written.
                return ToolExchangeType.FROMSIDE_WITHHELPER;
            }
        }

        /// <summary>
        /// the tool changer is realised as tool box
        /// </summary>
        public override bool HasAutoToolExchange
        {
            get { return true; }
        }

        /// <summary>
        /// returns the maximum number of tool positions the tool box contains
        /// [Pcs]
        /// </summary>
        public override int MaxToolPositions
        {
            get
            {
                // Tool box holds 30 positions.
                return 30;
            }
        }

        #endregion       

        #region Init component members

        protected override Result initMachineComponent_ToolBox()
        {
            // All models on this class get the same tool box type, built with this controller.
            m_ToolBox = new ToolBox_H100(this);

            return Result.NO_ERROR;
        }

        #endregion
    }
}
