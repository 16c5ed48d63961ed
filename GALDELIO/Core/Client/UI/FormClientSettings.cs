using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GALDELIO.Core.Client.UI
{
    /// <summary>
    /// Provides a form to display client settings.
    /// </summary>
    /// <feature group="Client" />
    public class FormClientSettings : FormClientView
    {
        private IContainer components;
        private ListBox listBoxCurrentSettings;

        /// <summary>
        /// Provides a public listbox to display settings in another formwork's space.
        /// </summary>
        /// <feature group="Client" />
        public ListBox SettingsListBox
        {
            // Callers get the live list box, not a copy, so changes they make show in this form as
            // well.
            get { return listBoxCurrentSettings; }
        }

        /// <summary>
        /// Provides an instance of the class.
        /// </summary>
        /// <feature group="Client" />
        public FormClientSettings()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Provides a method to clear the client settings list as an interface.
        /// </summary>
        /// <feature group="Client" />
        public void ClearList()
        {
            // Clearing and refilling must happen on the UI thread that created the list box.
            listBoxCurrentSettings.Items.Clear();
        }

        /// <summary>
        /// Provides a method to add an item to the client settings list as an interface.
        /// </summary>
        /// <param name="Item">IN: Item to add. Provides type 'String'.</param>
        /// <feature group="Client" />
        public void AddList(String Item)
        {
            listBoxCurrentSettings.Items.Add( Item );
        }

        /// <summary>
        /// Releases the resources used by the form.
        /// </summary>
        /// <param name="disposing">IN: True to release managed resources.</param>
        protected override void Dispose(bool disposing)
        {
            // The components container may never have been created, since InitializeComponent
            // leaves it unset.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            // The base class gets the disposing flag too, so it can release the form's handle and
            // the list box added to Controls.
            base.Dispose(disposing);
        }

        /// <summary>
        /// The form's client size matches the list box size, and Fill docking keeps it covering the
        /// whole client area.
        /// </summary>
        private void InitializeComponent()
        {
            this.listBoxCurrentSettings = new ListBox();
            this.SuspendLayout();
            //
            // listBoxCurrentSettings
            //
            this.listBoxCurrentSettings.Dock = DockStyle.Fill;
            this.listBoxCurrentSettings.FormattingEnabled = true;
            this.listBoxCurrentSettings.Location = new Point(0, 0);
            this.listBoxCurrentSettings.Name = "listBoxCurrentSettings";
            this.listBoxCurrentSettings.Size = new Size(542, 355);
            this.listBoxCurrentSettings.TabIndex = 0;
            //
            // FormClientSettings
            //
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(542, 355);
            this.Controls.Add(this.listBoxCurrentSettings);
            this.Name = "FormClientSettings";
            this.Text = "Client Settings";
            this.ResumeLayout(false);
        }
    }
}
