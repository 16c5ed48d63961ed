/*
 * Shows a modal dialog that lets the user pick one string from a combo box, with a read-only info
 * text above it and translated OK and Cancel buttons. The constructor fills the title, info text
 * and items. Each button handler sets DialogResult, stores the current choice in m_SelectedString
 * and closes the form. SelectedString then returns that stored value, or reads the combo box live
 * while nothing is stored. Setting SelectedString stores the value and selects the first matching
 * item.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.UI;

namespace GALDELIO.Pritalio.Machines.UI
{
    /// <summary>
    /// Shows a dialog for picking one of many strings.
    /// </summary>
    public class PickFromStringsDialog : GALDELIO.Core.UI.Common.CoreResources.Forms.FormBase
    {
        #region Dispose

        /// <summary>
        /// Disposes the designer container only on an explicit dispose, then lets the base form
        /// release everything else.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region InitializeComponents

        ///
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        ///
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.comboBoxStrings = new System.Windows.Forms.ComboBox();
            this.textBoxInfoText = new System.Windows.Forms.TextBox();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            //
            // tableLayoutPanel1
            //
            this.tableLayoutPanel1.ColumnCount = 5;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 90F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 90F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel1.Controls.Add(this.buttonOK, 2, 5);
            this.tableLayoutPanel1.Controls.Add(this.buttonCancel, 3, 5);
            this.tableLayoutPanel1.Controls.Add(this.comboBoxStrings, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.textBoxInfoText, 1, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 6;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(383, 174);
            this.tableLayoutPanel1.TabIndex = 0;
            //
            // buttonOK
            //
            this.buttonOK.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonOK.Location = new System.Drawing.Point(196, 137);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(84, 34);
            this.buttonOK.TabIndex = 0;
            this.buttonOK.Text = "BTN_OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            //
            // buttonCancel
            //
            this.buttonCancel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonCancel.Location = new System.Drawing.Point(286, 137);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(84, 34);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "BTN_CANCEL";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            //
            // comboBoxStrings
            //
            this.comboBoxStrings.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.tableLayoutPanel1.SetColumnSpan(this.comboBoxStrings, 3);
            this.comboBoxStrings.FormattingEnabled = true;
            this.comboBoxStrings.Location = new System.Drawing.Point(13, 93);
            this.comboBoxStrings.Name = "comboBoxStrings";
            this.comboBoxStrings.Size = new System.Drawing.Size(357, 21);
            this.comboBoxStrings.TabIndex = 2;
            //
            // textBoxInfoText
            //
            this.tableLayoutPanel1.SetColumnSpan(this.textBoxInfoText, 3);
            this.textBoxInfoText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxInfoText.Location = new System.Drawing.Point(13, 13);
            this.textBoxInfoText.Multiline = true;
            this.textBoxInfoText.Name = "textBoxInfoText";
            this.textBoxInfoText.ReadOnly = true;
            this.textBoxInfoText.Size = new System.Drawing.Size(357, 58);
            this.textBoxInfoText.TabIndex = 3;
            //
            // PickFromStringsDialog
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(383, 174);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "PickFromStringsDialog";
            this.ShowInTaskbar = false;
            this.Text = "PickFromStringsDialog";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        #region IContainer

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The grid has a fixed 10-pixel margin on each side, two 90-pixel button columns and one
        /// stretching column, so at width 383 the stretching column gets 183. The combo box and
        /// info text span it plus both button columns: 183+90+90=363, less 6 for control margins,
        /// giving the 357 width. Vertically, fixed rows take 110 of 174, leaving 64 for the info
        /// row, or 58 after margins.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.ComboBox comboBoxStrings;
        private System.Windows.Forms.TextBox textBoxInfoText;

        /// <summary>
        /// Shared by both button handlers and the SelectedString property.
        /// </summary>
        private string m_SelectedString;

        #endregion

        #region Constructor/Destructor

        ///
        /// Initializes a new instance of the <see cref="T:GALDELIO.Machines.Pritalio.UI.PickFromStringsDialog"/> class.
        ///
        ///
        /// The title.
        ///
        ///
        /// The info text.
        ///
        ///
        /// The strings to pick from.
        ///
        public PickFromStringsDialog(string theTitle, string theInfoText, string[] theStringsToPick)
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();

            // Sets the form caption.
            Text = theTitle;

            comboBoxStrings.Items.Clear();
            // Items keep the order of the passed array; a null array makes AddRange throw.
            comboBoxStrings.Items.AddRange(theStringsToPick);

            textBoxInfoText.Text = theInfoText;

            // Starts empty so SelectedString falls through to the live combo box selection until a
            // button is pressed or a value is set.
            m_SelectedString = string.Empty;

            // The designer captions are translation keys; they are replaced here with the
            // translated texts.
            buttonCancel.Text = GALDELIO.Core.Utility.TranslationController.tr("BTN_CANCEL", this);

            buttonOK.Text = GALDELIO.Core.Utility.TranslationController.tr("BTN_OK", this);
        }

        #endregion

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // ShowDialog hands this value back to the caller, which is how OK and Cancel are told
            // apart.
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            // A string item is preferred; otherwise the combo box's Text is taken.
            if (comboBoxStrings.SelectedItem != null && comboBoxStrings.SelectedItem is string)
            {
                m_SelectedString = comboBoxStrings.SelectedItem as string;
            }
            else
            {
                // Text also holds a value typed into the editable field that matches no item, so a
                // typed entry is accepted on OK.
                m_SelectedString = comboBoxStrings.Text;
            }

            this.Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;

            // Cancel captures the selection exactly as OK does, so SelectedString holds the last
            // choice whichever button closed the dialog; only DialogResult tells the two apart.
            if (comboBoxStrings.SelectedItem != null && comboBoxStrings.SelectedItem is string)
            {
                m_SelectedString = comboBoxStrings.SelectedItem as string;
            }
            else
            {
                // SelectedText is only the highlighted part of the edit field, so it can be empty
                // even when text has been typed.
                m_SelectedString = comboBoxStrings.SelectedText;
            }

            this.Close();
        }

        public string SelectedString
        {
            get
            {
                // An empty stored value means nothing was captured or set yet, so the current
                // combo box selection is read live instead.
                if (String.IsNullOrEmpty(m_SelectedString))
                {
                    if (comboBoxStrings.SelectedItem != null && comboBoxStrings.SelectedItem is string)
                    {
                        return comboBoxStrings.SelectedItem as string;
                    }
                    else
                    {
                        // Same fallback as Cancel: only the highlighted part of the edit text, or
                        // empty.
                        return comboBoxStrings.SelectedText;
                    }
                }
                else
                {
                    return m_SelectedString;
                }
            }
            set
            {
                m_SelectedString = value;
                if (String.IsNullOrEmpty(m_SelectedString))
                {
                    // An empty string is handed on as the item to select.
                    ThreadSafeAccess.SetComboBoxSelectedItem(
                        comboBoxStrings,
                        comboBoxStrings,
                        String.Empty
                    );
                }
                else
                {
                    foreach (object aEntry in comboBoxStrings.Items)
                    {
                        // Matching ignores case and stops at the first hit. A value with no match
                        // leaves the combo box selection unchanged, yet the getter still returns
                        // the value as set.
                        if (aEntry is string && String.Compare(m_SelectedString, aEntry as string, true) == 0)
                        {
                            ThreadSafeAccess.SetComboBoxSelectedItem(
                                comboBoxStrings,
                                comboBoxStrings,
                                aEntry
                            );
                            // Keeps the first match: with items "Abc" and "ABC", setting "abc"
                            // selects "Abc".
                            break;
                        }
                    }
                }
            }
        }

        public int SelectedIndex
        {
            get
            {
                // Gives 0, not -1, when the combo box does not exist.
                if (comboBoxStrings == null)
                {
                    return 0;
                }
                else
                {
                    // WinForms gives -1 here when no item is selected, including when the user
                    // only typed text.
                    return comboBoxStrings.SelectedIndex;
                }
            }
        }

        public string InfoText
        {
            set
            {
                // Write-only; replaces the info text set in the constructor, going through
                // ThreadSafeAccess like the selection setter.
                ThreadSafeAccess.SetControlText(textBoxInfoText, value);
            }
        }
    }
}
