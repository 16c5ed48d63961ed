using System;

namespace GALDELIO.Core.UI
{
    using GALDELIO.Core.IContracts;
    using GALDELIO.Core.UI.Common;

    /// <summary>
    /// Switches the window layout to the name passed by SetParameter and refreshes the modes of all
    /// operations for the new layout.
    /// </summary>
    public class OperationSetCustomLayout : OperationController, IParameterizable
    {
        OperationParametersContainer myLayoutKeysContainer;

        /// <summary>
        /// Initializes a new instance of the <see cref="OperationSetCustomLayout" /> class.
        /// </summary>
        public OperationSetCustomLayout()
            : base((int)OperationID.SetCustomLayout)
        {
            myLayoutKeysContainer = new OperationParametersContainer();
        }

        #region Override methods

        /// <summary>
        /// Determines whether the operating is permitted to be active.
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if the instance is granted; otherwise, <c>false</c>.
        /// </returns>
        public override bool IsGranted()
        {
            return true;
        }

        /// <summary>
        /// Starts the operation.
        /// </summary>
        protected override void startOperation()
        {
            // Only the most recent parameter counts; a parameter that is not a string changes
            // nothing, but the operation still commits.
            object inputParameter = myLayoutKeysContainer.GetLastParameter();
            if (inputParameter is string)
            {
                PreferencesController preferencesController = UILogicController.PreferencesController;

                string layout = (string)inputParameter;
                UILogicController.LayoutController.SetLayout(layout);

                // The mode refresh runs after SetLayout so every operation is updated against the
                // new layout.
                UILogicController.OperationTracker.UpdateAllOperationModes();
            }
            Commit();
        }

        /// <summary>
        /// Aborts the operation.
        /// </summary>
        protected override void abortOperation()
        {
        }

        /// <summary>
        /// Commits the operation.
        /// </summary>
        protected override void commitOperation()
        {
        }

        /// <summary>
        /// Stops the operation.
        /// </summary>
        protected override void stopOperation()
        {
        }

        /// <summary>
        /// Resumes the operation.
        /// </summary>
        protected override void resumeOperation()
        {
        }

        /// <summary>
        /// Suspends the operation.
        /// </summary>
        protected override void suspendOperation()
        {
        }

        /// <summary>
        /// Used to pass modal information to a suspended operation sub-sequence.
        /// </summary>
        /// <param name="theParameter">The modal parameter</param>
        public void SetParameter(System.Object theParameter)
        {
            // Parameters accumulate in the container; startOperation reads only the last one
            // added.
            myLayoutKeysContainer.AddParameter(theParameter);
        }

        /// <summary>
        /// Returns a string that represents the current operation.
        /// </summary>
        /// <returns>A string that represents the current operation.</returns>
        public override string ToString()
        {
            return OperationStack.ToString(this);
        }
        #endregion

    }
}
