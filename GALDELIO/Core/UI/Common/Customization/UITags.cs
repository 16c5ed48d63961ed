/*
 * Holds two small UI customization types: UITagObject groups a UIStructNode, a DisplayItem and a
 * parameter string into one object that can be stored on a control, and DisplayItemList is a
 * NamedObjectList of DisplayItem values with no members of its own.
 */
using System.Windows.Forms;
using GALDELIO.Core.Utility;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.UI.Common.Customization;

namespace GALDELIO.Core.UI.Common.Customization
{
    //===============================================================================
    /// <summary>
    /// A class to attachanObject to a Tooltip-Control
    /// </summary>
    public class UITagObject
    {
        #region ++++++++++++  P R O P E R T I E S   +++++++++++++++++++++
        //-------------------------------------------------------------------------------
        public UIStructNode Node { get; set; }
        //-------------------------------------------------------------------------------
        public DisplayItem DisplayItem { get; set; }
        //-------------------------------------------------------------------------------
        public string Param { get; set; }
        //-------------------------------------------------------------------------------
        #endregion +++++++++++++++++++++++++++++++++++++++++++++++++++++++

        #region +++++++++++  C O N S T R U C T O R   ++++++++++++++++++++
        //-------------------------------------------------------------------------------
        public UITagObject(UIStructNode theNode, DisplayItem theDisplayItem, string theParam)
        {
            // Values are stored as given without null checks, and the public setters allow each of
            // them to be replaced after construction.
            this.Node = theNode;
            this.DisplayItem = theDisplayItem;
            this.Param = theParam;
        }
        //-------------------------------------------------------------------------------
        #endregion +++++++++++++++++++++++++++++++++++++++++++++++++++++++
    }
    //===============================================================================
    public class DisplayItemList : NamedObjectList<DisplayItem>
    {
        /// <summary>
        /// Only a parameterless constructor is provided, and it forwards to the base list
        /// constructor.
        /// </summary>
        public DisplayItemList()
            :
            base()
        { }
    }
}
