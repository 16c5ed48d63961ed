using GALDELIO.Machines.Pritalio.UI;
using System;
using System.Collections.Generic;
using System.Linq;
using GALDELIO.Machines.Pritalio.Machine;
using GALDELIO.Core.Client.IContracts.Enumerations;
using System.Windows.Forms;
using GALDELIO.Core.Utility.UI;
using GALDELIO.Core.UI.Common.CoreResources.Properties;
using System.Runtime.CompilerServices;

namespace GALDELIO.Machines.Pritalio.Calibration
{
    /// <summary>
    /// Class handling single Steps of the set-up procedure of a Pritalio
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public abstract class SetUpStepController
    {
        /// <summary>
        /// Describes the Execution Result for a set-up step
        /// </summary>
        public enum ExecutionResult
        {
            /// <summary>
            /// Initial value before any execution; the others record how the last run ended.
            /// </summary>
            Unknown,
            Failed,
            Succeeded,
            Aborted
        }

        /// <summary>
        /// simply combination of setup step and success
        /// </summary>
        public class StepValuePair
        {

            /// <summary>
            /// Constructor - sets the values to the given parameter
            /// </summary>
            /// <param name="theStep"></param>
            /// <param name="theSucceeded"></param>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public StepValuePair(SetUpSteps theStep, bool theSucceeded)
            {
                // Pairs a set-up step with whether its execution succeeded.
                m_ExecutionSucceeded = theSucceeded;
                m_SetUpStep = theStep;
            }

            /// <summary>
            /// Default constructor
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public StepValuePair()
                : this(SetUpSteps.Unknown, false)
            {
            }

            /// <summary>
            /// Unknown together with false marks a pair created by the default constructor.
            /// </summary>
            private SetUpSteps m_SetUpStep;

            /// <summary>
            /// Gets or sets the SetUpStep
            /// </summary>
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

            private Boolean m_ExecutionSucceeded;

            /// <summary>
            /// Gets or sets if a specific execution succeeded
            /// </summary>
            public Boolean ExecutionSucceeded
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
        /// Result from Execution
        /// </summary>
        protected SetUpStepController.ExecutionResult m_LastExecutionResult;

        /// <summary>
        /// Gets or sets the Result from last Execution time
        /// </summary>
        public SetUpStepController.ExecutionResult LastExecutionResult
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
        /// Reference to the parent Pritalio
        /// </summary>
        protected PritalioController m_Pritalio;

        /// <summary>
        /// Gets and sets reference of associated / parent pritalio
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

        /// <summary>
        /// Mode the step is executed in
        /// </summary>
        protected SetUpControllerMode m_Mode;

        /// <summary>
        /// Event called when step is done
        /// </summary>
        public event EventHandler<EventArgs> StepDone = delegate {};

        /// <summary>
        /// Calls all event handlers for StepDone
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void fireStepDone()
        {
            // Subscribers are notified before the tool-exchange teach operation is cleared from
            // the parent's active operations, so handlers still see it as active.
            StepDone(this, new EventArgs());
            // Every step clears TeachToolExchange when it finishes, whichever step it is;
            // m_Pritalio must be non-null here or completion throws.
            m_Pritalio.ActiveOperations.Remove(ActiveOperation.TeachToolExchange);
        }

        /// <summary>
        /// Starts the step in the given mode on the thread of the parent form
        /// </summary>
        /// <param name="theParentForm"></param>
        /// <param name="theMode"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StartStep(Form theParentForm, SetUpControllerMode theMode)
        {
            // A null parent form skips marshalling, and the step then starts on the calling
            // thread.
            if (theParentForm != null && theParentForm.InvokeRequired)
            {
                // Re-enters this same method on the form's thread, so the mode is stored and
                // startStep runs only on the UI thread. Invoke blocks the caller until the step
                // has started.
                theParentForm.Invoke(new Action<Form, SetUpControllerMode>(this.StartStep), theParentForm, theMode);
            }
            else
            {
                // The mode must be set before startStep so the subclass sees the requested mode,
                // not the one left from the previous run.
                m_Mode = theMode;
                startStep(theParentForm);
            }
        }

        /// <summary>
        /// Internal version - implemented in Subclasses
        /// </summary>
        /// <param name="theParentForm"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected abstract void startStep(Form theParentForm);

        /// <summary>
        /// Returns the type of the associated set-up step
        /// </summary>
        public abstract SetUpSteps StepOfController
        {
            get;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="thePritalio">Reference to parent pritalio</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SetUpStepController(PritalioController thePritalio)
        {
            m_Pritalio = thePritalio;
            // Unknown until the first execution records Failed, Succeeded or Aborted.
            m_LastExecutionResult = SetUpStepController.ExecutionResult.Unknown;
            // Advanced is the default until StartStep or the Mode setter chooses another mode.
            m_Mode = SetUpControllerMode.Advanced;
        }

        /// <summary>
        /// Gets or sets the Mode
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
        /// Shows the Dialog
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Show(Form theOwner)
        {
            try
            {

                Form dialog = StepDialog;
                // Shows the dialog only if it exists, is not disposed and is not already visible;
                // otherwise the call does nothing, so repeated Show calls are ignored.
                if (dialog != null && !dialog.IsDisposed && !dialog.Visible)
                {
                    // Pre-show work runs before the dialog appears, and only when it will actually
                    // be shown.
                    this.executePreShowSteps();

                    ThreadSafeAccess.SafeShow(dialog);

                    // With no owner the dialog is made topmost instead, so it is not hidden behind
                    // other windows.
                    if (theOwner != null)
                    {
                        dialog.Owner = theOwner;
                    }
                    else
                    {
                        dialog.TopMost = true;
                    }
                }
            }
            catch (Exception anEx)
            {
                // A failure while showing is reported to the user, and the step is then signalled
                // as done so callers waiting on StepDone are not left waiting.
                UIHelper.ServiceExceptionMessage(this, anEx, null, "Show Dialog for step failed!", "Error Show Step Dialog");
                fireStepDone();
            }
        }

        /// <summary>
        /// gets the dialog of the step
        /// </summary>
        protected abstract Form StepDialog
        {
            get;
        }

        /// <summary>
        /// Called by Show on the UI path just before the dialog is displayed.
        /// </summary>
        protected abstract void executePreShowSteps();

        /// <summary>
        /// Stops the running step and reports the outcome as a Result.
        /// </summary>
        internal abstract GALDELIO.Core.Client.IContracts.Enumerations.Result StopStep();
    }
}
