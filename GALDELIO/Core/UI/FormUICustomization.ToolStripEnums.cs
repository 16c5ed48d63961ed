/*
 * Two helpers reach Windows Forms controls through object-typed parameters, casting them first,
 * and two private enums describe toolstrip item display style and symbol scaling.
 */
namespace GALDELIO.Core.UI
{
    public partial class FormUICustomization : GALDELIO.Core.UI.Common.OperationView
    {
        /// <summary>
        /// Casts e to TabControl, so any other type throws InvalidCastException; the result is null
        /// when no tab is selected.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static global::System.Object GetSelectedTab(global::System.Object e)
        {
            return ((global::System.Windows.Forms.TabControl)e).SelectedTab;
        }
        
        /// <summary>
        /// Both casts must succeed, so e must be a ListView and g an ItemCheckedEventHandler.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void AddItemCheckedHandler(global::System.Object e, global::System.Object g)
        {
            ((global::System.Windows.Forms.ListView)e).ItemChecked += (global::System.Windows.Forms.ItemCheckedEventHandler)g;
        }

        /// <summary>
        /// Explicit values 1, 2 and 3 match Text, Image and ImageAndText in
        /// ToolStripItemDisplayStyle.
        /// </summary>
        private enum ToolStripItemSymbolDisplayStyle
        {
            IMAGEANDTEXT = 3,

            IMAGE = 2,

            TEXT = 1
        }

        /// <summary>
        /// Implicit values run 0 to 2, so they can serve as zero-based indexes.
        /// </summary>
        private enum ToolStripSymbolScalingIndex
        {
            SMALL,

            MIDDLE,

            BIG
        }
    }
}
