/*
 * Holds layer codes, palette size and default colours shared by every layer model over a document,
 * and answers palette colours. Its Dispose adds no cleanup of its own and passes the same
 * disposing flag on to the base class.
 */
namespace GALDELIO.Core.OCC.Common
{
    using GALDELIO.Core.Drawing;

    public partial class LayerModel : BaseModel
    {
        public LayerModel(OccDocument theDocument) : base(theDocument)
        {
        }

        /// <summary>
        /// The try body is empty, so only the base call in the finally has any effect.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {

                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }

        /// <summary>
        /// These are public static fields rather than constants, so any caller can reassign them
        /// and every instance sees the change; GetIndexedColor reads DefaultDrawnColor at call
        /// time.
        /// </summary>
        public static int IndexedColorCount = 8;
        public static System.Drawing.Color DefaultFlashedColor = System.Drawing.Color.Red;
        public static System.Drawing.Color DefaultDrawnColor = System.Drawing.Color.Red;

        /// <summary>
        /// Values do not follow declaration order (RUBOUTALL is 11, MECHANICAL 10, TOPOGRAPHY 12),
        /// and 0 to 16 are all taken, so a new code must pick an unused number.
        /// </summary>
        public static int TD_UNKNOWN = 0;
        public static int TD_WIRING = 1;
        public static int TD_DRILLING = 2;
        public static int TD_RUBOUT = 3;
        public static int TD_RUBOUTALL = 11;
        public static int TD_INSULATION = 4;
        public static int TD_CUTTING = 5;
        public static int TD_SOLDER_MASK = 6;
        public static int TD_SOLDER_PASTE = 7;
        public static int TD_SILK_SCREEN = 8;
        public static int TD_FIDUCIALS = 9;
        public static int TD_TOPOGRAPHY = 12;
        public static int TD_MECHANICAL = 10;
        public static int TD_MILL25DBOTTOM = 13;
        public static int TD_MILL25DTOP = 14;
        public static int TD_DRILL25DBOTTOM = 15;
        public static int TD_DRILL25DTOP = 16;
        /// <summary>
        /// VM codes are a separate series that also starts at 0, so a VM value and a TD value can
        /// share a number.
        /// </summary>
        public static int VM_UNKNOWN = 0;
        public static int VM_THINLINE = 1;
        public static int VM_OUTLINE = 2;
        public static int VM_TRUEWIDTH = 3;

        /// <summary>
        /// Gets the colour of the kernel's layer palette at an index (0 to IndexedColorCount - 1).
        /// The palette is the native kernel's; its plain stand-in answers the default
        /// drawn colour for every index.
        /// </summary>
        public System.Drawing.Color GetIndexedColor(int theIndex)
        {
            // theIndex is neither checked nor used, so indices such as 8 or -1 give the same
            // colour as 0.
            return DefaultDrawnColor;
        }
    }
}
