using System;
using System.Windows.Forms;
using GALDELIO.Machines.Pritalio.Machine;
using GALDELIO.Machines.Pritalio.UI;
using GALDELIO.Machines.Pritalio.ToolControlling;

namespace GALDELIO.Machines.Pritalio.Calibration
{
    using Common = GALDELIO.Core.Client.IContracts.Enumerations;

    /// <summary>
    /// Controls the Teaching of the PCB Height / the tables height
    /// </summary>
    public class TeachTableHeightController : SetUpStepController
    {
        #region variables
        /// <summary>
        /// Dialog handeling the user interaction
        /// </summary>
        private TeachTableHeightDialog m_Dialog;
        #endregion

        /// <summary>
        /// No Action
        /// </summary>
        /// <returns>always OK</returns>
        internal override Common.Result StopStep()
        {
            return Common.Result.OK;
        }

        /// <summary>
        /// TeachTableHeight
        /// </summary>
        public override SetUpSteps StepOfController
        {
            get
            {
                return SetUpSteps.TeachTableHeight;
            }
        }

        /// <summary>
        /// C'Tor
        /// </summary>
        /// <param name="thePritalio">the pritalio</param>
        public TeachTableHeightController(PritalioController thePritalio)
            : base(thePritalio)
        {
            m_Dialog = new TeachTableHeightDialog();
            m_Dialog.SetCurrentZPosAsTableHeightCalled += new EventHandler(Dialog_SetCurrentZPosAsTableHeightCalled);
            m_Dialog.SetTableHeightFromCurrentValueCalled += new EventHandler(Dialog_SetTableHeightFromCurrentValueCalled);
            m_Dialog.FormClosing += new FormClosingEventHandler(Dialog_FormClosing);
            m_Dialog.MoveToSpecifiedHeight += new EventHandler<EventArgs>(Dialog_MoveToSpecifiedHeight);
        }


        /// <summary>
        /// Move to the specified height
        /// </summary>
        /// <param name="theSender">sender object</param>
        /// <param name="theArgs">event arguments</param>
        private void Dialog_MoveToSpecifiedHeight(object theSender, EventArgs theArgs)
        { 
            //move to the desired height
            this.m_Pritalio.ZAxis.MoveAbsZ(m_Dialog.TableHeightInput_mm);
        }

        /// <summary>
        /// Dialog closing
        /// </summary>
        /// <param name="theSender">sender object</param>
        /// <param name="theArgs">event arguments</param>
        private void Dialog_FormClosing(object theSender, FormClosingEventArgs theArgs)
        { 
            //if (close) does not hand the last execution result, let it be the CANCELLED
            if(m_LastExecutionResult == SetUpStepController.ExecutionResult.NotExecutedSucceededFailedOrAborted)
            {
                // Closing without a teach action (for example via the window's close button)
                // counts as an abort; a result set earlier by a teach handler is kept.
                m_LastExecutionResult = SetUpStepController.ExecutionResult.Aborted;
            }

            // Every close path ends the step, including the Close calls made after a successful
            // teach.
            this.fireStepDone();
        }

        /// <summary>
        /// Teach the table height by value
        /// </summary>
        /// <param name="theSender">sender object</param>
        /// <param name="theArgs">event arguments</param>
        private void Dialog_SetTableHeightFromCurrentValueCalled(object theSender, EventArgs theArgs)
        {
            if (m_Pritalio != null && m_Pritalio.PritalioSettings != null)
            {
               
                    // The entered value is stored as it is; no range check against the soft frame
                    // is made here.
                    m_Pritalio.PritalioSettings.TableHeightLevel_mm = m_Dialog.TableHeightInput_mm;
                    // Dependent heights must be recalculated before the dialog closes, or they
                    // would keep values based on the old table height.
                    calculateDependantValues();
                    m_LastExecutionResult = ExecutionResult.Succeeded;
                    // Close raises FormClosing, which sees Succeeded and only fires the step-done
                    // event.
                    m_Dialog.Close();

            }
        }

        /// <summary>
        /// calculates all the values which are dependant on the table height
        /// </summary>
        private void calculateDependantValues()
        { 
            //calculate dependant values for ToolMagazineChangeHeight_mm, PenUpHeight_mm and PenDownHub_mm
            if (m_Pritalio != null && m_Pritalio.PritalioSettings != null)
            {
                // Worked example with a table height of -40 mm: tool change height -41, drop
                // height -67.5, block height -62; for an S43, the soft frame ZMax is -39.5.
                double tableHeightLevel_mm = m_Pritalio.PritalioSettings.TableHeightLevel_mm;
                //The ToolExchange Height is 1mm higher than the tableheight
                m_Pritalio.PritalioSettings.ToolMagazineChangeHeight_mm = (tableHeightLevel_mm - 1);

                //a machine with a resharpener in it requires the magazine positions to be recalculated
                if (m_Pritalio.ToolController != null && m_Pritalio.ToolController.MillingDepthAdjuster != null && m_Pritalio.ToolController.MillingDepthAdjuster is MillingDepthAdjusterS63)
                {
                    // Only the S63 adjuster has a component whose heights follow the table; other
                    // adjusters are left as they are.
                    MillingDepthComponent milDepCom = (m_Pritalio.ToolController.MillingDepthAdjuster as MillingDepthAdjusterS63).MillingDepthComponent;
                    milDepCom.DropHeight = tableHeightLevel_mm - 27.5;
                    milDepCom.BlockHeight = tableHeightLevel_mm - 22;
                    // The new heights are written to the component file straight away, so they
                    // persist even if the settings are not saved later.
                    m_Pritalio.ToolController.MillingDepthAdjuster.writeComponentFile();
                }

                // This condition only applies while connected, because ConnectedType returns
                // UNDEFINED otherwise.
                if (m_Pritalio.DeviceInfo.ConnectedType == PritalioTypes.S43)
                {
                    //for a S43 we want the soft frame to let you go as low as half a mm below the table height
                    //thats not good but eases setup
                    m_Pritalio.PritalioSettings.SoftFrame_mm.ZMax = tableHeightLevel_mm + 0.5;
                }
            
                
            }
        }

        /// <summary>
        /// Dialog teach event for use in the constructor
        /// </summary>
        /// <param name="theSender">sender object</param>
        /// <param name="theArgs">event arguments</param>
        private void Dialog_SetCurrentZPosAsTableHeightCalled(object theSender, EventArgs theArgs)
        {
            if (m_Pritalio != null && m_Pritalio.PritalioSettings != null)
            {           
                    // The current Z position becomes the table height directly, so the head must
                    // already be resting on the table.
                    m_Pritalio.PritalioSettings.TableHeightLevel_mm = m_Pritalio.Movement.CurrentPosition_mm.Z;
                    calculateDependantValues();
                    m_LastExecutionResult = ExecutionResult.Succeeded;
                    m_Dialog.Close();            
            }
        }


        /// <summary>
        /// updates the teach table height dialog
        /// </summary>
        private void updateView()
        {
            if (m_Pritalio != null && m_Pritalio.PritalioSettings != null)
            {
                //set the things for the dialog    
                if (m_Pritalio.PritalioSettings.SoftFrame_mm != null)
                {
                    // The dialog's allowed input range is the soft frame's Z range; if there is no
                    // soft frame, the previous limits stay.
                    this.m_Dialog.TableHeightRangeMax_mm = m_Pritalio.PritalioSettings.SoftFrame_mm.ZMax;
                    this.m_Dialog.TableHeightRangeMin_mm = m_Pritalio.PritalioSettings.SoftFrame_mm.ZMin;
                }

                // The adjuster heights stay 0 in the status text when there is no S63 adjuster or
                // component.
                double adjusterDropHeightLevel = 0;
                double adjusterPickUpHeightLevel = 0;
                if (m_Pritalio.ToolController != null)
                {
                    MillingDepthAdjusterS63 adjuster = m_Pritalio.ToolController.MillingDepthAdjuster as MillingDepthAdjusterS63;
                    if (adjuster != null)
                    {
                        MillingDepthComponent milDepComponent = adjuster.MillingDepthComponent;
                        if (milDepComponent != null)
                        {
                            adjusterDropHeightLevel = milDepComponent.DropHeight;
                            adjusterPickUpHeightLevel = milDepComponent.BlockHeight;
                        }                   
                    }
                }
              

                this.m_Dialog.TableHeightInput_mm = m_Pritalio.PritalioSettings.TableHeightLevel_mm;

                this.m_Dialog.SetText(String.Format("{1}{0}{2}{0}{3}", Environment.NewLine, "Drive the head onto the table and enter the desired value.", "You can also click to set the current position of the head as table height",
                     String.Format("Current Values: Table Height: {0}; PenUpHeight: {1}; PenDownHub {2}; ToolExchangeHeight {3}; Adjuster Drop Height :{4}; Adjuster Pick Up Height: {5}",
                    m_Pritalio.PritalioSettings.TableHeightLevel_mm,
                    m_Pritalio.PritalioSettings.PenUpHeight_mm,
                    m_Pritalio.PritalioSettings.PenDownHub_mm,
                    m_Pritalio.PritalioSettings.ToolMagazineChangeHeight_mm,
                    adjusterDropHeightLevel,
                    adjusterPickUpHeightLevel)));

                this.m_Dialog.SetMode(m_Mode);
            }
        }

        /// <summary>
        /// Start the actual Step, here we show the dialog
        /// </summary>
        /// <param name="theParentForm">the parenting form</param>
        protected override void startStep(Form theParentForm)
        {
            // The dialog is shown before the moves, so it is already open while the head travels.
            this.Show(theParentForm);
            if (m_Pritalio != null && m_Pritalio.IsConnected)
            {
                // Z is raised to 0 first so the following XY move to (40, 40) does not drag the
                // head across the table.
                m_Pritalio.ZAxis.MoveAbsZ(0);
                m_Pritalio.Movement.MoveAbs(40, 40);
            }
            // The view is refreshed after the moves so it shows the current settings.
            updateView();
        }

        /// <summary>
        /// The dialog of this step
        /// </summary>
        protected override System.Windows.Forms.Form StepDialog
        {
            get
            {
                return m_Dialog;
            }
        }

        /// <summary>
        /// do certain things before the dialog gets shown
        /// </summary>
        protected override void executePreShowSteps()
        {
            updateView();
        }
    }
}
