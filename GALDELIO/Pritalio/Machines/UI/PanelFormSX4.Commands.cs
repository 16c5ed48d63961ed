/*
 * Command and test panel for a laser machine. Each mapped button raises LPActionsCommandEvent with
 * its LPActions value as an integer id, and text typed in commandBox is raised as a string through
 * LPActionsSendCommandEvent. The form sends no commands itself; subscribers act on them and can
 * write replies back through PutTextToConsole from any thread. The camera part uses the controller
 * given to the Pritalio setter. That setter must run before InitAlgoSettings, the snap button or
 * the finder buttons, because each of them uses m_Pritalio.
 */
using GALDELIO.CPro2DBase.Machines;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera;
using GALDELIO.Pritalio.Machines.Machine;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace GALDELIO.Pritalio.Machines.UI
{
    public partial class PanelFormSX4 : Form
    {
        #region Constructor
        public PanelFormSX4()
        {
            InitializeComponent();
            // Must follow InitializeComponent, because the button fields used as dictionary keys
            // are only created there.
            initCommandButtons();
        }

        #endregion

        #region InitSettings

        /// <summary>
        /// Call this only after the Pritalio property is set; without a controller the grid and
        /// combo box stay empty. Calling it twice adds every circle type to the combo box again.
        /// </summary>
        public void InitAlgoSettings()
        {
            if (m_Pritalio != null)
            {
                propertyGrid1.SelectedObject = m_Pritalio.Camera.SearchController.FiducialSearchConfig;
                foreach (Imaging_Base.CircleType lAlgoType in Enum.GetValues(typeof(Imaging_Base.CircleType)))
                {
                    comboBox1.Items.Add(lAlgoType);
                }

                this.comboBox1.SelectedIndex = 0;
            }
        }

        #endregion
        #region initCommandButtons

        private void initCommandButtons()
        {
            // Maps each button to one action, so a single shared click handler can look up what to
            // send.
            m_LPActionsCommandsButtons = new Dictionary<Button, LPActions>();

            // Dictionary.Add throws on a duplicate key, so each button can be mapped only once.
            m_LPActionsCommandsButtons.Add(buttonTrackCameraTemp, LPActions.TrackCameraTemp);
            m_LPActionsCommandsButtons.Add(buttonWarmup, LPActions.RunLaserWarmup);
            m_LPActionsCommandsButtons.Add(buttonStatus, LPActions.GetLaserStatus);
            m_LPActionsCommandsButtons.Add(buttonEL, LPActions.EnableLaser);
            m_LPActionsCommandsButtons.Add(buttonEL1, LPActions.EnableLaserStationary);
            m_LPActionsCommandsButtons.Add(buttonDL, LPActions.DisableLaserGate);
            m_LPActionsCommandsButtons.Add(buttonLDO1, LPActions.EnableDiode);
            m_LPActionsCommandsButtons.Add(buttonLDO0, LPActions.DisableDiode);
            m_LPActionsCommandsButtons.Add(buttonLP0, LPActions.MemoryDumpStressTest);
            m_LPActionsCommandsButtons.Add(buttonLP1, LPActions.EnableLaserPowerCircuit);
            m_LPActionsCommandsButtons.Add(buttonLaserPower, LPActions.LaserPowerCalibration);

            connectCommandsToEvent();
        }

        private void connectCommandsToEvent()
        {
            foreach (Button button in m_LPActionsCommandsButtons.Keys)
            {
                // Every mapped button gets the same handler, and the sender tells the handler
                // which action to raise.
                button.Click += new EventHandler(this.LPActionsCommandsButtons_Click);
            }
        }

        private void LPActionsCommandsButtons_Click(object sender, EventArgs e)
        {
            if (sender is Button)
            {
                // Only buttons registered in initCommandButtons have this handler, so this message
                // appears only if a button is subscribed without being mapped.
                if (!(m_LPActionsCommandsButtons.ContainsKey(sender as Button)))
                {
                    MessageBox.Show(this, "Button unknown. Can't find button.");
                    return;
                }
                fireLPActionsCommandEvent(m_LPActionsCommandsButtons[sender as Button]);
            }
        }

        #endregion
        #region Communication

        #region LP-Action

        public event EventHandler<Core.Utility.EventArgs.IdEventArgs> LPActionsCommandEvent
        {
            // The custom accessors store subscribers in the private delegate field that
            // fireLPActionsCommandEvent invokes.
            add { myLPActionsCommandEvent += value; }
            remove { myLPActionsCommandEvent -= value; }
        }

        private void fireLPActionsCommandEvent(LPActions aCommand)
        {
            // With no subscriber, the click is silently dropped.
            if (myLPActionsCommandEvent != null)
            {
                // Subscribers receive the enum value cast to int, not the LPActions value itself,
                // and must cast it back.
                myLPActionsCommandEvent(this, new Core.Utility.EventArgs.IdEventArgs((int)aCommand));
            }
        }

        #endregion

        #region LP-Send

        public event EventHandler<Core.Utility.EventArgs.MsgEventArgs> LPActionsSendCommandEvent
        {
            add { myLPActionsSendCommandEvent += value; }
            remove { myLPActionsSendCommandEvent -= value; }
        }

        private void fireLPActionsSendCommandEvent(string aMachineCommand)
        {
            if (myLPActionsSendCommandEvent != null)
            {
                // The raw text is passed on unchanged, so parsing and validation are left to the
                // subscriber.
                myLPActionsSendCommandEvent(this, new Core.Utility.EventArgs.MsgEventArgs(aMachineCommand));
            }
        }

        #endregion

        #endregion

        #region Änderung Text von Thread

        delegate void SetTextCallback(string theText);

        /// <summary>
        /// Put Text to the console;        
        /// </summary>
        /// <param name="theText"></param>
        public void PutTextToConsole(string theText)
        {
            // Called from worker threads. Invoke blocks the caller until the UI thread has
            // appended the text.
            if (textBox1.InvokeRequired)
            {
                SetTextCallback current = new SetTextCallback(this.PutTextToConsole);
                Invoke(current, new object[] { theText });
            }
            else
            {
                // Each message gets a running number, so lines written by this overload and the
                // colored one share one sequence.
                m_CommandCount++;
                textBox1.AppendText(m_CommandCount.ToString() + ": " + theText + Environment.NewLine);
            }
        }

        /// <summary>
        /// Create a colored message out of the thread
        /// </summary>
        /// <param name="theText"></param>
        /// <param name="theColor"></param>
        public void PutTextToConsole(string theText, Color theColor)
        {
            if (textBox1.InvokeRequired)
            {
                // Re-enters this overload on the UI thread, and the return stops the same text
                // from being written twice.
                Invoke(new Action<string, Color>(this.PutTextToConsole), new object[] { theText, theColor });
                return;
            }
            // An empty selection at the end makes the text appended next take theColor.
            textBox1.SelectionStart = textBox1.TextLength;
            textBox1.SelectionLength = 0;
            textBox1.SelectionColor = theColor;
            // Appends through the plain overload, so the line is numbered and counted like any
            // other.
            PutTextToConsole(theText);
            // Resets the color so the next uncolored message is written in the box's normal color.
            textBox1.SelectionColor = textBox1.ForeColor;
            // set the current caret position to the end
            textBox1.SelectionStart = textBox1.Text.Length;
            // scroll it automatically
            textBox1.ScrollToCaret();
        }

        #endregion

        #region GetLCCheckbox
        public bool getLCCheckbox()
        {
            // Lets the controller read the LC checkbox state without reaching into the form's
            // controls.
            return checkBoxLC.Checked;
        }

        #endregion

      private void button1_Click(object sender, EventArgs e)
      {
         fireLPActionsSendCommandEvent(commandBox.Text);
         // Selecting the sent text lets the next typed command replace it without clearing the box
         // by hand.
         commandBox.SelectAll();
      }

      private void commandBox_KeyPress(object sender, KeyPressEventArgs e)
      {
         // Char 13 is carriage return, so pressing Enter sends the command just like the send
         // button.
         if (e.KeyChar == (char)13)
         {
            fireLPActionsSendCommandEvent(commandBox.Text);
            commandBox.SelectAll();
         }
      }

        #region AlgoCam
        public Machine.PritalioController Pritalio
        {

            // The property has no getter, so the controller can only be handed to the form, not
            // read back from it.
            set { m_Pritalio = value; }
        }

        private void m_buttonQR_Click(object sender, EventArgs e)
        {
            OpenFileDialog lOpenFilesDialog = new OpenFileDialog();
            lOpenFilesDialog.DefaultExt = "*.bmp;*.jpg;*.png";
            lOpenFilesDialog.Filter = "Bitmap” (*.bmp)|*.bmp|Jpeg” (*.jpg)|*.jpg|Portable Network Graphics” (*.png)|*.png|(*.tif)|*.tif";
            // FilterIndex is 1-based, so 2 preselects the Jpeg entry.
            lOpenFilesDialog.FilterIndex = 2;
            lOpenFilesDialog.Multiselect = true;

            if (lOpenFilesDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    using (Stream yourStream = lOpenFilesDialog.OpenFile())
                    {
                        using (Bitmap lTest = new Bitmap(yourStream))
                        {
                            // The using blocks would close the stream anyway, so this only closes
                            // it earlier.
                            yourStream.Close();

                        }
                    }
                }
                catch (Exception x)
                {

                    // A file that can't be read as a bitmap only shows the error, and the method
                    // then goes on to the configuration below; only Cancel ends it early.
                    MessageBox.Show(x.Message);
                }
            }

            else
            {
                return;
            }


            FiducialSearchConfiguration lConfig = new FiducialSearchConfiguration();
            // Each call chain configures one blob type and replaces any earlier configuration of
            // that type.
            lConfig.ConstructAndReplaceBlob(Blob.BlobType.Unknown).White(35).Black(1).Construct();
            lConfig.ConstructAndReplaceBlob(Blob.BlobType.Filiducial).Circular(11, 20).White(35).Construct();
        }

        private void m_button_SNAP_Click(object sender, EventArgs e)
        {
            // Converts the combo box item back to the enum by its name. InitAlgoSettings must have
            // filled the box, or SelectedItem is null and this throws.
            Imaging_Base.CircleType lCircleType = (Imaging_Base.CircleType)Enum.Parse(typeof(Imaging_Base.CircleType), comboBox1.SelectedItem.ToString());
            bool lFoundBluntObject = false;
            FiducialSearchResult lResult = new FiducialSearchResult();
            // The EMGU algorithm is always used here, whatever the combo box shows; the combo only
            // selects the circle type.
            m_Pritalio.Camera.SearchControllerNT.FindCircle(lCircleType, Imaging_Base.AlgoType.EMGU, out lFoundBluntObject, out lResult);

            // Circle search runs on any imaging, but drawing the result needs Imaging_Pritalio's
            // AlgoImage and circle, so other imagings stop here with only the search done.
            if (!(m_Pritalio.Camera.SearchControllerNT is GALDELIO.Pritalio.Machines.Auxiliaries.Camera.Imaging_Pritalio))
            {
                return;
            }

            GALDELIO.Pritalio.Machines.Auxiliaries.Camera.Imaging_Pritalio lAlgoBmap;
            lAlgoBmap = (m_Pritalio.Camera.SearchControllerNT as GALDELIO.Pritalio.Machines.Auxiliaries.Camera.Imaging_Pritalio);

            Emgu.CV.Image<Emgu.CV.Structure.Bgr, Byte> lProcessImage;
            // A blank 100x100 image is shown if the algorithm has not stored an image.
            lProcessImage = new Emgu.CV.Image<Emgu.CV.Structure.Bgr, Byte>(100, 100);
            if (lAlgoBmap.AlgoImage != null)
            {
                // This is a reference to the algorithm's own image, so the circle drawn below
                // marks that stored image itself.
                lProcessImage = lAlgoBmap.AlgoImage;
            }

            // A score is shown only when a circle was found; otherwise the label reads "Nicht
            // gefunden".
            if (lFoundBluntObject)
            {
                label11.Text = "Score: " + Convert.ToString(lResult.Score);
            }

            else
            {
                label11.Text = "Nicht gefunden";
            }

            if (lFoundBluntObject && checkBox1.Checked)
            {
                // The circle is drawn from the one the imaging algorithm stored, not from lResult, in
                // green with a 2-pixel line.
                lProcessImage.Draw(lAlgoBmap.AlgoCircle, new Emgu.CV.Structure.Bgr(0, 200, 0), 2);
            }

            imageBox1.Image = lProcessImage;
        }

        private void processFinder(out bool isFound, out bool isHighScore)
        {
            FiducialSearchResult lSearchResult = new FiducialSearchResult();
            isFound = false;
            // Searches with the SearchController configuration that InitAlgoSettings showed in the
            // property grid, so edits made in the grid apply to the next pass.
            m_Pritalio.Camera.SearchController.FindBestFiducial(out isFound, out lSearchResult);
            isHighScore = false;
        }

        private bool m_IsFinderStopped;

        /// <summary>
        /// Searches the fiducial again and again until a search gives a high score or Stop is pressed.
        /// </summary>
        private void m_Button_StartParamFinder_Click(object sender, EventArgs e)
        {
            // Cleared first so an earlier Stop click does not end the new run at once.
            m_IsFinderStopped = false;
            bool lIsFound, lIsHighScore;
            do
            {
                processFinder(out lIsFound, out lIsHighScore);
                // Processing pending messages between searches is what lets the Stop button's
                // click run while this loop holds the UI thread.
                Application.DoEvents();
            } while (!lIsHighScore && !m_IsFinderStopped);
        }

        private void m_ButtonStopFinder_Click(object sender, EventArgs e)
        {
            // Only sets the flag; the loop sees it after the current search returns.
            m_IsFinderStopped = true;
        }
        #endregion
    }
}
