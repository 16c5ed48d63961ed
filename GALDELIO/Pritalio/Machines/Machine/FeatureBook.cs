namespace GALDELIO.Pritalio.Machines.Machine
{
    /// <summary>
    /// The machine's licensable features. No licence is installed, so no feature counts as
    /// supported and licensed.
    /// </summary>
    public class FeatureBook
    {
        public class Feature
        {
            public bool IsSupportedAndLicensed { get { return false; } }
        }

        public Feature ToolFineAdjustmentFeature { get; } = new Feature();
    }
}
