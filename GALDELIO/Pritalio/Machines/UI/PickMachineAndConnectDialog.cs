namespace GALDELIO.Pritalio.Machines.UI
{
    using System;

    using GALDELIO.Core.UI.Common.CoreResources.Forms;

    /// <summary>
    /// Defines Dialog for disconnect and connect operation.
    /// </summary>
    public partial class PickMachineAndConnectDialog : FormBase
    {
        /// <summary>
        /// Defines delegate for thread change.
        /// </summary>
        /// <param name="isEnabled">
        /// The is Enabled.
        /// </param>
        private delegate void SetEnabledDelegate(bool isEnabled);

        /// <summary>
        /// Occurs when <see cref="buttonConnectAndStartup"/> is clicked.
        /// </summary>
        public event EventHandler<EventArgs> ConnectCalled;

        /// <summary>
        /// Fires the Event.
        /// </summary>
        private void fireConnectCalled()
        {
            // The event is raised only when a handler is attached, with a new EventArgs each time.
            if (this.ConnectCalled != null)
        {
                this.ConnectCalled(this, new EventArgs());
            }
        }

        /// <summary>
        /// Occurs when <see cref="buttonSmcu4BoardExchange"/> is clicked.
        /// </summary>
        public event EventHandler<EventArgs> BoardExchangeCalled;

        /// <summary>
        /// Fires the Event.
        /// </summary>
        private void fireBoardExchangeCalled()
        {
            // The event is raised only when a handler is attached, with a new EventArgs each time.
            if (this.BoardExchangeCalled != null)
        {
                this.BoardExchangeCalled(this, new EventArgs());
            }
        }

        /// <summary>
        /// Gets or sets the selected <see cref="PritalioTypes"/>; <see cref="PritalioTypes.UNDEFINED"/> if not defined
        /// </summary>
        public PritalioTypes SelectedPritalio
        {
            get
            {
                // Any selection that is not a PritalioTypes value, or no selection at all, reads
                // back as UNDEFINED.
                if (this.comboBoxMachineTypes.SelectedItem != null
                    && this.comboBoxMachineTypes.SelectedItem is PritalioTypes)
                {
                    return (PritalioTypes)this.comboBoxMachineTypes.SelectedItem;
                }
                return PritalioTypes.UNDEFINED;
            }

            set
            {
                // Adding a missing value first means the selection always takes effect, so the
                // list can grow to hold values it was not filled with.
                if (this.comboBoxMachineTypes.Items.Contains(value) == false)
                {
                    this.comboBoxMachineTypes.Items.Add(value);
                }
                this.comboBoxMachineTypes.SelectedItem = value;
            }
        }

        /// <summary>
        /// Handles the <see cref="buttonConnectAndStartup"/> Click event.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e param.
        /// </param>
        private void buttonConnectAndStartup_Click(object sender, EventArgs e)
        {
            this.fireConnectCalled();
        }

        /// <summary>
        /// Enables or disables component.
        /// </summary>
        /// <param name="isEnabled">
        /// The is Enabled.
        /// </param>
        public void SetEnabled(bool isEnabled)
        {
            if (this.InvokeRequired)
            {
                // Invoke runs SetEnabled again on the UI thread, where InvokeRequired is false,
                // and blocks the calling thread until it finishes.
                this.Invoke(new SetEnabledDelegate(this.SetEnabled), new object[] { isEnabled });
            }
            else
            {
                // Only the list and the connect button change here; the board exchange button
                // keeps its state.
                this.comboBoxMachineTypes.Enabled = isEnabled;
                this.buttonConnectAndStartup.Enabled = isEnabled;
            }
        }

        /// <summary>
        /// Handles the <see cref="buttonSmcu4BoardExchange"/> Click event.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e param.
        /// </param>
        private void buttonSmcu4BoardExchange_Click(object sender, EventArgs e)
        {
            this.fireBoardExchangeCalled();
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        /// <param name="disposing">
        /// <c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources
        /// </param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The components field stays null unless a container was created for it.
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }

            // The base form is disposed after the components on both paths, including finalizer
            // calls where disposing is false.
            base.Dispose(disposing);
        }
    }
}
