/*
 * Base class for setup and calibration steps that a wizard drives. A caller starts a step through
 * one of the public Start methods. These move the call onto the parent form's UI thread when
 * needed, store the requested mode and hand over to the subclass's start hook. Subclasses record
 * their outcome in the shared protected result field and call fireStepDone when they finish, which
 * raises StepDone and removes the SetUp entry from the machine controller's active operations.
 * Show opens the subclass's dialog only when one exists, is not disposed and is not already open.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using GALDELIO.CPro2DBase.Machines;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Utility.UI;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.UI;
using EventHandler = System.EventHandler;
using Task = System.Threading.Tasks.Task;
using GALDELIO.Core;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;

namespace GALDELIO.Pritalio.Machines.Calibration
{
    /// <summary>
    /// Controller for wizard-based calibration / set up routines
    /// </summary>
    [ComVisible(false)]
    public abstract class SetUpStepController
    {
        #region CTor

        /// <summary>
        /// Initializes a new instance of the SetUpStepController class.
        /// </summary>
        /// <param name="thePritalio">A reference to the <see cref="PritalioController"/>object.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SetUpStepController(Pritalio.Machines.Machine.PritalioController thePritalio)
        {
            // New controllers start in Advanced mode with no result; every Start method overwrites
            // the mode each time a step is started.
            m_Mode = SetUpControllerMode.Advanced;
            this.Pritalio = thePritalio;
            m_LastExecutionResult = ExecutionResult.Unknown;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Provides information on which setup step the controller steers.
        /// </summary>
        public abstract SetUpSteps StepOfController { get; }

        /// <summary>
        /// Last execution result. Might be undefined if never executed.
        /// </summary>
        public ExecutionResult LastExecutionResult
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_LastExecutionResult;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                m_LastExecutionResult = value;
            }
        }

        /// <summary>
        /// Machine controller the step works on; fireStepDone reads its ActiveOperations, so it has
        /// to be set before a step finishes.
        /// </summary>
        public PritalioController Pritalio
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_Pritalio;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                m_Pritalio = value;
            }
        }

        #endregion

        #region SetUpStepDone event / fire event

        /// <summary>
        /// This event is triggered when the step has been completely executed (all dialogs closed and all settings written). 
        /// </summary>
        public event EventHandler<EventArgs> StepDone;

        /// <summary>
        /// Subclasses call this when a step ends, whether it succeeded, failed or was aborted.
        /// Listeners run first and ActiveOperation.SetUp is removed afterwards, so StepDone
        /// handlers still see the setup operation as active.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void fireStepDone()
        {
            if (StepDone != null)
            {
                StepDone(this, new EventArgs());
            }

            Pritalio.ActiveOperations.Remove(ActiveOperation.SetUp);
        }
        #endregion

        #region CPro WindowsForms 

        /// <summary>
        /// The default does nothing; a step supports the wizard variant with a teach interface only
        /// if its subclass overrides this.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void startStepCproWizard(Form theParentForm, TeachLSCToolSensorController.ITeachLSCII theInterface) { }

        /// <summary>
        /// create and starts StepForm dialog in CPro2D - Windows Forms
        /// </summary>
        /// <remarks>Internal only!!!</remarks>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StartSetpCpro(Form theParentForm, SetUpControllerMode theMode)
        {
            // Form.Invoke re-enters this same method on the form's UI thread, where InvokeRequired
            // is false, so the mode is stored and the start hook runs on that thread. A null
            // parent skips marshalling and runs on the calling thread.
            if (theParentForm != null && theParentForm.InvokeRequired)
            {
                theParentForm.Invoke(new Action<Form, SetUpControllerMode>(StartSetpCpro), theParentForm, theMode);
            }
            else
            {
                m_Mode = theMode;
                startStepCpro(theParentForm);
            }
        }

        /// <summary>
        /// Marshals like StartSetpCpro, but also passes the teach interface on to
        /// startStepCproWizard.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StartSetpCproWizard(Form theParentForm, SetUpControllerMode theMode, TeachLSCToolSensorController.ITeachLSCII theInterface)
        {
            if (theParentForm != null && theParentForm.InvokeRequired)
            {
                theParentForm.Invoke(new Action<Form, SetUpControllerMode, TeachLSCToolSensorController.ITeachLSCII>(StartSetpCproWizard), theParentForm, theMode, theInterface);
            }
            else
            {
                m_Mode = theMode;
                startStepCproWizard(theParentForm, theInterface);
            }
        }

        /// <summary>
        /// Start path that ends in the subclass's startStep, marshalled in the same way as the
        /// other Start methods.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StartStep(Form theParentForm, SetUpControllerMode theMode)
        {
            if (theParentForm != null && theParentForm.InvokeRequired)
            {
                theParentForm.Invoke(new Action<Form, SetUpControllerMode>(StartStep), theParentForm, theMode);
            }
            else
            {
                m_Mode = theMode;
                startStep(theParentForm);
            }
        }


        /// <summary>
        /// Subclass hooks called by the Start methods. StepDialog may be null when a step has no
        /// dialog, and Show then does nothing.
        /// </summary>
        protected abstract void startStepCpro(Form theParentForm);
        protected abstract void startStep(Form theParentForm);
        protected abstract Form StepDialog { get; }

        /// <summary>
        /// Sets the Mode to the StepForm. Can be changed while StepForm is visible
        /// </summary>
        public SetUpControllerMode Mode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_Mode;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                m_Mode = value;
            }
        }

        /// <summary>
        /// Runs just before the dialog is shown, and only after Show has found a dialog it can
        /// open.
        /// </summary>
        protected abstract void executePreShowSteps();

        internal abstract GALDELIO.Core.Client.IContracts.Enumerations.Result StopStep();

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Show(Form theOwner)
        {
            try
            {
                Form aDialog_ = StepDialog;

                // A missing or disposed dialog is skipped, and a dialog that is already visible is
                // not shown a second time.
                if (aDialog_ == null || aDialog_.IsDisposed || aDialog_.Visible)
                {
                    return;
                }

                executePreShowSteps();

                aDialog_.SafeShow();

                // With an owner, the dialog is tied to that window; without one it is forced on
                // top so other windows do not cover it.
                if (theOwner != null)
                {
                    aDialog_.Owner = theOwner;
                }
                else
                {
                    aDialog_.TopMost = true;
                }
            }
            catch (Exception anException)
            {
                // Any failure while preparing or showing the dialog is reported to the user, and
                // the step is ended through fireStepDone. As a result, StepDone listeners still
                // get the event and the SetUp operation is cleared.
                theOwner.InvokeIfRequired(() => UIHelper.ServiceExceptionMessage(this, anException, PublicResources.Message_OccuredErrorCannotRecoverStepDialog + " " + PublicResources.Message_Service_Message_Report_HtmlLink));
                fireStepDone();
            }
        }

        #endregion

        /// <summary>
        /// Pairs a setup step with whether it succeeded; the parameterless constructor gives
        /// Unknown and false.
        /// </summary>
        public class StepValuePair
        {
            #region Constructor
            [MethodImpl(MethodImplOptions.NoInlining)]
            public StepValuePair(SetUpSteps theStep, bool theSucceeded)
            {
                m_ExecutionSucceeded = theSucceeded;
                m_SetUpStep = theStep;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public StepValuePair()
                : this(SetUpSteps.Unknown, false)
            {
            }

            #endregion

            private SetUpSteps m_SetUpStep;

            public SetUpSteps SetUpStep
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    return m_SetUpStep;
                }
                [MethodImpl(MethodImplOptions.NoInlining)]
                set
                {
                    m_SetUpStep = value;
                }
            }

            private bool m_ExecutionSucceeded;

            public bool ExecutionSucceeded
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    return m_ExecutionSucceeded;
                }
                [MethodImpl(MethodImplOptions.NoInlining)]
                set
                {
                    m_ExecutionSucceeded = value;
                }
            }
        }

        /// <summary>
        /// Protected so subclasses can set the result and mode directly from their step code
        /// instead of going through the properties.
        /// </summary>
        protected ExecutionResult m_LastExecutionResult;
        protected PritalioController m_Pritalio;
        protected SetUpControllerMode m_Mode;
        /// <summary>
        /// Unknown is the value the constructor sets. WriteToMachineStepController leaves Aborted
        /// when the user declines its question.
        /// </summary>
        public enum ExecutionResult
        {
            Unknown,
            Failed,
            Succeeded,
            Aborted
        }
    }
}
