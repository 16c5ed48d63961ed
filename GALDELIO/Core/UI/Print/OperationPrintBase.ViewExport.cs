/*
 * Shared base for print operations. It keeps one static ViewPrintDocument, print area and view
 * type that all instances use, and renders the model into a temporary EMF file. Export builds a
 * hidden auxiliary viewer through GetViewController, which copies background and camera from the
 * first source view (setViewParameters). It then picks the solids to show and a size-based
 * tolerance (displayObjects, getRelevantTolerance), and resizeView fits the viewer's form before
 * the controller writes the file. Print settings are mirrored between the document and the "Print"
 * preferences section: read when the shared document is first created, written back on commit or
 * abort, when the EMF is also deleted. onBeginPrint asks for confirmation when the page count
 * exceeds the stored limit.
 */
using System;
using System.Collections.Generic;

using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.Utility;
using GALDELIO.Core.UI.View3D;
using ViewController = GALDELIO.Core.UI.View3D.ViewController;


namespace GALDELIO.Core.UI.Print
{
	/// <summary>
	/// Base class for the Print & Preview operation
	/// </summary>
	public class OperationPrintBase : OperationController
	{
		//---------------------------------------------------------------------------------------
		#region "misc static variables";
		//---------------------------------------------------------------------------------------
		
		protected bool myIsPrintCancel = false;
		
		/// <summary>
		/// Static, so the chosen view type and print area outlive a single operation and are seen
		/// by every subclass instance; the constructor only overrides the view type while it is
		/// still None.
		/// </summary>
		private static ViewType myViewType;
		private static PrintArea myPrintArea;
		/// <summary>
		/// Per-instance list of the view types passed to the constructor, in the given order;
		/// viewTypeNames maps it to display names.
		/// </summary>
		protected  List<ViewType> myViewTypes;

		/// <summary>
		/// Created by the first constructed instance and shared by all later ones; its FileToPrint
		/// holds the current temporary EMF path, which removeEMF clears.
		/// </summary>
		protected static ViewPrintDocument myDoc = null;

		#endregion

		#region "OperationStack event functions";
        /// <summary>
        /// Copies preference key 41 into the shared document's MaximalPagesToPrint, keeping the
        /// current value if the key is absent; onBeginPrint reads the same key as its page limit.
        /// </summary>
        protected override void startOperation()
		{
			PreferencesController aPrefController = UILogicController.PreferencesController;
			if (aPrefController != null)
			{

				if (aPrefController.IsValueFound("Print", 41))
				{
					myDoc.MaximalPagesToPrint = aPrefController.GetIntegerValue("Print", 41);
				}
			}

		}

        protected override void stopOperation()
		{
		}

        protected override void abortOperation()
		{
			// Abort and commit both delete the temporary EMF and persist the current document
			// settings, so settings changed in the dialog are kept even when the operation is
			// aborted.
			removeEMF();
			writePrefences();
		}

        protected override void commitOperation()
		{
			removeEMF();
			writePrefences();
		}

        protected override void resumeOperation()
		{
		}

        protected override void suspendOperation()
		{
		}

		#endregion

        public  override String  ToString()
		{
			return "OperationPrintBase";
		}

        protected OperationPrintBase(int theId, params ViewType[] theTypes)
			: base(theId, TransactionSupport.None)
		{
            //---------------------------------------------------------------------------------------			
            if (myDoc == null)
			{
				// Only the first instance gets here: defaults are written so every Print key
				// exists, the store is synchronized with persisted values, then initFromPrefences
				// copies the resulting values back into the document.
				myDoc = new ViewPrintDocument();
				writePrefences(); // write defaults into the Preferences
				UILogicController.PreferencesController.SynchronizeToPersistentValues();
				initFromPrefences();
			}
			//---------------------------------------------------------------------------------------
			myViewTypes = new List<ViewType>();
			// GetLength(0) on the params array is its length; a call with no types leaves the list
			// empty and the view type unchanged.
			for(int i = 0, aLength = theTypes.GetLength(0); i < aLength; i++)
			{
				ViewType aViewType = theTypes[i];
				myViewTypes.Add(aViewType);
			}
			
			// Because myViewType is static, a type chosen by an earlier operation is kept; only a
			// type that is still None is replaced by the first type passed in.
			if (theTypes.GetLength(0) > 0 &&
				ViewType == GALDELIO.Core.IContracts.ViewType.None)
			{
				ViewType = theTypes[0];
			}
		}

		#region "Accessors";
		//---------------------------------------------------------------------------------------
		// Accessors
		//---------------------------------------------------------------------------------------
		protected PrintArea PrintArea
		{
			get { return myPrintArea; }
			set { myPrintArea = value; }
		}

		protected ViewType ViewType
		{
			get { return myViewType; }
			set 
			{ 
				myViewType = value;
			}
		}

		protected List<String> viewTypeNames
		{
			get
			{
				// Builds a new list on each read, one Tool.ToName result per entry of myViewTypes,
				// in the same order.
				List<String> aViewTypes = new List<String>();
				foreach(ViewType aViewType in myViewTypes)
				{
					String aName = Tool.ToName(aViewType);
                    aViewTypes.Add(aName);
				}

				return aViewTypes;
			}
		}


		#endregion
		#region "Function Section File Routine"

        #region "Function Section File Routine"
        //---------------------------------------------------------------------------------------
        //  get file name for *.emf
        //---------------------------------------------------------------------------------------
        protected String getFileName()
        {
            // get filename
            String aPath = System.IO.Path.GetTempPath() + "GALDELIO_prn_tmp_";
            // Probes GALDELIO_prn_tmp_1.emf, _2.emf and so on in the temp folder and returns the
            // first name with no existing file; with _1 and _2 present it returns _3. The file
            // itself is not created here.
            int i = 0;
            String aFName;
            do
            {
                i++;
                aFName = aPath + i.ToString() + ".emf";
            }
            while (System.IO.File.Exists(aFName));

            return aFName;
        }
        protected void removeEMF()
        {
            try
            {
                if (myDoc != null)
                {
                    String aFName = myDoc.FileToPrint;
                    // The path is cleared before deleting, so the document no longer refers to the
                    // file even if deletion throws; any error is only reported through the message
                    // controller.
                    myDoc.FileToPrint = String.Empty;
                    if (System.IO.File.Exists(aFName))
                        System.IO.File.Delete(aFName);
                }
            }
            catch (Exception ex)
            {
                String aMessage = TranslationController.tr("MSG_ERROR_DURING_REMOVING", this);
                UILogicController.MessageController.AddMessage(MSG_TYPE.ERROR, aMessage, ex);
            }
        }

        public ViewController GetSrcViewController()
        {
            ViewController aSrcCtrl = null;
            // Uses the first display view registered for the current static view type; the result
            // is null if there is none or it is not a ViewController.
            IList<IDisplayView> aSrcCtrlList = UILogicController.DisplayController.DisplayViews(myViewType);

            if (aSrcCtrlList != null && aSrcCtrlList.Count > 0)
            {
                aSrcCtrl = aSrcCtrlList[0] as ViewController;
            }
            return aSrcCtrl;
        }

        #endregion
        #endregion

        //---------------------------------------------------------------------------------------
        #region "Export functions";
        //---------------------------------------------------------------------------------------
        /// <summary>
        ///  Save image
        /// </summary>
        /// <param name = "theFName"></param>
        /// <param name = "theModelSize"></param>
        /// <returns></returns>
        protected bool Export(String theFName, bool theToImage, out SizeF theModelSize)
        {
            // The main frame's owner is temporarily set to the hidden auxiliary form and is
            // restored after the try/catch on both the success and the failure path.
            Form aMainFrm = UILogicController.MainFrame;
            Form aOldOwner = aMainFrm.Owner;

            ViewController aCtrl = null;
            Form aFrm = null;
            bool aSuccessfull = false;

            try
            {
                ViewPort aViewPort;
                // 2D views need a ViewPort2D; every other view type uses the plain ViewPort.
                if (ViewType == ViewType.TwoD)
                    aViewPort = new ViewPort2D();
                else
                    aViewPort = new ViewPort();

                aFrm = new Form();
                View3D.ViewWindow aViewWin = new View3D.ViewWindow(aViewPort);
                TabWindow aTabWin = new TabWindow(aViewWin, false);
                aViewWin.Dock = DockStyle.Fill;
                aTabWin.Dock = DockStyle.Fill;

                aFrm.Controls.Add(aViewWin);

                // Returns a controller whose camera, displayed objects and tolerances are already
                // set before the form is shown.
                aCtrl = GetViewController(aViewPort);
                aFrm.ShowInTaskbar = false;
                // Not top-level and hidden from the taskbar, the form only hosts the view window
                // for rendering.
                aFrm.TopLevel = false;
                aMainFrm.Owner = aFrm;
                
                aFrm.Show();
                // For print areas other than View, the camera copied from the source is replaced
                // by a fit to the displayed objects; image export and the View area keep the
                // source camera.
                if (PrintArea != PrintArea.View && !theToImage)
                {
                    aCtrl.VPort.FitAll();
                }
                resizeView(aCtrl, theToImage);

                // Colors are dropped only when printing with EnableColors off; image export always
                // keeps them.
                if (!myDoc.EnableColors && !theToImage)
                    aCtrl.DisableColors();

                double aModelWidth = 0.0, aModelHeight = 0.0;
                // The tolerance flag handed to the controller's export is false only for the View
                // area.
                bool aIsXTol = (PrintArea == PrintArea.View) ? false : true;
                aSuccessfull = aCtrl.Export(theFName, aIsXTol, out aModelWidth, out aModelHeight);
                // A zero-byte file counts as a failed export even when the controller reported
                // success.
                if (aSuccessfull) // check existence of image's size
                {
                    System.IO.FileInfo aFInfo = new System.IO.FileInfo(theFName);
                    aSuccessfull = (aFInfo.Length != 0);
                }

                theModelSize = new SizeF((float)aModelWidth, (float)aModelHeight);
            }
            catch (Exception ex)
            {
                aSuccessfull = false;
                // On any exception the result is false and the model size is set to 1 x 1; the
                // shown callers only store the size when the return value is true.
                theModelSize = new SizeF(1.0f,1.0f);
				String aMessage = String.Format(TranslationController.tr("MSG_ERROR_DURING_EXPORTING_TO_FILE", this), theFName);
				UILogicController.MessageController.AddMessage(GALDELIO.Core.IContracts.MSG_TYPE.MSG_TYPE_ERROR, aMessage, ex);
            }
            aMainFrm.Owner = aOldOwner;
            // The auxiliary controller is disposed and its form closed after every attempt,
            // whether or not the export succeeded.
            if (aCtrl != null)
                aCtrl.Dispose();
            if (aFrm != null)
                aFrm.Close();

            return aSuccessfull;
        }

        private void setViewParameters(ViewController theAuxCtrl)
        {
            ViewController aSrcCtrl = GetSrcViewController();

            // Leaves the auxiliary viewer unchanged, without error, when either viewer or its view
            // port is missing.
            if (aSrcCtrl == null || aSrcCtrl.VPort == null || theAuxCtrl == null || theAuxCtrl.VPort == null)
                return;

            // background
            Color aColor = aSrcCtrl.VPort.Background();
            // The background color is always copied; camera parameters are copied only in the
            // branch below.
            theAuxCtrl.VPort.SetBackground(aColor);

            // depends on print area: View or Outline
            if (PrintArea == PrintArea.View || ViewType != ViewType.TwoD)
            {
                // For the View area or any non-2D view the source camera (target, eye, scale, up
                // vector and center) is copied; a 2D view with another area keeps the auxiliary
                // camera, which Export fits to the objects unless exporting to an image.
                double aAtX, aAtY, aAtZ;
                aSrcCtrl.VPort.At(out aAtX, out aAtY, out aAtZ);

                double aEyeX, aEyeY, aEyeZ;
                aSrcCtrl.VPort.Eye(out aEyeX, out aEyeY, out aEyeZ);

                double aScale = aSrcCtrl.VPort.Scale();

                double aUpX, aUpY, aUpZ;
                aSrcCtrl.VPort.Up(out aUpX, out aUpY, out aUpZ);
                double aCenX, aCenY;
                aSrcCtrl.VPort.Center(out aCenX, out aCenY);
                // apply these params to the Auxillary viewer
                theAuxCtrl.VPort.SetAt(aAtX, aAtY, aAtZ);
                theAuxCtrl.VPort.SetEye(aEyeX, aEyeY, aEyeZ);
                theAuxCtrl.VPort.SetScale(aScale);
                theAuxCtrl.VPort.SetUp(aUpX, aUpY, aUpZ);
                theAuxCtrl.VPort.SetCenter(aCenX, aCenY, true);
            }
        }

        /// <summary>
        /// Create an auxillary viewer
        /// </summary>
        /// <param name="theViewPort"></param>
        /// <returns></returns>
        public ViewController GetViewController(ViewPort theViewPort)
        {
            ViewController aViewController = new ViewController(theViewPort, myViewType);
            aViewController.CreateContexts(true, true);
            aViewController.Document = UILogicController.Document;

            // The camera is applied first, then the objects and tolerances are set by
            // displayObjects.
            setViewParameters(aViewController);
            displayObjects(aViewController);

            return aViewController;
        }

        private void displayObjects(ViewController theAuxCtrl)
        {
            // Print areas not handled below leave this list empty, so nothing is displayed.
            IList<int> aObjs = new List<int>();

            PrintArea aPrintArea = this.PrintArea;
            // Undefined is treated like View: only solids currently displayed in the source view are
            // printed.
            if (aPrintArea == PrintArea.Undefined ||
                aPrintArea == PrintArea.View)
            {
                ViewController aSrcCtrl = GetSrcViewController();
                // Without a source view the method returns early: nothing is displayed and no
                // tolerances are set.
                if (aSrcCtrl == null)
                    return;
                IDocument aDoc = UILogicController.Document;
                // Only solids are considered: each solid in the document is kept if the source
                // view currently displays it.
                IList<int> aAllObjs = aDoc.GetObjects(ObjectType.Solid);
                foreach (int aObj in aAllObjs)
                {
                    if (aSrcCtrl.IsDisplayed(aObj))
                        aObjs.Add(aObj);
                }
            }
            else if (aPrintArea == PrintArea.All)
            {
                IDocument aDoc = UILogicController.Document;
                aObjs = aDoc.GetObjects(ObjectType.Solid);
            }
            else if (aPrintArea == PrintArea.Selection)
            {
                ViewController aSrcCtrl = GetSrcViewController();
                if (aSrcCtrl == null)
                    return;
                // Has the source view fill a fresh selection object for the current document and
                // prints exactly the ids it returns.
                ISelectionData aSelData = new SelectionData();
                aSelData.Document = UILogicController.Document;
                aSrcCtrl.Selected(ref aSelData, false); // select currently selected objects

                aObjs = aSelData.GetSelected();
            }
            // tolerance
            double aTol = getRelevantTolerance(aPrintArea, aObjs);
            double aAngTol = 0.2; //in radians

            theAuxCtrl.SetTolerances(aTol, aAngTol);
            theAuxCtrl.Display(aObjs, -1, Color.Empty, null);
        }

        #endregion

        private void resizeView(ViewController theAuxCtrl, bool theToImage)
        {
            if (theAuxCtrl == null || theAuxCtrl.VPort == null)
                return;
            ViewPort aViewPort = theAuxCtrl.VPort;
            Form aViewPortForm = aViewPort.FindForm();
            if (aViewPortForm == null)
                return;

            // For the View area or image export the auxiliary form takes the source form's size,
            // so the output matches the on-screen view; otherwise the form is scaled from the
            // bounding box below.
            if (PrintArea == PrintArea.View || theToImage)
            {
                // as view port will be at the same position, need resizing of the
                // LavoutViewer's and ViewWindow's forms only
                ViewController aSrcCtrl = GetSrcViewController();
                if (aSrcCtrl == null || aSrcCtrl.VPort == null)
                    return;
                Form aSrcVPortForm = aSrcCtrl.VPort.FindForm();
                if (aSrcVPortForm == null)
                    return;
                aViewPortForm.Size = aSrcVPortForm.Size;
                return;
            }
            double aX, aY, aZ, aA;
            aViewPort.GetBndBox(out aX, out aY, out aZ, out aA);
            // GetBndBox yields xmin, xmax, ymin, ymax; a box whose max is not above its min leaves
            // the size unchanged, which also avoids a division by zero below.
            if (aX >= aY || aZ >= aA)
                return;
            Form aMainFrm = UILogicController.MainFrame;
            double aMainWndW = aMainFrm.Size.Width;
            double aMainWndH = aMainFrm.Size.Height;
            double aViewWidth = aViewPort.Size.Width;
            double aViewHeight = aViewPort.Size.Height;
            double aMarginW = aViewPortForm.Size.Width - aViewWidth;
            double aMarginH = aViewPortForm.Size.Height- aViewHeight;
            double aBndWidth = aY - aX;
            double aBndHeight = aA - aZ;
            // Example: main window 1000 x 800, margins 20 x 40, box 200 x 100 give ratios 4.9 and
            // 7.6; the smaller, 4.9, wins, giving a form of 1000 x 530 that keeps the box's aspect
            // ratio inside the main window.
            double aRatioX = (aMainWndW - aMarginW) / aBndWidth;
            double aRatioY = (aMainWndH - aMarginH) / aBndHeight;
            double aRatio = Math.Min(aRatioX, aRatioY);
            int aNewViewW = (int)(aBndWidth * aRatio + aMarginW);
            int aNewViewH = (int)(aBndHeight * aRatio + aMarginH);
            Size aViewSize = new Size(aNewViewW, aNewViewH);
            aViewPortForm.Size = aViewSize;
        }

        /// <summary>
        /// get the Relevant Tolerance by Bounding Box
        /// </summary>
        /// <param name="thePrintArea"></param>
        /// <param name="theObjectIds"></param>
        /// <returns></returns>
        private double getRelevantTolerance(PrintArea thePrintArea, IList<int> theObjectIds)
        {
            double aTol = 0.0;
            double aX1, aY1, aZ1;
            double aX2, aY2, aZ2;
            // For every area except View the box is taken from the given objects through the
            // transform model; for View it is the source view's 2D bounding box with zero depth.
            if (thePrintArea != PrintArea.View)
            {
                TransformModel aTModel = new TransformModel(UILogicController.Document as OccDocument);
                aTModel.GetBoxWithTools(theObjectIds, out aX1, out aY1, out aZ1, out aX2, out aY2, out aZ2);
            }
            else
            {
                ViewController aSrcController = GetSrcViewController();
                aSrcController.VPort.GetBndBox(out aX1, out aX2, out aY1, out aY2);
                aZ1 = aZ2 = 0.0;
            }

            double aXDiff = aX2 - aX1;
            double aYDiff = aY2 - aY1;
            double aZDiff = aZ2 - aZ1;
            // Tolerance is 0.1% of the box diagonal, clamped to 0.001..0.5: a 3 x 4 x 0 box gives
            // 5 x 0.001 = 0.005, a 300 x 400 box gives exactly 0.5, and any diagonal over 500 is
            // capped at 0.5.
            aTol = Math.Sqrt(aXDiff * aXDiff + aYDiff * aYDiff + aZDiff * aZDiff);
            aTol *= 0.001;
            if (aTol > 0.5)
                aTol = 0.5; // little is enough
            else if (aTol < 0.001)
                aTol = 0.001; // less isn't possibly
            return aTol;
        }

        /// <summary>
        /// Each document setting is replaced only when its key exists in the Print section, so
        /// missing keys keep the document's current value; keys 24 to 40 map one-to-one to the
        /// properties that writePrefences stores.
        /// </summary>
        private void initFromPrefences()
		{
			PreferencesController aPrefController = UILogicController.PreferencesController;
			if (aPrefController != null)
			{
				if (aPrefController.IsValueFound("Print", 24))
				{
					myDoc.EnableColors = aPrefController.GetBoolValue("Print", 24);
				}
				if (aPrefController.IsValueFound("Print", 25))
				{
					myDoc.Inverse = aPrefController.GetBoolValue("Print", 25);
				}
				if (aPrefController.IsValueFound("Print", 26))
				{
					myDoc.AutoRotate = aPrefController.GetBoolValue("Print", 26);
				}
                if (aPrefController.IsValueFound("Print", 27))
                {
                    myDoc.MirrorY = aPrefController.GetBoolValue("Print", 27);
                }
				if (aPrefController.IsValueFound("Print", 28))
				{
					myDoc.UsePath = aPrefController.GetBoolValue("Print", 28);
				}
				if (aPrefController.IsValueFound("Print", 29))
				{
					myDoc.ScalingType = (ScalingType)aPrefController.GetIntegerValue("Print", 29);
				}
				if (aPrefController.IsValueFound("Print", 30))
				{
					myDoc.ScalingCoef = (float)aPrefController.GetDoubleValue("Print", 30);
				}
				if (aPrefController.IsValueFound("Print", 31))
				{
					myDoc.PagesType = (PagesType)aPrefController.GetIntegerValue("Print", 31);
				}
				if (aPrefController.IsValueFound("Print", 32))
				{
					myDoc.Overlap = (float)aPrefController.GetDoubleValue("Print", 32);
				}
				if (aPrefController.IsValueFound("Print", 33))
				{
					myDoc.XRect = aPrefController.GetDoubleValue("Print", 33);
				}
				if (aPrefController.IsValueFound("Print", 34))
				{
					myDoc.YRect = aPrefController.GetDoubleValue("Print", 34);
				}
				if (aPrefController.IsValueFound("Print", 35))
				{
					myDoc.XPrint = aPrefController.GetDoubleValue("Print", 35);
				}
				if (aPrefController.IsValueFound("Print", 36))
				{
					myDoc.YPrint = aPrefController.GetDoubleValue("Print", 36);
				}
				if (aPrefController.IsValueFound("Print", 37))
				{
					myDoc.XCorrect = aPrefController.GetDoubleValue("Print", 37);
				}
				if (aPrefController.IsValueFound("Print", 38))
				{
					myDoc.YCorrect = aPrefController.GetDoubleValue("Print", 38);
				}
				if (aPrefController.IsValueFound("Print", 39))
				{
					myDoc.UseCalibration = aPrefController.GetBoolValue("Print", 39);
				}
				if (aPrefController.IsValueFound("Print", 40))
				{
					myDoc.IsLandscape = aPrefController.GetBoolValue("Print", 40);
				}
			}
		}

        /// <summary>
        /// Writes every key that initFromPrefences reads, casting enums to int and floats to double
        /// so they round-trip through the integer and double getters.
        /// </summary>
        private void writePrefences()
		{
			PreferencesController aPrefController = UILogicController.PreferencesController;
			if (aPrefController != null)
			{
				aPrefController.SetValue("Print", 24, myDoc.EnableColors);
				aPrefController.SetValue("Print", 25, myDoc.Inverse);
				aPrefController.SetValue("Print", 26, myDoc.AutoRotate);
				aPrefController.SetValue("Print", 27, myDoc.MirrorY);
				aPrefController.SetValue("Print", 28, myDoc.UsePath);
				aPrefController.SetValue("Print", 29, (int)myDoc.ScalingType);
				aPrefController.SetValue("Print", 30, (double)myDoc.ScalingCoef);
				aPrefController.SetValue("Print", 31, (int)myDoc.PagesType);
				aPrefController.SetValue("Print", 32, (double)myDoc.Overlap);
				aPrefController.SetValue("Print", 33, myDoc.XRect);
				aPrefController.SetValue("Print", 34, myDoc.YRect);
				aPrefController.SetValue("Print", 35, myDoc.XPrint);
				aPrefController.SetValue("Print", 36, myDoc.YPrint);
				aPrefController.SetValue("Print", 37, myDoc.XCorrect);
				aPrefController.SetValue("Print", 38, myDoc.YCorrect);
				aPrefController.SetValue("Print", 39, myDoc.UseCalibration);
				aPrefController.SetValue("Print", 40, myDoc.IsLandscape);
			}
		}

        protected void onBeginPrint(object sender, PrintEventArgs theArgs)
		{
			// Reset at each print start so a cancel from an earlier run does not carry over.
			myIsPrintCancel = false;

            // If key 41 is missing the limit stays 0, so any job with at least one page prompts
            // the user.
            int aMaxPageCount = 0;
            PreferencesController aPrefController = UILogicController.PreferencesController;
            if (aPrefController != null)
            {
                if (aPrefController.IsValueFound("Print", 41))
                {
                    aMaxPageCount = aPrefController.GetIntegerValue("Print", 41);
                }

                int aAllPagesCount = myDoc.GetAllPagesCount();
                // A negative count is treated as unbounded and always prompts; with a limit of 10,
                // a 12-page job prompts while a 10-page job does not.
                if (aAllPagesCount < 0 /* infinite */ ||
                    aAllPagesCount > aMaxPageCount)
                {
                    DialogResult aResult = CProMessageBox.ShowDialog(
                        TranslationController.tr("FRM_PRINT", this),
                        TranslationController.tr("MSG_TO_MANY_PAGES_FOR_PRINTING", this),
                        MessageBoxButtons.OKCancel,
                        MessageBoxIcon.Question
                    );
                    if (aResult == DialogResult.Cancel)
                    {
                        // Cancelling stops the job through the event args and records it in
                        // myIsPrintCancel.
                        theArgs.Cancel = true;
                        myIsPrintCancel = true;
                    }
                }
            }
		}
	}
}
