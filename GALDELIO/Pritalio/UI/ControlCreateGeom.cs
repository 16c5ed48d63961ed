using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using GALDELIO.Core.Common;
using GALDELIO.Core.Indices;
using GALDELIO.Core.Primitives;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Core.UI.Controls;
using GALDELIO.Core.Utility;
using GALDELIO.CircuitBoardPlotter.DataModel;
using GALDELIO.Core.Path.Common;
using GALDELIO.Core.Options;

namespace GALDELIO.Pritalio.UI
{
  /// <summary>
  /// Layout description for creating geometries.
  /// </summary>
  public partial class ControlCreateGeom : UserControl, ILocalizable
  {
    /// <summary>
    /// Layout description.
    /// </summary>
    private GeomLayoutParametes myLayoutParameters;
    private Dictionary<string, Control> myLocalizationMap;

    /// <summary>
    /// Constructor.
    /// </summary>
    public ControlCreateGeom()
    {
      InitializeComponent();
      myLocalizationMap = new Dictionary<string, Control>();
      // This runs after InitializeComponent so that the designer texts, which are resource keys
      // such as "LBL_LAYER", are present to map.
      this.processTranslationControls(myMainTableLayout);

      // Liste der Arc direction Combobox hinzufügen
      myArcDirection.Items.Add(new CProTranslatedItem<GeomArcDirection>(GeomArcDirection.Clockwise, "IT_CLOCKWISE"));
      myArcDirection.Items.Add(new CProTranslatedItem<GeomArcDirection>(GeomArcDirection.CounterClockwise, "IT_COUNTER_CLOCKWISE"));

      // Parameters auf Standard setzen
      LayoutParameters = GeomLayoutParametes.LayerSelector | GeomLayoutParametes.StartPointInput | GeomLayoutParametes.EndPointInput;
      // Checking the segment radio fires onSegmentArcRadioChanged, which enables the segment
      // inputs and disables the arc inputs before any caller sees the control.
      myIsSegment.Checked = true;
    }

    /// <summary>
    /// Layout des verwendenen UserControl.
    /// </summary>
    [Browsable(true)]
    public GeomLayoutParametes LayoutParameters
    {
      get
      {
        return myLayoutParameters;
      }
      set
      {
        // The guard skips the row refresh when the value is unchanged, so the constructor only
        // applies visibility because its default differs from the field's initial zero value.
        if (myLayoutParameters == value)
        {
          return;
        }
        myLayoutParameters = value;
        // Suspending layout keeps the table from re-laying out once per changed control.
        // ResumeLayout(true) then applies all the visibility changes in one pass.
        this.myMainTableLayout.SuspendLayout();
        this.updateControls(GeomLayoutParametes.PhaseSelector, 0);
        this.updateControls(GeomLayoutParametes.LayerSelector, 1);
        this.updateControls(GeomLayoutParametes.ToolSelector, 2);
        this.updateControls(GeomLayoutParametes.ApertureSelector, 3);
        this.updateControls(GeomLayoutParametes.CoordinatSystem, 4);
        this.updateControls(GeomLayoutParametes.CenterInput, 5);
        // Diameter shares row 5 with the centre inputs. It is set after the row pass so that the
        // DiameterInput flag alone decides whether these two controls show.
        this.myLabelDiam.Visible = this.myCircleDiam.Visible = ((LayoutParameters & GeomLayoutParametes.DiameterInput) == GeomLayoutParametes.DiameterInput);
        this.updateControls(GeomLayoutParametes.StartPointInput, 6);
        this.updateControls(GeomLayoutParametes.EndPointInput, 7);
        this.updateControls(GeomLayoutParametes.ElementType, 8);
        // Element type governs three rows: segment deltas (8), arc direction (9), and radius with
        // angle (10). The segment/arc radio panel sits in row 8 with a row span of 3, so GetRow
        // reports 8 and it follows that flag.
        this.updateControls(GeomLayoutParametes.ElementType, 9);
        this.updateControls(GeomLayoutParametes.ElementType, 10);
        this.updateControls(GeomLayoutParametes.CurveWidthInput, 11);
        this.myMainTableLayout.ResumeLayout(true);
      }
    }

    /// <summary>
    /// Zeile sichtbar schalten oder nicht.
    /// </summary>
    /// <param name="theRowParameter">Zeile die es zu prüfen gibt.</param>
    /// <param name="theRowIndex">Zeilenindex.</param>
    private void updateControls(GeomLayoutParametes theRowParameter, int theRowIndex)
    {
      // A row shows only when every bit of theRowParameter is set in the layout. Each control is
      // matched by its starting row, so a spanning control follows the flag of its first row.
      bool isVisable = (this.LayoutParameters & theRowParameter) == theRowParameter;
      foreach (Control childControl in this.myMainTableLayout.Controls)
      {
        if (this.myMainTableLayout.GetRow(childControl) == theRowIndex)
        {
          childControl.Visible = isVisable;
        }
      }
    }

    /// <summary>
    /// Event about the change of the element type.
    /// </summary>
    public event EventHandler ElementTypeChanged;

    /// <summary>
    /// Handle element-type change.
    /// </summary>
    /// <param name="theSender">Who called.
    /// <param name="theArgs">What was called.
    private void onSegmentArcRadioChanged(object theSender, EventArgs theArgs)
    {
      // isSegment = die Segment-Felder müssen frei eingebbar sein
      this.myLabelSegmentX.Enabled = this.myIsSegment.Checked;
      this.myNextX.Enabled = this.myIsSegment.Checked;
      this.myLabelSegmentY.Enabled = this.myIsSegment.Checked;
      this.myNextY.Enabled = this.myIsSegment.Checked;

      // isArc  = die Radius/Winkel-Felder müssen frei eingebbar sein
      this.myArcDirection.Enabled = this.myIsArc.Checked;
      this.myLabelRadius.Enabled = this.myIsArc.Checked;
      this.myArcRadius.Enabled = this.myIsArc.Checked;
      this.myLabelAngle.Enabled = this.myIsArc.Checked;
      this.myArcAngle.Enabled = this.myIsArc.Checked;

      // The handler is copied to a local first so that an unsubscribe between the null check and
      // the call cannot cause a null invocation.
      EventHandler helperEvent = this.ElementTypeChanged;
      if (helperEvent != null)
      {
        helperEvent(this, theArgs);
      }
    }

    /// <summary>
    /// Event occurs when the width changed.
    /// </summary>
    public event EventHandler CurveWidthTypeChanged;

    /// <summary>
    /// Change curve width.
    /// </summary>
    /// <param name="theSender">Who called.
    /// <param name="theArgs">What was called.
    private void onApertureNumberRadioChanged(object theSender, EventArgs theArgs)
    {
      // Checking selection 'aperture number'
      this.myCurveApertures.Enabled = this.myIsApertureWidth.Checked;
      // The other selection
      this.myIsNumericWidth.Checked = !this.myIsApertureWidth.Checked;
      // Only the aperture radio has a CheckedChanged handler. Setting the numeric radio here keeps
      // the two exclusive, and the numeric input's enabled state follows from it.
      this.myNumericCurveWidth.Enabled = this.myIsNumericWidth.Checked;

      // Notify
      EventHandler helperEvent = this.CurveWidthTypeChanged;
      if (null != helperEvent)
      {
        helperEvent(this, theArgs);
      }
    }

    /// <summary>
    /// Event occurs when the coordinates type changed.
    /// </summary>
    public event EventHandler CoordTypeChanged;

    /// <summary>
    /// Change coordinate typ.
    /// </summary>
    /// <param name="theSender">Who called.
    /// <param name="theArgs">What was called.
    private void onCoordinatesTypeChanged(object theSender, EventArgs theArgs)
    {
      // Notify
      EventHandler helperEvent = this.CoordTypeChanged;
      if (null != helperEvent)
      {
        helperEvent(this, theArgs);
      }
    }

    /// <summary>
    /// Extract all translatable controls from a container controls (for exampel forms).
    /// </summary>
    /// <param name="theParentPanel">The type Control container.
    private void processTranslationControls(Control theParentPanel)
    {
      if (theParentPanel != null)
      {
        foreach (Control childControl in theParentPanel.Controls)
        {
          // skip specific control types
          if (childControl is CProComboBox)
          {
            continue;
          }

          // Combo boxes and numeric inputs are skipped, so their texts and children never enter
          // the map.
          if (childControl is CProNumericUpDown)
          {
            continue;
          }

          // save items to dictionary
          if (!string.IsNullOrEmpty(childControl.Text))
          {
            // Dictionary.Add throws on a duplicate key, so two controls with the same text key
            // would make the constructor fail.
            myLocalizationMap.Add(childControl.Text, childControl);
          }

          // call recursive
          this.processTranslationControls(childControl);
        }
      }
    }

    /// <summary>
    /// Translates all the text controls of the contained UserControls
    /// and for translatable objects it will be called
    /// </summary>
    /// <returns>true if all controls were found in loaded translation resource, false otherwise.
    public bool LocalizeObject(object theContext)
    {
      bool result = true;
      // Only direct children are walked here. Containers that are not ILocalizable are descended
      // through localizeSubcontrols.
      foreach (Control childControl in this.Controls)
      {
        // is container or controls
        if (childControl is ILocalizable)
        {
          // one subcontrol was not sucessfully translated
          if (!(childControl as ILocalizable).LocalizeObject(this) &&
              !(childControl as ILocalizable).LocalizeObject(childControl))
          {
            // The control is first asked to localize with this control as context, then with
            // itself. It counts as failed only if both attempts return false.
            result = false;
          }
        }
        else
        {
          // A control with no children and no ILocalizable interface is skipped and does not
          // change the result.
          if (childControl.Controls != null && childControl.Controls.Count > 0)
          {
            if (!this.localizeSubcontrols(childControl))
            {
              result = false;
            }
          }
        }
      }

      return result;
    }

    /// <summary>
    /// Go through all Subcontrols and localize them
    /// </summary>
    /// <param name="theControl">The object where all child controls should be localized.
    /// <returns>If all translations were sucessful.
    private bool localizeSubcontrols(Control theControl)
    {
      bool returnValue = true;

      foreach (Control childControl in theControl.Controls)
      {
        // is not a form localize it directly
        if (childControl is ILocalizable)
        {
          // system was not able to translate the control
          if (!(childControl as ILocalizable).LocalizeObject(this) &&
              !(childControl as ILocalizable).LocalizeObject(childControl))
          {
            returnValue = false;
          }

          // go further
          continue;
        }

        // if sub controls in this control should be translated implicitly
        if (childControl is ILocalizableForm)
        {
          // form uses implicit translation
          if (!(childControl as ILocalizableForm).LocalizeObject())
          {
            returnValue = false;
          }

          // go further
          continue;
        }

        // if there are further controls which are not localizable check for children
        if (childControl.Controls != null && childControl.Controls.Count > 0)
        {
          if (!this.localizeSubcontrols(childControl))
          {
            returnValue = false;
          }
        }
      }

      return returnValue;
    }
  }
}
