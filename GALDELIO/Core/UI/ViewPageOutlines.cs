/*
 * Passes page outlines to a view controller so the user sees how the current model splits onto
 * printed pages. fillData copies print settings from the print operation's document into fields.
 * computeBounds combines those fields with the model's bounding box to get an outline frame and
 * per-page steps, and DisplayOutlines hands them to the view controller. Handlers on the view
 * controller's ObjectChanged and the print operation's SettingsChanged redo this whenever the
 * model or settings change. isFirstView records whether those handlers are detached, so showing
 * the outlines again does not attach them twice.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Drawing.Printing;

using GALDELIO.Core;
using GALDELIO.Core.Utility;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.UI.Print;

namespace GALDELIO.Core.UI
  {
  /// <summary>
  /// Display and build page outlines
  /// </summary>
  public class ViewPageOutlines
  {
    ViewController myVC;
    //< first display or not
    bool isFirstView = true;
    //< print paper type
    bool myLandscape;
    ScalingType myScalingType;
    float myScalingCoef;
    PagesType myPagesType;
    bool myAutoRotate;
    /// <summary>
    /// Half the document overlap when printing on several pages, otherwise zero.
    /// </summary>
    float myOverlap;
    Margins myMargins;
    PaperSize myPaperSize;
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="theViewController">View controller</param>
    public ViewPageOutlines(ViewController theViewController)
      {
      myVC = theViewController;
      // The constructor attaches both handlers itself, so the flag is cleared to stop the next
      // DisplayOutlines(true) from attaching them a second time.
      isFirstView = false;
      fillData();
      myVC.ObjectChanged += new EventHandler<EventArgs>(onRecompute);
      (UILogicController.OperationStack.GetOperation(
        (int)OperationID.Print) as OperationPrint).SettingsChanged += onSettingsChanged;
      }

    ///<summary>
    ///Fill data from printing object
    ///</summary>
    void fillData()
      {
      OperationPrint aPrintOp = UILogicController.OperationStack.GetOperation(
        (int)OperationID.Print) as OperationPrint;
      PageSettings aPageSettings = aPrintOp.PrintDocument.DefaultPageSettings;
      myPaperSize = aPageSettings.PaperSize;
      myLandscape = aPageSettings.Landscape;
      myMargins = aPageSettings.Margins;
      myPagesType = aPrintOp.PrintDocument.PagesType;
      myScalingType = aPrintOp.PrintDocument.ScalingType;
      myScalingCoef = aPrintOp.PrintDocument.ScalingCoef;
      myAutoRotate = aPrintOp.PrintDocument.AutoRotate;
      // Overlap only matters when the image is spread over several pages, so it is zeroed for any
      // other pages type.
      myOverlap = (myPagesType == PagesType.SeveralPages) ? (aPrintOp.PrintDocument.Overlap / 2.0f) : 0.0f;
      }

    
    /// <summary>
    /// Compute page bounds
    /// </summary>
    /// <param name="theWidthStep">Step between windows by the horizontal</param>
    /// <param name="theHeightStep">Step between windows by the vertical</param>
    /// <param name="theOverlap">Overlap factor</param>
    /// <returns>Page bounds (Left, Right, Bottom, Top)</returns>
    IList<double> computeBounds(out double theWidthStep, out double theHeightStep, out double theOverlap)
      {
      theWidthStep = theHeightStep = theOverlap = 0.0;
      List<double> aRes = new List<double>();

      OperationPrint aPrintOp = UILogicController.OperationStack.GetOperation(
        (int)OperationID.Print) as OperationPrint;

      // Display units are hundredths of an inch; converting to hundredths of a millimetre and
      // dividing by 100 gives millimetres for all page sizes below.
      Margins aMargins = PrinterUnitConvert.Convert(myMargins, PrinterUnit.Display, PrinterUnit.HundredthsOfAMillimeter);
      float aTopMargin = aMargins.Top / 100.0f;
      float aBottomMargin = aMargins.Bottom / 100.0f;
      float aLeftMargin = aMargins.Left / 100.0f;
      float aRightMargin = aMargins.Right / 100.0f;
      float aPaperWidth = PrinterUnitConvert.Convert(myPaperSize.Width, PrinterUnit.Display, PrinterUnit.HundredthsOfAMillimeter) / 100.0f;
      float aPaperHeight = PrinterUnitConvert.Convert(myPaperSize.Height, PrinterUnit.Display, PrinterUnit.HundredthsOfAMillimeter) / 100.0f;

      float aWidth;
      float aHeight;
      // In landscape the paper's height runs across the page, so the printable width comes from
      // the paper height and the printable height from the paper width.
      if (myLandscape)
        {
        aWidth = aPaperHeight - aLeftMargin - aRightMargin;
        aHeight = aPaperWidth - aBottomMargin - aTopMargin;
        }
      else
        {
        aWidth = aPaperWidth - aLeftMargin - aRightMargin;
        aHeight = aPaperHeight - aBottomMargin - aTopMargin;
        }

      // Margins that consume the whole paper leave no printable area, so an all-zero box is
      // returned.
      if (aWidth <= 0 || aHeight <= 0)
        {
        aRes.AddRange(new double[] { 0.0, 0.0, 0.0, 0.0 });
        return aRes;
        }

      // The model's extent is read through a temporary form holding a fresh viewport tied to a
      // view controller from the print operation; the controller is disposed and the form closed
      // as soon as the box is read.
      Form aForm = new Form();
      ViewPort aViewPort = new ViewPort();
      ViewWindow aViewWindow = new ViewWindow(aViewPort);
      aForm.Controls.Add(aViewWindow);
      aForm.ShowInTaskbar = false;

      ViewController aVC = aPrintOp.GetViewController(aViewPort);

      // The main frame is made topmost while the temporary form is shown so that form does not
      // appear above it; the previous setting is restored afterwards.
      bool aTopMost = UILogicController.MainFrame.TopMost;
      UILogicController.MainFrame.TopMost = true;
      aForm.Show();
      UILogicController.MainFrame.TopMost = aTopMost;
      double aLeft;
      double aRight;
      double aBottom;
      double aTop;
      aViewPort.GetBndBox(out aLeft, out aRight, out aBottom, out aTop);
      aVC.Dispose();
      aForm.Close();
      // An all-zero bounding box is treated as an empty view and returned unchanged.
      if(aLeft == 0.0 && aRight == 0.0 && aBottom == 0.0 && aTop == 0.0)
        {
        aRes.AddRange(new double[] { aLeft, aRight, aBottom, aTop });
        return aRes;
        }

      float aImageWidth = (float)(aRight - aLeft);
      float aImageHeight = (float)(aTop - aBottom);

      // The printable area is turned to match the image's orientation, e.g. a 300x100 image on a
      // 190x277 page makes the page 277x190.
      if (myAutoRotate && ((aImageWidth > aImageHeight && aWidth < aHeight) ||
        (aImageWidth < aImageHeight && aWidth > aHeight)))
        {
        float temp = aWidth;
        aWidth = aHeight;
        aHeight = temp;
        }

      float aIncr = 0.0f;
      // The page keeps its aspect ratio while growing or shrinking until it just covers the image.
      // For example, a 200x100 page with a 100x80 image first shrinks to 100x50, which is still
      // too short, so the height grows to 80 and the width to 160, covering the image.
      if(myScalingType == ScalingType.FitIntoPages)
        {
        float aRatio = aHeight / aWidth;
        float aScaledForWidthHeight = 0.0f;
        float aScaledForHeightWidth = 0.0f;
        bool aDone = false;
        while (!aDone)
          {
          if (aImageWidth <= aWidth && aImageHeight <= aHeight)
            {
            aWidth = aImageWidth;
            aHeight = aWidth * aRatio;
            }
          else
            {
            aScaledForWidthHeight = (aImageWidth - aWidth);
            aScaledForHeightWidth = (aImageHeight - aHeight);
            if (aScaledForWidthHeight >= aScaledForHeightWidth)
              {
              aWidth += aScaledForWidthHeight;
              aHeight = aWidth * aRatio;
              }
            else
              {
              aHeight = aHeight + aScaledForHeightWidth;
              aWidth = aHeight / aRatio;
              }
            }
          if (aWidth >= aImageWidth && aHeight >= aImageHeight)
            {
            aDone = true;
            }
          }

        // The extra space is split evenly on both sides so the image sits centred in the enlarged
        // frame.
        aIncr = (aWidth - aImageWidth) / 2.0f;
        aLeft -= aIncr;
        aRight += aIncr;

        aIncr = (aHeight - aImageHeight) / 2.0f;
        aBottom -= aIncr;
        aTop += aIncr;
        }
      else if(myScalingType == ScalingType.OriSize ||
        myScalingType == ScalingType.Manual)
        {
        // A scale of 1 is used for original size, or the user's coefficient for manual scaling.
        aIncr = 1.0f;
        if (myScalingType == ScalingType.Manual)
          aIncr = myScalingCoef;
        if(myPagesType == PagesType.SeveralPages)
          {
          theOverlap = myOverlap;

          // A page no larger than the overlap could never advance, so the outlines are abandoned
          // with an all-zero box.
          if (aWidth / aIncr <= theOverlap || aHeight / aIncr <= theOverlap)
            {
            aRes.AddRange(new double[] { 0.0, 0.0, 0.0, 0.0 });
            return aRes;
            }
          }

        // Dividing by the scale gives the part of the model that one page covers.
        aWidth = (aWidth) / aIncr;
        aHeight = (aHeight) / aIncr;
        // The width is padded up to a whole number of pages that advance by width minus overlap.
        // For example, with page width 200, overlap 10 and image 450, 450 % 190 = 70 and the
        // padding is 130, giving 580 = 200 + 190 + 190.
        aIncr = aWidth - aImageWidth % (aWidth - (float)theOverlap);

        aLeft -= aIncr / 2.0f;
        aRight = aLeft + aImageWidth + aIncr;
    
        // An image shorter than one page is centred within a single page height; taller images are
        // padded the same way as the width.
        float aHeightIncr = aImageHeight - aHeight;
        if(aHeightIncr < 0.0f)
        {
        aBottom -= (aHeight - aImageHeight) / 2.0f;
        aTop = aBottom + aHeight;
        }
        else {
          aIncr = aHeight - aImageHeight % (aHeight - (float)theOverlap);

          aBottom -= aIncr / 2.0f;
          aTop = aBottom + aImageHeight + aIncr; }

        // The steps report one page's size in model units for the view controller to lay out each
        // page.
        theWidthStep = aWidth;
        theHeightStep = aHeight;
        }

      // The bounds are returned in the order left, right, bottom, top.
      aRes.AddRange(new double[] { aLeft, aRight, aBottom, aTop });
      return aRes;
      }

    /// <summary>
    /// Repage
    /// </summary>
    void onRecompute(object theSender, EventArgs theArgs)
      {
      DisplayOutlines(true);
      }

    /// <summary>
    /// Repage and update if view of outlines
    /// </summary>
    void onSettingsChanged(object theSender, EventArgs theArgs)
      {
      // Cached settings are refreshed before recomputing so the new paper, margins and scaling are
      // used.
      fillData();
      DisplayOutlines(true);
      }

    
    /// <summary>
    /// Display outlines of page bounds
    /// </summary>
    /// <param name="isDisplay">Display outlines or not</param>
    public void DisplayOutlines(bool isDisplay)
      {
      // Nothing can be shown without a view controller.
      if (myVC == null)
        {
        return;
        }

      IList<double> aBounds = null;
      double aWidthStep = 0.0;
      double aHeightStep = 0.0;
      double anOverlap = 0.0;
        
      // Bounds are computed only when showing; when hiding, null bounds and zero steps are passed.
      if (isDisplay)
        {
        aBounds = computeBounds(out aWidthStep, out aHeightStep, out anOverlap);
        if (isFirstView)
          {
          myVC.ObjectChanged += new EventHandler<EventArgs>(onRecompute);
          (UILogicController.OperationStack.GetOperation(
            (int)OperationID.Print) as OperationPrint).SettingsChanged += onSettingsChanged;
          isFirstView = false;
          }
        }
      else
        {
        // Hiding detaches both handlers and sets the flag, so the next display reattaches them.
        myVC.ObjectChanged -= onRecompute;
        (UILogicController.OperationStack.GetOperation(
          (int)OperationID.Print) as OperationPrint).SettingsChanged -= onSettingsChanged;
        isFirstView = true;
        }
      myVC.DisplayPageOutlines(isDisplay, aBounds, aWidthStep, aHeightStep, anOverlap);
      }

   }
  }
