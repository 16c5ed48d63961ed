/*
 * Sets up fiducial creation as a by-layer creation operation with ID 1017: it supplies the
 * fiducials layer descriptor, a predefined layer name with an empty tooltip, and a fixed-circle
 * creation operation whose diameter comes from a stored preference.
 */
namespace GALDELIO.Pritalio.UI
{
    using System.Collections.Generic;
    using GALDELIO.Core.OCC.Common;
    using GALDELIO.Core.UI;

    internal class OperationCreateFiducial : OperationCreateByLayer
    {
        private const string PredefinedDestLayerName = "Fiducial";

        public OperationCreateFiducial()
            : base(1017)
        {
        }

        protected override int GetLayerTechDescriptor()
        {           
            return LayerModel.TD_FIDUCIALS;
        }

        protected override string GetPredefinedLayerName()
        {
            return PredefinedDestLayerName;
        }

        protected override string GetPredefinedLayersToolTip()
        {
            return string.Empty;
        }

        protected override IList<int> GetCreateOperations()
        {
            // A new list is built on each call, holding the single creation operation ID 1020.
            return new List<int>() { 1020 };
        }

        protected override object GetOperationParameter()
        {
            OperationCreateFixedCircle.QuiteInputParams circleParams = new OperationCreateFixedCircle.QuiteInputParams();
            // The diameter is read from preference 1030 on each call; the operation ID passed
            // along is this operation's own ID.
            circleParams.Diameter = UILogicController.PreferencesController.GetDoubleValue(null, 1030);                        
            circleParams.OperationID = 1017;
            return circleParams;
        }
    }
}
