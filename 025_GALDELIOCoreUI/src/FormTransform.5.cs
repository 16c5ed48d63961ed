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
            // Only an UpDownBase sender can raise here, and only when the helper returns false for
            // it; any other sender is ignored.
            if (sender is UpDownBase && !VKuBqC45eVUFGEPuyGp((UpDownBase)sender))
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
            // A radio button raises CheckedChanged both when it is unchecked and when it is
            // checked. Returning for the unchecked one means one mode switch updates the fields
            // once, not twice.
            RadioButton btn = sender as RadioButton;
            if (btn == null || !btn.Checked)
                return;

            // Each field is enabled exactly when the named mode button is not checked. Keep these
            // pairings in step with the buttons if a mode is added.
            my2DTransAbsY.Enabled = !(myTransAbsBtn.Checked);
            my2DTransRelXEnd.Enabled = !(myTransRelBtn.Checked);
            my2DTransAbsX.Enabled = !(myTransAbsBtn.Checked);
            my2DTransRelYEnd.Enabled = !(myTransRelBtn.Checked);
            my2DTransRelXSt.Enabled = !(myTransRelBtn.Checked);
            my2DTransRelYSt.Enabled = !(myTransRelBtn.Checked);
            my2DTransRelX.Enabled = !(myTransRelSimpleBtn.Checked);
            my2DTransRelY.Enabled = !(myTransRelSimpleBtn.Checked);

            // The helper runs on every translate field, whether it was just enabled or disabled.
            ximryL4BDVYIHfp2Z1U(my2DTransAbsX);
            ximryL4BDVYIHfp2Z1U(my2DTransAbsY);
            ximryL4BDVYIHfp2Z1U(my2DTransRelX);
            ximryL4BDVYIHfp2Z1U(my2DTransRelY);
            ximryL4BDVYIHfp2Z1U(my2DTransRelXSt);
            ximryL4BDVYIHfp2Z1U(my2DTransRelYSt);
            ximryL4BDVYIHfp2Z1U(my2DTransRelXEnd);
            ximryL4BDVYIHfp2Z1U(my2DTransRelYEnd);
            // The action is raised after the fields change, so listeners see the state of the new
            // mode.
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
            if (btn == null || !btn.Checked)
                return;

            // All four mirror coordinates follow the line button together: they are enabled only
            // while it is not checked.
            my2DMirX2.Enabled = !(myMirLineBtn.Checked);
            my2DMirX1.Enabled = !(myMirLineBtn.Checked);
            my2DMirY1.Enabled = !(myMirLineBtn.Checked);
            my2DMirY2.Enabled = !(myMirLineBtn.Checked);

            ximryL4BDVYIHfp2Z1U(my2DMirX1);
            ximryL4BDVYIHfp2Z1U(my2DMirX2);
            ximryL4BDVYIHfp2Z1U(my2DMirY1);
            ximryL4BDVYIHfp2Z1U(my2DMirY2);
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
            // This flag lets callers change many fields without flooding listeners with one event
            // per change.
            if (myDontRaiseActionChanged)
                return;

            // When neither the 2D nor the 3D listener is attached, nothing is computed or sent.
            if (ch == null && ci == null)
                return;

            // Only Only2DVisible uses the 2D path. Every other dialog type goes through the 3D
            // path.
            if (myType == TypeOfTransformDialog.Only2DVisible)
                raise2DActionChanged();
            else
                raise3DActionChanged();
        }

        private void raise2DActionChanged()
        {
            // Controls are localized before any value is read, so the values below come from the
            // updated controls.
            localizeControls();

            TransformAction action = get2DAction();

            // Each action returns after raising once. An action that matches no branch raises
            // nothing.
            if (action == TransformAction.TRANSLATE_ABSOLUTE)
            {
                Point2D orig = new Point2D(my2DTransAbsX.getValue(), my2DTransAbsY.getValue());
                ch(this, new PointEventArgs(orig, (int)action));
                return;
            }
            if (action == TransformAction.TRANSLATE_MOVE)
            {
                Point2D pt = new Point2D(my2DTransRelX.getValue(), my2DTransRelY.getValue());
                // A move is sent as a vector from the origin. For example, an offset of (5, 3)
                // goes out as (0, 0) to (5, 3), the same shape as a relative translation.
                ch(this, new VectorEventArgs(new Point2D(0, 0), pt, (int)action));
                return;
            }
            if (action == TransformAction.TRANSLATE_RELATIVE)
            {
                // A relative translation sends the start point as the origin and the end point as
                // the second point.
                Point2D orig = new Point2D(my2DTransRelXSt.getValue(), my2DTransRelYSt.getValue()),
                        pt = new Point2D(my2DTransRelXEnd.getValue(), my2DTransRelYEnd.getValue());
                ch(this, new VectorEventArgs(orig, pt, (int)action));
                return;
            }
            if (action == TransformAction.MIRROR_LINE)
            {
                Point2D orig, dir;
                GetMirrorValues(out orig, out dir);
                ch(this, new VectorEventArgs(orig, dir, (int)action));
                return;
            }
            // These three actions share one payload, the given rotation point.
            if (action == TransformAction.ROT_GIVEN_PNT || action == TransformAction.LOGO || action == TransformAction.OBJECT)
            {
                Point2D pt = new Point2D(my2DRotateGivenPntX.getValue(), my2DRotateGivenPntY.getValue());
                ch(this, new PointEventArgs(pt, (int)action));
                return;
            }
            // Origin carries no coordinates, only the action code.
            if (action == TransformAction.ORIGIN)
            {
                ch(this, new ActionEventArgs((int)action));
                return;
            }
            // Mirror and reset also carry only the action code.
            if (action == TransformAction.MIRROR || action == TransformAction.RESET_INITIAL_VALUES)
            {
                ch(this, new ActionEventArgs((int)action));
                return;
            }
        }

        private void raise3DActionChanged()
        {
            localizeControls();

            TransformAction action = get3DAction();

            // A user axis sends its two points as a vector.
            if (action == TransformAction.ROTATE_USER)
            {
                Point3D orig, dir;
                GetRotateUserAxisPoints(out orig, out dir);
                ci(this, new VectorEventArgs(orig, dir, (int)action));
                return;
            }
            // An imbedded move sends one 3D point from the translation fields.
            if (action == TransformAction.TRANSLATE_MOVE_IMBEDDED)
            {
                Point3D pt;
                Get3DTranslationCoords(out pt);
                ci(this, new PointEventArgs(pt, (int)action));
                return;
            }

            // Every other 3D action is sent with the action code alone.
            ci(this, new ActionEventArgs((int)action));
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
                // Setting the same type again does nothing. This avoids re-applying the layout and
                // raising events again.
                if (value != myType)
                {
                    // The order matters. The new type is applied first, then the type-change
                    // listener is told, and only then is the action raised, so it takes the 2D or
                    // 3D path of the new type.
                    applyDialogType(value);
                    cj(this, new System.EventArgs());
                    RaiseActionChanged();
                }
            }
        }

        /// <summary>
        /// This applies the helper to every numeric field of both the 2D and 3D tabs, whatever type
        /// is currently shown.
        /// </summary>
        public void updateValues()
        {
            vlUOBa4nqgBdEyMLqxO(my2DTransAbsX);
            vlUOBa4nqgBdEyMLqxO(my2DTransAbsY);
            vlUOBa4nqgBdEyMLqxO(my2DTransRelX);
            vlUOBa4nqgBdEyMLqxO(my2DTransRelY);
            vlUOBa4nqgBdEyMLqxO(my2DTransRelXSt);
            vlUOBa4nqgBdEyMLqxO(my2DTransRelXEnd);
            vlUOBa4nqgBdEyMLqxO(my2DTransRelYEnd);
            vlUOBa4nqgBdEyMLqxO(my2DTransRelYSt);

            vlUOBa4nqgBdEyMLqxO(my3DTransX);
            vlUOBa4nqgBdEyMLqxO(my3DTransY);
            vlUOBa4nqgBdEyMLqxO(my3DTransZ);

            vlUOBa4nqgBdEyMLqxO(my2DRotateAngle);
            vlUOBa4nqgBdEyMLqxO(my2DRotateGivenPntX);
            vlUOBa4nqgBdEyMLqxO(my2DRotateGivenPntY);

            vlUOBa4nqgBdEyMLqxO(my3DRotateAutoAngle);
            vlUOBa4nqgBdEyMLqxO(my3DRotateUserAngle);
            vlUOBa4nqgBdEyMLqxO(my3DRotateUserX1);
            vlUOBa4nqgBdEyMLqxO(my3DRotateUserY1);
            vlUOBa4nqgBdEyMLqxO(my3DRotateUserZ1);
            vlUOBa4nqgBdEyMLqxO(my3DRotateUserX2);
            vlUOBa4nqgBdEyMLqxO(my3DRotateUserY2);
            vlUOBa4nqgBdEyMLqxO(my3DRotateUserZ2);

            vlUOBa4nqgBdEyMLqxO(my2DMirX1);
            vlUOBa4nqgBdEyMLqxO(my2DMirY1);
            vlUOBa4nqgBdEyMLqxO(my2DMirX2);
            vlUOBa4nqgBdEyMLqxO(my2DMirY2);

            vlUOBa4nqgBdEyMLqxO(myScaleInPercent);
            vlUOBa4nqgBdEyMLqxO(my3DScaleSym);
            vlUOBa4nqgBdEyMLqxO(my3DNonSymmScaleX);
            vlUOBa4nqgBdEyMLqxO(my3DNonSymmScaleY);
            vlUOBa4nqgBdEyMLqxO(my3DNonSymmScaleZ);
        }
    }
}
