/*
 * Lets the user pick a transform for a selection, and turns that choice into one TransformAction
 * value. The constructor stores the dialog type and builds the tab set, either 2D or 3D, and
 * connects the user-axis coordinate boxes and the rotate-axis buttons to handlers. CurrentAction
 * reads myType, then the selected tab, then that tab's checked buttons in a fixed order of
 * precedence, and each level has a fallback. ShowView and ActivateView raise an action change so
 * listeners can read the current action. SetSelectedObjectDescription updates labels and switches
 * between group and individual options to match the selection.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using GALDELIO.Core.Utility.EventArgs;
using GALDELIO.Core.UI.Common;

namespace GALDELIO.Core.UI
{
    /// <summary>
    /// Form for moving stuctures
    /// </summary>
    public partial class FormTransform : OperationView
    {
        #region Events

        /// <summary>
        /// Signals a view change of an other aspect
        /// </summary>
        public event EventHandler<ActionEventArgs> Action2DChanged;


        /// <summary>
        /// Signals a view change of an other aspect
        /// </summary>
        public event EventHandler<ActionEventArgs> Action3DChanged;


        /// <summary>
        /// The type of the move form has changed
        /// </summary>
        public event EventHandler TypeChanged;


        /// <summary>
        /// A point of the user axis has changed
        /// </summary>
        public event EventHandler<IdEventArgs> UserAxisPointChanged;

        #endregion Events

        #region i_Construction

        /// <summary>
        /// Constructor
        /// </summary>
        public FormTransform(TypeOfTransformDialog theVisibleTabs)
        {
            // .NET generated constructor
            InitializeComponent();

            // presetUserAxes runs before any TextChanged handler is attached, so the values it
            // writes into the user-axis boxes do not trigger on3DRotateUserAxisCoordinatesChanged.
            presetUserAxes();
            myDontRaiseActionChanged = false;


            // All six coordinate boxes of the two user-axis points share one handler, so editing
            // any of them raises an action change.
            my3DRotateUserY1.TextChanged += on3DRotateUserAxisCoordinatesChanged;
            my3DRotateUserX1.TextChanged += on3DRotateUserAxisCoordinatesChanged;
            my3DRotateUserZ1.TextChanged += on3DRotateUserAxisCoordinatesChanged;
            my3DRotateUserX2.TextChanged += on3DRotateUserAxisCoordinatesChanged;
            my3DRotateUserY2.TextChanged += on3DRotateUserAxisCoordinatesChanged;
            my3DRotateUserZ2.TextChanged += on3DRotateUserAxisCoordinatesChanged;

            // This sets myType, which CurrentAction and SetSelectedObjectDescription read to
            // choose the 2D or 3D path, so it has to run before either is used.
            applyDialogType(theVisibleTabs);

            // applyDialogType never adds my3DTabScale, and while it stays off the control the
            // scale branch in get3DAction cannot match the selected tab.
            myTabCtrl.TabPages.Remove(my3DTabScale);

            // The local and global axis buttons share one handler, so checking any of these six
            // buttons goes through the same path.
            my3DRotateYBtn.CheckedChanged += onRotateAutoAxesChanged;
            my3DRotateXBtn.CheckedChanged += onRotateAutoAxesChanged;
            my3DRotateZBtn.CheckedChanged += onRotateAutoAxesChanged;
            myRotateLocalYBtn.CheckedChanged += onRotateAutoAxesChanged;
            myRotateLocalXBtn.CheckedChanged += onRotateAutoAxesChanged;
            myRotateLocalZBtn.CheckedChanged += onRotateAutoAxesChanged;

            setControlsFont(myFromPointLbl, this.myToPointLbl);
        }

        #endregion i_Construction

        #region i_Events

        /// <summary>
        /// Raises an action change for any coordinate edit, without checking which box changed or
        /// whether its text is a valid number.
        /// </summary>
        private void on3DRotateUserAxisCoordinatesChanged(object theSender, System.EventArgs theArgs)
        {
            RaiseActionChanged();
        }

        /// <summary>
        /// Change the layout of the window according to the type of the object to be transformed
        /// </summary>
        /// <param name="theType">Type of the object to be transformed</param>
        /// <remarks> This method is called from the constructor. </remarks>
        private void applyDialogType(TypeOfTransformDialog theType)
        {
            myType = theType;

            // Layout is suspended while the pages are swapped, so the control lays out once at
            // ResumeLayout instead of after each removal and addition.
            SuspendLayout();
            // The collection is cleared first, so after this method only the four pages of the
            // chosen branch are on the control.
            myTabCtrl.TabPages.Clear();

            // Any value other than OnlyFor2DObjects takes the 3D branch.
            if (theType == TypeOfTransformDialog.OnlyFor2DObjects)
            {
                myTabCtrl.TabPages.Remove(my3DTabTranslate);
                myTabCtrl.TabPages.Remove(my3DTabRotateAuto);
                myTabCtrl.TabPages.Remove(my3DTabRotateUser);
                myTabCtrl.TabPages.Remove(my3DTabInvert);

                myTabCtrl.TabPages.Add(this.my2DTabTranslate);
                myTabCtrl.TabPages.Add(my2DTabRotate);
                myTabCtrl.TabPages.Add(my2DTabScale);
                myTabCtrl.TabPages.Add(my2DTabMirror);
            }
            else
            {
                myTabCtrl.TabPages.Remove(this.my2DTabTranslate);
                myTabCtrl.TabPages.Remove(my2DTabRotate);
                myTabCtrl.TabPages.Remove(my2DTabScale);
                myTabCtrl.TabPages.Remove(my2DTabMirror);

                myTabCtrl.TabPages.Add(my3DTabTranslate);
                myTabCtrl.TabPages.Add(my3DTabRotateAuto);
                myTabCtrl.TabPages.Add(my3DTabRotateUser);
                myTabCtrl.TabPages.Add(my3DTabInvert);
            }

            ResumeLayout();
        }


        /// <summary>
        /// Sets the colors of the local rotation axes
        /// </summary>
        /// <param name="theRotXColor">Color for local x</param>
        /// <param name="theRotYColor">Color for local y</param>
        /// <param name="theRotZColor">Color for local z</param>
        public void SetLocalRotationColors(Color theRotXColor, Color theRotYColor, Color theRotZColor)
        {
            // The local X, Y and Z buttons stand for RotateFirstAxis, RotateSecondAxis and
            // RotateThirdAxis in get3DActionForRotateTab.
            myRotateLocalXBtn.SetColor(theRotXColor);
            myRotateLocalYBtn.SetColor(theRotYColor);
            myRotateLocalZBtn.SetColor(theRotZColor);
        }

        #endregion i_Events

        #region i_Properties

        /// <summary>
        /// Gets the current action
        /// </summary>
        public TransformAction CurrentAction
        {
            // The value is computed again on every read from myType and the current state of the
            // controls, and nothing is cached.
            get
            {
                if ((myType == TypeOfTransformDialog.OnlyFor2DObjects))
                {
                    return get2DAction();
                }
                return get3DAction();
            }
        }

        #endregion i_Properties

        #region i_Private_Methods

        /// <summary>
        /// Gets the current action in the 2D tabs
        /// </summary>
        /// <returns>The current action</returns>
        private TransformAction get2DAction()
        {
            // Tabs are compared by reference; if the selected tab is none of the four, the result
            // is Undefined.
            if (myTabCtrl.SelectedTab == this.my2DTabTranslate)
            {
                return get2DActionForTranslateTab();
            }
            if (myTabCtrl.SelectedTab == this.my2DTabRotate)
            {
                return get2DActionForRotateTab();
            }
            if (myTabCtrl.SelectedTab == this.my2DTabMirror)
            {
                return get2DActionForMirrorTab();
            }
            if (myTabCtrl.SelectedTab == my2DTabScale)
            {
                return TransformAction.Scale;
            }
            return TransformAction.Undefined;
        }


        /// <summary>
        /// Absolute takes precedence over simple relative; with neither checked, the result is
        /// TranslationRelative.
        /// </summary>
        private TransformAction get2DActionForTranslateTab()
        {
            if (myTransAbsBtn.Checked)
            {
                return TransformAction.Translation2DAbsolute;
            }
            if (myTransRelSimpleBtn.Checked)
            {
                return TransformAction.TranslationRelativeSimple;
            }
            return TransformAction.TranslationRelative;

        }


        /// <summary>
        /// For a single selection, update2DTabsBySelectedObjs hides and unchecks the group button,
        /// so the result is RotationCenterIndiv if the individual button is checked and
        /// RotationPoint otherwise.
        /// </summary>
        private TransformAction get2DActionForRotateTab()
        {
            if (my2DRotateGroupCenterBtn.Checked)
            {
                return TransformAction.RotationCenterGroup;
            }
            if (my2DRotateIndivCenterBtn.Checked)
            {
                return TransformAction.RotationCenterIndiv;
            }
            return TransformAction.RotationPoint;
        }


        /// <summary>
        /// MirrorX is tested before MirrorY, and any other state, including neither being checked,
        /// gives MirrorFree.
        /// </summary>
        private TransformAction get2DActionForMirrorTab()
        {
            if (myMirXBtn.Checked)
            {
                return TransformAction.MirrorX;
            }
            if (myMirYBtn.Checked)
            {
                return TransformAction.MirrorY;
            }
            return TransformAction.MirrorFree;
        }

        /// <summary>
        /// Gets the current action in the 3D tabs
        /// </summary>
        /// <returns>The current action</returns>
        private TransformAction get3DAction()
        {
            if (myTabCtrl.SelectedTab == this.my3DTabTranslate)
            {
                return get3DActionForTranslateTab();
            }
            if (myTabCtrl.SelectedTab == this.my3DTabRotateAuto)
            {
                return get3DActionForRotateTab();
            }
            if (myTabCtrl.SelectedTab == my3DTabScale)
            {
                return get3DActionForScaleTab();
            }
            // The user-axis tab always yields RotateUserAxis; its point coordinates are not read
            // here.
            if (this.myTabCtrl.SelectedTab == this.my3DTabRotateUser)
            {
                return TransformAction.RotateUserAxis;
            }
            if (myTabCtrl.SelectedTab == this.my3DTabInvert)
            {
                return TransformAction.Invert;
            }
            return TransformAction.Undefined;
        }


        /// <summary>
        /// TranslationToCenter is returned only when move-to-center is checked, and every other
        /// state gives Translation3DAbsolute.
        /// </summary>
        private TransformAction get3DActionForTranslateTab()
        {
            if (this.myMoveToCenterBtn.Checked)
            {
                return TransformAction.TranslationToCenter;
            }
            return TransformAction.Translation3DAbsolute;
        }


        /// <summary>
        /// Local axes are tested before global ones: if myRotateLocalYBtn and my3DRotateXBtn were
        /// both checked, RotateSecondAxis would be returned. If none of the first five buttons is
        /// checked, RotateZAxis is returned whether or not my3DRotateZBtn is checked.
        /// </summary>
        private TransformAction get3DActionForRotateTab()
        {
            if (this.myRotateLocalXBtn.Checked)
            {
                return TransformAction.RotateFirstAxis;
            }
            if (myRotateLocalYBtn.Checked)
            {
                return TransformAction.RotateSecondAxis;
            }
            if (myRotateLocalZBtn.Checked)
            {
                return TransformAction.RotateThirdAxis;
            }
            if (my3DRotateXBtn.Checked)
            {
                return TransformAction.RotateXAxis;
            }
            if (my3DRotateYBtn.Checked)
            {
                return TransformAction.RotateYAxis;
            }
            return TransformAction.RotateZAxis;
        }


        /// <summary>
        /// Any state other than the symmetric button being checked gives ScaleNonSymmetric.
        /// </summary>
        private TransformAction get3DActionForScaleTab()
        {
            if (myScaleSymBtn.Checked)
            {
                return TransformAction.ScaleSymmetric;
            }
            return TransformAction.ScaleNonSymmetric;
        }

        #endregion i_Private_Methods

        #region i_OperationView_Implementation

        /// <summary>
        /// Shows this view
        /// </summary>
        /// <param name="owner">Owner to the view</param>
        public override void ShowView(IWin32Window owner)
        {
            //For Scale we need an Displaycontext
            this.myScaleInPercent.SetContext(Context);
            // The scale control gets Context before base.ShowView runs, and the action change is
            // raised only after the view has been shown.
            base.ShowView(owner);
            RaiseActionChanged();
        }

        /// <summary>
        /// Activates this view
        /// </summary>
        public override void ActivateView()
        {
            // ResetView runs first, so the raise that follows happens after the controls are back
            // in their reset state.
            ResetView();
            RaiseActionChanged();
        }

        #endregion i_OperationView_Implementation

        #region i_Delegates

        /// <summary>
        /// Updates the user interface according to the unit selected by the user.
        /// </summary>
        public void SetSelectedObjectDescription(string theDescription, bool isMultipleSelection)
        {
            // The branch depends on myType, which is fixed at construction, so the same instance
            // always updates the same set of tabs.
            if (myType == TypeOfTransformDialog.OnlyFor2DObjects)
            {
                update2DTabsBySelectedObjs(theDescription, isMultipleSelection);
            }
            else
            {
                update3DTabsBySelectedObjs(theDescription, isMultipleSelection);
            }
        }


        private void update2DTabsBySelectedObjs(string theDescription, bool isMultipleSelection)
        {
            // The resource string is formatted once with the description, and the same text goes
            // to the labels on all four 2D tabs.
            string description = String.Format(GALDELIO.Core.UI.Common.CoreResources.Strings.ActualSelectGroup, theDescription);
            my2DSelectedObjs1.Text = description;
            my2DSelectedObjs2.Text = description;
            my2DSelectedObjs3.Text = description;
            my2DSelectedObjs4.Text = description;

            // Only one button of each pair is shown. A multiple selection shows and checks the
            // group option, while a single selection hides and unchecks it but leaves the
            // individual button's checked state as it was.
            myScaleIndividuallyBtn.Visible = !isMultipleSelection;
            myScaleAsGroupBtn.Visible = isMultipleSelection;
            myScaleAsGroupBtn.Checked = isMultipleSelection;

            // For example, with isMultipleSelection true, only the group-center button is visible
            // and checked, so get2DActionForRotateTab returns RotationCenterGroup.
            my2DRotateIndivCenterBtn.Visible = !isMultipleSelection;
            this.my2DRotateGroupCenterBtn.Visible = isMultipleSelection;
            this.my2DRotateGroupCenterBtn.Checked = isMultipleSelection;
        }

        #endregion i_Delegates
    }
}
