/*
 * Backs a placement dialog where the user edits an offset, a rotation angle, grid counts and grid
 * spacing for an operation view. Any change to an input enables the Apply button, and that enabled
 * state is what IsModified reads and writes. The rotation buttons keep their step in radians in
 * their Tag. Clicking one adds that step to the angle field and raises RotateBtnClicked. The
 * center, previous-spacing and project-change handlers only forward to their own events for the
 * host to act on. SetProductionViewMode retitles the dialog and relabels its buttons according to
 * the process task.
 */
namespace GALDELIO.Pritalio.UI
{
    using System;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;
    
    using GALDELIO.CPro2DBase.UI;
    using GALDELIO.Core.UI.Common;
    using GALDELIO.Core.UI.Common.CoreResources;
    using GALDELIO.Core.UI.Common.CoreResources.Controls;
    using GALDELIO.Core.Utility;

    public partial class FormPlacement : OperationView
    {
        /// <summary>
        /// Each of the four events keeps its subscribers in its own delegate field. Synchronized
        /// makes add and remove lock on the form instance, so concurrent subscriptions do not lose
        /// handlers.
        /// </summary>
        public event EventHandler SetPreviousSpacingClicked
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { myEventHandler1 += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { myEventHandler1 -= value; }
        }

        public event EventHandler SetCenterBtnClicked
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { myEventHandler2 += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { myEventHandler2 -= value; }
        }

        public event EventHandler RotateBtnClicked
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { myEventHandler3 += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { myEventHandler3 -= value; }
        }

        public event EventHandler ProjectChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { myEventHandler4 += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { myEventHandler4 -= value; }
        }

        #region construction & destruction
        /// <summary>
        /// c'tor´
        /// </summary>
        public FormPlacement()
        {
            InitializeComponent();
            // All three rotation buttons share one handler, which reads the step to apply from the
            // clicked button's Tag set below.
            myRotate90.Click += onRotateBtnClick;
            myRotate180.Click += onRotateBtnClick;
            myRotate270.Click += onRotateBtnClick;
            // A change in any of the seven value inputs marks the view modified, which enables
            // Apply.
            myDeltaX.ValueChanged += onInputdataChanged;
            myDeltaY.ValueChanged += onInputdataChanged;
            myXDistance.ValueChanged += onInputdataChanged;
            myYDistance.ValueChanged += onInputdataChanged;
            myXNumbers.ValueChanged += onInputdataChanged;
            myYNumbers.ValueChanged += onInputdataChanged;
            myAngle.ValueChanged += onInputdataChanged;
            mySetCenterBtn.Click += onCenterBtnClick;
            myPrevSpacingBtn.Click += onPrevSpacingBtnClick;

            // Each icon is loaded at 24x24 and turned into a bitmap for its button. The Tag holds
            // the counter-step in radians: 90° is π/2, 180° is π and 270° is 3π/2.
            Icon icon;
            {
                icon = new Icon(Properties.Resources.Rotate90, 24, 24);
                myRotate90.Image = icon.ToBitmap();
                myRotate90.Tag = Math.PI / 2;
            }

            {
                icon = new Icon(Properties.Resources.Rotate180, 24, 24);
                myRotate180.Image = icon.ToBitmap();
                myRotate180.Tag = Math.PI;
            }

            {
                icon = new Icon(Properties.Resources.Rotate270, 24, 24);
                myRotate270.Image = icon.ToBitmap();
                myRotate270.Tag = 3 * Math.PI / 2;
            }

            // IsModified mirrors this button, so the form starts out unmodified.
            myApplyBtn.Enabled = false;
        }
        #endregion

        #region public interface
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Returning true marks Escape as handled, so it never reaches the base key processing.
            // Every other key goes to the base class.
            if (keyData == Keys.Escape)
                return true;

            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// called when an input value was changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void onInputdataChanged(object sender, EventArgs e)
        {
            IsModified = true;
        }


        /// <summary>
        /// called when any rotation button got clicked;
        /// prepare a relative angle step and publish an event
        /// </summary>
        /// <param name="sender"></param> contains the angle as tag-value for rotation
        /// <param name="e"></param>
        private void onRotateBtnClick(object sender, EventArgs e)
        {
            var angle = (sender as Control).Tag;

            if (angle != null)
            {
                // Only a Tag boxed as exactly double changes the angle. A button without one still
                // raises the event below.
                if (angle.GetType() == typeof(double))
                {
                    // The RotationAngle setter normalizes the sum. For example, 3π/4 plus π/2
                    // gives 5π/4, which is stored as -3π/4.
                    RotationAngle += (double)angle;
                    IsModified = true;
                }
            }

            // RotateBtnClicked is raised after the angle field is updated, with the clicked button
            // as sender.
            if (myEventHandler3 != null)
                myEventHandler3(sender, e);
        }

        /// <summary>
        /// called when the previous spacing button got clicked;
        /// publish an event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void onPrevSpacingBtnClick(object sender, EventArgs e)
        {
            if (myEventHandler1 != null)
            {
                myEventHandler1(sender, e);
            }
        }


        /// <summary>
        /// called when the center button got clicked;
        /// publish an event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void onCenterBtnClick(object sender, EventArgs e)
        {
            if (myEventHandler2 != null)
            {
                myEventHandler2(sender, e);
            }
        }


        /// <summary>
        /// called when the project changes, so pass an event to the top level control
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void onProjectChanged(object sender, EventArgs e)
        {
            if( myEventHandler4 != null )
            {
                // Unlike the other forwarders, this one passes the form itself as sender and empty
                // event arguments.
                myEventHandler4(this, EventArgs.Empty);
            }
        }
        
        /// <summary>
        /// set the buttons for the given process state
        /// </summary>
        /// <param name="theProcessTask"></param>
        public void SetProductionViewMode(ProcessTask theProcessTask)
        {
            // Task values below 100 get setup labels. Exactly 1000 gets the done title and hides
            // Close. Any other value from 100 up gets process labels.
            if ((int)theProcessTask < 100)
            {
                // The button text is first set to a resource key, then replaced by its
                // translation.
                myOkBtn.Text = "Menu.Start";
                myOkBtn.Text = (string)Translate(myOkBtn.Text, this);
                myCloseBtn.Text = "Menu.Close";
                myCloseBtn.Text = (string)Translate(myCloseBtn.Text, this);
                Text = (string)Translate("FormPlacement.TitleSetup", this);
            }
            else if ((int)theProcessTask != 1000)
            {
                myOkBtn.Text = "Menu.Dispenser";
                myOkBtn.Text = (string)Translate(myOkBtn.Text, this);
                myCloseBtn.Text = "Menu.Close";
                myCloseBtn.Text = (string)Translate(myCloseBtn.Text, this);

                // The cancel label depends on whether the Cancel button is enabled at the moment
                // of the call. Its enabled state must therefore be set before this method runs.
                if (CanCancel())
                    myCancelBtn.Text = "Menu.Cancel";
                else
                    myCancelBtn.Text = "Menu.Close";

                myCancelBtn.Text = (string)Translate(myCancelBtn.Text, this);
                Text = (string)Translate("FormPlacement.TitleProcess", this);
            }
            else
            {
                myOkBtn.Text = "Menu.Ok";
                myOkBtn.Text = (string)Translate(myOkBtn.Text, this);
                Text = (string)Translate("FormPlacement.TitleDone", this);
                // In this branch the Cancel button's text is left as it was.
                myCloseBtn.Visible = false;
            }
        }


        /// <summary>
        /// Name of the operation this view belongs to.
        /// </summary>
        public string OperationName { get; set; }

        /// <summary>
        /// The running process can be cancelled while the Cancel button is enabled.
        /// </summary>
        private bool CanCancel()
        {
            return myCancelBtn.Enabled;
        }

        public void InitProjects(BaseDescriptorObject[] theObjects)
        {
            myProjectCombo.InitObjects(theObjects);
            // The project selector and its label appear only when there is more than one project
            // to choose from.
            myProjectCombo.Visible = (myProjectCombo.Items.Count > 1);
            myProjectLabel.Visible = (myProjectCombo.Items.Count > 1);
        }


        public int ProjectID
        {
            get { return myProjectCombo.SelectedID; }
            set { myProjectCombo.SelectedID = value; }
        }

        /// <summary>
        /// No field backs this flag. Enabling or disabling Apply anywhere else changes it too.
        /// </summary>
        public bool IsModified
        {
            get { return myApplyBtn.Enabled; }
            set { myApplyBtn.Enabled = value; }
        }

        public Point2D Translation
        {
            get { return new Point2D((double)myDeltaX.Value, (double)myDeltaY.Value); }

            set
            {
                myDeltaX.Value = value.X;
                myDeltaY.Value = value.Y;
            }
        }

        public double RotationAngle
        {
            // Both the getter and the setter normalize, so the value read back always lies in (-π,
            // π].
            get { return normalizeAngleValue((double)myAngle.Value); }
            set { myAngle.Value = normalizeAngleValue(value); }
        }

        /// <summary>
        /// normalize the given value to the range of -Pi to +Pi radians
        /// </summary>
        /// <param name="theAngle"></param>
        /// <returns></returns>
        private double normalizeAngleValue(double theAngle)
        {
            double aReturnAngle;

            // The first loop adds 2π while the angle is at or below -π, and the second subtracts
            // 2π while it is above π. For example, 7π/2 becomes 3π/2 and then -π/2. Exactly -π
            // becomes π.
            for (aReturnAngle = theAngle;
                 aReturnAngle <= -Math.PI;
                 aReturnAngle += (2 * Math.PI))
            { }

            for (; aReturnAngle > Math.PI;
                 aReturnAngle -= (2 * Math.PI))
            { }

            return aReturnAngle;
        }

        public Point MultiplicationNumbers
        {
            // The counts are cast to int, dropping any fractional part of the input values.
            get { return new Point((int)myXNumbers.Value, (int)myYNumbers.Value); }

            set
            {
                myXNumbers.Value = value.X;
                myYNumbers.Value = value.Y;
            }
        }

        public Point2D CurrentSpacing
        {
            get { return new Point2D((double)myXDistance.Value, (double)myYDistance.Value); }

            set
            {
                myXDistance.Value = value.X;
                myYDistance.Value = value.Y;
            }
        }
        #endregion

        #region UI Events
        public Point2D PreviousSpacing
        {
            get
            {
                // Returns the raw values last passed to SetPreviousSpacing, not the converted
                // figures shown in the label.
                return aPrevSpacing;
            }
        }

        public void SetPreviousSpacing(double theX, double theY, bool isEnable)
        {
            myPrevSpacingBtn.Enabled = isEnable;
            myPrevSpacingLbl.Visible = isEnable;
            // The label shows the values converted from metric into the user's units at the
            // default metric precision. The stored point keeps the unconverted inputs.
            var aPrecision = GetDefaultPrecision(MeasureType.Metric);

            myPrevSpacingLbl.Text = String.Format("Prev X:{0}, Y:{1}",
                DoubleToString(ConvertToUserValue(theX, MeasureType.Metric), aPrecision),
                DoubleToString(ConvertToUserValue(theY, MeasureType.Metric), aPrecision));

            // This is stored even when isEnable is false, so PreviousSpacing still returns it
            // while the button is disabled.
            aPrevSpacing = new Point2D(theX, theY);
        }

        public string UnitsLabel
        {
            set
            {
                // A null or empty unit leaves the existing captions unchanged.
                if (string.IsNullOrEmpty(value))
                    return;

                // The caption is the translated text followed directly by the unit. The
                // string.Empty pieces add nothing.
                myTranslationGroup.Text = String.Concat(
                    Translate("FormPlacement.lblOffset", this), string.Empty, value, String.Empty);

                mySpacingLbl.Text = String.Concat(
                    Translate("FormPlacement.lblShift", this), string.Empty, value, String.Empty);

                // Automatic translation is switched off for both controls once their captions
                // include the unit.
                mySpacingLbl.AutoTranslate = false;
                myTranslationGroup.AutoTranslate = false;
            }
        }
        #endregion
    }
}
