/*
 * Handles the Transform dialog's control events and gives callers typed access to the translate,
 * rotate and scale input fields. Radio-button and tab handlers adjust fonts and visibility, then
 * call RaiseActionChanged. The public methods read groups of numeric fields into Point3D or
 * Point2D values, or write picked points back into them. The setters set myDontRaiseActionChanged
 * to true while they write field values, clear it afterwards, and then raise one change
 * notification themselves.
 */
using System;
using System.Runtime.CompilerServices;
using GALDELIO.Core.UI.Common;
using System.Windows.Forms;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.EventArgs;
using GALDELIO.Core.UI.View3D;

namespace GALDELIO.Core.UI
{
  /// <summary>
  /// Transformation of objects
  /// </summary>
  [Task("Transform",
    AssemblyKeyName = "VVSG113190",
    DefaultKeyName = "731693C3-DBC8-433F-91F2-58AE5F479250",
    Description = "Transforms objects" + "\n" + "Parameters:" + "\n" + "Scale Factors: [X,Y] or [Sym]" + "\n" + "DirectionTransform: [Forward/Backward]" + "\n" + "Translate: [X,Y] or [Relative[×,×],[×,×]]" + "\n" + "Rotate: [×,×,×|×,×,×,×,×,×]" + "\n"
    )]
  [TaskGroup(TaskGroup.Draw, TaskType.Edit, 4)]
  [CommandState(CommandStates.Geometry, CommandStates.Geometry3D)]
  public partial class FormTransform : OperationView
  {
    #region private methods

    /// <summary>
    /// Descriptions longer than 24 characters are cut to 21 characters plus "..." so the result is
    /// exactly 24 long. For example, a 30-character name becomes its first 21 characters followed
    /// by "...", while a 24-character name is kept as it is.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void update3DTabsBySelectedObjs(string theDescription, bool isMultipleSelection)
    {
      const int maxDescriptionLength = 24;
      const int shortDescriptionLength = 21;
      string tmp;
      // shorten a long description
      if (theDescription.Length > maxDescriptionLength)
        tmp = theDescription.Substring(0, shortDescriptionLength) + "...";
      else
        tmp = theDescription;

      // The same text goes to one selection label on each of the five 3D tabs, so every tab shows
      // the same selection.
      var selectionText = getSelectionText(tmp);
      my3DSelectedObjs1.Text = selectionText;
      my3DSelectedObjs2.Text = selectionText;
      my3DSelectedObjs3.Text = selectionText;
      my3DSelectedObjs4.Text = selectionText;
      my3DSelectedObjs5.Text = selectionText;

      // rotation around the local axes is only available for a single selection
      myRotateLocalZBtn.Visible = !isMultipleSelection;
      myRotateLocalYBtn.Visible = !isMultipleSelection;
      myRotateLocalXBtn.Visible = !isMultipleSelection;

      // The local-axis buttons were just hidden, so if one of them was the active choice, global X
      // rotation is checked to keep a visible option selected.
      if (isMultipleSelection &&
          (myRotateLocalXBtn.Checked || myRotateLocalYBtn.Checked || myRotateLocalZBtn.Checked))
        my3DRotateXBtn.Checked = true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void onTabChanged(object sender, EventArgs e)
    {
      RaiseActionChanged();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void onMoveToModeChanged(object sender, EventArgs e)
    {
      // A button that has just lost its check is ignored, so the font change and the notification
      // happen only for the button that gained the check.
      var radioButton = sender as RadioButton;
      if (radioButton == null || !radioButton.Checked)
        return;

      if (sender == myMoveToCoordsBtn)
        setControlsFont(myMoveToCoordsBtn, myMoveToCenterBtn);
      else if (sender == myMoveToCenterBtn)
        setControlsFont(myMoveToCenterBtn, myMoveToCoordsBtn);

      RaiseActionChanged();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void on3DTranslatePointChanged(object sender, EventArgs e)
    {
      // If coordinate mode is already active, the new point is announced right away. Otherwise
      // this handler does not raise anything itself and only switches the mode to coordinates.
      if (myMoveToCoordsBtn.Checked)
        RaiseActionChanged();
      else
        myMoveToCoordsBtn.Checked = true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void setControlsFont(Control theBoldFontControl, params Control[] theNotBoldFontControls)
    {
      // A null bold control or a null list makes the call do nothing. Each font change builds a
      // new Font from the control's current font, keeping its family and size.
      if (theBoldFontControl == null || theNotBoldFontControls == null)
        return;

      theBoldFontControl.Font =
        new System.Drawing.Font(theBoldFontControl.Font, System.Drawing.FontStyle.Bold);

      foreach (var theControl in theNotBoldFontControls)
      {
        // The bold control may also appear in the regular list; skipping it here stops its bold
        // style from being undone.
        if (theControl == theBoldFontControl)
          continue;

        theControl.Font =
          new System.Drawing.Font(theControl.Font, System.Drawing.FontStyle.Regular);
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void onRotateAutoAxesChanged(object sender, EventArgs e)
    {
      var radioButton = sender as RadioButton;
      if (radioButton == null || !radioButton.Checked)
        return;

      // All six rotation choices, both global and local, are treated as one group, so the chosen
      // button is bold and the other five are set to regular.
      if (sender == my3DRotateXBtn)
        setControlsFont(my3DRotateXBtn, myRotateLocalXBtn, myRotateLocalYBtn, myRotateLocalZBtn, my3DRotateYBtn,
          my3DRotateZBtn);
      else if (sender == my3DRotateYBtn)
        setControlsFont(my3DRotateYBtn, myRotateLocalXBtn, myRotateLocalYBtn, myRotateLocalZBtn, my3DRotateXBtn,
          my3DRotateZBtn);
      else if (sender == my3DRotateZBtn)
        setControlsFont(my3DRotateZBtn, myRotateLocalXBtn, myRotateLocalYBtn, myRotateLocalZBtn, my3DRotateYBtn,
          my3DRotateXBtn);
      else if (sender == myRotateLocalXBtn)
        setControlsFont(myRotateLocalXBtn, myRotateLocalYBtn, myRotateLocalZBtn, my3DRotateXBtn, my3DRotateYBtn,
          my3DRotateZBtn);
      else if (sender == myRotateLocalYBtn)
        setControlsFont(myRotateLocalYBtn, myRotateLocalXBtn, myRotateLocalZBtn, my3DRotateXBtn, my3DRotateYBtn,
          my3DRotateZBtn);
      else if (sender == myRotateLocalZBtn)
        setControlsFont(myRotateLocalZBtn, myRotateLocalYBtn, myRotateLocalXBtn, my3DRotateXBtn, my3DRotateYBtn,
          my3DRotateZBtn);

      RaiseActionChanged();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void onRotateUserAxisCoordsChanged(object sender, EventArgs args)
    {
      RaiseActionChanged();
    }

    #endregion

    #region public methods

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Get3DTranslationCoords(out Point3D theTranslationPnt)
    {
      theTranslationPnt = new Point3D
      {
        X = (double)(my3DTransX.Value),
        Y = (double)(my3DTransY.Value),
        Z = (double)(my3DTransZ.Value)
      };
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Set3DAbsTranslationCoords(Point3D theTranslation)
    {
      // The flag is set to true while the three fields are written and cleared afterwards.
      myDontRaiseActionChanged = true;
      my3DTransX.Value = theTranslation.X;
      my3DTransY.Value = theTranslation.Y;
      my3DTransZ.Value = theTranslation.Z;
      myDontRaiseActionChanged = false;

      // Goes through the normal point-changed path: it raises once if coordinate mode is active,
      // or else switches to coordinate mode.
      on3DTranslatePointChanged(my3DTransX, null);
    }

    public double Rotate3DAngle
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        // In user-axis mode the angle comes from the user-axis field; in every other action it
        // comes from the automatic-axis field.
        if (CurrentAction == TransformAction.RotateUserAxis)
          return (double)(my3DRotateUserAngle.Value);
        return (double)(my3DRotateAutoAngle.Value);
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        // The user-axis field is written only in user-axis mode, but the automatic-axis field is
        // written every time, so in user-axis mode both fields end up holding the value.
        if (CurrentAction == TransformAction.RotateUserAxis)
          my3DRotateUserAngle.Value = value;
        my3DRotateAutoAngle.Value = value;
      }
    }

    public double SymmetricScale
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return (double)(my3DScaleSym.Value);
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void GetNonSymmetricScale(out Point3D theNonSymmetricPoint)
    {
      // Reads one separate scale factor for each axis, unlike SymmetricScale, which has a single
      // factor for all three.
      theNonSymmetricPoint = new Point3D();
      theNonSymmetricPoint.X = (double)my3DNonSymmScaleX.Value;
      theNonSymmetricPoint.Y = (double)my3DNonSymmScaleY.Value;
      theNonSymmetricPoint.Z = (double)my3DNonSymmScaleZ.Value;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetRotateUserAxisPoints(Point3D theUserRotatePnt)
    {
      myDontRaiseActionChanged = true;
      // A bold From label means the next pick is the start point. That first pick fills both the
      // start and end fields with the same point, so the axis has zero length until a second pick.
      // Bold then moves to To, and the next call writes only the end and moves bold back to From.
      // For example, picking (1,0,0) and then (1,0,5) gives an axis parallel to Z.
      if (myFromPointLbl.Font.Bold)
      {
        my3DRotateUserX1.Value = theUserRotatePnt.X;
        my3DRotateUserY1.Value = theUserRotatePnt.Y;
        my3DRotateUserZ1.Value = theUserRotatePnt.Z;
        my3DRotateUserX2.Value = theUserRotatePnt.X;
        my3DRotateUserY2.Value = theUserRotatePnt.Y;
        my3DRotateUserZ2.Value = theUserRotatePnt.Z;
        setControlsFont(myToPointLbl, myFromPointLbl);
      }
      else
      {
        my3DRotateUserX2.Value = theUserRotatePnt.X;
        my3DRotateUserY2.Value = theUserRotatePnt.Y;
        my3DRotateUserZ2.Value = theUserRotatePnt.Z;
        setControlsFont(myFromPointLbl, myToPointLbl);
      }
      myDontRaiseActionChanged = false;

      // The field writes above are done with the flag set to true, so a single notification covers
      // the whole pick.
      RaiseActionChanged();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void GetRotateUserAxisPoints(out Point3D theStartRotate, out Point3D theEndRotate)
    {
      // Start and end are read from two separate groups of fields, in the same order that
      // SetRotateUserAxisPoints fills them.
      theStartRotate = new Point3D();
      theStartRotate.X = (double)my3DRotateUserX1.Value;
      theStartRotate.Y = (double)my3DRotateUserY1.Value;
      theStartRotate.Z = (double)my3DRotateUserZ1.Value;
      theEndRotate = new Point3D();
      theEndRotate.X = (double)my3DRotateUserX2.Value;
      theEndRotate.Y = (double)my3DRotateUserY2.Value;
      theEndRotate.Z = (double)my3DRotateUserZ2.Value;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void GetTranslationAbsoluteValues(out Point2D theTranslationPnt)
    {
      theTranslationPnt = new Point2D();
      theTranslationPnt.X = (double)my2DTransAbsX.Value;
      theTranslationPnt.Y = (double)my2DTransAbsY.Value;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void GetTranslationRelativeValues(out Point2D theStartTranslationPnt, out Point2D theEndTranslationPnt)
    {
      // Reads the start and end points of the relative 2D translation from four separate fields.
      theStartTranslationPnt = new Point2D();
      theEndTranslationPnt = new Point2D();
      theStartTranslationPnt.X = (double)my2DTransRelXSt.Value;
      theStartTranslationPnt.Y = (double)my2DTransRelYSt.Value;
      theEndTranslationPnt.X = (double)my2DTransRelXEnd.Value;
      theEndTranslationPnt.Y = (double)my2DTransRelYEnd.Value;
    }
    #endregion
  }
}
