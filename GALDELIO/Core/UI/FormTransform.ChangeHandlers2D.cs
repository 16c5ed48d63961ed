/*
 * Reacts to edits in the 2D part of the transform dialog. The mode radio buttons enable their
 * matching coordinate fields and repaint them, and most value changes lead to RaiseActionChanged.
 * That method does nothing while a suppression flag is set or when no listener is attached;
 * otherwise it picks the 2D or 3D path from the dialog type. Each path reads the current field
 * values into point, vector or plain action event args, depending on the selected action, and
 * fires Action2DChanged or Action3DChanged. Changing TypeOfVisibleTabs reapplies the layout, fires
 * TypeChanged and then re-raises the action, and updateValues refreshes every numeric field.
 */
using System;
using System.Windows.Forms;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.EventArgs;
using GALDELIO.Core.UI.Common;

namespace GALDELIO.Core.UI
{
    /// <summary>
    /// This class represents the transform dialog.
    /// </summary>
    public partial class FormTransform : OperationView
    {
        /// <summary>
        /// This method is invoked when the RotatePoint2D property changes.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Empty EventArgs</param>
        private void on2DRotatePointChanged(object sender, EventArgs e)
        {
            // Only a spin control for which IsReadOnly reports false triggers the notification;
            // any other sender is ignored.
            if (sender is UpDownBase && !IsReadOnly((UpDownBase)sender))
                RaiseActionChanged();
        }

        /// <summary>
        /// This method is invoked when the RotateAngle2D property changes.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Empty EventArgs</param>
        private void on2DRotateAngleChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// This method is invoked when the TranslateMode2D property changes.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Empty EventArgs</param>
        private void on2DTranslateModeChanged(object sender, EventArgs e)
        {
            RadioButton btn = sender as RadioButton;
            // CheckedChanged fires on the button being unchecked as well as on the one being
            // checked, so returning for the unchecked one makes a mode switch run this update once
            // instead of twice.
            if (btn == null || !btn.Checked)
                return;

            // Each field is enabled exactly when the named mode button is checked. Keep these
            // pairings in step with the buttons if a mode is added.
            my2DTransAbsY.Enabled = myTransAbsBtn.Checked;
            my2DTransRelXEnd.Enabled = myTransRelBtn.Checked;
            my2DTransAbsX.Enabled = myTransAbsBtn.Checked;
            my2DTransRelYEnd.Enabled = myTransRelBtn.Checked;
            my2DTransRelXSt.Enabled = myTransRelBtn.Checked;
            my2DTransRelYSt.Enabled = myTransRelBtn.Checked;
            my2DTransRelX.Enabled = myTransRelSimpleBtn.Checked;
            my2DTransRelY.Enabled = myTransRelSimpleBtn.Checked;

            // Each of the eight fields is passed to InvalidateControl after all Enabled flags are
            // set. Only then is RaiseActionChanged called, so listeners see the new mode.
            InvalidateControl(my2DTransAbsX);
            InvalidateControl(my2DTransAbsY);
            InvalidateControl(my2DTransRelX);
            InvalidateControl(my2DTransRelY);
            InvalidateControl(my2DTransRelXSt);
            InvalidateControl(my2DTransRelYSt);
            InvalidateControl(my2DTransRelXEnd);
            InvalidateControl(my2DTransRelYEnd);
            RaiseActionChanged();
        }

        /// <summary>
        /// This method is invoked when the TranslatePoint2D property changes.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Empty EventArgs</param>
        private void on2DTranslatePointChanged(object sender, EventArgs e)
        {
            RaiseActionChanged();
        }

        /// <summary>
        /// This method is invoked when the MirrorMode property changes.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Empty EventArgs</param>
        private void on2DMirrorModeChaged(object sender, EventArgs e)
        {
            RadioButton btn = sender as RadioButton;
            // As with the translate modes, only the newly checked button carries on, so one switch
            // gives one update.
            if (btn == null || !btn.Checked)
                return;

            // All four mirror coordinates follow the line button together: they are enabled only
            // while it is checked.
            my2DMirX2.Enabled = myMirLineBtn.Checked;
            my2DMirX1.Enabled = myMirLineBtn.Checked;
            my2DMirY1.Enabled = myMirLineBtn.Checked;
            my2DMirY2.Enabled = myMirLineBtn.Checked;

            // The mirror fields are passed to InvalidateControl before listeners are notified of
            // the new mode.
            InvalidateControl(my2DMirX1);
            InvalidateControl(my2DMirX2);
            InvalidateControl(my2DMirY1);
            InvalidateControl(my2DMirY2);
            RaiseActionChanged();
        }

        /// <summary>
        /// This method is invoked when the MirrorPoints2D property changes.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Empty EventArgs</param>
        private void on2DMirrorPointChanged(object sender, EventArgs e)
        {
            RaiseActionChanged();
        }

        /// <summary>
        /// This method is invoked when the Scale2D property changes.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Empty EventArgs</param>
        private void on2DScaleChanged(object sender, EventArgs e)
        {
        }


        public void RaiseActionChanged()
        {
            // While myDontRaiseActionChanged is set, changes produce no notification at all.
            if (myDontRaiseActionChanged)
                return;

            // Nothing is built or computed when neither event has a subscriber.
            if (Action2DChanged == null && Action3DChanged == null)
                return;

            // The dialog type alone selects the path: OnlyFor2DObjects goes to the 2D builder, and
            // every other type goes to the 3D one.
            if (myType == TypeOfTransformDialog.OnlyFor2DObjects)
                raise2DActionChanged();
            else
                raise3DActionChanged();
        }

        private void raise2DActionChanged()
        {
            // localizeControls is called first on every raise, before any field value is read.
            localizeControls();

            // The selected action decides the single branch taken. Each branch returns after
            // firing, so at most one event is raised, and an action matching no branch raises
            // nothing.
            TransformAction action = get2DAction();

            if (action == TransformAction.Translation2DAbsolute)
            {
                // Absolute translation sends only the target point built from the two absolute
                // fields.
                Point2D orig = new Point2D(my2DTransAbsX.getValue(), my2DTransAbsY.getValue());
                Action2DChanged(this, new PointEventArgs(orig, (int)action));
                return;
            }
            if (action == TransformAction.TranslationRelativeSimple)
            {
                Point2D pt = new Point2D(my2DTransRelX.getValue(), my2DTransRelY.getValue());
                // The simple relative offset is sent as a vector from origin (0,0). An offset of
                // X=5, Y=-2 becomes (0,0)->(5,-2), which has the same shape as the full relative
                // case below.
                Action2DChanged(this, new VectorEventArgs(new Point2D(0, 0), pt, (int)action));
                return;
            }
            if (action == TransformAction.TranslationRelative)
            {
                // Full relative translation takes its start point and its end point from the four
                // start and end fields.
                Point2D orig = new Point2D(my2DTransRelXSt.getValue(), my2DTransRelYSt.getValue()),
                        pt = new Point2D(my2DTransRelXEnd.getValue(), my2DTransRelYEnd.getValue());
                Action2DChanged(this, new VectorEventArgs(orig, pt, (int)action));
                return;
            }
            if (action == TransformAction.MirrorFree)
            {
                Point2D orig, dir;
                // GetMirrorValues fills both points through out parameters, and they are sent as a
                // vector with the MirrorFree code.
                GetMirrorValues(out orig, out dir);
                Action2DChanged(this, new VectorEventArgs(orig, dir, (int)action));
                return;
            }
            if (action == TransformAction.RotationPoint || action == TransformAction.RotationCenterGroup || action == TransformAction.RotationCenterIndiv)
            {
                // All three rotation actions read the same given-point fields; a receiver tells
                // them apart only by the action code.
                Point2D pt = new Point2D(my2DRotateGivenPntX.getValue(), my2DRotateGivenPntY.getValue());
                Action2DChanged(this, new PointEventArgs(pt, (int)action));
                return;
            }
            if (action == TransformAction.Scale)
            {
                // Scale carries only the action code; no field value is read here.
                Action2DChanged(this, new ActionEventArgs((int)action));
                return;
            }
            if (action == TransformAction.MirrorX || action == TransformAction.MirrorY)
            {
                // Mirroring on an axis needs no coordinates, so only the code is sent.
                Action2DChanged(this, new ActionEventArgs((int)action));
                return;
            }
        }

        private void raise3DActionChanged()
        {
            localizeControls();

            TransformAction action = get3DAction();

            if (action == TransformAction.RotateUserAxis)
            {
                Point3D orig, dir;
                // The user axis is built from two points supplied through out parameters by
                // GetRotateUserAxisPoints.
                GetRotateUserAxisPoints(out orig, out dir);
                Action3DChanged(this, new VectorEventArgs(orig, dir, (int)action));
                return;
            }
            if (action == TransformAction.Translation3DAbsolute)
            {
                Point3D pt;
                // Absolute 3D translation sends one point filled by Get3DTranslationCoords.
                Get3DTranslationCoords(out pt);
                Action3DChanged(this, new PointEventArgs(pt, (int)action));
                return;
            }

            // Every other 3D action falls through to a plain ActionEventArgs carrying just its
            // code.
            Action3DChanged(this, new ActionEventArgs((int)action));
        }

        /// <summary>
        /// Set the dialog type..
        /// </summary>
        /// <value>The type of visible tabs.</value>
        public TypeOfTransformDialog TypeOfVisibleTabs
        {
            get
            {
                return myType;
            }

            set
            {
                // Assigning the current type is a no-op: no layout change and no events.
                if (value != myType)
                {
                    // applyDialogType runs before the events, so TypeChanged handlers and the
                    // following action notification run after the new layout is applied.
                    applyDialogType(value);
                    TypeChanged(this, new System.EventArgs());
                    RaiseActionChanged();
                }
            }
        }

        public void updateValues()
        {
            // Every numeric field on the dialog, 2D and 3D, is passed to UpdateNumericUpDown,
            // grouped by translation, rotation, mirror and scale. A new numeric field must be
            // added here to be refreshed.
            UpdateNumericUpDown(my2DTransAbsX);
            UpdateNumericUpDown(my2DTransAbsY);
            UpdateNumericUpDown(my2DTransRelX);
            UpdateNumericUpDown(my2DTransRelY);
            UpdateNumericUpDown(my2DTransRelXSt);
            UpdateNumericUpDown(my2DTransRelXEnd);
            UpdateNumericUpDown(my2DTransRelYEnd);
            UpdateNumericUpDown(my2DTransRelYSt);

            UpdateNumericUpDown(my3DTransX);
            UpdateNumericUpDown(my3DTransY);
            UpdateNumericUpDown(my3DTransZ);

            UpdateNumericUpDown(my2DRotateAngle);
            UpdateNumericUpDown(my2DRotateGivenPntX);
            UpdateNumericUpDown(my2DRotateGivenPntY);

            UpdateNumericUpDown(my3DRotateAutoAngle);
            UpdateNumericUpDown(my3DRotateUserAngle);
            UpdateNumericUpDown(my3DRotateUserX1);
            UpdateNumericUpDown(my3DRotateUserY1);
            UpdateNumericUpDown(my3DRotateUserZ1);
            UpdateNumericUpDown(my3DRotateUserX2);
            UpdateNumericUpDown(my3DRotateUserY2);
            UpdateNumericUpDown(my3DRotateUserZ2);

            UpdateNumericUpDown(my2DMirX1);
            UpdateNumericUpDown(my2DMirY1);
            UpdateNumericUpDown(my2DMirX2);
            UpdateNumericUpDown(my2DMirY2);

            UpdateNumericUpDown(myScaleInPercent);
            UpdateNumericUpDown(my3DScaleSym);
            UpdateNumericUpDown(my3DNonSymmScaleX);
            UpdateNumericUpDown(my3DNonSymmScaleY);
            UpdateNumericUpDown(my3DNonSymmScaleZ);
        }
    }
}
