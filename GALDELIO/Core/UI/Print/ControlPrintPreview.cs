namespace GALDELIO.Core.UI.Print
{
    using System;
    using System.Drawing;
    using System.Drawing.Printing;
    using System.Windows.Forms;

    /// <summary>
    /// Shows the pages of a print document: the pages are generated when the document is set or the
    /// preview is refreshed, and shown from the start page (1-based) as many at once as the display
    /// mode says, fitted to the control or at the zoom factor.
    /// </summary>
    public class ControlPrintPreview : ScrollableControl
    {
        private static readonly int[] ourPagesPerMode = { 1, 2, 3, 4, 6 };

        private PrintDocument myDocument;
        private PreviewPageInfo[] myPages = new PreviewPageInfo[0];
        private int myStartPage = 1;
        private DisplayMode myDisplayMode = DisplayMode.OnePage;
        private bool myIsAutoScale;
        private float myZoomFactor;
        private bool myIsCanceled;

        public event EventHandler PagesCountChanges;
        public event EventHandler StartPageChanged;
        public event EventHandler PreviewGeneratingFinished;

        public ControlPrintPreview()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        }

        public PrintDocument Document
        {
            get { return myDocument; }
            set { myDocument = value; RefreshPreview(); }
        }

        public bool IsGenerating { get; private set; }

        public int PagesCount
        {
            get { return myPages.Length; }
        }

        public int StartPage
        {
            get { return myStartPage; }
            set
            {
                int aPage = Math.Max(1, Math.Min(value, Math.Max(1, myPages.Length)));
                if (aPage == myStartPage)
                    return;
                myStartPage = aPage;
                Invalidate();
                StartPageChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public DisplayMode DisplayMode
        {
            get { return myDisplayMode; }
            set { myDisplayMode = value; Invalidate(); }
        }

        public bool IsAutoScale
        {
            get { return myIsAutoScale; }
            set { myIsAutoScale = value; Invalidate(); }
        }

        public float ZoomFactor
        {
            get { return myZoomFactor; }
            set { myZoomFactor = value; Invalidate(); }
        }

        /// <summary>
        /// Generates the pages of the document anew; without a document there are none.
        /// </summary>
        public void RefreshPreview()
        {
            PreviewPageInfo[] aPages = new PreviewPageInfo[0];
            if (myDocument != null)
            {
                IsGenerating = true;
                myIsCanceled = false;
                PrintController anOldController = myDocument.PrintController;
                PreviewPrintController aController = new PreviewPrintController();
                PrintPageEventHandler aCancelCheck = (s, e) => e.Cancel = myIsCanceled;
                myDocument.PrintPage += aCancelCheck;
                try
                {
                    myDocument.PrintController = aController;
                    myDocument.Print();
                    aPages = aController.GetPreviewPageInfo();
                }
                finally
                {
                    myDocument.PrintPage -= aCancelCheck;
                    myDocument.PrintController = anOldController;
                    IsGenerating = false;
                }
            }
            myPages = aPages;
            myStartPage = 1;
            Invalidate();
            PagesCountChanges?.Invoke(this, EventArgs.Empty);
            StartPageChanged?.Invoke(this, EventArgs.Empty);
            PreviewGeneratingFinished?.Invoke(this, EventArgs.Empty);
        }

        public void CancelPreviewGeneration()
        {
            myIsCanceled = true;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int aCount = Math.Min(ourPagesPerMode[(int)myDisplayMode], myPages.Length - myStartPage + 1);
            if (aCount <= 0)
                return;
            Size aPhysical = myPages[myStartPage - 1].PhysicalSize;
            float aScale = myIsAutoScale || myZoomFactor <= 0
                ? Math.Min((float)ClientSize.Width / (aCount * aPhysical.Width), (float)ClientSize.Height / aPhysical.Height)
                : myZoomFactor;
            for (int i = 0; i < aCount; i++)
            {
                Rectangle aBounds = new Rectangle((int)(i * aPhysical.Width * aScale), 0, (int)(aPhysical.Width * aScale), (int)(aPhysical.Height * aScale));
                e.Graphics.FillRectangle(Brushes.White, aBounds);
                e.Graphics.DrawImage(myPages[myStartPage - 1 + i].Image, aBounds);
                e.Graphics.DrawRectangle(Pens.Black, aBounds);
            }
        }
    }
}
