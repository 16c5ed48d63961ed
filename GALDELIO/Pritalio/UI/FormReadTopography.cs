/*
 * Lets the user pick a test point or the "all" entry, start a measurement and read back the
 * result. The constructor fills the combo box through AddTestPoint(null) and stores -1 as the
 * result. Callers add test points with AddTestPoint and push results into MeasuringResult. Button
 * clicks and selection changes go out as StartMeasuring and SelectedTestPointChanged, carrying the
 * combo box index.
 */
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.EventArgs;


namespace GALDELIO.Pritalio.UI
{
    public partial class FormReadTopography : OperationView
    {
        #region Constructor

        public FormReadTopography()
        {
            InitializeComponent();
            myStartButton.Text = TranslationController.tr("TR_START");
            myMeasureAll = TranslationController.tr("TR_ALL", this);
            AddTestPoint(null);
            // AddTestPoint has just selected the "all" entry, so the label shows the not-available
            // text while -1 is stored as the result.
            MeasuringResult = -1;
        }

        #endregion Constructor

        #region Private attributes

        private string myMeasureAll;
        private double myMeasuringResult;

        #endregion Private attributes

        #region Properties

        public double MeasuringResult
        {
            get
            {
                return myMeasuringResult;
            }
            set
            {
                myMeasuringResult = value;
                // The "all" check comes first, so no value is shown for it, even a valid one.
                // Otherwise, selecting "P1" with 2.5 formats "P1" and 2.5 into the height text.
                if (myTestPointBox.Text == myMeasureAll)
                {
                    myResultLabel.Text = TranslationController.tr("TR_NOT_AVAILABLE", this);
                }
                else if (value < 0)
                {
                    myResultLabel.Text = TranslationController.tr("TR_NO_RESULT", this);
                }
                else
                {
                    myResultLabel.Text = TranslationController.format("TR_HEIGHT_IS:{0} {1}", this, myTestPointBox.Text, value);
                }
            }
        }
        #endregion Properties

        #region Public methods

        public void AddTestPoint(string theTestPoint)
        {
            // If the list lacks the translated "all" text, for example when it still holds the
            // designer's raw key, the list is rebuilt with that text first.
            if (!myTestPointBox.Items.Contains(myMeasureAll))
            {
                myTestPointBox.Items.Clear();
                myTestPointBox.Items.Add(myMeasureAll);
            }

            if (theTestPoint != null)
            {
                myTestPointBox.Items.Add(theTestPoint);
            }
            // Each added point resets the selection to "all".
            myTestPointBox.Text = myMeasureAll;
        }

        #endregion Public methods

        #region Events

        public event System.EventHandler<IdEventArgs> StartMeasuring;

        public event System.EventHandler<IdEventArgs> SelectedTestPointChanged;

        #endregion

        #region Event methods

        private void startButtonClick(object theSender, System.EventArgs theArgs)
        {
            if (StartMeasuring != null)
            {
                // With "all" first, index 0 means all and test points start at 1.
                StartMeasuring(theSender, new IdEventArgs(myTestPointBox.SelectedIndex));
            }
        }

        private void selectedTestPointIndexChanged(object theSender, System.EventArgs theArgs)
        {
            if (SelectedTestPointChanged != null)
            {
                SelectedTestPointChanged(theSender, new IdEventArgs(myTestPointBox.SelectedIndex));
            }
        }

        #endregion Event methods
    }
}
