/*
 * Drives printing and exporting of the model view. Export builds a hidden auxiliary form with its
 * own viewport, fills it with the objects chosen by PrintArea, copies the camera and size from the
 * on-screen view, and writes the picture to a file. The print settings of myDoc are loaded from
 * preferences and saved back, and commitOperation and abortOperation both delete the temporary EMF
 * file and save those settings. onBeginPrint asks the user to confirm before a print job that goes
 * over the page limit stored in preference 52.
 */
using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.Utility;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using CPRO = GALDELIO.Core.UI.Common.CoreResources.Forms.CProMessageBox;
using ViewController = GALDELIO.Core.UI.View3D.ViewController;

namespace GALDELIO.Core.UI.Print
{
	public partial class OperationPrintBase : OperationTransaction
	{
		protected PrintArea PrintArea
		{
			get { return myPrintArea; }
			set { myPrintArea = value; }
		}
		protected ViewType ViewType
		{
			get { return myViewType; }
			set { myViewType = value; }
		}
		/// <summary>
		/// Builds a new list on every get by passing each entry of myViewTypes through Tool.ToName,
		/// keeping their order.
		/// </summary>
		protected List<string> viewTypeNames
		{
			get
			{
				var aReturnList = new List<string>();
				foreach (var item in myViewTypes)
				{ 
					var sName = Tool.ToName(item);
					aReturnList.Add(sName);
				}
				return aReturnList;
			}
		}
		#region Transaction operation
		/// <summary>
		/// Copies the page limit into myDoc only when both the preferences controller and the value
		/// exist; otherwise myDoc keeps its current limit.
		/// </summary>
		protected override void startOperation()
		{
			var aPreferences = UILogicController.PreferencesController as PreferencesController;
			if (aPreferences != null && aPreferences.IsValueFound("StatusPaperSizeWindows", 52))				
				myDoc.MaximalPagesToPrint = aPreferences.GetIntegerValue("StatusPaperSizeWindows", 52);
		}

		protected override void stopOperation() { }
		/// <summary>
		/// Abort and commit clean up the same way: the temporary file is removed and the current
		/// print settings are saved either way.
		/// </summary>
		protected override void abortOperation()
		{
			removeEMF();
			writePrefences();
		}
		protected override void commitOperation()
		{
			removeEMF();
			writePrefences();
		}
		protected override void resumeOperation() { }
		protected override void suspendOperation() { }

		public override string ToString()
		{
			return "Print";
		}

		/// <summary>
		/// Tries Print1_GALDELIOPrint.emf, Print2_..., and so on in the temp folder and returns the
		/// first name with no existing file. The file is not created here, so the name is only free
		/// at the moment it is checked.
		/// </summary>
		protected string getFileName()
		{
			string aTempPath = Path.GetTempPath() + "Print", aFileName;
			int i = 0;
			while (true)
			{
				++i;
				aFileName = aTempPath + i + "_GALDELIOPrint.emf";
				if (!File.Exists(aFileName))
					return aFileName;
			}
		}
		protected void removeEMF()
		{
			try
			{
				// FileToPrint is cleared before the delete, so myDoc no longer points at the file
				// even if File.Delete throws. Any failure is reported as an error message and not
				// passed to the caller.
				if (myDoc != null)
				{
					var aFileName = myDoc.FileToPrint;
					myDoc.FileToPrint = string.Empty;
					if (File.Exists(aFileName))
						File.Delete(aFileName);
				}
			}
			catch (Exception e)
			{
				UILogicController.MessageController.AddMessage(MSG_TYPE.Error, TranslationController.tr("Could not remove the print library file(s).", this), e);
			}
		}
		#endregion

		#region Export To Files
		/// <summary>
		/// Takes the first display view of myViewType, or null if there is none. If its viewport
		/// has no window handle yet, the matching dock in the main frame is created and shown so
		/// that camera and bounding-box queries on it can work.
		/// </summary>
		public ViewController GetSrcViewController()
		{
			IList<IDisplayView> aDisplayViews = ((DisplayController)UILogicController.DisplayController).DisplayViews(myViewType);
			if (aDisplayViews == null || aDisplayViews.Count <= 0)
				return null;
			var aViewController = aDisplayViews[0] as ViewController;
			if (!((Control)aViewController.VPort).IsHandleCreated)
			{
				var aDock = ((FormMainFrame)UILogicController.MainFrame).Views[aViewController.Type()];
				aDock.CreateControl();
				aDock.Show();
			}
			return aViewController;
		}
		/// <summary>
		/// Returns true only when the view controller reports success and the file exists with a
		/// nonzero length. theModelSize receives the exported width and height, or 1×1 when an
		/// exception is caught. The catch handles every exception, so restoring the main frame's
		/// owner, disposing the controller and closing the auxiliary form always run after it.
		/// </summary>
		protected bool Export(string theFName, bool theToImage, out SizeF theModelSize)
		{
			bool aReturn = false;
			Form aSaveForm = (Form)UILogicController.MainFrame;
			Form aOldOwner = aSaveForm.Owner;
			ViewController aViewController = null;
			Form aAuxForm = null;
			try
			{
				ViewPort aViewPort;
				// The auxiliary viewport type follows ViewType: a ViewPort2D for the 2D view, a
				// plain ViewPort otherwise.
				if (ViewType == ViewType.View2D)
					aViewPort = new ViewPort2D();
				else
					aViewPort = new ViewPort();
				aAuxForm = new Form();
				var aViewWindow = new ViewWindow(aViewPort);
				var aTabWnd = new TabWindow(aViewWindow, false);
				aViewWindow.Dock = DockStyle.Fill;
				aTabWnd.Dock = DockStyle.Fill;
				aAuxForm.Controls.Add(aViewWindow);
				aViewController = GetViewController(aViewPort);
				aAuxForm.ShowInTaskbar = false;
				// The form is not top-level and is hidden from the taskbar. The main frame's Owner
				// is pointed at it until the export ends, and the old owner is restored
				// afterwards.
				aAuxForm.TopLevel = false;
				aSaveForm.Owner = aAuxForm;
				aAuxForm.Show();
				// GetViewController has already displayed the objects at this point, so the camera
				// copied here applies to the filled view.
				setViewParameters(aViewController);

				// Mirror gets two points that both lie on x = XMin, and Translate shifts by XMax −
				// XMin along X. For a box spanning X 10..30, the reflected copy spans −10..10 and
				// the shift of 20 moves it back to 10..30. The auxiliary view takes the new
				// positions before the transaction is aborted, so these edits are not committed.
				if (myDoc.MirrorY && ViewType == ViewType.View3D)
				{
					openTransaction();
					var aObjectIds = aViewController.Displayed as List<int>;
					var aTransformModel = new TransformModel(UILogicController.Document as OccDocument);
					double aXMin, aYMin, aZMin, aXMax, aYMax, aZMax;
					aTransformModel.GetBox(aObjectIds, out aXMin, out aYMin, out aZMin, out aXMax, out aYMax, out aZMax);
					aTransformModel.Mirror(aObjectIds, aXMin, aYMin, 0, aXMin, aYMax, 0);
					aTransformModel.Translate(aObjectIds, aXMin, aYMin, 0, aXMax, aYMin, 0);
					aViewController.UpdateTransformation(aObjectIds, null);
					abortTransaction();
				}

				// For every area other than View, a print fits all objects into the viewport. An
				// image export keeps the camera copied from the source view.
				if (this.PrintArea != PrintArea.View && !theToImage)
					((ViewControl)aViewController.VPort).FitAll();
				resizeView(aViewController, theToImage);

				// Without colors, the view's colors are switched off and the background becomes
				// plain black or white, chosen by the Inverse flag.
				if (myDoc.EnableColors || theToImage)
					myDoc.BackgroundColor = ((ViewControl)aViewController.VPort).Background();
				else
				{
					aViewController.DisableColors();
					myDoc.BackgroundColor = myDoc.Inverse ? Color.Black : Color.White;
				}

				double aWidth = 0, aHeight = 0;
				// This flag depends only on PrintArea and is separate from theToImage. For
				// example, a printout of All still passes true here.
				bool aToImage = this.PrintArea != PrintArea.View;
				aReturn = aViewController.Export(theFName, aToImage, out aWidth, out aHeight);
				if (aReturn)
				{
					// A missing file after a reported success means the view could not be
					// exported, and this is shown to the user as a warning.
					if (File.Exists(theFName))
						aReturn = new FileInfo(theFName).Length != 0;
					else
					{
						UILogicController.MessageController.AddMessage(MSG_TYPE.Warning, TranslationController.tr("Not all operations are supported, view can not be displayed.", this));
						aReturn = false;
					}
				}
				theModelSize = new SizeF((float)aWidth, (float)aHeight);
			}
			catch (Exception aException)
			{
				aReturn = false;
				theModelSize = new SizeF(1, 1);
				UILogicController.MessageController.AddMessage(MSG_TYPE.Error, TranslationController.format("Can not export to file {0}.", this, new object[] { theFName }), aException);
			}
			aSaveForm.Owner = aOldOwner;

			if (aViewController != null)
				aViewController.Dispose();
			if (aAuxForm != null)
				aAuxForm.Close();
			return aReturn;
		}
		/// <summary>
		/// Prepare 3Dview control for export to file.
		/// </summary>
		/// <param name="theAuxCtrl"></param>
		private void setViewParameters(ViewController theAuxCtrl)
		{
			// The background is always copied. The camera (target, eye, scale, up vector and
			// center) is copied only for the View area or for views that are not 3D. A missing
			// source or auxiliary viewport leaves the auxiliary view unchanged.
			ViewController aViewController = GetSrcViewController();
			if (aViewController == null || aViewController.VPort == null)
				return;
			if (theAuxCtrl == null || theAuxCtrl.VPort == null)
				return;

			((ViewControl)theAuxCtrl.VPort).SetBackground(((ViewControl)aViewController.VPort).Background());
			if (this.PrintArea != PrintArea.View && ViewType == ViewType.View3D)
				return;

			double aXat = 0, aYat = 0, aZat = 0;
			((ViewControl)aViewController.VPort).At(out aXat, out aYat, out aZat);

			double aX = 0, aY = 0, aZ = 0;
			((ViewControl)aViewController.VPort).Eye(out aX, out aY, out aZ);

			double aScale = ((ViewControl)aViewController.VPort).Scale();

			double aXr = 0, aYr = 0, aZr = 0;
			((ViewControl)aViewController.VPort).Up(out aXr, out aYr, out aZr);

			double aXcenter = 0, aYcenter = 0;
			((ViewControl)aViewController.VPort).Center(out aXcenter, out aYcenter);

			((ViewControl)theAuxCtrl.VPort).SetAt(aXat, aYat, aZat);
			((ViewControl)theAuxCtrl.VPort).SetEye(aX, aY, aZ);
			((ViewControl)theAuxCtrl.VPort).SetScale(aScale);
			((ViewControl)theAuxCtrl.VPort).SetUp(aXr, aYr, aZr);
			((ViewControl)theAuxCtrl.VPort).SetCenter(aXcenter, aYcenter, true);
		}
		/// <summary>
		/// Creates a controller for the given viewport with this operation's view type, binds it to
		/// the current document and displays the objects chosen by PrintArea, so the result is
		/// ready to export.
		/// </summary>
		public ViewController GetViewController(ViewPort theViewPort)
		{
			var aViewController = new ViewController(theViewPort, myViewType);
			aViewController.CreateContexts(true, false);
			aViewController.Document = (IDocument)UILogicController.Document;
			displayObjects(aViewController);
			return aViewController;
		}
		/// <summary>
		/// Displayed and View both take every document object that the source view currently
		/// displays, All takes every object, and Selection takes the source view's selection. Any
		/// other area leaves the list empty. If the source view is missing, the method returns
		/// before tolerances are set and nothing is displayed.
		/// </summary>
		private void displayObjects(ViewController theAuxCtrl)
		{
			IList<int> aObjectIds = new List<int>();
			PrintArea aPrintArea = this.PrintArea;
			if (aPrintArea == PrintArea.Displayed || aPrintArea == PrintArea.View)
			{
				var aSrcViewController = GetSrcViewController();
				if (aSrcViewController == null)
					return;
				var aDocument = (IDocument)UILogicController.Document;
				foreach (int aObjectId in aDocument.GetObjects(ObjectType.All))
				{
					if (aSrcViewController.IsDisplayed(aObjectId))
						aObjectIds.Add(aObjectId);
				}
			}
			else if (aPrintArea == PrintArea.All)
			{
				var aDocument = (IDocument)UILogicController.Document;
				aObjectIds = aDocument.GetObjects(ObjectType.All);
			}
			else if (aPrintArea == PrintArea.Selection)
			{
				var aSrcViewController = GetSrcViewController();
				if (aSrcViewController == null)
					return;
				ISelectionData aSelection = new SelectionData();
				aSelection.Document = (IDocument)UILogicController.Document;
				((SelectionView)aSrcViewController).Selected(ref aSelection, false);
				aObjectIds = aSelection.GetSelected();
			}
			// The tolerance comes from the size of the chosen objects, so large models are meshed
			// more coarsely than small ones.
			double aTolerance = getRelevantTolerance(aPrintArea, aObjectIds);
			theAuxCtrl.SetTolerances(aTolerance, 0.2);
			theAuxCtrl.Display(aObjectIds, -1, Color.Empty, null);
		}
		/// <summary>
		/// For the View area or an image export, the auxiliary form simply takes the source form's
		/// size. Otherwise the form is scaled so that the viewport's bounding box fills the main
		/// frame, keeping the border between form and viewport. An empty or inverted box leaves the
		/// size unchanged.
		/// </summary>
		private void resizeView(ViewController theAuxCtrl, bool theToImage)
		{
			if (theAuxCtrl == null || theAuxCtrl.VPort == null)
				return;
			var aViewPort = (ViewPort)theAuxCtrl.VPort;
			var aForm = aViewPort.FindForm();
			if (aForm == null)
				return;

			if (this.PrintArea == PrintArea.View || theToImage)
			{
				var aViewController = GetSrcViewController();
				if (aViewController == null || aViewController.VPort == null)
					return;
				var aSrcForm = ((Control)aViewController.VPort).FindForm();
				if (aSrcForm == null)
					return;
				aForm.Size = aSrcForm.Size;
				return;
			}

			int aMinX, aMaxX, aMinY, aMaxY;
			((ViewControl)aViewPort).GetBndBox(out aMinX, out aMaxX, out aMinY, out aMaxY);
			if (aMinX >= aMaxX || aMinY >= aMaxY)
				return;
			var aMainForm = (Form)UILogicController.MainFrame;
			double aSrcWidth = aMaxX - aMinX;
			double aSrcHeight = aMaxY - aMinY;
			var aMainSize = aMainForm.Size;
			double aDstWidth = aMainSize.Width;
			double aDstHeight = aMainSize.Height;
			var aVPortSize = aViewPort.Size;
			double aViewWidth = aVPortSize.Width;
			double aViewHeight = aVPortSize.Height;
			var aFormSize = aForm.Size;
			// Example: a box of 400×200, a main frame of 1200×900, and a form of 820×620 around an
			// 800×600 viewport give a border of 20×20. The scales are 1180/400 = 2.95 and 880/200
			// = 4.4, the smaller one wins, and the new size is 1200×610.
			double aXTolerance = (aFormSize.Width - aViewWidth);
			double aYTolerance = (aFormSize.Height - aViewHeight);
			double aXScale = (aDstWidth - aXTolerance) / aSrcWidth;
			double aYScale = (aDstHeight - aYTolerance) / aSrcHeight;
			double aScale = Math.Min(aXScale, aYScale);
			int aNewXSize = (int)(aSrcWidth * aScale + aXTolerance);
			int aNewYSize = (int)(aSrcHeight * aScale + aYTolerance);
			var aSize = new Size(aNewXSize, aNewYSize);
			aForm.Size = aSize;
		}
		/// <summary>
		/// Get a tolerance from thePrintArea and theObjectIds
		/// </summary>
		/// <param name="thePrintArea"></param>
		/// <param name="theObjectIds"></param>
		/// <returns></returns>
		private double getRelevantTolerance(PrintArea thePrintArea, IList<int> theObjectIds)
		{
			double aTolerance = 0.0;
			double aXMin, aXMax, aZMin, aZMax, aYMin, aYMax;
			// For the View area, the source viewport's 2D bounding box is used with zero Z span.
			// Every other area uses the model box of the objects, including tools.
			if (thePrintArea != PrintArea.View)
			{
				TransformModel aTransformModel = new TransformModel(UILogicController.Document as OccDocument);
				aTransformModel.GetBoxWithTools(theObjectIds, out aXMin, out aYMin, out aZMin, out aXMax, out aYMax, out aZMax);
			}
			else
			{
				((ViewControl)GetSrcViewController().VPort).GetBndBox(out aXMin, out aXMax, out aYMin, out aYMax);
				aZMin = aZMax = 0;
			}
			double aXSpan = aXMax - aXMin, aYSpan = aYMax - aYMin, aZSpan = aZMax - aZMin;
			// The tolerance is 0.05% of the box diagonal, kept within 0.001..0.5. A 3000×4000 box
			// has a diagonal of 5000, which gives 2.5 and is capped at 0.5. A 100×0 box gives
			// 0.05.
			aTolerance = (Math.Sqrt(aXSpan * aXSpan + aYSpan * aYSpan + aZSpan * aZSpan)) * 0.0005;
			if (aTolerance > 0.50)
				aTolerance = 0.50;
			else if (aTolerance < 0.001)
				aTolerance = 0.001;
			return aTolerance;
		}
		#endregion

		#region Prepare the view to export into a file
		/// <summary>
		/// set the prefnces(current view parameters to operation)
		/// </summary>
		private void initFromPrefences()
		{
			// Each setting is overwritten only when its preference exists; others keep myDoc's
			// current value. Every key and id here matches the ones writePrefences stores.
			PreferencesController aPreferences = UILogicController.PreferencesController as PreferencesController;
			if (aPreferences != null)
			{
				if (aPreferences.IsValueFound("ColorPrint", 29))
					myDoc.EnableColors = aPreferences.GetBoolValue("ColorPrint", 29);
				if (aPreferences.IsValueFound("InversePrint", 30))
					myDoc.Inverse = aPreferences.GetBoolValue("InversePrint", 30);
				if (aPreferences.IsValueFound("AutoRotatePrint", 31))
					myDoc.AutoRotate = aPreferences.GetBoolValue("AutoRotatePrint", 31);
				if (aPreferences.IsValueFound("MirrorYPrint", 32))
					myDoc.MirrorY = aPreferences.GetBoolValue("MirrorYPrint", 32);
				if (aPreferences.IsValueFound("UsePathPrint", 33))
					myDoc.UsePath = aPreferences.GetBoolValue("UsePathPrint", 33);
				if (aPreferences.IsValueFound("TypeOfPrint", 34))
					myDoc.ScalingType = (ScalingType)aPreferences.GetIntegerValue("TypeOfPrint", 34);
				if (aPreferences.IsValueFound("ScalingCoef", 35))
					myDoc.ScalingCoef = (float)aPreferences.GetDoubleValue("ScalingCoef", 35);
				if (aPreferences.IsValueFound("PagesTypePrint", 36))
					myDoc.PagesType = (PagesType)aPreferences.GetIntegerValue("PagesTypePrint", 36);
				if (aPreferences.IsValueFound("OverlapPrint", 37))
					myDoc.Overlap = (float)aPreferences.GetDoubleValue("OverlapPrint", 37);
				if (aPreferences.IsValueFound("XRect", 38))
					myDoc.XRect = aPreferences.GetDoubleValue("XRect", 38);
				if (aPreferences.IsValueFound("YRect", 39))
					myDoc.YRect = aPreferences.GetDoubleValue("YRect", 39);
				if (aPreferences.IsValueFound("OriginXCoordinate", 40))
					myDoc.XPrint = aPreferences.GetDoubleValue("OriginXCoordinate", 40);
				if (aPreferences.IsValueFound("OriginYCoordinate", 41))
					myDoc.YPrint = aPreferences.GetDoubleValue("OriginYCoordinate", 41);
				if (aPreferences.IsValueFound("XCorrectValue", 42))
					myDoc.XCorrect = aPreferences.GetDoubleValue("XCorrectValue", 42);
				if (aPreferences.IsValueFound("YCorrectValue", 43))
					myDoc.YCorrect = aPreferences.GetDoubleValue("YCorrectValue", 43);
				if (aPreferences.IsValueFound("UseGeoDimensions", 44))
					myDoc.UseCalibration = aPreferences.GetBoolValue("UseGeoDimensions", 44);

				if (aPreferences.IsValueFound("Orientation", 45))
					myDoc.IsLandscape = aPreferences.GetBoolValue("Orientation", 45);					

				if (aPreferences.IsValueFound("Page", 46))
				{
					PageSettings defPageSettings = ((PrintDocument)myDoc).PrinterSettings.DefaultPageSettings;
					// Paper size and source are matched by name among those the printer offers. If
					// no name matches, the default stays as it is; if several match, the last one
					// is used.
					foreach (PaperSize paperSize in ((PrintDocument)myDoc).PrinterSettings.PaperSizes)
					{
						if (paperSize.PaperName == aPreferences.GetStringValue("Page", 46))
							defPageSettings.PaperSize = paperSize;
					}
				}
				if (aPreferences.IsValueFound("Source", 47))
				{
					PageSettings defPageSettings = ((PrintDocument)myDoc).PrinterSettings.DefaultPageSettings;
					foreach (PaperSource paperSource in ((PrintDocument)myDoc).PrinterSettings.PaperSources)
					{
						if (paperSource.SourceName == aPreferences.GetStringValue("Source", 47))
							defPageSettings.PaperSource = paperSource;
					}
				}
				if (aPreferences.IsValueFound("MarginLeft", 48))
				{
					PageSettings defPageSettings = ((PrintDocument)myDoc).PrinterSettings.DefaultPageSettings;
					defPageSettings.Margins.Left = aPreferences.GetIntegerValue("MarginLeft", 48);
				}
				if (aPreferences.IsValueFound("MarginRight", 49))
				{
					PageSettings defPageSettings = ((PrintDocument)myDoc).PrinterSettings.DefaultPageSettings;
					defPageSettings.Margins.Right = aPreferences.GetIntegerValue("MarginRight", 49);
				}
				if (aPreferences.IsValueFound("MarginTop", 50))
				{
					PageSettings defPageSettings = ((PrintDocument)myDoc).PrinterSettings.DefaultPageSettings;
					defPageSettings.Margins.Top = aPreferences.GetIntegerValue("MarginTop", 50);
				}
				if (aPreferences.IsValueFound("MarginBottom", 51))
				{
					PageSettings defPageSettings = ((PrintDocument)myDoc).PrinterSettings.DefaultPageSettings;
					defPageSettings.Margins.Bottom = aPreferences.GetIntegerValue("MarginBottom", 51);
				}
            }
		}
		private void writePrefences()
		{
			PreferencesController aPreferences = UILogicController.PreferencesController as PreferencesController;
			if (aPreferences != null)
			{
				// Paper, source and margins are read from the printer's default page settings, the
				// same object initFromPrefences changes.
				var aPageSettings = ((PrintDocument)myDoc).PrinterSettings.DefaultPageSettings;
				aPreferences.SetValue("AutoRotatePrint", 31, myDoc.AutoRotate);
				aPreferences.SetValue("ColorPrint", 29, myDoc.EnableColors);
				aPreferences.SetValue("InversePrint", 30, myDoc.Inverse);
				aPreferences.SetValue("MirrorYPrint", 32, myDoc.MirrorY);
				aPreferences.SetValue("UsePathPrint", 33, myDoc.UsePath);
				aPreferences.SetValue("TypeOfPrint", 34, (int)myDoc.ScalingType);
				aPreferences.SetValue("ScalingCoef", 35, (double)myDoc.ScalingCoef);
				aPreferences.SetValue("PagesTypePrint", 36, (int)myDoc.PagesType);
				aPreferences.SetValue("OverlapPrint", 37, (double)myDoc.Overlap);
				aPreferences.SetValue("XRect", 38, myDoc.XRect);
				aPreferences.SetValue("YRect", 39, myDoc.YRect);
				aPreferences.SetValue("OriginXCoordinate", 40, myDoc.XPrint);
				aPreferences.SetValue("OriginYCoordinate", 41, myDoc.YPrint);
				aPreferences.SetValue("XCorrectValue", 42, myDoc.XCorrect);
				aPreferences.SetValue("YCorrectValue", 43, myDoc.YCorrect);
				aPreferences.SetValue("UseGeoDimensions", 44, myDoc.UseCalibration);

				aPreferences.SetValue("Orientation", 45, myDoc.IsLandscape);
				aPreferences.SetValue("Page", 46, aPageSettings.PaperSize.PaperName);
				aPreferences.SetValue("Source", 47, aPageSettings.PaperSource.SourceName);
				aPreferences.SetValue("MarginLeft", 48, aPageSettings.Margins.Left);
				aPreferences.SetValue("MarginRight", 49, aPageSettings.Margins.Right);
				aPreferences.SetValue("MarginTop", 50, aPageSettings.Margins.Top);
				aPreferences.SetValue("MarginBottom", 51, aPageSettings.Margins.Bottom);
			}
		}
		#endregion

		/// <summary>
		/// Событие совершаемое в момент начала печати
		/// </summary>
		/// <param name="sender">Отправитель события</param>
		/// <param name="theArgs">Аргументы события</param>
		protected void onBeginPrint(object sender, PrintEventArgs theArgs)
		{
			// The cancel flag is reset at the start of each print run. Without a preferences
			// controller the method returns before any limit check.
			myIsPrintCancel = false;
			int aMaxPageToPrint = 0;
			PreferencesController aPreferences = UILogicController.PreferencesController as PreferencesController;
			if (aPreferences == null)
				return;
			// If the preference is missing, the limit stays 0, so any job with at least one page
			// shows the question.
			if (aPreferences.IsValueFound("StatusPaperSizeWindows", 52))
				aMaxPageToPrint = aPreferences.GetIntegerValue("StatusPaperSizeWindows", 52);
			int aPagesCount = myDoc.GetAllPagesCount();
			// A negative page count is also treated as over the limit.
			if (aPagesCount < 0 || aPagesCount > aMaxPageToPrint)
			{
				if (CPRO.ShowDialog(TranslationController.tr("MSG_Print_SpoolerLimitCaption", this), TranslationController.tr("MSG_Print_LimitCaption", this), MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
				{
					// Only Cancel stops the print: it sets the event's Cancel flag and records the
					// cancellation in myIsPrintCancel. OK lets printing go ahead.
					theArgs.Cancel = true;
					myIsPrintCancel = true;
				}
			}
		}
	}
}
