/*
 * Prints one of three things by overriding the PrintDocument begin, page and end hooks: a metafile
 * loaded from disk, a list of text lines split into pages, or a calibration rectangle.
 * OnBeginPrint loads the metafile and builds a PrintStructure with page counts, scale, rotation,
 * margins and overlap. Each OnPrintPage then maps the current page index to a tile of the image or
 * a block of text lines, draws it, and advances myCurrPage until getNextPage returns -1. Image
 * layout is kept in hundredths of an inch and turned into device pixels just before drawing, with
 * the calibration factors and the printer hard margin applied on the way. The settings made
 * through the properties must be in place before printing starts, because OnBeginPrint reads them
 * once to size the job.
 */
#region Using Directives

using System;
using System.Collections.Generic;

using System.Drawing.Printing;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;

using GALDELIO.Core.UI;
using GALDELIO.Core.Utility;

#endregion // Using Directives

namespace GALDELIO.Core.UI.Print
{
    #region ViewPrintDocument Class
    /// <summary>
    /// This class represent the print document.
    /// </summary>
    public class ViewPrintDocument : PrintDocument
    {
        #region Fields

        /// <summary>
        /// Selects the drawing path: Metafile and Text (which Automatic equals) go through the page
        /// structures, while Calibration draws a single rectangle.
        /// </summary>
        private ViewPrintDocument.Mode myMode;
        /// <summary>
        /// Loaded from myFName at the start of each job, and disposed when the file name is
        /// cleared, when it is reloaded, or on Dispose. Every image size and resolution used for
        /// drawing is read from it.
        /// </summary>
        private Metafile myMFile;
        private string myFName;
        private bool myEnableColors;
        private Color myBackgroundColor;
        private bool myInverse;
        private bool myAutoRotate;
        private bool myMirrorY;
        private bool myUsePath;
        private ScalingType myScaling;
        private float myScalingCoef;
        private PagesType myNbPages;
        private float myOverlap;
        /// <summary>
        /// Real-world size of the model in millimetres, used by the OriSize and Manual scalings to
        /// work out the printed size.
        /// </summary>
        private SizeF myModelSize;
        /// <summary>
        /// Nominal calibration rectangle size. myXPrint and myYPrint start from the same value, and
        /// myXCorrect and myYCorrect are factors where 1 means no correction.
        /// </summary>
        private double myXRect;
        private double myYRect;
        private double myXPrint;
        private double myYPrint;
        private double myXCorrect;
        private double myYCorrect;
        private bool myUseCalibration;
        private Font myFont;
        private string myString;
        /// <summary>
        /// Rebuilt by initPrintStructures at every job start. It holds the page grid, sizes, scale,
        /// rotation, overlap and page range that the drawing methods read.
        /// </summary>
        private PrintStructure myPrintStruct;
        /// <summary>
        /// Source region of the metafile for the next DrawImage, in hundredths of an inch. Fit and
        /// single-page layouts set it to the whole image once, while tiled layouts overwrite it on
        /// every page in getNormalDestPoints or getRotatedDestPoints.
        /// </summary>
        private RectangleF mySrcRect;
        /// <summary>
        /// Set to true after a page event of a job.
        /// </summary>
        private bool myIsPrinting;
        /// <summary>
        /// Zero-based index of the next page to draw within the selected range. It is -1 when no
        /// job is running or after the last page is done.
        /// </summary>
        private int myCurrPage;
        /// <summary>
        /// Attributes passed to DrawImage; they carry the inversion matrix when Inverse is set.
        /// </summary>
        private ImageAttributes myImageAttr;
        /// <summary>
        /// Copied from the BeginPrint arguments so that the page-count and page-mapping methods can
        /// treat previews differently from real output.
        /// </summary>
        private PrintAction myPrintAction;

        #endregion // Fields

        #region Construction and Destruction

        /// <summary>
        /// Initializes and returns a new instance of the ViewPrintDocument class.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ViewPrintDocument()
            : base()
        {
            SizeF aCalibRect;

            // The rest of this class multiplies margins by 0.1 to add them to PaperSize values in
            // hundredths of an inch, and divides them by 1000 to get inches for text. So 500 here
            // counts as half an inch on each side.
            this.DefaultPageSettings.Margins = new Margins(500,500,500,500);
            this.myMFile      = null;
            this.myMode       = Mode.Metafile;
            this.myInverse    = false;
            this.myIsPrinting = false;
            this.myAutoRotate = false;
            this.myScalingCoef = 1.0f;
            this.myMirrorY    = false;
            this.myBackgroundColor = Color.White;

            this.myEnableColors = true;
            this.myUsePath          = false;
            this.myScaling = ScalingType.Fit;
            this.myNbPages = PagesType.OnePage;
            this.myOverlap = 0.0f;

            // The calibration rectangle and its printed size both start from the rectangle derived
            // from the default page settings, and both correction factors start at 1, so
            // calibration changes nothing until it is set.
            aCalibRect = Tool.InitCalibrationRect(this.DefaultPageSettings);
            this.myXRect = aCalibRect.Width;
            this.myYRect = aCalibRect.Height;
            this.myXPrint = aCalibRect.Width;
            this.myYPrint = aCalibRect.Height;
            this.myXCorrect = 1.0d;
            this.myYCorrect = 1.0d;
            this.myUseCalibration = false;

            this.mySrcRect = RectangleF.Empty;

            // -1 marks that no print job is running.
            this.myCurrPage = -1;
            this.myImageAttr = null;
            this.myPrintAction = PrintAction.PrintToPrinter;
        }
        #endregion // Construction and Destruction

        #region Printdocument properties

        /// <summary>
        /// Gets or sets the print mode for printing.
        /// </summary>
        /// <seealso cref="ViewPrintDocument.Mode"/>
        public ViewPrintDocument.Mode PrintMode
        {
            // Checked by OnBeginPrint to decide whether page structures are built, and by each
            // page event to pick the drawing path.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return this.myMode; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set   { this.myMode = value; }
        }

        /// <summary>
        /// Gets a value indicating whether the d document is printed.
        /// </summary>
        public bool IsPrinting
        {
            // Becomes true on the first page event.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return this.myIsPrinting; }
        }

        /// <summary>
        /// Gets or sets whether the colors are printed or not.
        /// </summary>
        public bool EnableColors
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return this.myEnableColors; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { this.myEnableColors = value; }
        }

        /// <summary>
        /// Gets or sets the background color (wie can print on a white or black background).
        /// </summary>
        public Color BackgroundColor
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return this.myBackgroundColor; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { this.myBackgroundColor = value; }
        }

        /// <summary>
        /// Gets or set the inverse state. 
        /// Inverse means the printing of the model using a black background 
        /// and whithe layers (for artwork format).
        /// </summary>
        public bool Inverse
        {
            // Applied when the job starts, through a colour matrix built in
            // initImagePrintStructure; it affects metafile output only.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return this.myInverse; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { this.myInverse = value; }
        }

        /// <summary>
        /// Gets or sets if the model is automatically rotated.
        /// </summary>
        public bool AutoRotate
        {
            // When set, the image is turned a quarter turn if its orientation differs from that of
            // the printable area.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return this.myAutoRotate; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { this.myAutoRotate = value; }
        }

        /// <summary>
        /// Gets or sets if the model is mirrored in y direction before beginning printing.
        /// </summary>
        public bool MirrorY
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return this.myMirrorY; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { this.myMirrorY = value; }
        }

        /// <summary>
        /// Gets or sets if a PDF file is to print by path han by image.
        /// </summary>
        public bool UsePath
        {
            // When set, StringToPrint is written at the printable corner after the image is drawn,
            // with the clip removed.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return this.myUsePath; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { this.myUsePath = value; }
        }
        
        /// <summary>
        /// Gets or sets the scaling type. 
        /// </summary>
        /// <seealso cref="ScalingType"/>
        public ScalingType ScalingType
        {
            // Fit prints the whole image on one page. OriSize and Manual size the image from
            // ModelSize and may spread it over a grid of pages.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get   { return this.myScaling; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set   { this.myScaling = value; }
        }

        /// <summary>
        /// Gets or sets the newScalingCoef.
        /// Coeficient which will be used inside the draw methods.
        /// </summary>
        public float ScalingCoef
        {           
            // Read only by the Manual scaling, and only when greater than zero; it multiplies the
            // model size before the page grid is worked out.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return this.myScalingCoef; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { this.myScalingCoef = value; }
        }

        /// <summary>
        /// Gets or sets the pages type
        /// </summary>
        /// <seealso cref="PagesType"/>
        public PagesType PagesType
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get   { return this.myNbPages; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set   { this.myNbPages = value; }
        }

        /// <summary>
        /// Gets or sets the overlap (between two pages, if they are more than one)
        /// </summary>
        public float Overlap
        {
            // Total overlap between neighbouring tiles in millimetres. initImagePrintStructure
            // halves it, converts it to hundredths of an inch, and ignores it when PagesType is
            // OnePage.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return this.myOverlap; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { this.myOverlap = value; }
        }

        /// <summary>
        /// Gets or sets the filename.
        /// </summary>
        public string FileToPrint
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return this.myFName; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                // An empty string clears the file: the loaded metafile is disposed, and a full
                // collection with pending finalizers is forced before returning. DocumentName is
                // left as it was.
                if (value == "")
                {
                    this.myFName = value;

                    if (this.myMFile != null)
                    {
                        this.myMFile.Dispose();
                        this.myMFile = null;
                        GC.Collect();
                        GC.WaitForPendingFinalizers();
                    }
                    return;
                }

                // Any other value, including null, must name an existing file, or an exception is
                // thrown and nothing changes. The metafile itself is not opened here; OnBeginPrint
                // loads it.
                if (File.Exists(value))
                {
                    this.myFName = value;
                }
                else throw new Exception("Can't find given file.");

                this.DocumentName = value;
            }
        }

        /// <summary>
        /// Gets or sets the string to print.
        /// </summary>
        public string StringToPrint
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return this.myString; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { this.myString = value; }
        }

        /// <summary>
        /// Gets or sets the rectangle width to print.
        /// </summary>
        public double XRect
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return this.myXRect; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { this.myXRect = value; }
        }

        /// <summary>
        /// Gets or sets the rectangle height to print.
        /// </summary>
        public double YRect
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return this.myYRect; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { this.myYRect = value; }
        }

        /// <summary>
        /// Gets or sets the X value of the printed rectangle for calibration.
        /// </summary>
        public double XPrint
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return this.myXPrint; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { this.myXPrint = value; }
        }

        /// <summary>
        /// Gets or sets the Y value of the printed rectangle for calibration.
        /// </summary>
        public double YPrint
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return this.myYPrint; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { this.myYPrint = value; }
        }

        /// <summary>
        /// Gets or sets the correction coefficient on X for calibration.
        /// </summary>
        public double XCorrect
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return this.myXCorrect; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { this.myXCorrect = value; }
        }

        /// <summary>
        /// Gets or sets the correction coefficient on Y for calibration.
        /// </summary>
        public double YCorrect
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return this.myYCorrect; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { this.myYCorrect = value; }
        }

        /// <summary>
        /// Gets or sets if one use a calibration.
        /// </summary>
        public bool UseCalibration
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return this.myUseCalibration; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { this.myUseCalibration = value; }
        }


        /// <summary>
        /// Gets or sets whether the default page is printed in landscape orientation.
        /// </summary>
        public bool IsLandscape 
        {
            // Swaps paper width and height when initImagePrintStructure computes the printable
            // size.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return this.DefaultPageSettings.Landscape; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { this.DefaultPageSettings.Landscape = value; }
        }

        /// <summary>
        /// Gets or sets the font of the string printed on the calibration rectangle.
        /// </summary>
        public Font Font
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get 
            {
                // Created on first read and then kept; Dispose releases it.
                if (this.myFont == null) this.myFont = new Font("Arial", 10);
                return this.myFont;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { this.myFont = value; }
        }

        /// <summary>
        /// Gets or set the model size in millimeters.
        /// </summary>
        public SizeF ModelSize
        {
            // Width and height in millimetres. OriSize and Manual scalings multiply them by 100
            // and convert from hundredths of a millimetre to display units.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.myModelSize;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.myModelSize = value;
            }
        }
        #endregion // Printdocument properties

        #region Printdocument overrided methods
        /// <summary>
        /// Disposes the ViewPrintDocument instance.
        /// </summary>
        /// <param name="disposing">Determines whether managed resources should be disposed</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            // Releases the metafile and the font and clears the file name and text before the base
            // class releases its own resources.
            if (this.myMFile != null)
                this.myMFile.Dispose();
            this.myFName = "";
            if (this.myFont != null)
                this.myFont.Dispose();
            this.myString = "";

            base.Dispose(disposing);
        }

        /// <summary>
        /// Raise the BeginPrint event.
        /// </summary>
        /// <param name="e">event argument</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void OnBeginPrint(PrintEventArgs e)
        {
            // The metafile is reopened from disk for every job. If loading fails the field stays
            // null, initImagePrintStructure then returns false, and the job is cancelled.
            if (this.myMode == Mode.Metafile && !string.IsNullOrEmpty(this.myFName))
            {
                if (this.myMFile != null)
                    this.myMFile.Dispose();
                try
                {
                    this.myMFile = new Metafile(this.myFName);
                }
                catch (Exception)
                {
                    this.myMFile = null;
                }
            }

            // Stored before the structures are built, because initPrintStructures and the
            // page-count methods read it to ignore the page range in previews.
            this.myPrintAction = e.PrintAction;

            //Mode of printing
            if (this.myMode == Mode.Metafile
                || this.myMode == Mode.Text)
            {
                // Calibration mode skips the structures entirely; printCalibrationRect draws its
                // one page and does not set HasMorePages.
                this.myCurrPage = 0;

                // Cancelling here stops the job before any page event when there is no metafile,
                // when the image has a zero dimension, or when there is no text list.
                if (!initPrintStructures())
                    e.Cancel = true;
            }

            base.OnBeginPrint(e);
        }

        /// <summary>
        /// Raise the EndPrint event.
        /// </summary>
        /// <param name="e">event argument</param>
        /// <seealso cref="System.Drawing.Printing.PrintDocument.EndPrint"/>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void OnEndPrint(PrintEventArgs e)
        {
            // Returns the page cursor to its idle value.
            this.myCurrPage = -1;
            base.OnEndPrint(e);
        }

        /// <summary>
        /// Raise the PrintPage event.
        /// </summary>
        /// <param name="e">event argument</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            // For a preview action nothing is drawn here, and HasMorePages is false, so only one
            // page event occurs.
            if (this.myPrintAction == PrintAction.PrintToPreview)
            {
                e.HasMorePages = false;
            }
            else if (this.myMode == Mode.Metafile || this.myMode == Mode.Text)
            {
                // Draws the page at myCurrPage, then advances the cursor and sets HasMorePages.
                printImageOrText(e);
            }
            else if (this.myMode == Mode.Calibration)
            {
                printCalibrationRect(e);
            }

            this.myIsPrinting = true;
            base.OnPrintPage(e);
        }

        /// <summary>
        /// Cirrect the harware margins, regarding to the correct
        /// </summary>
        /// <param name="thePnts">Points describing the destinationen in pixels</param>
        /// <param name="theGraphics">Graphics object with source of printing</param>
        /// <param name="thePS">Printsettings</param>
        /// <returns>The corrected destination</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private PointF[] correctHardMargins(PointF[] thePnts, Graphics theGraphics, PageSettings thePS)
        {
            PointF[] aPnts;
            float aX, aY;
            int i, aCount;

            // Empty input is returned as it is.
            if (thePnts.GetLength(0) == 0)
                return thePnts;

            aPnts = new PointF[thePnts.GetLength(0)];

            // HardMargin is in hundredths of an inch, so dividing by 100 and multiplying by the
            // DPI gives device pixels; at 600 DPI a hard margin of 25 becomes 150 pixels.
            aX = thePS.HardMarginX / 100f * theGraphics.DpiX;
            aY = thePS.HardMarginY / 100f * theGraphics.DpiY;

            aCount = thePnts.GetLength(0);
            for (i = 0; i < aCount; i++)
            {
                // Points are measured from the paper edge, and subtracting the hard margin places
                // them on a Graphics whose origin is at the printable corner. A new array is
                // returned and the input is not changed.
                aPnts[i] = new PointF(thePnts[i].X - aX,
                                      thePnts[i].Y - aY);
            }

            return aPnts;
        }

        /// <summary>
        /// Calculates the next page according to the printing structure.
        /// </summary>
        /// <param name="theCurrPage">Current page</param>
        /// <returns>Next page or -1 if there isn't more</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private int getNextPage(int theCurrPage)
        {
            int aCount;

            // Uses the limited count, so the job stops at MaximalPagesToPrint. With a count of 3
            // the cursor goes 0, 1, 2 and then -1; a count of 0 ends at once.
            aCount = this.GetLimitedPagesCount();
            if (theCurrPage + 1 >= aCount || aCount == 0) return -1;
            else return ++theCurrPage;
        }

        /// <summary>
        /// Return the pages count, could be also depending on printing properties.
        /// </summary>
        /// <returns>pagescount</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int GetAllPagesCount()
        {
            int aCount, aFrom, aTo;

            // Text pages form a single column counted by NbPages.Height, while image pages form a
            // grid of Width columns by Height rows.
            if (this.myMode == Mode.Text)
            {
                aCount = this.myPrintStruct.NbPages.Height;
            }
            else
            {
                aCount = this.myPrintStruct.NbPages.Width * this.myPrintStruct.NbPages.Height;

                // A side pinned to int.MaxValue, or a product that came out negative, is reported
                // as int.MaxValue.
                if (this.myPrintStruct.NbPages.Width == Int32.MaxValue ||
                    this.myPrintStruct.NbPages.Height == Int32.MaxValue ||
                    aCount < 0)
                    aCount = Int32.MaxValue;
            }

            // For real output a chosen page range replaces the grid count: pages 2 to 4 give 3.
            // Equal bounds give 1 page, or 0 when both bounds are 0. Previews ignore the range.
            if (this.myPrintStruct.PageRange == System.Drawing.Printing.PrintRange.SomePages
                && this.myPrintAction != PrintAction.PrintToPreview)
            {
                aFrom = this.myPrintStruct.FromPage;
                aTo   = this.myPrintStruct.ToPage;

                if (aTo != aFrom)
                    aCount = aTo - aFrom + 1;
                else if (aFrom != 0)
                    aCount = 1;
                else 
                    aCount = 0;
            }

            return aCount;
        }

        /// <summary>
        /// Return the pages count, could be also depending on printing
        /// properties.
        /// </summary>
        /// <returns>pagescount</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int GetLimitedPagesCount()
        {
            // MaximalPagesToPrint caps the result. It is a plain int field that starts at 0, and
            // with 0 the count is 0, so getNextPage returns -1 and drawImageByPageIndex returns
            // false.
            int aCount = this.GetAllPagesCount();

            // return only a limited number of pages
            if (aCount > this.MaximalPagesToPrint)
                aCount = this.MaximalPagesToPrint;

            return aCount;
        }

        /// <summary>
        /// Initialize the printing structures. (Size and position or text page's structure).
        /// </summary>
        /// <returns>true if everything goes well, false else</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool initPrintStructures()
        {
            bool aRet;
            PrinterSettings aPS;

            aRet = false;

            // A fresh structure is built for each job, so values from an earlier job or mode do
            // not carry over.
            this.myPrintStruct = new PrintStructure();
            this.myCurrPage = -1;

            if (this.myMode == Mode.Metafile)
                aRet = initImagePrintStructure();
            else if (this.myMode == Mode.Text)
                aRet = this.initTextPrintStructure();

            // On failure the cursor stays at -1 and the page range is not read.
            if (!aRet)
                return aRet;

            aPS = this.PrinterSettings;
            // The range bounds are copied only for real output with SomePages. correctMinMaxPage
            // then clamps them to the page count just computed, which is why the range is read
            // after the layout.
            this.myPrintStruct.PageRange = aPS.PrintRange;

            if (this.myPrintStruct.PageRange == PrintRange.SomePages
                && this.myPrintAction != PrintAction.PrintToPreview)
            {
                this.myPrintStruct.FromPage  = aPS.FromPage;
                this.myPrintStruct.ToPage    = aPS.ToPage;
                correctMinMaxPage();
            }

            this.myCurrPage = 0;
            
            return aRet;
        }

        /// <summary>
        /// Initialize an image print structure.
        /// </summary>
        /// <returns>true if everything goes well, false else</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool initImagePrintStructure()
        {
            PageSettings aPS;
            bool aLandscape, aRotated, aFits;
            PaperSize aPaperSize;
            float aOverlap, aSrcWidth, aSrcHeight, aMinScale;

            SizeF aSrcSize, aPrintSize, aScale, aModelSize;
            Size aWH;
            Margins aMargins;
            ColorMatrix       aClrMat;

            // Resets the per-job outputs so that a failed setup leaves no stale source rectangle
            // or attributes.
            this.mySrcRect   = RectangleF.Empty;
            this.myImageAttr = null;

            if (this.myMFile == null)
                return false;

            aSrcSize = default(System.Drawing.SizeF);
            // The metafile size is read as hundredths of a millimetre and turned into display
            // units (hundredths of an inch), the unit used for all the layout below.
            aSrcSize.Width  = (float)PrinterUnitConvert.Convert(this.myMFile.PhysicalDimension.Width,
                                                                PrinterUnit.HundredthsOfAMillimeter, PrinterUnit.Display);
            aSrcSize.Height = (float)PrinterUnitConvert.Convert(this.myMFile.PhysicalDimension.Height,
                                                                PrinterUnit.HundredthsOfAMillimeter, PrinterUnit.Display);

            // A zero side would make the scale a division by zero, so the job is refused.
            if (aSrcSize.Width == 0) return false;
            if (aSrcSize.Height == 0) return false;

            aPS = this.DefaultPageSettings;

            aLandscape = aPS.Landscape;
            aPaperSize = aPS.PaperSize;
            aMargins   = aPS.Margins;

            // The printable size is the paper size in hundredths of an inch less the margins
            // scaled by 0.1, and in landscape the paper width and height swap. For example, Letter
            // portrait at 850 x 1100 with 500 margins gives 750 x 1000.
            if (aLandscape)
            {
                aPrintSize = new SizeF(aPaperSize.Height - 0.1f * aMargins.Left - 0.1f * aMargins.Right,
                                       aPaperSize.Width  - 0.1f * aMargins.Top - 0.1f * aMargins.Bottom);
            }
            else
            {
                aPrintSize = new SizeF(aPaperSize.Width  - 0.1f * aMargins.Left - 0.1f * aMargins.Right,
                                       aPaperSize.Height - 0.1f * aMargins.Top - 0.1f * aMargins.Bottom);
            }

            aSrcWidth  = aSrcSize.Width;
            aSrcHeight = aSrcSize.Height;
            aRotated   = false;

            // With AutoRotate, the image is turned a quarter turn when its long side and the
            // page's long side point different ways. aSrcWidth and aSrcHeight then hold the
            // swapped sizes, while aSrcSize keeps the original ones.
            if (this.myAutoRotate)
            {
                if ((aSrcSize.Width > aSrcSize.Height && aPrintSize.Width < aPrintSize.Height)
                    || (aSrcSize.Width < aSrcSize.Height && aPrintSize.Width > aPrintSize.Height))
                {
                    aRotated   = true;
                    aSrcWidth  = aSrcSize.Height;
                    aSrcHeight = aSrcSize.Width;
                }
            }

            aScale = default(System.Drawing.SizeF);

            // Fit uses the smaller of the two ratios, so the whole image fits on one page with its
            // aspect ratio kept. A 1500 x 1000 image on a 750 x 1000 page gives ratios 0.5 and 1,
            // so the scale is 0.5.
            if (this.myScaling == ScalingType.Fit)
            {
                aScale.Width  = aPrintSize.Width / aSrcWidth;
                aScale.Height = aPrintSize.Height / aSrcHeight;
                aMinScale     = Math.Min(aScale.Width, aScale.Height);
                aScale.Width  = aMinScale;
                aScale.Height = aMinScale;

                this.myPrintStruct.NbPages = new Size(1, 1);
                this.mySrcRect = new RectangleF(0, 0, aSrcSize.Width, aSrcSize.Height);
            }
            else if (this.myScaling == ScalingType.OriSize || this.myScaling == ScalingType.Manual)
            {
                // OriSize prints the model at its given millimetre size, and Manual also
                // multiplies it by ScalingCoef. The scale is then the printed size over the image
                // size on each axis, so the two axes may differ.
                aModelSize = default(System.Drawing.SizeF);
                aModelSize.Width  = (float)PrinterUnitConvert.Convert(this.myModelSize.Width * 100f,
                                                                      PrinterUnit.HundredthsOfAMillimeter, PrinterUnit.Display);
                aModelSize.Height = (float)PrinterUnitConvert.Convert(this.myModelSize.Height * 100f,
                                                                      PrinterUnit.HundredthsOfAMillimeter, PrinterUnit.Display);

                if (this.myScaling == ScalingType.Manual && this.myScalingCoef > 0f)
                {
                    aModelSize.Width  *= this.myScalingCoef;
                    aModelSize.Height *= this.myScalingCoef;
                }

                // When rotated, the fit test compares against the page with its axes swapped,
                // since the model's width then runs along the page height.
                if (aRotated)
                    aFits = !(aModelSize.Width > aPrintSize.Height || aModelSize.Height > aPrintSize.Width);
                else
                    aFits = !(aModelSize.Width > aPrintSize.Width || aModelSize.Height > aPrintSize.Height);

                // When rotated, the Height scale comes from model width over image width and the
                // Width scale from model height over image height. This matches
                // calculateFirstDestPoints, where the page-width extent becomes the model height.
                if (aRotated)
                {
                    aScale.Height = aModelSize.Width / aSrcSize.Width;
                    aScale.Width  = aModelSize.Height / aSrcSize.Height;
                }
                else
                {
                    aScale.Width  = aModelSize.Width / aSrcSize.Width;
                    aScale.Height = aModelSize.Height / aSrcSize.Height;
                }

                if (aFits)
                {
                    this.myPrintStruct.NbPages = new Size(1, 1);
                    this.mySrcRect = new RectangleF(0, 0, aSrcSize.Width, aSrcSize.Height);
                }
                else
                {
                    // Half the overlap is used on each shared edge. OnePage drops it; otherwise
                    // millimetres are turned into display units by way of hundredths of a
                    // millimetre.
                    aOverlap = this.myOverlap / 2f;

                    if (this.myNbPages == PagesType.OnePage)
                        aOverlap = 0f;
                    else
                        aOverlap = (float)PrinterUnitConvert.Convert(aOverlap * 100f,
                                                                     PrinterUnit.HundredthsOfAMillimeter, PrinterUnit.Display);

                    aWH = default(Size);
                    // Tiles per axis: each tile shows the page size less both overlaps, and the
                    // two outer overlaps are added back. For example, a scaled width of 2000 on a
                    // 750 page with no overlap gives (int)(2000 / 750) + 1 = 3 columns.
                    aWH.Width  = (int)((aSrcWidth * aScale.Width - 2f * aOverlap) / (aPrintSize.Width - 2f * aOverlap)) + 1;
                    aWH.Height = (int)((aSrcHeight * aScale.Height - 2f * aOverlap) / (aPrintSize.Height - 2f * aOverlap)) + 1;

                    // A negative count, for example from a conversion that overflowed, is pinned
                    // to int.MaxValue, and GetAllPagesCount keeps it as that maximum.
                    if (aWH.Height < 0)
                        aWH.Height = int.MaxValue;

                    if (aWH.Width < 0)
                        aWH.Width = int.MaxValue;

                    this.myPrintStruct.Overlap = aOverlap;
                    this.myPrintStruct.NbPages = aWH;
                }
            }

            // Everything the drawing methods need is now stored, with the sizes in display units.
            myPrintStruct.ImageSize  = aSrcSize;
            myPrintStruct.PrintSize  = aPrintSize;
            myPrintStruct.Scale      = aScale;
            myPrintStruct.Rotated    = aRotated;
            myPrintStruct.Margins    = aMargins;

            myImageAttr = new ImageAttributes();

            // The matrix maps each colour channel c to 1 - c while alpha passes through, so white
            // prints black and black prints white.
            if (this.myInverse)
            {
                aClrMat = new ColorMatrix();
                aClrMat.Matrix00 = -1;
                aClrMat.Matrix11 = -1;
                aClrMat.Matrix22 = -1;
                aClrMat.Matrix40 = 1;
                aClrMat.Matrix41 = 1;
                aClrMat.Matrix42 = 1;
                myImageAttr.SetColorMatrix(aClrMat);
            }

            return true;
        }

        /// <summary>
        /// Initialize a text page structure.
        /// </summary>
        /// <returns>true if everything goes well, false else</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool initTextPrintStructure()
        {
            PageSettings aPS;
            int i;
            Margins aMargins;
            float aAllowed, aHeight;
            RectangleF aPrintableArea;
            IDictionary<int, IList<PrintLine>> aLines;
            Graphics aGraphics;

            // Without a line list the job is cancelled; an empty list still yields one empty page.
            if (this.TextToPrint == null)
            {
                return false;
            }

            aPS = this.DefaultPageSettings;

            aMargins = aPS.Margins;

            // Line heights are measured on the printer's measurement graphics, so the page split
            // follows the printer rather than the screen.
            aGraphics = aPS.PrinterSettings.CreateMeasurementGraphics();

            aPrintableArea = aPS.PrintableArea;
            // The usable height is the printable area less the top and bottom margins, with the
            // margins scaled to hundredths of an inch.
            aAllowed = aPrintableArea.Height - 0.1f * aMargins.Top - 0.1f * aMargins.Bottom;
            aHeight = 0;

            i = 0;
            aLines = new Dictionary<int, IList<PrintLine>>();
            aLines.Add(i, new List<PrintLine>());

            // Lines fill a page until the running height passes aAllowed. The line that passes it
            // opens the next page and becomes its first line, and the running height restarts at
            // zero.
            foreach (PrintLine aPrintLine in this.TextToPrint)
            {
                aHeight += aPrintLine.Font.GetHeight(aGraphics);

                if (aHeight > aAllowed)
                {
                    ++i;
                    aHeight = 0;
                    aLines.Add(i, new List<PrintLine>());
                }

                aLines[i].Add(aPrintLine);
            }

            this.myPrintStruct.TextToPage = aLines;
            // Both sides hold the page count; the text code reads only Height.
            this.myPrintStruct.NbPages    = new Size(i + 1, i + 1);
            this.myPrintStruct.Margins    = aMargins;

            return true;
        }

        /// <summary>
        /// This method corrects min and max page
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void correctMinMaxPage()
        {
            int aCount;

            // Uses the same count rule as GetAllPagesCount, but without the int.MaxValue pinning.
            if (this.myMode == Mode.Text)
                aCount = myPrintStruct.NbPages.Height;
            else
                aCount = myPrintStruct.NbPages.Width * myPrintStruct.NbPages.Height;

            // A range past the last page is cut back: 3 to 9 on 4 pages becomes 3 to 4. A single
            // page past the end, such as 7 to 7, becomes 4 to 4.
            if (myPrintStruct.ToPage > aCount)
            {
                if (myPrintStruct.FromPage == myPrintStruct.ToPage)
                    myPrintStruct.FromPage = aCount;

                myPrintStruct.ToPage = aCount;
            }

            // A range starting at 0 is moved to start at 1, because the mapping methods treat
            // FromPage as 1-based.
            if (myPrintStruct.FromPage == 0 && myPrintStruct.ToPage > myPrintStruct.FromPage)
            {
                myPrintStruct.FromPage++;
            }
        }

        /// <summary>
        /// This method print depending on the myCurrPage variable.
        /// </summary>
        /// <param name="e">event argument</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void printImageOrText(PrintPageEventArgs e)
        {
            bool aPrinted;

            // Draws at the current cursor; a failed draw or a cursor of -1 cancels the rest of the
            // job.
            aPrinted = this.DrawPageByIndex(e.Graphics, this.myCurrPage);

            if (!aPrinted || this.myCurrPage == -1)
            {
               e.Cancel = true;
               return;
            }

            // HasMorePages stays true while getNextPage still yields a page, so the framework
            // raises another PrintPage event.
            this.myCurrPage = this.getNextPage(this.myCurrPage);

            e.HasMorePages = myCurrPage != -1;
        }

        /// <summary>
        /// Draw the document with the indicated index (also 0 based)
        /// </summary>
        /// <param name="theGraphics">The Graphics object</param>
        /// <param name="thePageIndex">Page index for detecting</param>
        /// <returns>true if done, false otherwise</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool DrawPageByIndex(Graphics theGraphics, int thePageIndex)
        {
            // Public, so callers can draw a page onto any Graphics. Calibration mode returns false
            // here, because its rectangle is drawn only by printCalibrationRect.
            if (this.myMode == Mode.Metafile)
                return this.drawImageByPageIndex(theGraphics, thePageIndex);

            if (this.myMode == Mode.Text)
                return this.drawTextByPageIndex(theGraphics, thePageIndex);

            return false;
        }

        /// <summary>
        /// Draw an image, depending on a page number.
        /// </summary>
        /// <param name="theGraphics">printer graphics</param>
        /// <param name="thePageIndex">page number</param>
        /// <returns>true is everything goes well, false else </returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool drawImageByPageIndex(Graphics theGraphics, int thePageIndex)
        {
            PageSettings aPS;
            int aRow, aCol;
            PointF[] aPnts;
            PointF[] aPagePnts;
            RectangleF aPartOfImage;
            PointF[] aDestPoints;
            String aString;
            RectangleF aPrintableArea;
            Brush aBrush;

            if (this.myMFile == null)
                return false;

            if (this.GetLimitedPagesCount() == 0) return false;

            aPS = this.DefaultPageSettings;

            // Everything below is computed in device pixels.
            theGraphics.PageUnit = GraphicsUnit.Pixel;

            // The page index becomes a tile row and column; -1 means the page lies outside the
            // chosen range.
            this.getRowColumnNumber(thePageIndex, out aRow, out aCol);
            if (aRow == -1) return false;
            if (aCol == -1) return false;

            // Order matters: getDestinationPoints also sets mySrcRect for tiled layouts, so the
            // source rectangle is converted only after that call. Calibration is applied in
            // hundredths of an inch, before the points and the rectangle are turned into pixels.
            aDestPoints = this.getDestinationPoints(aRow, aCol);
            aDestPoints = this.correctCalibration(aDestPoints);

            aPartOfImage = convertToPixels(this.mySrcRect);
            aDestPoints = convertToPixels(aDestPoints, theGraphics);

            // Three corners (top-left, top-right, bottom-left) of the printable box inside the
            // margins, used for the clip and the background fill.
            aPagePnts = new PointF[3];
            aPagePnts[0] = new PointF(myPrintStruct.Margins.Left * 0.1f,
                                      myPrintStruct.Margins.Top * 0.1f);
            aPagePnts[1] = new PointF(myPrintStruct.Margins.Left * 0.1f + myPrintStruct.PrintSize.Width,
                                      myPrintStruct.Margins.Top * 0.1f);
            aPagePnts[2] = new PointF(myPrintStruct.Margins.Left * 0.1f,
                                      myPrintStruct.Margins.Top * 0.1f + myPrintStruct.PrintSize.Height);

            aPnts = convertToPixels(aPagePnts, theGraphics);
            // The clip is set first, then the same corners are shifted by the hard margin for the
            // fill; setClipRegion shifts its own copy.
            this.setClipRegion(aPnts, theGraphics, aPS);
            aPnts = this.correctHardMargins(aPnts, theGraphics, aPS);

            // The background is painted with BackgroundColor inside the clip before the image is
            // drawn.
            aBrush = new SolidBrush(this.myBackgroundColor);
            try
            {
                RectangleF aRect = new RectangleF(aPnts[0].X, aPnts[0].Y, aPnts[1].X, aPnts[2].Y);
                theGraphics.FillRectangle(aBrush, aRect);
            }
            finally
            {
                if (aBrush != null)
                    aBrush.Dispose();
            }

            // DrawImage with three points maps the source's top-left, top-right and bottom-left
            // corners onto them, and myImageAttr adds the inversion when it is set.
            aDestPoints = this.correctHardMargins(aDestPoints, theGraphics, aPS);
            theGraphics.DrawImage(this.myMFile, aDestPoints, aPartOfImage, GraphicsUnit.Pixel, this.myImageAttr);

            // Nothing more is drawn unless UsePath is set, or calibration is on with a factor that
            // differs from 1 by more than 1e-7.
            if (!this.myUsePath
                && (!this.myUseCalibration
                    || !(Math.Abs(this.myXCorrect - 1.0d) > 0.0000001d || Math.Abs(this.myYCorrect - 1.0d) > 0.0000001d)))
                return true;

            // The clip is removed so the caption can sit outside the image box.
            theGraphics.ResetClip();

            if (this.myUsePath && this.myString != null)
                aString = this.myString + Environment.NewLine;
            else
                aString = string.Empty;

            aPrintableArea = Tool.PrintableArea(aPS);

            // With calibration on, the translated disclaimer is appended after StringToPrint (when
            // UsePath is set), and the caption is drawn in black with Font at the printable
            // corner.
            if(this.myUseCalibration)
                aString = aString + TranslationController.tr("Print.disclaimer", this);

            theGraphics.DrawString(aString, this.Font, Brushes.Black, aPrintableArea.Location);
            return true;
        }

        /// <summary>
        /// Draw a text by index.
        /// </summary>
        /// <param name="theGraphics">the graphics object</param>
        /// <param name="thePageIndex">the index of the page</param>
        /// <returns>true if the page is not empty and if everything goes well, false else </returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool drawTextByPageIndex(Graphics theGraphics, int thePageIndex)
        {
            float aX, aY, aUnitX;
            bool aRet;
            IList<PrintLine> aStringCollection;

            aRet = false;

            theGraphics.PageUnit = GraphicsUnit.Pixel;

            // Margins are divided by 1000 to get inches and multiplied by the DPI to get pixels,
            // while indents count in 96-per-inch units. At 600 DPI a 500 margin is 300 pixels, and
            // an indent of 10 adds 62.5 pixels.
            aX = myPrintStruct.Margins.Left / 1000f * theGraphics.DpiX;
            aY = myPrintStruct.Margins.Top / 1000f * theGraphics.DpiY;
            aUnitX = theGraphics.DpiX / 96f;

            // For a page range, the local index is shifted to an absolute zero-based page:
            // FromPage 3 with index 0 gives page 2.
            if (this.myPrintStruct.PageRange == System.Drawing.Printing.PrintRange.SomePages
                && this.myPrintAction != PrintAction.PrintToPreview)
                thePageIndex = this.myPrintStruct.FromPage + thePageIndex - 1;

            // An index outside the split pages returns false, which cancels the job.
            if (thePageIndex < 0 || thePageIndex >= this.myPrintStruct.NbPages.Height)
                return aRet;

            aStringCollection = this.myPrintStruct.TextToPage[thePageIndex];

            // Lines are drawn from the top down, each one moved down by its font's height on this
            // Graphics.
            foreach (PrintLine aPrintString in aStringCollection)
            {
                theGraphics.DrawString(aPrintString.Text, aPrintString.Font, Brushes.Black, aX + aPrintString.Indent*aUnitX, aY);

                aY += aPrintString.Font.GetHeight(theGraphics);
            }

            aRet = true;

            return aRet;
        }

            
        /// <summary>
        /// Get the row number and the column number for a display page index
        /// </summary>
        /// <param name="thePageIndex">the page depending on the screen</param>
        /// <param name="theRow">the row corresponding</param>
        /// <param name="theColumn">the column corresponding</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void getRowColumnNumber(int thePageIndex, out int theRow, out int theColumn)
        {
            int aCount, aFrom, aTo;

            // Both outputs start at -1, so every early return reports an invalid page.
            theRow = theColumn = -1;

            aCount = myPrintStruct.NbPages.Width * myPrintStruct.NbPages.Height;

            if (aCount == 0)
                return;

            if(myPrintStruct.PageRange == System.Drawing.Printing.PrintRange.SomePages
                && this.myPrintAction != PrintAction.PrintToPreview)
            {
                aFrom  = myPrintStruct.FromPage;
                aTo    = myPrintStruct.ToPage;

                // FromPage is 1-based, so adding the local index gives an absolute zero-based
                // index, which is then compared directly against ToPage.
                thePageIndex = aFrom + thePageIndex - 1;

                if (thePageIndex > aTo)
                    return;
            }

            // Pages run row by row: with 3 columns, index 4 gives row 1, column 1.
            theRow    = thePageIndex / myPrintStruct.NbPages.Width;
            theColumn = thePageIndex % myPrintStruct.NbPages.Width;
        }

        /// <summary>
        /// Get the destinationspoints to which print the image.
        /// </summary>
        /// <param name="theRow">the row to print</param>
        /// <param name="theColumn">the column to print</param>
        /// <returns>array of points describing the rect to print the image on</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private PointF[] getDestinationPoints(int theRow, int theColumn)
        {
            PointF[] aDestPoints;
            int     aRows, aColumns;
            SizeF   aPrintSize, aComputedPrintArea;
            bool    aRotated;
            RectangleF aPart;

            aDestPoints = new PointF[3];

            // Fit and single-tile layouts draw the whole image once, centred.
            if (this.myScaling == ScalingType.Fit)
                return this.calculateFirstDestPoints();

            aRows    = this.myPrintStruct.NbPages.Height;
            aColumns = this.myPrintStruct.NbPages.Width;

            if (aRows * aColumns == 1)
                return this.calculateFirstDestPoints();

            aPrintSize = myPrintStruct.PrintSize;
            aRotated   = this.myPrintStruct.Rotated;

            aComputedPrintArea = default(System.Drawing.SizeF);
            // The total area that all tiles cover together: each tile shows the page less both
            // overlaps, and the outer edges add them back. For example, 3 columns of 750 with no
            // overlap give 2250.
            aComputedPrintArea.Width  = aColumns * (aPrintSize.Width  - 2 * this.myPrintStruct.Overlap) + 2 * this.myPrintStruct.Overlap;
            aComputedPrintArea.Height = aRows    * (aPrintSize.Height - 2 * this.myPrintStruct.Overlap) + 2 * this.myPrintStruct.Overlap;

            // PrintSize is swapped for the total area only for calculateFirstDestPoints, so the
            // image is centred across all tiles. It is restored before getPartOfImage, which needs
            // the single page size. A 2000-wide image in 2250 makes the first tile's image start
            // 125 in from the margin.
            myPrintStruct.PrintSize = aComputedPrintArea;
            aDestPoints = this.calculateFirstDestPoints();
            myPrintStruct.PrintSize = aPrintSize;

            aPart = this.getPartOfImage(theRow, theColumn);

            // Only the top-left point of the centred layout is passed on; the tile methods build
            // the other two points.
            if (aRotated)
                return this.getRotatedDestPoints(aDestPoints[0], aPart, theRow, theColumn);

            return this.getNormalDestPoints(aDestPoints[0], aPart, theRow, theColumn);
        }

        /// <summary>
        /// Calculates the first destination points.
        /// </summary>
        /// <returns>array of points describing the rect to print the image on</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private PointF[] calculateFirstDestPoints()
        {
            float aDX, aDY;
            SizeF aSize, aImageSize, aScale;
            Margins aMargins;
            PointF[] aDestPoints;

            aImageSize = myPrintStruct.ImageSize;
            aSize      = myPrintStruct.PrintSize;
            aMargins   = myPrintStruct.Margins;
            aScale     = myPrintStruct.Scale;

            if (myPrintStruct.Rotated)
            {
                // When rotated, the image's sides are swapped so the offsets compare the page with
                // the turned image.
                aImageSize = new SizeF(aImageSize.Height, aImageSize.Width);
            }

            // aDX and aDY centre the scaled image, and Abs keeps the offset positive even when the
            // image is larger than the area.
            aDX = Math.Abs(aSize.Width - aScale.Width * aImageSize.Width) / 2f;
            aDY = Math.Abs(aSize.Height - aScale.Height * aImageSize.Height) / 2f;

            aDestPoints = new PointF[3];

            // Rotated points put the image's top-left at the top-right of its box, its top-right
            // below that, and its bottom-left at the box's top-left, which turns the image a
            // quarter turn clockwise.
            if (myPrintStruct.Rotated)
            {
                aDestPoints[0] = new PointF(0.1f * aMargins.Left + aImageSize.Width * aScale.Width + aDX, 0.1f * aMargins.Top + aDY);
                aDestPoints[1] = new PointF(aDestPoints[0].X, aDestPoints[0].Y + aImageSize.Height * aScale.Height);
                aDestPoints[2] = new PointF(aDestPoints[0].X - aImageSize.Width * aScale.Width, aDestPoints[0].Y);
            }
            else
            {
                // Unrotated points are the top-left, top-right and bottom-left of the scaled
                // image, offset by the margin and the centring.
                aDestPoints[0] = new PointF(0.1f * aMargins.Left + aDX, 0.1f * aMargins.Top + aDY);
                aDestPoints[1] = new PointF(aDestPoints[0].X + aImageSize.Width * aScale.Width, aDestPoints[0].Y);
                aDestPoints[2] = new PointF(aDestPoints[0].X, aDestPoints[0].Y + aImageSize.Height * aScale.Height);
            }
            return aDestPoints;
        }

        /// <summary>
        /// Gets the imagepart to print on the printarea depending on the image scaling.
        /// </summary>
        /// <param name="theRow">the row to print</param>
        /// <param name="theColumn">the column to print</param>
        /// <returns>the image part</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private RectangleF getPartOfImage(int theRow, int theColumn)
        {
            SizeF aPrintSize, aImageSize, aScale;
            RectangleF aPart;
            float aXCorr, aYCorr, aOver, aPartWidth, aPartHeight;

            // Returns fractions of the image between 0 and 1, not display units.
            aPart      = default(System.Drawing.RectangleF);
            aImageSize = default(System.Drawing.SizeF);
            aOver      = myPrintStruct.Overlap;
            aPrintSize = myPrintStruct.PrintSize;
            aScale     = myPrintStruct.Scale;

            if (myPrintStruct.Rotated)
            {
                aImageSize.Width  = myPrintStruct.ImageSize.Height;
                aImageSize.Height = myPrintStruct.ImageSize.Width;
            }
            else
            {
                aImageSize = myPrintStruct.ImageSize;
            }

            // Inner tiles each cover the page width less both overlaps, and what the inner columns
            // leave is split equally between the first and last column. With a scaled width of
            // 2000, a 750 page, 3 columns and no overlap: aXCorr = (2000 - 750) / 2 / 2000 =
            // 0.3125 and aPartWidth = 0.375.
            aXCorr = (aImageSize.Width * aScale.Width - (aPrintSize.Width - 2 * aOver) * (myPrintStruct.NbPages.Width - 2)) / 2;
            aXCorr /= aImageSize.Width * aScale.Width;
            aPartWidth = (aPrintSize.Width - 2 * aOver) / (aImageSize.Width * aScale.Width);

            if (theColumn == 0 || theColumn == myPrintStruct.NbPages.Width - 1)
                aPart.Width = aXCorr;
            else
                aPart.Width = aPartWidth;

            // Continuing the example, the columns start at 0, 0.3125 and 0.6875, with widths
            // 0.3125, 0.375 and 0.3125, so together they cover the whole image.
            if (theColumn == 0)
                aPart.X = 0;
            else
                aPart.X = aPartWidth * (theColumn - 1) + aXCorr;

            // Rows follow the same rule on the vertical axis.
            aYCorr = (aImageSize.Height * aScale.Height - (aPrintSize.Height - 2 * aOver) * (myPrintStruct.NbPages.Height - 2)) / 2;
            aYCorr /= aImageSize.Height * aScale.Height;
            aPartHeight = (aPrintSize.Height - 2 * aOver) / (aImageSize.Height * aScale.Height);

            if (theRow == 0 || theRow == myPrintStruct.NbPages.Height - 1)
                aPart.Height = aYCorr;
            else
                aPart.Height = aPartHeight;

            if (theRow == 0)
                aPart.Y = 0;
            else
                aPart.Y = aPartHeight * (theRow - 1) + aYCorr;

            return aPart;
        }

        /// <summary>
        /// Get the normal destination point
        /// </summary>
        /// <param name="theOriPnt">Origine point of the destination</param>
        /// <param name="thePart">the part of ith egraphics to calculate</param>
        /// <param name="theRow">the row number (0 based)</param>
        /// <param name="theColumn">the column number (0 based)</param>
        /// <returns>the corresponding destination points</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private PointF[] getNormalDestPoints(PointF theOriPnt, RectangleF thePart, int theRow, int theColumn)
        {
            PointF[] aDestPoints;
            Size aSize;
            SizeF aImageSize, aScale;
            float aOverlap;

            aDestPoints = new PointF[3];
            // mySrcRect is rebuilt for this tile, and drawImageByPageIndex reads it once these
            // points are returned.
            mySrcRect = new RectangleF();

            aOverlap = myPrintStruct.Overlap;
            aImageSize = myPrintStruct.ImageSize;
            aScale = myPrintStruct.Scale;
            aSize = myPrintStruct.NbPages;

            // Column 0 keeps the centred start point from the caller, and every other column
            // starts at the left margin. The width is the tile fraction times the scaled image
            // width, so 0.3125 x 2000 = 625 reaches from margin + 125 to margin + 750.
            if (theColumn != 0)
            {
                aDestPoints[0].X = 0.1f * myPrintStruct.Margins.Left;
                aDestPoints[1].X = aDestPoints[0].X + thePart.Width * aImageSize.Width * aScale.Width;
            }
            else
            {
                aDestPoints[0].X = theOriPnt.X;
                aDestPoints[1].X = theOriPnt.X + thePart.Width * aImageSize.Width * aScale.Width;
            }
            aDestPoints[2].X = aDestPoints[0].X;

            // Row 0 keeps the caller's centred top, and other rows start at the top margin.
            if (theRow != 0)
            {
                aDestPoints[0].Y = 0.1f * myPrintStruct.Margins.Top;
                aDestPoints[1].Y = aDestPoints[0].Y;
                aDestPoints[2].Y = aDestPoints[0].Y + thePart.Height * aImageSize.Height * aScale.Height;
            }
            else
            {
                aDestPoints[0].Y = theOriPnt.Y;
                aDestPoints[1].Y = aDestPoints[0].Y;
                aDestPoints[2].Y = theOriPnt.Y + thePart.Height * aImageSize.Height * aScale.Height;
            }

            // The source rectangle is the same fractions of the unscaled image, in display units.
            mySrcRect.X      = thePart.X * aImageSize.Width;
            mySrcRect.Y      = thePart.Y * aImageSize.Height;
            mySrcRect.Width  = thePart.Width * aImageSize.Width;
            mySrcRect.Height = thePart.Height * aImageSize.Height;

            if (aOverlap == 0)
                return aDestPoints;

            // With overlap, edge tiles grow on their inner side only and middle tiles grow on both
            // sides, in the destination and the source alike, so neighbouring tiles repeat a strip
            // of the image. The source X shifts left by the overlap for any tile that has a left
            // neighbour.
            if (theColumn == 0)
            {
                aDestPoints[1].X += aOverlap;
                mySrcRect.Width  += aOverlap;
            }
            else if (theColumn != aSize.Width - 1)
            {
                aDestPoints[1].X += 2 * aOverlap;
                mySrcRect.X      -= aOverlap;
                mySrcRect.Width  += 2 * aOverlap;
            }
            else
            {
                aDestPoints[1].X += aOverlap;
                mySrcRect.X      -= aOverlap;
                mySrcRect.Width  += aOverlap;
            }

            if (theRow == 0)
            {
                aDestPoints[2].Y += aOverlap;
                mySrcRect.Height += aOverlap;
            }
            else if (theRow != aSize.Height - 1)
            {
                aDestPoints[2].Y += 2 * aOverlap;
                mySrcRect.Y      -= aOverlap;
                mySrcRect.Height += 2 * aOverlap;
            }
            else
            {
                aDestPoints[2].Y += aOverlap;
                mySrcRect.Y      -= aOverlap;
                mySrcRect.Height += aOverlap;
            }

            return aDestPoints;
        }

        /// <summary>
        /// Get the rotated destination point
        /// </summary>
        /// <param name="theOriPnt">Origine point of the destination</param>
        /// <param name="thePart">the part of ith egraphics to calculate</param>
        /// <param name="theRow">the row number (0 based)</param>
        /// <param name="theColumn">the column number (0 based)</param>
        /// <returns>the corresponding destination points</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private PointF[] getRotatedDestPoints(PointF theOriPnt, RectangleF thePart, int theRow, int theColumn)
        {
            PointF[] aDestPoints;

            Size aSize;
            SizeF aImageSize, aScale;
            float aOverlap;
            Margins aMargins;

            aDestPoints = new PointF[3];
            // Plays the same role as getNormalDestPoints for a quarter-turned image: it builds the
            // three points and rewrites mySrcRect for this tile.
            mySrcRect   = new RectangleF();
            aOverlap = myPrintStruct.Overlap;
            aImageSize = myPrintStruct.ImageSize;
            aScale = myPrintStruct.Scale;
            aSize = myPrintStruct.NbPages;
            aMargins = myPrintStruct.Margins;

            // Columns other than the last are anchored at the right edge of the print area and
            // grow leftwards, while the last column is anchored at the left margin. The image
            // height, scaled by the Width factor, runs across the page.
            if (theColumn != aSize.Width - 1)
            {
                aDestPoints[0].X = 0.1f * aMargins.Left + myPrintStruct.PrintSize.Width;
                aDestPoints[1].X = aDestPoints[0].X;
                aDestPoints[2].X = aDestPoints[0].X - aImageSize.Height * aScale.Width * thePart.Width;
            }
            else
            {
                aDestPoints[0].X = 0.1f * aMargins.Left + thePart.Width * aImageSize.Height * aScale.Width;
                aDestPoints[1].X = aDestPoints[0].X;
                aDestPoints[2].X = 0.1f * aMargins.Left;
            }

            // Row 0 keeps the caller's centred top, and other rows start at the top margin. The
            // image width, scaled by the Height factor, runs down the page.
            if (theRow != 0)
            {
                aDestPoints[0].Y = 0.1f * aMargins.Top;
                aDestPoints[1].Y = aDestPoints[0].Y + thePart.Height * aImageSize.Width * aScale.Height;
            }
            else
            {
                aDestPoints[0].Y = theOriPnt.Y;
                aDestPoints[1].Y = theOriPnt.Y + thePart.Height * aImageSize.Width * aScale.Height;
            }
            aDestPoints[2].Y = aDestPoints[0].Y;

            // Tile rows select source X, and tile columns select source Y counted from the bottom
            // of the image, because the turned image's bottom edge lies on the page's left.
            mySrcRect.X      = thePart.Y * aImageSize.Width;
            mySrcRect.Y      = aImageSize.Height - thePart.Right * aImageSize.Height;
            mySrcRect.Width  = thePart.Height * aImageSize.Width;
            mySrcRect.Height = thePart.Width * aImageSize.Height;

            if (aOverlap == 0)
                return aDestPoints;

            // Overlap handling follows the normal case: the last column and the first row set
            // their source start to 0 and grow by one overlap, middle tiles grow by two, and the
            // remaining edge tiles grow by one on their inner side.
            if (theColumn == aSize.Width - 1)
            {
                aDestPoints[0].X += aOverlap;
                aDestPoints[1].X += aOverlap;
                mySrcRect.Y       = 0;
                mySrcRect.Height += aOverlap;
            }
            else if (theColumn != 0)
            {
                aDestPoints[2].X -= 2 * aOverlap;
                mySrcRect.Y      -= aOverlap;
                mySrcRect.Height += 2 * aOverlap;
            }
            else
            {
                aDestPoints[2].X -= aOverlap;
                mySrcRect.Y      -= aOverlap;
                mySrcRect.Height += aOverlap;
            }

            if (theRow == 0)
            {
                aDestPoints[1].Y += aOverlap;
                mySrcRect.X       = 0;
                mySrcRect.Width  += aOverlap;
            }
            else if (theRow != aSize.Height - 1)
            {
                aDestPoints[1].Y += 2 * aOverlap;
                mySrcRect.X      -= aOverlap;
                mySrcRect.Width  += 2 * aOverlap;
            }
            else
            {
                aDestPoints[1].Y += aOverlap;
                mySrcRect.X      -= aOverlap;
                mySrcRect.Width  += aOverlap;
            }

            return aDestPoints;
        }
        #endregion // Printdocument overrided methods

        /// <summary>
        /// Set the clip region, to crop the bitmap
        /// depending on the configured margins
        /// </summary>
        /// <param name="thePnts">Points describing the destinationen in pixels</param>
        /// <param name="theGraphics">Graphics object with source of printing</param>
        /// <param name="thePS">Printsettings</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void setClipRegion(PointF[] thePnts, Graphics theGraphics, PageSettings thePS)
        {
            float aStartX, aEndX, aStartY, aEndY;
            PointF[] aPnts;

            // Only a three-point box is handled; any other count leaves the clip unchanged.
            if (thePnts.GetLength(0) == 3)
            {
                // Takes the bounding box of the three points, so the clip works for any corner
                // order.
                aStartX = Math.Min(thePnts[0].X, Math.Min(thePnts[1].X, thePnts[2].X));
                aEndX   = Math.Max(thePnts[0].X, Math.Max(thePnts[1].X, thePnts[2].X));
                aStartY = Math.Min(thePnts[0].Y, Math.Min(thePnts[1].Y, thePnts[2].Y));
                aEndY   = Math.Max(thePnts[0].Y, Math.Max(thePnts[1].Y, thePnts[2].Y));

                aPnts    = new PointF[4];
                aPnts[0] = new PointF(aStartX, aStartY);
                aPnts[1] = new PointF(aEndX, aStartY);
                aPnts[2] = new PointF(aEndX, aEndY);
                aPnts[3] = new PointF(aStartX, aEndY);
                aPnts    = correctHardMargins(aPnts, theGraphics, thePS);
                // After the hard-margin shift, the clip starts one pixel above and to the left of
                // the box, while its right and bottom edges stay where they were, because the size
                // grows by the same 1.
                theGraphics.Clip = new Region(new RectangleF(aPnts[0].X - 1, aPnts[0].Y - 1, aPnts[2].X - aPnts[0].X + 1, aPnts[2].Y - aPnts[0].Y + 1));
            }
            else return;
        }

        /// <summary>
        /// Correct the destination points depending on a max and min coef of
        /// correnction (hardware dependend).
        /// </summary>
        /// <param name="thePnts">source points</param>
        /// <returns>corrected points</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private PointF[] correctCalibration(PointF[] thePnts)
        {
            PointF[] aPnts = null;
            PointF aPntOri, aPntCorner, aPntX;
            float aXCorr, aYCorr;

            // Without calibration, the input array itself is returned.
            if (!this.myUseCalibration)
                return thePnts;

            aPnts = new PointF[3];

            aPntOri    = thePnts[0];
            aPntCorner = thePnts[1];
            aPntX      = thePnts[2];

            // Each branch grows or shrinks the parallelogram about its centre, by XCorrect along
            // the page's x axis and YCorrect along its y axis; aXCorr is half the extra size,
            // added on each side. For example, a width of 1000 and XCorrect 1.02 give aXCorr 10,
            // so the left edge moves 10 left and the right edge 10 right.
            if (aPntOri.X < aPntCorner.X)
            {
                aXCorr = (aPntCorner.X - aPntOri.X) * ((float)this.myXCorrect - 1f) / 2;
                aYCorr = (aPntX.Y - aPntOri.Y) * ((float)this.myYCorrect - 1f) / 2;

                aPnts[0] = new PointF(aPntOri.X - aXCorr, aPntOri.Y - aYCorr);
                aPnts[1] = new PointF(aPntCorner.X + aXCorr, aPntCorner.Y - aYCorr);
                aPnts[2] = new PointF(aPntX.X - aXCorr, aPntX.Y + aYCorr);
            }
            else if (aPntOri.X > aPntCorner.X)
            {
                // When the first point lies right of the second, the x extent is measured from the
                // second point.
                aXCorr = (aPntOri.X - aPntCorner.X) * ((float)this.myXCorrect - 1f) / 2;
                aYCorr = (aPntX.Y - aPntOri.Y) * ((float)this.myYCorrect - 1f) / 2;

                aPnts[0] = new PointF(aPntOri.X + aXCorr, aPntOri.Y - aYCorr);
                aPnts[1] = new PointF(aPntCorner.X - aXCorr, aPntCorner.Y - aYCorr);
                aPnts[2] = new PointF(aPntX.X - aXCorr, aPntX.Y + aYCorr);
            }
            else if (aPntX.Y < aPntCorner.Y)
            {
                // When the first two points share an x, as in the quarter-turned layout where the
                // second point lies below the first, the x extent comes from the third point and
                // the y extent from the second.
                aXCorr = (aPntOri.X - aPntX.X) * ((float)this.myXCorrect - 1f) / 2;
                aYCorr = (aPntCorner.Y - aPntOri.Y) * ((float)this.myYCorrect - 1f) / 2;

                aPnts[0] = new PointF(aPntOri.X + aXCorr, aPntOri.Y - aYCorr);
                aPnts[1] = new PointF(aPntCorner.X + aXCorr, aPntCorner.Y + aYCorr);
                aPnts[2] = new PointF(aPntX.X - aXCorr, aPntX.Y - aYCorr);
            }
            else
            {
                // The remaining case, with the second point above the first.
                aXCorr = (aPntOri.X - aPntX.X) * ((float)this.myXCorrect - 1f) / 2;
                aYCorr = (aPntOri.Y - aPntCorner.Y) * ((float)this.myYCorrect - 1f) / 2;

                aPnts[0] = new PointF(aPntOri.X + aXCorr, aPntOri.Y + aYCorr);
                aPnts[1] = new PointF(aPntCorner.X + aXCorr, aPntCorner.Y - aYCorr);
                aPnts[2] = new PointF(aPntX.X - aXCorr, aPntX.Y + aYCorr);
            }

            return aPnts;
        }

        /// <summary>
        /// Convert the given RectangleF from document units to pixel
        /// </summary>
        /// <param name="theSrcRect">source rectangle in unit of document</param>
        /// <returns>transformed rectangle</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private RectangleF convertToPixels(RectangleF theSrcRect)
        {
            float aWidthInPx, aHeightInPx;
            RectangleF aRet;

            // The source rectangle is in hundredths of an inch and is scaled by the metafile's own
            // resolution, since the DrawImage source is given in the image's pixels. For example,
            // 300 units at 96 dpi give 288 pixels.
            aWidthInPx  = myMFile.HorizontalResolution;
            aHeightInPx = myMFile.VerticalResolution;

            aRet = new RectangleF(theSrcRect.X / 100f * aWidthInPx,
                                  theSrcRect.Y / 100f * aHeightInPx,
                                  theSrcRect.Width / 100f * aWidthInPx,
                                  theSrcRect.Height / 100f * aHeightInPx);
            return aRet;
        }

        /// <summary>
        /// Convert the array of points which descirbe the destinations to pixels.
        /// </summary>
        /// <param name="thePnts">the points in document points</param>
        /// <param name="theGraphics">the graphics</param>
        /// <returns>the converted points</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private PointF[] convertToPixels(PointF[] thePnts, Graphics theGraphics)
        {
            int i, aCount;
            PointF[] aRet;
            float aX, aY, aWidthInPx, aHeightInPx;

            aCount = thePnts.GetLength(0);

            if (aCount == 0)
                return thePnts;

            // Destination points go from hundredths of an inch to device pixels using the printer
            // Graphics DPI: 100 units at 600 DPI are 600 pixels.
            aWidthInPx  = theGraphics.DpiX;
            aHeightInPx = theGraphics.DpiY;

            aRet = new PointF[aCount];

            for (i = 0; i < aCount; i++)
            {
                aX = thePnts[i].X;
                aY = thePnts[i].Y;
                aRet[i] = new PointF(aX / 100f * aWidthInPx, aY / 100f * aHeightInPx);
            }

            return aRet;
        }

        /// <summary>
        /// Print the calibration rectangle for calibration purpose.
        /// </summary>
        /// <param name="e">the event argument of the print page</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void printCalibrationRect(PrintPageEventArgs e)
        {
            Graphics aGraphics;
            string   aString;
            RectangleF aPS, aRect;
            Pen      aPen;

            aGraphics = e.Graphics;

            aRect = RectangleF.Empty;

            // With calibration on and a factor that differs from 1 by more than 1e-7, the
            // corrected rectangle and its message are printed; otherwise the nominal size is
            // printed with the other message.
            if (this.myUseCalibration
                && (Math.Abs(this.myXCorrect - 1.0d) > 0.0000001d || Math.Abs(this.myYCorrect - 1.0d) > 0.0000001d))
            {
                aRect.Width  = (float)Tool.DocToPrinterUnits(this.myXRect * this.myXCorrect);
                aRect.Height = (float)Tool.DocToPrinterUnits(this.myYRect * this.myYCorrect);
                aString = TranslationController.tr("Print.stMessage", this);
            }
            else
            {
                aRect.Width  = (float)Tool.DocToPrinterUnits(this.myXRect);
                aRect.Height = (float)Tool.DocToPrinterUnits(this.myYRect);
                aString = TranslationController.tr("Print.stTranslation", this);
            }

            aPS = Tool.PrintableArea(e.PageSettings);

            // The label always shows the nominal sizes, not the corrected ones.
            aString = string.Format("{0} {1} x {2}",
                aString,
                NumberProvider.DoubleToString(this.myXRect, MeasureType.Length),
                NumberProvider.DoubleToString(this.myYRect, MeasureType.Length));

            aGraphics.DrawString(aString, this.Font, Brushes.Black, aPS.Location);

            // The rectangle is centred in the printable area: a 600-wide rectangle in an 800-wide
            // area starts 100 in from the area's left edge.
            aRect.X = aPS.X + (aPS.Width - aRect.Width) / 2;                                            //Center X
            aRect.Y = aPS.Y + (aPS.Height - aRect.Height) / 2;                                          //Center Y

            // A pen of width 0 draws a one-pixel line at any resolution, and Inset keeps the line
            // inside the rectangle.
            aPen = new Pen(Color.Black, 0);

            try
            {
                aPen.Alignment = PenAlignment.Inset;
                aGraphics.DrawRectangle(aPen, aRect.X, aRect.Y, aRect.Width, aRect.Height);
            }
            finally
            {
                if (aPen != null)
                    aPen.Dispose();
            }
        }

        #region Protected Enums

        /// <summary>
        /// Print mode can be Mode.Text, Mode.Metafile or Mode.Calibration
        /// </summary>
        public enum Mode
        {
            /// <summary>
            /// Automatic has the same value as Text, so it follows every Text path in this class.
            /// </summary>
            Metafile = 0,
            Calibration = 1,
            Text = 2,
            // The report prints its lines under this name.
            Automatic = Text,
        }

        #endregion // Protected Enums

        #region Printing only proeprties

        /// <summary>
        /// String to print in the text print mode
        /// </summary>
        public IList<PrintLine> TextToPrint;

        /// <summary>
        /// The maximum pages to print
        /// </summary>
        public int MaximalPagesToPrint;

        #endregion // Printing only proeprties
    }
    #endregion // ViewPrintDocument Class
}
