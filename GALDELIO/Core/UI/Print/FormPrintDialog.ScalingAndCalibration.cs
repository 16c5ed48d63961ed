/*
 * Exposes the print dialog's scaling, page-splitting, orientation and calibration choices as
 * properties backed directly by its controls, and uses change handlers to keep dependent controls
 * consistent. Calibration ties three values per axis: the nominal rectangle size, the measured
 * printed size and a correction coefficient. Editing either size recomputes the coefficient as
 * Rect / Print, and editing the coefficient recomputes the printed size. A shared
 * myBlockEventHandlers flag is raised around programmatic writes so those handlers skip
 * recomputing. storeHdevmode captures the printer's devmode and default page settings, and
 * restoreHdevmode puts them back when the dialog is cancelled.
 */
#region Using Directives

using System;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Drawing;

using GALDELIO.Core.UI.Common.CoreResources.Forms;

#endregion


namespace GALDELIO.Core.UI.Print
{
  public partial class FormPrintDialog : CProBaseForm
  {

    #region Properties

    public bool MirrorY
    {
      get
      {
        return myMirrorYChk.Checked;
      }
      set
      {
        myMirrorYChk.Checked = value;
      }
    }

    public bool UsePath
    {
      get
      {
        return myPathChk.Checked;
      }
      set
      {
        myPathChk.Checked = value;
      }
    }

    /// <summary>
    /// Fit is checked first, so it wins over OriSize; any other state, including no button checked,
    /// reads as Manual.
    /// </summary>
    public ScalingType ScalingType
    {
      get
      {
        if ( myFitBtn.Checked ) return ScalingType.Fit;
        else if ( myOriSizeBtn.Checked ) return ScalingType.OriSize;
        return ScalingType.Manual;
      }
      set
      {
        switch ( value )
        {
          case ScalingType.Fit:
            myFitBtn.Checked = true;
            break;
          case ScalingType.OriSize:
            myOriSizeBtn.Checked = true;
            break;
          case ScalingType.Manual:
          // Unknown enum values fall through to the manual scaling button.
          default:
            myScalingBtn.Checked = true;
            break;
        }
      }
    }

    public Single ScalingCoef
    {
      get
      {
        return ( Single )myScalingSpin.Value;
      }
      set
      {
        myScalingSpin.Value = value;
      }
    }

    public PagesType PagesType
    {
      get
      {
        // Only the one-page button reads as OnePage; every other state reads as SeveralPages.
        if ( myOnePageBtn.Checked ) return PagesType.OnePage;
        return PagesType.SeveralPages;
      }
      set
      {
        switch ( value )
        {
          case PagesType.OnePage:
            myOnePageBtn.Checked = true;
            break;
          case PagesType.SeveralPages:
          default:
            mySeveralPageBtn.Checked = true;
            break;
        }
      }
    }

    public Single Overlap
    {
      get
      {
        return ( Single )myOverlapSpin.Value;
      }
      set
      {
        myOverlapSpin.Value = value;
      }
    }

    public Int32 ActiveTab
    {
      get
      {
        return myTabControl.SelectedIndex;
      }
      set
      {
        // Indices at or past the tab count are ignored; only the upper bound is checked here.
        if ( myTabControl.TabPages.Count > value )
          myTabControl.SelectedIndex = value;
      }
    }

    #endregion Properties

    #region Event Handlers

    private void onScalingTypeChanged(Object sender, EventArgs e)
    {
      ScalingType scalingType = ScalingType;
      switch ( scalingType )
      {
        // Manual enables coefficient entry; Fit disables it and also checks the one-page button;
        // OriSize only disables it.
        case ScalingType.Manual:
          myScalingSpin.Enabled = true;
          break;
        case ScalingType.Fit:
          myScalingSpin.Enabled = false;
          myOnePageBtn.Checked = true;
          break;
        case ScalingType.OriSize:
          myScalingSpin.Enabled = false;
          break;
      }
    }

    private void onPageNumberChanged( Object sender, EventArgs e )
    {
      PagesType type = PagesType;
      // Overlap entry is enabled only for SeveralPages.
      myOverlapSpin.Enabled = type == PagesType.SeveralPages;
    }



    #endregion Event Handlers

    #region Calibration Handling

    /// <summary>
    /// Description : The width of the printed rectangle (mm)
    /// </summary>
    public Double XRect
    {
      get
      {
        return myXRect.Value;
      }
      set
      {
        myXRect.Value = value;
      }
    }

    /// <summary>
    /// Description : The height of the printed rectangle (mm)
    /// </summary>
    public Double YRect
    {
      get
      {
        return myYRect.Value;
      }
      set
      {
        myYRect.Value = value;
      }
    }

    /// <summary>
    /// Description : The width of the measured printed rectangle (mm)
    /// </summary>
    public Double XPrint
    {
      get
      {
        return myXPrint.Value;
      }
      set
      {
        myXPrint.Value = value;
      }
    }

    /// <summary>
    /// Description : The height of the measured printed rectangle (mm)
    /// </summary>
    public Double YPrint
    {
      get
      {
        return myYPrint.Value;
      }
      set
      {
        myYPrint.Value = value;
      }
    }

    /// <summary>
    /// Description : The width correction coefficient (Rect / Print)
    /// </summary>
    public Double XCorrect
    {
      get
      {
        return myXCorrect.Value;
      }
      set
      {
        myXCorrect.Value = value;
      }
    }

    /// <summary>
    /// Description : The height correction coefficient (Rect / Print)
    /// </summary>
    public Double YCorrect
    {
      get
      {
        return myYCorrect.Value;
      }
      set
      {
        myYCorrect.Value = value;
      }
    }

    public Boolean UseCalibration
    {
      get
      {
        return myUseCalibration.Checked;
      }
      set
      {
        myUseCalibration.Checked = value;
      }
    }

    public Boolean IsLandscape
    {
      get
      {
        return myLandscapeBtn.Checked;
      }
      set
      {
        // mySyncSettings stays true only while the landscape button is written, so code reading it
        // during the resulting change can tell the change came from this setter.
        mySyncSettings = true;
        myLandscapeBtn.Checked = value;
        mySyncSettings = false;
      }
    }

    private void onPrintCalibrBtn( Object sender, EventArgs e )
    {
      // The event is raised with empty arguments, and only when it has subscribers.
      if ( PrintCalibration != null ) PrintCalibration( this, new EventArgs() );
    }

    private void onChangeXRectangle( Object sender, EventArgs e )
    {
      // Both the rectangle width and the measured width feed setXCorrectFactor; the update is
      // skipped while handlers are blocked.
      if ( !IsEventHandlersBlocked() )
      {
        setXCorrectFactor();
      }
    }

    private void onChangeYRectangle( Object sender, EventArgs e )
    {
      if ( !IsEventHandlersBlocked() )
      {
        setYCorrectFactor();
      }
    }

    private void onChangeXPrinted( Object sender, EventArgs e )
    {
      if ( !IsEventHandlersBlocked() )
      {
        setXCorrectFactor();
      }
    }

    private void onChangeYPrinted( Object sender, EventArgs e )
    {
      if ( !IsEventHandlersBlocked() )
      {
        setYCorrectFactor();
      }
    }

    private void setXCorrectFactor()
    {
      // Blocking stops the write to XCorrect from re-entering onChangeCorrectXF and recomputing
      // XPrint. The previous state is restored rather than cleared, so a caller that was already
      // blocked stays blocked. Example: XRect 100, XPrint 98 gives XCorrect ≈ 1.0204; a printed
      // width below 0.0001 gives 0.
      Boolean _BlockEventHandlers = BlockEventHandlers( true );
      // Limit XCorrect value because divition by zero can crash program
      if ( XPrint < 0.0001 )
        XCorrect = 0.0;
      else
        XCorrect = XRect / XPrint;
      BlockEventHandlers( _BlockEventHandlers );
    }

    private void setYCorrectFactor()
    {
      // Same scheme as the X axis. Example: YRect 150, YPrint 152 gives YCorrect ≈ 0.9868.
      Boolean _BlockEventHandlers = BlockEventHandlers( true );
      // Limit YCorrect value because divition by zero can crash program
      if ( YPrint < 0.0001 )
        YCorrect = 0.0;
      else
        YCorrect = YRect / YPrint;
      BlockEventHandlers( _BlockEventHandlers );
    }

    private void onChangeCorrectXF( Object sender, EventArgs e )
    {
      // This is the reverse of setXCorrectFactor. Example: XRect 100 with XCorrect 1.25 gives
      // XPrint 80. Coefficients of 0.0001 or less are ignored to avoid dividing by zero.
      if ( XCorrect > 0.0001 && !IsEventHandlersBlocked() )
      {
        XPrint = XRect / XCorrect;
      }
    }

    private void onChangeCorrectYF( Object sender, EventArgs e )
    {
      // Same inverse for Y: YPrint = YRect / YCorrect, skipped for coefficients of 0.0001 or less.
      if ( YCorrect > 0.0001 && !IsEventHandlersBlocked() )
      {
        YPrint = YRect / YCorrect;
      }
    }

    /// <summary>
    /// The method recalculates the calibration rectangle from the page size,
    /// swaps the X and Y values when the orientation changed, or resets the
    /// values when one of them is zero.
    /// </summary>
    private void updateCalibrationRect( Boolean theToInit, Boolean theOriChanged )
    {
      // The whole update runs blocked, so none of the writes below trigger the per-axis handlers.
      Boolean _BlockEventHandlers = BlockEventHandlers( true );
      // An explicit init or any zero value resets both axes to the page-derived rectangle, with
      // measured size equal to nominal and coefficient 1.0.
      if ( theToInit
        || ( XCorrect == 0.0 ) || ( YCorrect == 0.0 )
        || ( XPrint == 0.0 ) || ( YPrint == 0.0 )
        || ( XRect == 0.0 ) || ( YRect == 0.0 ) )
      {
        // e.g. XRect and YRect are recalculated from page size with unit mm
        SizeF size = Tool.InitCalibrationRect(myPageSettings);
        XRect = size.Width;
        YRect = size.Height;
        XPrint = size.Width;
        YPrint = size.Height;
        XCorrect = 1.0;
        YCorrect = 1.0;
      }
      else if ( theOriChanged )
      {
        // the orientation changed, so the X and Y values are exchanged
        Double tmpValue = myXRect.Value;
        myXRect.Value = myYRect.Value;
        myYRect.Value = tmpValue;

        tmpValue = myXPrint.Value;
        myXPrint.Value = myYPrint.Value;
        myYPrint.Value = tmpValue;

        tmpValue = myXCorrect.Value;
        myXCorrect.Value = myYCorrect.Value;
        myYCorrect.Value = tmpValue;
      }
      else
      {
        // Otherwise the nominal rectangle is reloaded from the page settings and the printed sizes
        // are derived from the kept coefficients. Example: XRect 200 with XCorrect 1.02 gives
        // XPrint ≈ 196.08. Zero coefficients cannot reach this branch because the first branch
        // catches them.
        SizeF size = Tool.InitCalibrationRect(myPageSettings);
        XRect = size.Width;
        YRect = size.Height;
        XPrint = XRect / XCorrect;
        YPrint = YRect / YCorrect;
      }
      BlockEventHandlers( _BlockEventHandlers );
    }


    public Boolean BlockEventHandlers( Boolean theState )
    {
      // Returns the prior state so callers can restore it afterwards, allowing nested blocking.
      Boolean result = myBlockEventHandlers;
      myBlockEventHandlers = theState;
      return result;
    }

    public Boolean IsEventHandlersBlocked( )
    {
      return myBlockEventHandlers;
    }

    #endregion Calibration Handling


    /// <summary>
    /// Store the printer's devmode and a copy of its default page settings
    /// </summary>
    private void storeHdevmode()
    {
      // The handle is reset before re-reading; if mySettings is null it stays zero, and a later
      // restore does nothing.
      if ( myHdevmode != IntPtr.Zero )
        myHdevmode = IntPtr.Zero;
      if ( mySettings != null )
      {
        myHdevmode = mySettings.GetHdevmode();
        // The clone keeps the orientation, paper size and margins as they were before the dialog
        // changed them.
        myInitPageSettings = mySettings.DefaultPageSettings.Clone() as PageSettings;
      }
    }

    /// <summary>
    /// Restore the printer settings from the previously stored devmode when it is valid
    /// </summary>
    private void restoreHdevmode()
    {
      if ( myHdevmode != IntPtr.Zero )
      {
        // The devmode is applied to both the printer settings and its default page settings. The
        // saved orientation, paper size and margins then overwrite what the devmode set.
        mySettings.SetHdevmode( myHdevmode );
        mySettings.DefaultPageSettings.SetHdevmode( myHdevmode );
        mySettings.DefaultPageSettings.Landscape = myInitPageSettings.Landscape;
        mySettings.DefaultPageSettings.PaperSize = myInitPageSettings.PaperSize;
        mySettings.DefaultPageSettings.Margins = myInitPageSettings.Margins;
        // Zeroing the handle makes a second restore a no-op until storeHdevmode runs again.
        myHdevmode = IntPtr.Zero;
      }
    }

    private void onCancel(Object sender, EventArgs e)
    {
      // Settings are restored before the result is set, so the caller sees the original printer
      // state after a cancel.
      restoreHdevmode();
      DialogResult = DialogResult.Cancel;
    }
    
    private void onEnableColorsChanged(Object theSender, EventArgs theArgs)
    {
      // The inverse option can be used only while colors are unchecked, and it is cleared whenever
      // it becomes enabled.
      Boolean isEnabled = !myEnableColorsChk.Checked;
      myInverseChk.Enabled = isEnabled;
      if ( isEnabled )
        myInverseChk.Checked = false;
    }

  } // End class
} // End namespace
