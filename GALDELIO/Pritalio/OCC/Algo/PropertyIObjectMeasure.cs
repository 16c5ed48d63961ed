using System.ComponentModel;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Properties;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.IContracts;

namespace GALDELIO.Pritalio.OCC.Algo
{
    /// <summary>
    /// This class represents a measurement object as a set of properties to the property browser
    /// </summary>
    [TypeConverter(typeof(RuntimePropertyConverter))]
    public class PropertyIObjectMeasure : PropertyIObject
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <seealso cref="GALDELIO.Core.IContracts.IDataObject" />
        /// <seealso cref="GALDELIO.Core.IContracts.ViewType" />
        public PropertyIObjectMeasure(ViewType theDefaultViewType) : base(theDefaultViewType) { }

        #endregion

        /// <summary>
        /// Flag shown in the measurement category of the property grid. This class only stores it
        /// and does not act on it.
        /// </summary>
        private bool myShowMeasurement;

        [LocalizedDisplayName("PR_SHOW_MEASUREMENT_NAME", "PropertyIObjectMeasure"),
        LocalizedDescription("PR_MEASUREMENT1_DESCR", "PropertyIObjectMeasure"),
        LocalizedCategory("CAT_MEASUREMENT", "PropertyIObjectMeasure")]
        public bool ShowMeasurement
        {
            get { return myShowMeasurement; }
            set { myShowMeasurement = value; }
        }
    }
}
