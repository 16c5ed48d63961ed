/*
 * Edits templates on the main form: a tree view whose nodes carry TemplateObject tags, a set of
 * parameter controls, and an aperture format grid. When a node is selected, the parameter handlers
 * are unhooked, showTemplate and addApertureFormatsToTable copy the template into the controls,
 * and the handlers are hooked up again. After that, each edit, Enter key or text box validation
 * goes through onParamValueChanged. It writes the name and parameters back into the selected
 * node's template and raises TemplateModified. GetTemplates and GetCurrentTemplate read templates
 * back from the tree and set each one's Name from its node text.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Core.Utility;
using GALDELIO.CPro2DBase.ATE.Core;
using System.ComponentModel;
#endregion

  namespace GALDELIO.CPro2DBase.ATE
  {
    public partial class FormMain : CProBaseForm
    {
            #region Control events

        /// <summary>
        /// Ereignisbehandlung für den Button zum Entfernen von Zeilen aus der Format-Tabelle
        /// </summary>
        /// <param name="sender">Control, das den Eventhandler aufgerufen hat</param>
        /// <param name="e">Übergabe-Parameter</param>
        void onRemoveRowPressed(object sender, EventArgs e)
        {
            // Only the first selected row is removed, even when several rows are selected. Nothing
            // happens when no row is selected.
            if (myFormatTbl.Rows.Count > 0)
            {
                if (myFormatTbl.SelectedRows.Count > 0)
                    myFormatTbl.Rows.Remove(myFormatTbl.SelectedRows[0]);
            }
        }

        /// <summary>
        /// Ereignisbehandlung für die Auswahl eines Eintrags im TreeView-Control
        /// </summary>
        /// <param name="sender">Control, das den Eventhandler aufgerufen hat</param>
        /// <param name="e">Übergabe-Parameter</param>
        void onSelectionChanged(object sender, TreeViewEventArgs e)
        {
            // Handlers are detached before showTemplate fills the controls, so each assignment
            // does not fire onParamValueChanged and write half-loaded values back into the
            // template.
            disableEvents();
            bool isEnabled = false;
            myApertureToolEditor.Clear();
            myApertureToolEditor.RequiredStringChanged -= new EventHandler(onRequiredStringChanged);
            // Contains checks only the top-level nodes. Only a child node is shown as a template.
            // Selecting a root node clears the aperture editor and disables the panel, but the
            // parameter controls keep their old values.
            if (!myTreeView.Nodes.Contains(myTreeView.SelectedNode))
            {
                showTemplate(myTreeView.SelectedNode.Tag as TemplateObject);
                isEnabled = true;
            }
            myTablePanel.Enabled = isEnabled;
            enableEvents();
            // The editor's handler is attached again only after showTemplate has set
            // RequiredString on the editor, so loading does not reach onRequiredStringChanged.
            myApertureToolEditor.RequiredStringChanged += new EventHandler(onRequiredStringChanged);
            updateMenuState(true);
        }

        /// <summary>
        /// Disable parameter control events
        /// </summary>
        private void disableEvents()
        {
            // Removing with a newly created delegate still works, because delegate removal matches
            // target and method, not the delegate instance.
            myNDigits.ValueChanged -= new EventHandler(onParamValueChanged);
            foreach (ComboBox aCombo in new ComboBox[] { myConfig, myApertUnits, myCoordUnits, myCoordMode, myZeros })
                aCombo.SelectedIndexChanged -= onParamValueChanged;
            myScale.ValueChanged -= new EventHandler(onParamValueChanged);
            myMDigits.ValueChanged -= new EventHandler(onParamValueChanged);
            // Both grid events are detached so that the Rows.Clear and Rows.Add calls in
            // addApertureFormatsToTable do not reach onFormatTableChanged while a template loads.
            myFormatTbl.RowStateChanged -= new DataGridViewRowStateChangedEventHandler(onFormatTableChanged);
            myFormatTbl.CellValueChanged -= new DataGridViewCellEventHandler(onFormatTableChanged);
        }

        #region event TemplateModified
        /// <summary>
        /// Represents the method that will handle the TModified event of a Template.
        /// </summary>
        public event EventHandler TemplateModified
        {
            // The event has no storage of its own. Subscribers are added to apertureKeyPressed,
            // which onParamValueChanged invokes.
            add { apertureKeyPressed += value; }
            remove { apertureKeyPressed -= value; }
        }
        #endregion

        /// <summary>
        /// Eventhandler fors Ändern der Parametereinstellungen
        /// </summary>
        /// <param name="sender">Control, das den Eventhandler aufgerufen hat</param>
        /// <param name="e">Übergabe-Parameter</param>
        void onParamValueChanged(object sender, EventArgs e)
        {
            // The name and parameters are written only when a tagged node is selected, but
            // subscribers are notified in every case.
            if (myTreeView.SelectedNode != null)
            {
                if (myTreeView.SelectedNode.Tag != null)
                {
                    myTreeView.SelectedNode.Text = myTemplateName.Text;
                    (myTreeView.SelectedNode.Tag as TemplateObject).Name = myTemplateName.Text;
                    (myTreeView.SelectedNode.Tag as TemplateObject).Parameters = getCurrentParameters();
                }
            }
            // Subscribers get the caller's sender and arguments, which can be KeyPressEventArgs or
            // CancelEventArgs from the text box handlers.
            if (apertureKeyPressed != null)
                apertureKeyPressed(sender, e);
        }

        /// <summary>
        /// Holt die aktuellen Parameter aus den Template-Steuerelementen
        /// </summary>
        /// <returns></returns>
        TemplateObject.TemplateParameters getCurrentParameters()
        {
            // Returns null when nothing is selected; otherwise a new object built from the
            // controls. Digits is stored as [M, N]: myMDigits 2 and myNDigits 4 give [2, 4], and
            // showTemplate reads them back in the same order.
            TemplateObject.TemplateParameters parms = null;
            if (myTreeView.SelectedNode != null)
            {
                parms = new TemplateObject.TemplateParameters();
                parms.ApertureUnits = (Units)myApertUnits.SelectedItem;
                parms.Config = (Config)myConfig.SelectedItem;
                parms.CoordUnits = (Units)myCoordUnits.SelectedItem;
                parms.Digits = new List<int>(new int[] { (int)myMDigits.Value, (int)myNDigits.Value });
                parms.Mode = (ViewMode)myCoordMode.SelectedItem;
                parms.CoordStepWidth = (double)myScale.Value;
                parms.Zeros = (ViewZeros)myZeros.SelectedItem;
                parms.Comment = myComment.Text;
                parms.RequiredString = myRequiredString.Text;
                // The as cast yields null for Encoding when the combo has no selection.
                parms.Encoding = myEncodingCombo.SelectedItem as Encoding;
            }
            return parms;
        }

        /// <summary>
        /// Holt die Apertur-Formate aus der entsprechenden Tabelle
        /// </summary>
        /// <returns></returns>
        IList<TemplateObject.TemplateApertureFormat> getCurrentFormats()
        {
            // Returns null when nothing is selected. Columns 0, 1 and 2 are read as draw type,
            // flash type and format, the same order addApertureFormatsToTable writes.
            IList<TemplateObject.TemplateApertureFormat> formats = null;
            if (myTreeView.SelectedNode != null)
            {
                formats = new List<TemplateObject.TemplateApertureFormat>();
                TemplateObject.TemplateApertureFormat frmt = null;
                foreach (DataGridViewRow row in myFormatTbl.Rows)
                {
                    frmt = new TemplateObject.TemplateApertureFormat();
                    frmt.DrawType = (ApertureType)row.Cells[0].Value;
                    frmt.FlashType = (ApertureType)row.Cells[1].Value;
                    frmt.Format = (string)row.Cells[2].Value;
                    formats.Add(frmt);
                }
            }
            return formats;
        }

        /// <summary>
        /// Zeigt ein Template mit allen Infos an
        /// </summary>
        /// <param name="theTemplate">Aktuelles Template-Objekt</param>
        void showTemplate(TemplateObject theTemplate)
        {
            if (theTemplate != null)
            {
                // A null template leaves every control unchanged.
                TemplateObject.TemplateParameters parms = theTemplate.Parameters;
                //Vorhandene Symbole
                IList<TemplateObject.TemplateApertureFormat> formats = theTemplate.Formats;
                myTemplateName.Text = theTemplate.Name;
                myTablePanel.Enabled = true;
                myConfig.SelectedItem = parms.Config;
                myApertUnits.SelectedItem = parms.ApertureUnits;
                myScale.Value = Convert.ToDouble(parms.CoordStepWidth);
                myCoordMode.SelectedItem = parms.Mode;
                myZeros.SelectedItem = parms.Zeros;
                myCoordUnits.SelectedItem = parms.CoordUnits;
                // When Digits is null or empty, the digit controls keep the previous template's
                // values.
                if (parms.Digits != null)
                {
                    if (parms.Digits.Count > 0)
                    {
                        myMDigits.Value = parms.Digits[0];
                        myNDigits.Value = parms.Digits[1];
                    }
                }
                myRequiredString.Text = parms.RequiredString;
                myComment.Text = parms.Comment;
                myEncodingCombo.SelectedItem = parms.Encoding;
                // The aperture editor gets the same required string and encoding as the form's
                // controls, so its matching uses this template's settings.
                myApertureToolEditor.RequiredString = parms.RequiredString;
                myApertureToolEditor.TemplateEncoding = parms.Encoding;
                // False clears the grid first, so the previous template's rows are replaced, not
                // extended.
                addApertureFormatsToTable(formats, false);
            }
        }

        /// <summary>
        /// Fügt Aperturformate in die Tabelle ein
        /// </summary>
        /// <param name="theFormats">Format Liste</param>
        /// <param name="theIsAppend">Soll die vorhandene FormatListe überschrieben werden?</param>
        void addApertureFormatsToTable(IList<TemplateObject.TemplateApertureFormat> theFormats, bool theIsAppend)
        {
            // With theIsAppend true, existing rows stay and the new formats are appended below
            // them.
            if (!theIsAppend)
            {
                myFormatTbl.Rows.Clear();
            }
            if (theFormats != null)
            {
                foreach (TemplateObject.TemplateApertureFormat format in theFormats)
                {
                    myFormatTbl.Rows.Add(new object[] { format.DrawType, format.FlashType, format.Format });
                }
            }
            // Runs after every fill, even when theFormats is null and the grid ends up empty.
            raiseCheckMatched();
        }

        /// <summary>
        /// Erzeugt neue Template-Parameter
        /// </summary>
        /// <returns></returns>
        public TemplateObject.TemplateParameters GetCurrentTemplateParams()
        {
            // Returns a default-constructed object. It does not read the controls, unlike
            // getCurrentParameters.
            TemplateObject.TemplateParameters parms = new TemplateObject.TemplateParameters();
            return parms;
        }

        /// <summary>
        /// Hole alle aktuellen Templates
        /// </summary>
        /// <returns></returns>
        public IList<TemplateObject> GetTemplates()
        {
            IList<TemplateObject> templates = null;
            // Collects only the children of the first root node. Returns null for an empty tree
            // and an empty list when that root has no children.
            if (myTreeView.Nodes.Count > 0)
            {
                templates = new List<TemplateObject>();
                TemplateObject templ = null;
                foreach (TreeNode node in myTreeView.Nodes[0].Nodes)
                {
                    templ = node.Tag as TemplateObject;
                    // Node text overwrites the template name, so a renamed node carries its new
                    // name into the returned template.
                    templ.Name = node.Text;
                    templates.Add(templ);
                }
            }
            return templates;
        }

        /// <summary>
        /// Hole das aktuelle (selektierte) Template
        /// </summary>
        /// <returns></returns>
        public TemplateObject GetCurrentTemplate()
        {
            // Needs a selected node. A node whose tag is not a TemplateObject gives null, and its
            // name is then not synced.
            TemplateObject template = myTreeView.SelectedNode.Tag as TemplateObject;
            if (template != null)
                template.Name = myTreeView.SelectedNode.Text;
            return template;
        }

        /// <summary>
        /// Ereignisbehandlung, wenn sich ein neues Encoding ausgewählt wird
        /// </summary>
        /// <param name="sender">Control, das den Eventhandler aufgerufen hat</param>
        /// <param name="e">Übergabe-Parameter</param>
        void onEncodingChanged(object sender, EventArgs e)
        {
            // The parameters, including the new encoding, are stored first. The aperture editor
            // then gets the same encoding, and the match check runs against it.
            onParamValueChanged(sender, e);
            myApertureToolEditor.TemplateEncoding = myEncodingCombo.SelectedItem as System.Text.Encoding;
            raiseCheckMatched();
        }

        /// <summary>
        /// Eventhandler for TextBox events
        /// </summary>
        /// <param name="sender">Control, das den Eventhandler aufgerufen hat</param>
        /// <param name="e">Übergabe-Parameter</param>
        void onTextBoxKeyPress(object sender, KeyPressEventArgs e)
        {
            // Only Enter commits; other keys are left alone. The template name box must first pass
            // checkValidName, while other boxes commit directly.
            if (e.KeyChar == (char)Keys.Enter)
            {
                bool isValid;
                if (sender.Equals(myTemplateName))
                {
                    isValid = checkValidName();
                }
                else isValid = true;
                if (isValid)
                {
                    onParamValueChanged(sender, e);
                }
            }
        }

        /// <summary>
        /// Eventhandler validation events for TextBoxes
        /// </summary>
        /// <param name="sender">Control, das den Eventhandler aufgerufen hat</param>
        /// <param name="e">Übergabe-Parameter</param>
        void onTextBoxValidating(object sender, CancelEventArgs e)
        {
            // Text boxes other than the name box always commit on validation.
            if (!sender.Equals(myTemplateName))
            {
                onParamValueChanged(sender, e);
            }
            else
            {
                if (checkValidName())
                {
                    onParamValueChanged(sender, e);
                }
                else
                {
                    // Cancelling keeps focus in the name box, and the invalid name is not written
                    // to the node or the template.
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Check if the template name is valid in the current context
        /// </summary>
        /// <returns>true if name is valid in context, else false</returns>
        bool checkValidName()
        {
            // Each root node is checked through the checkValidName(TreeNode) overload, stopping at
            // the first failure. An empty tree counts as valid.
            bool isValid = true;
            foreach (TreeNode node in myTreeView.Nodes)
            {
                if (!checkValidName(node))
                {
                    isValid = false;
                    break;
                }
            }
            return isValid;
        }
            #endregion
    }
  }
