/*
 * Shows two read-only machine values in a property grid, on top of the base property document.
 * Neither value is stored here: each getter reads the Pritalio machine controller from
 * UILogicController.InstanceRP at the moment it is called, so the grid shows the controller's
 * state at that time.
 */
namespace GALDELIO.Pritalio.UI
{
    using GALDELIO.Core.IContracts;
    using GALDELIO.Core.Utility;
    using GALDELIO.Core.Utility.Localization;
    using GALDELIO.Core.Utility.Properties;
    using GALDELIO.CPro2DBase.UI;
    using GALDELIO.Pritalio.Machines;
    using System.ComponentModel;

    [TypeConverter(typeof(RuntimePropertyConverter))]
    public class PropertyDocument : CPro2DBase.UI.PropertyDocument, ISortable
    {
        public PropertyDocument()
        {
        }

        /// <summary>
        /// PropertyOrder 21 here and 22 on IsConnected set the relative order of these two entries
        /// within the machine category.
        /// </summary>
        [LocalizedCategory("CAT_MACHINE", "GALDELIO.Pritalio.UI.PropertyDocument"),
        LocalizedDisplayName("PR_MACHINE_TYPE_NAME", "GALDELIO.Pritalio.UI.PropertyDocument"),
        PropertyOrder(21), LocalizedDescription("PR_MACHINE_TYPE_DESCR", "GALDELIO.Pritalio.UI.PropertyDocument")]
        public PritalioTypes MachineType
        {
            get
            {
                return UILogicController.InstanceRP.MachineControllerPritalio.MachineType;
            }
        }

        [LocalizedCategory("CAT_MACHINE", "GALDELIO.Pritalio.UI.PropertyDocument"),
        LocalizedDisplayName("PR_CONNECTED_NAME", "GALDELIO.Pritalio.UI.PropertyDocument"),
        PropertyOrder(22),
        TypeConverter(typeof(LocalizedBooleanConverter)),
        LocalizedDescription("PR_CONNECTED_DESCR", "GALDELIO.Pritalio.UI.PropertyDocument")]
        public bool IsConnected
        {
            get
            {
                // The controller is cast to the CPro2DBase.UI.MachineLogicController type to read
                // IsMachineConnected, so this value comes from that type.
                return ((CPro2DBase.UI.MachineLogicController)UILogicController.InstanceRP.MachineControllerPritalio).IsMachineConnected;
            }
        }
    }
}
