/*
 * Edits the beam configuration sets kept in two XML files, Plugins.xml and GALDELIOPluginInit.xml,
 * held in one folder. Each set pairs a plugin description with laser plugin init data and is
 * stored in m_pConfigSetMap under its beam role, and the same role text is an item in
 * listBoxEntry. LoadConfig fills the map and list from the folder in m_strConfigFilePath, and
 * SaveConfig writes the map's values back to that folder. Selecting an entry copies its set into
 * the controls through UpdateControlsFromConfigSet. Edits flow back through the change handlers
 * into UpdateConfigSetFromControls, which finds the set by the text in the beam role box. While
 * controls are being filled, m_bUpdateConfigSet is off, so filling must finish before write-back
 * is turned on again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;

using Infrastructure;

namespace NorbeMex
{
    public partial class FormLaserConfig : GALDELIO.Core.UI.Common.CoreResources.Forms.CProBaseForm
    {
        #region var
        /// <summary>
        /// Gate read by UpdateConfigSetFromControls. It starts true, so user edits reach a set as
        /// soon as one exists in the map.
        /// </summary>
        private Boolean m_bUpdateConfigSet;

        /// <summary>
        /// Holds a folder, not a file. The dialogs store FileInfo.DirectoryName here, and
        /// LoadConfig and SaveConfig append a backslash and the fixed file names.
        /// </summary>
        private String m_strConfigFilePath;
        /// <summary>
        /// One beam entry: its plugin description from Plugins.xml and its init data from
        /// GALDELIOPluginInit.xml.
        /// </summary>
        private class ConfigSet
        {
            /// <summary>
            /// Written to Plugins.xml as one entry of the PluginDescriptions list. Its Role is also
            /// the key of this set in m_pConfigSetMap.
            /// </summary>
            public PluginDescription m_pDescr;
            /// <summary>
            /// Written under PluginInitRoot as the element "&lt;Role&gt;_0". It holds the beam
            /// fields and the nested laser and power sensor descriptions.
            /// </summary>
            public Laser.GALDELIOLaserPluginInitParam m_pData;
        };

        /// <summary>
        /// Set true by a SaveConfig whose two writes both returned. FormLaserConfig_FormClosed
        /// reads it together with m_bLoaded to decide whether to ask about saving.
        /// </summary>
        private Boolean m_bSaved;
        /// <summary>
        /// Set true at the end of a LoadConfig that got past both file reads.
        /// </summary>
        private Boolean m_bLoaded;

        /// <summary>
        /// The keys are beam roles and equal the list box item texts. Handlers look sets up by the
        /// current beam role text.
        /// </summary>
        private Dictionary<String, ConfigSet> m_pConfigSetMap;
        #endregion

        #region controls
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProListBox listBoxEntry;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProGroupBox groupBox2;
        /// <summary>
        /// One value shared by the beam, laser and power sensor descriptions of a set. Its double
        /// value is cast to int when stored.
        /// </summary>
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown numericUpDownPUNumber;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel label14;
        /// <summary>
        /// Shared by all three assembly browse buttons. Each of them keeps only the name of the
        /// chosen file.
        /// </summary>
        private System.Windows.Forms.OpenFileDialog openFileDialogAssembly;
        /// <summary>
        /// Used only to pick the config folder. It starts in c:\ with Plugins.xml as the default
        /// name.
        /// </summary>
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton buttonLoadConfig;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton buttonSaveConfig;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProGroupBox groupBoxBeam;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton buttonBrowseBeamAssembly;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProTextBox textBoxBeamRole;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel label3;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProTextBox textBoxBeamAssembly;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel label2;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel label1;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProComboBox comboBoxBeamType;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProGroupBox groupBoxConfiguration;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProGroupBox groupBox1;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton buttonBrowseLaserAssembly;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProTextBox textBoxLaserRole;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel label4;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProTextBox textBoxLaserAssembly;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel label5;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel label6;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProComboBox comboBoxLaserType;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel label11;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel label10;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProGroupBox groupBoxPowerSensor;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton buttonBrowsePSAssembly;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProTextBox textBoxPSRole;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel label7;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProTextBox textBoxPSAssembly;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel label8;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel label9;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProComboBox comboBoxPSType;
        /// <summary>
        /// Stored as m_nBeamNumber in the init data of the current set.
        /// </summary>
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown numUpDownBeamSplitterIndex;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton buttonBrowseConfigPath;
        /// <summary>
        /// Shows the folder, but typing here does not change m_strConfigFilePath. Only the browse
        /// and save-as dialogs set that field.
        /// </summary>
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProTextBox textBoxConfigPath;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel label12;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProTextBox textBoxSplitterName;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown numUpDownInstanceIndex;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel label13;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton buttonRemoveEntry;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton buttonAddEntry;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton buttonSaveConfigAs;
        /// <summary>
        /// Used by the save-as button. Only the directory of the chosen file is kept.
        /// </summary>
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.ComponentModel.Container components;
        #endregion


        /// <summary>
        /// The flags and map are set before InitializeComponent because the designer wires handlers
        /// that read them. The defaults come after, because the controls exist only then.
        /// </summary>
        public FormLaserConfig()
        {
            // The close prompt needs both m_bSaved and m_bLoaded to be false, and both start true.
            this.m_bSaved = true;
            this.m_bLoaded = true;
            this.m_bUpdateConfigSet = true;

            this.m_pConfigSetMap = new Dictionary<string, ConfigSet>();
            this.m_strConfigFilePath = "";

            InitializeComponent();

            // Default assembly for all three plugin kinds. The type handlers switch the laser and
            // sensor boxes to other files for two specific types.
            this.textBoxBeamAssembly.Text = "GALDELIOLaserIO.dll";
            this.textBoxLaserAssembly.Text = "GALDELIOLaserIO.dll";
            this.textBoxPSAssembly.Text = "GALDELIOLaserIO.dll";

            this.comboBoxBeamType.Items.Add("GALDELIOBeamInLaser");
            this.comboBoxBeamType.Items.Add("GALDELIOBeamSplitter14");
            this.comboBoxBeamType.Items.Add("GALDELIOBeamIPG");
            // Selecting index 0 in each combo box means SelectedItem is never null before the user
            // changes it.
            this.comboBoxBeamType.SelectedIndex = 0;

            // Item texts are compared verbatim in comboBoxLaserType_SelectionChangeCommitted.
            // Renaming the IPG entry here would stop it from selecting GALDELIO.exe.
            this.comboBoxLaserType.Items.Add("GALDELIO.DriverSources.GALDELIOLaserSLDP10_FastAtt");
            this.comboBoxLaserType.Items.Add("GALDELIO.DriverSources.GALDELIOLaserSLDP10_ExtAtt");
            this.comboBoxLaserType.Items.Add("GALDELIO.DriverSources.GALDELIOLaserSLDP10_ExtAtt2");
            this.comboBoxLaserType.Items.Add("GALDELIO.DriverSources.GALDELIOLaserSLDP10_Cur");
            this.comboBoxLaserType.Items.Add("GALDELIO.DriverSources.GALDELIOLaserSLDP10_TOn");
            this.comboBoxLaserType.Items.Add("GALDELIO.DriverSources.GALDELIOLaserSLDP10_TOff");
            this.comboBoxLaserType.Items.Add("GALDELIO.Core.IPGYLPB1.IpgYlpB1Laser");
            this.comboBoxLaserType.Items.Add("PelnoVel");
            this.comboBoxLaserType.SelectedIndex = 0;

            // The FieldMaxII text must stay equal to the string in
            // comboBoxPSType_SelectionChangeCommitted, or that type gets GALDELIOLaserIO.dll
            // instead of its own assembly.
            this.comboBoxPSType.Items.Add("GALDELIOPowerSensorOphir");
            this.comboBoxPSType.Items.Add("GALDELIOPowerSensorExternal");
            this.comboBoxPSType.Items.Add("GALDELIOPowerSensorFieldMaxII");
            this.comboBoxPSType.SelectedIndex = 0;

            // Placeholder roles. The beam role text becomes the map key when the add button is
            // pressed.
            this.textBoxBeamRole.Text = "to_define";
            this.textBoxLaserRole.Text = "to_define";
            this.textBoxPSRole.Text = "to_define";

            // Default folder used by a save that comes before any load, browse or save-as.
            this.m_strConfigFilePath = "c:\\temp";
            this.textBoxConfigPath.Text = m_strConfigFilePath;
        } //FormLaserConfig

        /// <summary>
        /// Returns the folder as last set in the constructor or by the browse and save-as dialogs,
        /// not the contents of the path text box.
        /// </summary>
        public String GetConfigPath()
        {
            // Returns a copy so callers cannot share the field's string instance.
            String strRet = String.Copy(this.m_strConfigFilePath);
            return strRet;
        }

        #region FormsCode

        #region Dispose/Initialize
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // base.Dispose runs in finally, so base cleanup still happens if disposing components
            // throws.
            if (disposing)
            {
                try
                {
                    // InitializeComponent shown here never assigns components, so this branch runs
                    // only if something else creates the container.
                    if (components != null)
                    {
                        components.Dispose();
                    }
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        } //Dispose

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        /// 
        private void InitializeComponent()
        {
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.buttonLoadConfig = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton();
            this.buttonSaveConfig = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton();
            this.groupBoxBeam = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProGroupBox();
            this.numUpDownBeamSplitterIndex = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown();
            this.textBoxBeamRole = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProTextBox();
            this.label3 = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            this.textBoxSplitterName = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProTextBox();
            this.label11 = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            this.label10 = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            this.buttonBrowseBeamAssembly = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton();
            this.textBoxBeamAssembly = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProTextBox();
            this.label2 = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            this.label1 = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            this.comboBoxBeamType = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProComboBox();
            this.buttonBrowseConfigPath = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton();
            this.label12 = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            this.textBoxConfigPath = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProTextBox();
            this.groupBoxConfiguration = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProGroupBox();
            this.listBoxEntry = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProListBox();
            this.buttonSaveConfigAs = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton();
            this.numUpDownInstanceIndex = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown();
            this.label13 = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            this.buttonRemoveEntry = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton();
            this.buttonAddEntry = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton();
            this.groupBox1 = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProGroupBox();
            this.buttonBrowseLaserAssembly = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton();
            this.textBoxLaserRole = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProTextBox();
            this.label4 = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            this.textBoxLaserAssembly = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProTextBox();
            this.comboBoxLaserType = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProComboBox();
            this.label6 = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            this.label5 = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            this.groupBoxPowerSensor = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProGroupBox();
            this.buttonBrowsePSAssembly = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton();
            this.textBoxPSRole = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProTextBox();
            this.label7 = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            this.textBoxPSAssembly = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProTextBox();
            this.comboBoxPSType = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProComboBox();
            this.label9 = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            this.label8 = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.openFileDialogAssembly = new System.Windows.Forms.OpenFileDialog();
            this.groupBox2 = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProGroupBox();
            this.numericUpDownPUNumber = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown();
            this.label14 = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            this.myBaseMainPanel.SuspendLayout();
            this.groupBoxBeam.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numUpDownBeamSplitterIndex)).BeginInit();
            this.groupBoxConfiguration.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numUpDownInstanceIndex)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.groupBoxPowerSensor.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPUNumber)).BeginInit();
            this.SuspendLayout();
            // 
            // myBaseMainPanel
            // 
            this.myBaseMainPanel.Controls.Add(this.groupBox2);
            this.myBaseMainPanel.Controls.Add(this.groupBoxConfiguration);
            this.myBaseMainPanel.Controls.Add(this.buttonAddEntry);
            this.myBaseMainPanel.Controls.Add(this.buttonRemoveEntry);
            this.myBaseMainPanel.Dock = System.Windows.Forms.DockStyle.None;
            this.myBaseMainPanel.Size = new System.Drawing.Size(842, 483);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.CheckFileExists = false;
            this.openFileDialog1.DefaultExt = "xml";
            this.openFileDialog1.FileName = "Plugins.xml";
            this.openFileDialog1.InitialDirectory = "c:\\";
            this.openFileDialog1.ShowReadOnly = true;
            // 
            // buttonLoadConfig
            // 
            this.buttonLoadConfig.BackColor = System.Drawing.Color.Transparent;
            this.buttonLoadConfig.DisableForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.buttonLoadConfig.FillColor = System.Drawing.Color.White;
            this.buttonLoadConfig.Font = new System.Drawing.Font("Tahoma", 9F);
            this.buttonLoadConfig.ForeColor = System.Drawing.Color.Black;
            this.buttonLoadConfig.GradientBottom = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
            this.buttonLoadConfig.GradientTop = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.buttonLoadConfig.IsLocalizable = true;
            this.buttonLoadConfig.Location = new System.Drawing.Point(191, 77);
            this.buttonLoadConfig.LocKey = "";
            this.buttonLoadConfig.Name = "buttonLoadConfig";
            this.buttonLoadConfig.PrimaryButton = false;
            this.buttonLoadConfig.Size = new System.Drawing.Size(120, 23);
            this.buttonLoadConfig.SizePolicy = GALDELIO.Core.UI.Common.CoreResources.Controls.CProButtonStdWidth.C120;
            this.buttonLoadConfig.TabIndex = 3;
            this.buttonLoadConfig.Text = "Load config";
            this.buttonLoadConfig.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.buttonLoadConfig.UseVisualStyleBackColor = false;
            this.buttonLoadConfig.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.LIGHT;
            this.buttonLoadConfig.Click += new System.EventHandler(this.buttonLoadConfig_Click);
            // 
            // buttonSaveConfig
            // 
            this.buttonSaveConfig.BackColor = System.Drawing.Color.Transparent;
            this.buttonSaveConfig.DisableForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.buttonSaveConfig.FillColor = System.Drawing.Color.White;
            this.buttonSaveConfig.Font = new System.Drawing.Font("Tahoma", 9F);
            this.buttonSaveConfig.ForeColor = System.Drawing.Color.Black;
            this.buttonSaveConfig.GradientBottom = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
            this.buttonSaveConfig.GradientTop = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.buttonSaveConfig.IsLocalizable = true;
            this.buttonSaveConfig.Location = new System.Drawing.Point(191, 19);
            this.buttonSaveConfig.LocKey = "";
            this.buttonSaveConfig.Name = "buttonSaveConfig";
            this.buttonSaveConfig.PrimaryButton = false;
            this.buttonSaveConfig.Size = new System.Drawing.Size(120, 23);
            this.buttonSaveConfig.SizePolicy = GALDELIO.Core.UI.Common.CoreResources.Controls.CProButtonStdWidth.C120;
            this.buttonSaveConfig.TabIndex = 2;
            this.buttonSaveConfig.Text = "Save config";
            this.buttonSaveConfig.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.buttonSaveConfig.UseVisualStyleBackColor = false;
            this.buttonSaveConfig.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.LIGHT;
            this.buttonSaveConfig.Click += new System.EventHandler(this.buttonSaveConfig_Click);
            // 
            // groupBoxBeam
            // 
            this.groupBoxBeam.BackColor = System.Drawing.Color.Transparent;
            this.groupBoxBeam.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
            this.groupBoxBeam.Controls.Add(this.numUpDownBeamSplitterIndex);
            this.groupBoxBeam.Controls.Add(this.textBoxBeamRole);
            this.groupBoxBeam.Controls.Add(this.label3);
            this.groupBoxBeam.Controls.Add(this.textBoxSplitterName);
            this.groupBoxBeam.Controls.Add(this.label11);
            this.groupBoxBeam.Controls.Add(this.label10);
            this.groupBoxBeam.Controls.Add(this.buttonBrowseBeamAssembly);
            this.groupBoxBeam.Controls.Add(this.textBoxBeamAssembly);
            this.groupBoxBeam.Controls.Add(this.label2);
            this.groupBoxBeam.Controls.Add(this.label1);
            this.groupBoxBeam.Controls.Add(this.comboBoxBeamType);
            this.groupBoxBeam.DisableColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.groupBoxBeam.Font = new System.Drawing.Font("Tahoma", 9F);
            this.groupBoxBeam.ForeColor = System.Drawing.Color.Black;
            this.groupBoxBeam.FrameColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
            this.groupBoxBeam.IsLocalizable = true;
            this.groupBoxBeam.Location = new System.Drawing.Point(6, 19);
            this.groupBoxBeam.LocKey = "";
            this.groupBoxBeam.Name = "groupBoxBeam";
            this.groupBoxBeam.Size = new System.Drawing.Size(371, 159);
            this.groupBoxBeam.TabIndex = 1;
            this.groupBoxBeam.TabStop = false;
            this.groupBoxBeam.Text = "Beam";
            this.groupBoxBeam.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.LIGHT;
            // 
            // numUpDownBeamSplitterIndex
            // 
            this.numUpDownBeamSplitterIndex.BackColor = System.Drawing.Color.White;
            this.numUpDownBeamSplitterIndex.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numUpDownBeamSplitterIndex.ForeColor = System.Drawing.Color.Black;
            this.numUpDownBeamSplitterIndex.Increment = ((double)(1));
            this.numUpDownBeamSplitterIndex.Location = new System.Drawing.Point(318, 99);
            this.numUpDownBeamSplitterIndex.Name = "numUpDownBeamSplitterIndex";
            this.numUpDownBeamSplitterIndex.Size = new System.Drawing.Size(45, 22);
            this.numUpDownBeamSplitterIndex.TabIndex = 17;
            this.numUpDownBeamSplitterIndex.UserValue = ((double)(0));
            this.numUpDownBeamSplitterIndex.ValueChanged += new System.EventHandler(this.numUpDownBeamSplitterIndex_ValueChanged);
            // 
            // textBoxBeamRole
            // 
            this.textBoxBeamRole.BackColor = System.Drawing.Color.White;
            this.textBoxBeamRole.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxBeamRole.ForeColor = System.Drawing.Color.Black;
            this.textBoxBeamRole.Location = new System.Drawing.Point(126, 21);
            this.textBoxBeamRole.LocKey = "";
            this.textBoxBeamRole.Name = "textBoxBeamRole";
            this.textBoxBeamRole.Size = new System.Drawing.Size(239, 22);
            this.textBoxBeamRole.TabIndex = 5;
            this.textBoxBeamRole.TextChanged += new System.EventHandler(this.textBoxBeamRole_TextChanged);
            this.textBoxBeamRole.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxBeamRole_KeyPress);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Font = new System.Drawing.Font("Tahoma", 9F);
            this.label3.ForeColor = System.Drawing.Color.Black;
            this.label3.IsLocalizable = true;
            this.label3.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.TEXT;
            this.label3.Location = new System.Drawing.Point(6, 24);
            this.label3.LocKey = "";
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(37, 15);
            this.label3.TabIndex = 4;
            this.label3.Text = "Role";
            this.label3.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.label3.UseScrollBar = false;
            this.label3.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.LIGHT;
            // 
            // textBoxSplitterName
            // 
            this.textBoxSplitterName.BackColor = System.Drawing.Color.White;
            this.textBoxSplitterName.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxSplitterName.ForeColor = System.Drawing.Color.Black;
            this.textBoxSplitterName.Location = new System.Drawing.Point(126, 124);
            this.textBoxSplitterName.LocKey = "";
            this.textBoxSplitterName.Name = "textBoxSplitterName";
            this.textBoxSplitterName.Size = new System.Drawing.Size(239, 22);
            this.textBoxSplitterName.TabIndex = 11;
            this.textBoxSplitterName.TextChanged += new System.EventHandler(this.textBoxSplitterName_TextChanged);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.BackColor = System.Drawing.Color.Transparent;
            this.label11.Font = new System.Drawing.Font("Tahoma", 9F);
            this.label11.ForeColor = System.Drawing.Color.Black;
            this.label11.IsLocalizable = true;
            this.label11.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.TEXT;
            this.label11.Location = new System.Drawing.Point(6, 127);
            this.label11.LocKey = "";
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(85, 15);
            this.label11.TabIndex = 10;
            this.label11.Text = "SplitterName";
            this.label11.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.label11.UseScrollBar = false;
            this.label11.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.LIGHT;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.BackColor = System.Drawing.Color.Transparent;
            this.label10.Font = new System.Drawing.Font("Tahoma", 9F);
            this.label10.ForeColor = System.Drawing.Color.Black;
            this.label10.IsLocalizable = true;
            this.label10.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.TEXT;
            this.label10.Location = new System.Drawing.Point(6, 101);
            this.label10.LocKey = "";
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(121, 15);
            this.label10.TabIndex = 7;
            this.label10.Text = "Beam splitter index";
            this.label10.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.label10.UseScrollBar = false;
            this.label10.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.LIGHT;
            // 
            // buttonBrowseBeamAssembly
            // 
            this.buttonBrowseBeamAssembly.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.buttonBrowseBeamAssembly.BackColor = System.Drawing.Color.Transparent;
            this.buttonBrowseBeamAssembly.DisableForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.buttonBrowseBeamAssembly.FillColor = System.Drawing.Color.White;
            this.buttonBrowseBeamAssembly.Font = new System.Drawing.Font("Tahoma", 9F);
            this.buttonBrowseBeamAssembly.ForeColor = System.Drawing.Color.Black;
            this.buttonBrowseBeamAssembly.GradientBottom = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
            this.buttonBrowseBeamAssembly.GradientTop = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.buttonBrowseBeamAssembly.IsLocalizable = true;
            this.buttonBrowseBeamAssembly.Location = new System.Drawing.Point(318, 46);
            this.buttonBrowseBeamAssembly.LocKey = "";
            this.buttonBrowseBeamAssembly.Name = "buttonBrowseBeamAssembly";
            this.buttonBrowseBeamAssembly.PrimaryButton = false;
            this.buttonBrowseBeamAssembly.Size = new System.Drawing.Size(50, 20);
            this.buttonBrowseBeamAssembly.SizePolicy = GALDELIO.Core.UI.Common.CoreResources.Controls.CProButtonStdWidth.C50;
            this.buttonBrowseBeamAssembly.TabIndex = 6;
            this.buttonBrowseBeamAssembly.Text = "...";
            this.buttonBrowseBeamAssembly.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.buttonBrowseBeamAssembly.UseVisualStyleBackColor = false;
            this.buttonBrowseBeamAssembly.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.LIGHT;
            this.buttonBrowseBeamAssembly.Click += new System.EventHandler(this.buttonBrowseBeamAssembly_Click);
            // 
            // textBoxBeamAssembly
            // 
            this.textBoxBeamAssembly.BackColor = System.Drawing.Color.White;
            this.textBoxBeamAssembly.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxBeamAssembly.ForeColor = System.Drawing.Color.Black;
            this.textBoxBeamAssembly.Location = new System.Drawing.Point(126, 46);
            this.textBoxBeamAssembly.LocKey = "";
            this.textBoxBeamAssembly.Name = "textBoxBeamAssembly";
            this.textBoxBeamAssembly.ReadOnly = true;
            this.textBoxBeamAssembly.Size = new System.Drawing.Size(186, 22);
            this.textBoxBeamAssembly.TabIndex = 3;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Font = new System.Drawing.Font("Tahoma", 9F);
            this.label2.ForeColor = System.Drawing.Color.Black;
            this.label2.IsLocalizable = true;
            this.label2.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.TEXT;
            this.label2.Location = new System.Drawing.Point(6, 49);
            this.label2.LocKey = "";
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(66, 15);
            this.label2.TabIndex = 2;
            this.label2.Text = "Assembly";
            this.label2.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.label2.UseScrollBar = false;
            this.label2.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.LIGHT;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("Tahoma", 9F);
            this.label1.ForeColor = System.Drawing.Color.Black;
            this.label1.IsLocalizable = true;
            this.label1.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.TEXT;
            this.label1.Location = new System.Drawing.Point(6, 75);
            this.label1.LocKey = "";
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(40, 15);
            this.label1.TabIndex = 1;
            this.label1.Text = "Type";
            this.label1.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.label1.UseScrollBar = false;
            this.label1.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.LIGHT;
            // 
            // comboBoxBeamType
            // 
            this.comboBoxBeamType.BackColor = System.Drawing.Color.White;
            this.comboBoxBeamType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.comboBoxBeamType.Font = new System.Drawing.Font("Tahoma", 9F);
            this.comboBoxBeamType.ForeColor = System.Drawing.Color.Black;
            this.comboBoxBeamType.FormattingEnabled = true;
            this.comboBoxBeamType.Location = new System.Drawing.Point(126, 72);
            this.comboBoxBeamType.Name = "comboBoxBeamType";
            this.comboBoxBeamType.Size = new System.Drawing.Size(239, 23);
            this.comboBoxBeamType.TabIndex = 0;
            this.comboBoxBeamType.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.LIGHT;
            this.comboBoxBeamType.SelectionChangeCommitted += new System.EventHandler(this.comboBoxBeamType_SelectionChangeCommitted);
            // 
            // buttonBrowseConfigPath
            // 
            this.buttonBrowseConfigPath.BackColor = System.Drawing.Color.Transparent;
            this.buttonBrowseConfigPath.DisableForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.buttonBrowseConfigPath.FillColor = System.Drawing.Color.White;
            this.buttonBrowseConfigPath.Font = new System.Drawing.Font("Tahoma", 9F);
            this.buttonBrowseConfigPath.ForeColor = System.Drawing.Color.Black;
            this.buttonBrowseConfigPath.GradientBottom = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
            this.buttonBrowseConfigPath.GradientTop = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.buttonBrowseConfigPath.IsLocalizable = true;
            this.buttonBrowseConfigPath.Location = new System.Drawing.Point(278, 425);
            this.buttonBrowseConfigPath.LocKey = "";
            this.buttonBrowseConfigPath.Name = "buttonBrowseConfigPath";
            this.buttonBrowseConfigPath.PrimaryButton = false;
            this.buttonBrowseConfigPath.Size = new System.Drawing.Size(50, 20);
            this.buttonBrowseConfigPath.SizePolicy = GALDELIO.Core.UI.Common.CoreResources.Controls.CProButtonStdWidth.C50;
            this.buttonBrowseConfigPath.TabIndex = 14;
            this.buttonBrowseConfigPath.Text = "...";
            this.buttonBrowseConfigPath.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.buttonBrowseConfigPath.UseVisualStyleBackColor = false;
            this.buttonBrowseConfigPath.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.LIGHT;
            this.buttonBrowseConfigPath.Click += new System.EventHandler(this.buttonBrowseConfigPath_Click);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.BackColor = System.Drawing.Color.Transparent;
            this.label12.Font = new System.Drawing.Font("Tahoma", 9F);
            this.label12.ForeColor = System.Drawing.Color.Black;
            this.label12.IsLocalizable = true;
            this.label12.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.TEXT;
            this.label12.Location = new System.Drawing.Point(15, 403);
            this.label12.LocKey = "";
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(77, 15);
            this.label12.TabIndex = 12;
            this.label12.Text = "Config path";
            this.label12.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.label12.UseScrollBar = false;
            this.label12.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.LIGHT;
            // 
            // textBoxConfigPath
            // 
            this.textBoxConfigPath.BackColor = System.Drawing.Color.White;
            this.textBoxConfigPath.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxConfigPath.ForeColor = System.Drawing.Color.Black;
            this.textBoxConfigPath.Location = new System.Drawing.Point(18, 423);
            this.textBoxConfigPath.LocKey = "";
            this.textBoxConfigPath.Name = "textBoxConfigPath";
            this.textBoxConfigPath.Size = new System.Drawing.Size(254, 22);
            this.textBoxConfigPath.TabIndex = 13;
            // 
            // groupBoxConfiguration
            // 
            this.groupBoxConfiguration.BackColor = System.Drawing.Color.Transparent;
            this.groupBoxConfiguration.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
            this.groupBoxConfiguration.Controls.Add(this.listBoxEntry);
            this.groupBoxConfiguration.Controls.Add(this.buttonSaveConfigAs);
            this.groupBoxConfiguration.Controls.Add(this.buttonBrowseConfigPath);
            this.groupBoxConfiguration.Controls.Add(this.label12);
            this.groupBoxConfiguration.Controls.Add(this.numUpDownInstanceIndex);
            this.groupBoxConfiguration.Controls.Add(this.buttonSaveConfig);
            this.groupBoxConfiguration.Controls.Add(this.textBoxConfigPath);
            this.groupBoxConfiguration.Controls.Add(this.label13);
            this.groupBoxConfiguration.Controls.Add(this.buttonLoadConfig);
            this.groupBoxConfiguration.DisableColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.groupBoxConfiguration.Font = new System.Drawing.Font("Tahoma", 9F);
            this.groupBoxConfiguration.ForeColor = System.Drawing.Color.Black;
            this.groupBoxConfiguration.FrameColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
            this.groupBoxConfiguration.IsLocalizable = true;
            this.groupBoxConfiguration.Location = new System.Drawing.Point(485, 29);
            this.groupBoxConfiguration.LocKey = "";
            this.groupBoxConfiguration.Name = "groupBoxConfiguration";
            this.groupBoxConfiguration.Size = new System.Drawing.Size(349, 451);
            this.groupBoxConfiguration.TabIndex = 4;
            this.groupBoxConfiguration.TabStop = false;
            this.groupBoxConfiguration.Text = "Configuration sets";
            this.groupBoxConfiguration.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.LIGHT;
            // 
            // listBoxEntry
            // 
            this.listBoxEntry.BackColor = System.Drawing.Color.White;
            this.listBoxEntry.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.listBoxEntry.ForeColor = System.Drawing.SystemColors.ControlText;
            this.listBoxEntry.FormattingEnabled = true;
            this.listBoxEntry.ItemHeight = 14;
            this.listBoxEntry.Location = new System.Drawing.Point(18, 20);
            this.listBoxEntry.LocKey = "";
            this.listBoxEntry.Name = "listBoxEntry";
            this.listBoxEntry.Size = new System.Drawing.Size(167, 368);
            this.listBoxEntry.TabIndex = 21;
            this.listBoxEntry.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.DARK;
            this.listBoxEntry.SelectedIndexChanged += new System.EventHandler(this.listBoxEntry_SelectedIndexChanged);
            // 
            // buttonSaveConfigAs
            // 
            this.buttonSaveConfigAs.BackColor = System.Drawing.Color.Transparent;
            this.buttonSaveConfigAs.DisableForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.buttonSaveConfigAs.FillColor = System.Drawing.Color.White;
            this.buttonSaveConfigAs.Font = new System.Drawing.Font("Tahoma", 9F);
            this.buttonSaveConfigAs.ForeColor = System.Drawing.Color.Black;
            this.buttonSaveConfigAs.GradientBottom = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
            this.buttonSaveConfigAs.GradientTop = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.buttonSaveConfigAs.IsLocalizable = true;
            this.buttonSaveConfigAs.Location = new System.Drawing.Point(191, 48);
            this.buttonSaveConfigAs.LocKey = "";
            this.buttonSaveConfigAs.Name = "buttonSaveConfigAs";
            this.buttonSaveConfigAs.PrimaryButton = false;
            this.buttonSaveConfigAs.Size = new System.Drawing.Size(120, 23);
            this.buttonSaveConfigAs.SizePolicy = GALDELIO.Core.UI.Common.CoreResources.Controls.CProButtonStdWidth.C120;
            this.buttonSaveConfigAs.TabIndex = 21;
            this.buttonSaveConfigAs.Text = "Save config as ...";
            this.buttonSaveConfigAs.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.buttonSaveConfigAs.UseVisualStyleBackColor = false;
            this.buttonSaveConfigAs.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.LIGHT;
            this.buttonSaveConfigAs.Click += new System.EventHandler(this.buttonSaveConfigAs_Click);
            // 
            // numUpDownInstanceIndex
            // 
            this.numUpDownInstanceIndex.BackColor = System.Drawing.Color.White;
            this.numUpDownInstanceIndex.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numUpDownInstanceIndex.ForeColor = System.Drawing.Color.Black;
            this.numUpDownInstanceIndex.Increment = ((double)(1));
            this.numUpDownInstanceIndex.Location = new System.Drawing.Point(291, 110);
            this.numUpDownInstanceIndex.Name = "numUpDownInstanceIndex";
            this.numUpDownInstanceIndex.Size = new System.Drawing.Size(45, 22);
            this.numUpDownInstanceIndex.TabIndex = 16;
            this.numUpDownInstanceIndex.UserValue = ((double)(0));
            this.numUpDownInstanceIndex.ValueChanged += new System.EventHandler(this.numUpDownInstanceIndex_ValueChanged);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.BackColor = System.Drawing.Color.Transparent;
            this.label13.Font = new System.Drawing.Font("Tahoma", 9F);
            this.label13.ForeColor = System.Drawing.Color.Black;
            this.label13.IsLocalizable = true;
            this.label13.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.TEXT;
            this.label13.Location = new System.Drawing.Point(191, 112);
            this.label13.LocKey = "";
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(96, 15);
            this.label13.TabIndex = 15;
            this.label13.Text = "Instance index";
            this.label13.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.label13.UseScrollBar = false;
            this.label13.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.LIGHT;
            // 
            // buttonRemoveEntry
            // 
            this.buttonRemoveEntry.BackColor = System.Drawing.Color.Transparent;
            this.buttonRemoveEntry.DisableForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.buttonRemoveEntry.FillColor = System.Drawing.Color.White;
            this.buttonRemoveEntry.Font = new System.Drawing.Font("Tahoma", 9F);
            this.buttonRemoveEntry.ForeColor = System.Drawing.Color.Black;
            this.buttonRemoveEntry.GradientBottom = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
            this.buttonRemoveEntry.GradientTop = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.buttonRemoveEntry.IsLocalizable = true;
            this.buttonRemoveEntry.Location = new System.Drawing.Point(399, 94);
            this.buttonRemoveEntry.LocKey = "";
            this.buttonRemoveEntry.Name = "buttonRemoveEntry";
            this.buttonRemoveEntry.PrimaryButton = false;
            this.buttonRemoveEntry.Size = new System.Drawing.Size(80, 23);
            this.buttonRemoveEntry.SizePolicy = GALDELIO.Core.UI.Common.CoreResources.Controls.CProButtonStdWidth.C80;
            this.buttonRemoveEntry.TabIndex = 20;
            this.buttonRemoveEntry.Text = "<<";
            this.buttonRemoveEntry.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.buttonRemoveEntry.UseVisualStyleBackColor = false;
            this.buttonRemoveEntry.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.LIGHT;
            this.buttonRemoveEntry.Click += new System.EventHandler(this.buttonRemoveEntry_Click);
            // 
            // buttonAddEntry
            // 
            this.buttonAddEntry.BackColor = System.Drawing.Color.Transparent;
            this.buttonAddEntry.DisableForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.buttonAddEntry.FillColor = System.Drawing.Color.White;
            this.buttonAddEntry.Font = new System.Drawing.Font("Tahoma", 9F);
            this.buttonAddEntry.ForeColor = System.Drawing.Color.Black;
            this.buttonAddEntry.GradientBottom = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
            this.buttonAddEntry.GradientTop = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.buttonAddEntry.IsLocalizable = true;
            this.buttonAddEntry.Location = new System.Drawing.Point(399, 65);
            this.buttonAddEntry.LocKey = "";
            this.buttonAddEntry.Name = "buttonAddEntry";
            this.buttonAddEntry.PrimaryButton = false;
            this.buttonAddEntry.Size = new System.Drawing.Size(80, 23);
            this.buttonAddEntry.SizePolicy = GALDELIO.Core.UI.Common.CoreResources.Controls.CProButtonStdWidth.C80;
            this.buttonAddEntry.TabIndex = 19;
            this.buttonAddEntry.Text = ">>";
            this.buttonAddEntry.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.buttonAddEntry.UseVisualStyleBackColor = false;
            this.buttonAddEntry.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.LIGHT;
            this.buttonAddEntry.Click += new System.EventHandler(this.buttonAddEntry_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.Color.Transparent;
            this.groupBox1.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
            this.groupBox1.Controls.Add(this.buttonBrowseLaserAssembly);
            this.groupBox1.Controls.Add(this.textBoxLaserRole);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.textBoxLaserAssembly);
            this.groupBox1.Controls.Add(this.comboBoxLaserType);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.DisableColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.groupBox1.Font = new System.Drawing.Font("Tahoma", 9F);
            this.groupBox1.ForeColor = System.Drawing.Color.Black;
            this.groupBox1.FrameColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
            this.groupBox1.IsLocalizable = true;
            this.groupBox1.Location = new System.Drawing.Point(6, 184);
            this.groupBox1.LocKey = "";
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(371, 108);
            this.groupBox1.TabIndex = 7;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Laser";
            this.groupBox1.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.LIGHT;
            // 
            // buttonBrowseLaserAssembly
            // 
            this.buttonBrowseLaserAssembly.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.buttonBrowseLaserAssembly.BackColor = System.Drawing.Color.Transparent;
            this.buttonBrowseLaserAssembly.DisableForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.buttonBrowseLaserAssembly.FillColor = System.Drawing.Color.White;
            this.buttonBrowseLaserAssembly.Font = new System.Drawing.Font("Tahoma", 9F);
            this.buttonBrowseLaserAssembly.ForeColor = System.Drawing.Color.Black;
            this.buttonBrowseLaserAssembly.GradientBottom = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
            this.buttonBrowseLaserAssembly.GradientTop = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.buttonBrowseLaserAssembly.IsLocalizable = true;
            this.buttonBrowseLaserAssembly.Location = new System.Drawing.Point(318, 46);
            this.buttonBrowseLaserAssembly.LocKey = "";
            this.buttonBrowseLaserAssembly.Name = "buttonBrowseLaserAssembly";
            this.buttonBrowseLaserAssembly.PrimaryButton = false;
            this.buttonBrowseLaserAssembly.Size = new System.Drawing.Size(50, 20);
            this.buttonBrowseLaserAssembly.SizePolicy = GALDELIO.Core.UI.Common.CoreResources.Controls.CProButtonStdWidth.C50;
            this.buttonBrowseLaserAssembly.TabIndex = 6;
            this.buttonBrowseLaserAssembly.Text = "...";
            this.buttonBrowseLaserAssembly.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.buttonBrowseLaserAssembly.UseVisualStyleBackColor = false;
            this.buttonBrowseLaserAssembly.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.LIGHT;
            this.buttonBrowseLaserAssembly.Click += new System.EventHandler(this.buttonBrowseLaserAssembly_Click);
            // 
            // textBoxLaserRole
            // 
            this.textBoxLaserRole.BackColor = System.Drawing.Color.White;
            this.textBoxLaserRole.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxLaserRole.ForeColor = System.Drawing.Color.Black;
            this.textBoxLaserRole.Location = new System.Drawing.Point(126, 19);
            this.textBoxLaserRole.LocKey = "";
            this.textBoxLaserRole.Name = "textBoxLaserRole";
            this.textBoxLaserRole.Size = new System.Drawing.Size(239, 22);
            this.textBoxLaserRole.TabIndex = 5;
            this.textBoxLaserRole.TextChanged += new System.EventHandler(this.textBoxLaserRole_TextChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Font = new System.Drawing.Font("Tahoma", 9F);
            this.label4.ForeColor = System.Drawing.Color.Black;
            this.label4.IsLocalizable = true;
            this.label4.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.TEXT;
            this.label4.Location = new System.Drawing.Point(6, 22);
            this.label4.LocKey = "";
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(37, 15);
            this.label4.TabIndex = 4;
            this.label4.Text = "Role";
            this.label4.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.label4.UseScrollBar = false;
            this.label4.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.LIGHT;
            // 
            // textBoxLaserAssembly
            // 
            this.textBoxLaserAssembly.BackColor = System.Drawing.Color.White;
            this.textBoxLaserAssembly.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxLaserAssembly.ForeColor = System.Drawing.Color.Black;
            this.textBoxLaserAssembly.Location = new System.Drawing.Point(126, 46);
            this.textBoxLaserAssembly.LocKey = "";
            this.textBoxLaserAssembly.Name = "textBoxLaserAssembly";
            this.textBoxLaserAssembly.ReadOnly = true;
            this.textBoxLaserAssembly.Size = new System.Drawing.Size(186, 22);
            this.textBoxLaserAssembly.TabIndex = 3;
            this.textBoxLaserAssembly.TextChanged += new System.EventHandler(this.textBoxLaserAssembly_TextChanged);
            // 
            // comboBoxLaserType
            // 
            this.comboBoxLaserType.BackColor = System.Drawing.Color.White;
            this.comboBoxLaserType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.comboBoxLaserType.Font = new System.Drawing.Font("Tahoma", 9F);
            this.comboBoxLaserType.ForeColor = System.Drawing.Color.Black;
            this.comboBoxLaserType.FormattingEnabled = true;
            this.comboBoxLaserType.Location = new System.Drawing.Point(126, 72);
            this.comboBoxLaserType.Name = "comboBoxLaserType";
            this.comboBoxLaserType.Size = new System.Drawing.Size(239, 23);
            this.comboBoxLaserType.TabIndex = 0;
            this.comboBoxLaserType.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.LIGHT;
            this.comboBoxLaserType.SelectionChangeCommitted += new System.EventHandler(this.comboBoxLaserType_SelectionChangeCommitted);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.BackColor = System.Drawing.Color.Transparent;
            this.label6.Font = new System.Drawing.Font("Tahoma", 9F);
            this.label6.ForeColor = System.Drawing.Color.Black;
            this.label6.IsLocalizable = true;
            this.label6.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.TEXT;
            this.label6.Location = new System.Drawing.Point(6, 75);
            this.label6.LocKey = "";
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(40, 15);
            this.label6.TabIndex = 1;
            this.label6.Text = "Type";
            this.label6.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.label6.UseScrollBar = false;
            this.label6.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.LIGHT;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.Font = new System.Drawing.Font("Tahoma", 9F);
            this.label5.ForeColor = System.Drawing.Color.Black;
            this.label5.IsLocalizable = true;
            this.label5.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.TEXT;
            this.label5.Location = new System.Drawing.Point(6, 49);
            this.label5.LocKey = "";
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(66, 15);
            this.label5.TabIndex = 2;
            this.label5.Text = "Assembly";
            this.label5.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.label5.UseScrollBar = false;
            this.label5.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.LIGHT;
            // 
            // groupBoxPowerSensor
            // 
            this.groupBoxPowerSensor.BackColor = System.Drawing.Color.Transparent;
            this.groupBoxPowerSensor.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
            this.groupBoxPowerSensor.Controls.Add(this.buttonBrowsePSAssembly);
            this.groupBoxPowerSensor.Controls.Add(this.textBoxPSRole);
            this.groupBoxPowerSensor.Controls.Add(this.label7);
            this.groupBoxPowerSensor.Controls.Add(this.textBoxPSAssembly);
            this.groupBoxPowerSensor.Controls.Add(this.comboBoxPSType);
            this.groupBoxPowerSensor.Controls.Add(this.label9);
            this.groupBoxPowerSensor.Controls.Add(this.label8);
            this.groupBoxPowerSensor.DisableColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.groupBoxPowerSensor.Font = new System.Drawing.Font("Tahoma", 9F);
            this.groupBoxPowerSensor.ForeColor = System.Drawing.Color.Black;
            this.groupBoxPowerSensor.FrameColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
            this.groupBoxPowerSensor.IsLocalizable = true;
            this.groupBoxPowerSensor.Location = new System.Drawing.Point(6, 298);
            this.groupBoxPowerSensor.LocKey = "";
            this.groupBoxPowerSensor.Name = "groupBoxPowerSensor";
            this.groupBoxPowerSensor.Size = new System.Drawing.Size(371, 108);
            this.groupBoxPowerSensor.TabIndex = 8;
            this.groupBoxPowerSensor.TabStop = false;
            this.groupBoxPowerSensor.Text = "Power sensor";
            this.groupBoxPowerSensor.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.LIGHT;
            // 
            // buttonBrowsePSAssembly
            // 
            this.buttonBrowsePSAssembly.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.buttonBrowsePSAssembly.BackColor = System.Drawing.Color.Transparent;
            this.buttonBrowsePSAssembly.DisableForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.buttonBrowsePSAssembly.FillColor = System.Drawing.Color.White;
            this.buttonBrowsePSAssembly.Font = new System.Drawing.Font("Tahoma", 9F);
            this.buttonBrowsePSAssembly.ForeColor = System.Drawing.Color.Black;
            this.buttonBrowsePSAssembly.GradientBottom = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
            this.buttonBrowsePSAssembly.GradientTop = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.buttonBrowsePSAssembly.IsLocalizable = true;
            this.buttonBrowsePSAssembly.Location = new System.Drawing.Point(318, 46);
            this.buttonBrowsePSAssembly.LocKey = "";
            this.buttonBrowsePSAssembly.Name = "buttonBrowsePSAssembly";
            this.buttonBrowsePSAssembly.PrimaryButton = false;
            this.buttonBrowsePSAssembly.Size = new System.Drawing.Size(50, 20);
            this.buttonBrowsePSAssembly.SizePolicy = GALDELIO.Core.UI.Common.CoreResources.Controls.CProButtonStdWidth.C50;
            this.buttonBrowsePSAssembly.TabIndex = 6;
            this.buttonBrowsePSAssembly.Text = "...";
            this.buttonBrowsePSAssembly.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.buttonBrowsePSAssembly.UseVisualStyleBackColor = false;
            this.buttonBrowsePSAssembly.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.LIGHT;
            this.buttonBrowsePSAssembly.Click += new System.EventHandler(this.buttonBrowsePSAssembly_Click);
            // 
            // textBoxPSRole
            // 
            this.textBoxPSRole.BackColor = System.Drawing.Color.White;
            this.textBoxPSRole.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxPSRole.ForeColor = System.Drawing.Color.Black;
            this.textBoxPSRole.Location = new System.Drawing.Point(126, 19);
            this.textBoxPSRole.LocKey = "";
            this.textBoxPSRole.Name = "textBoxPSRole";
            this.textBoxPSRole.Size = new System.Drawing.Size(239, 22);
            this.textBoxPSRole.TabIndex = 5;
            this.textBoxPSRole.TextChanged += new System.EventHandler(this.textBoxPSRole_TextChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.BackColor = System.Drawing.Color.Transparent;
            this.label7.Font = new System.Drawing.Font("Tahoma", 9F);
            this.label7.ForeColor = System.Drawing.Color.Black;
            this.label7.IsLocalizable = true;
            this.label7.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.TEXT;
            this.label7.Location = new System.Drawing.Point(6, 22);
            this.label7.LocKey = "";
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(37, 15);
            this.label7.TabIndex = 4;
            this.label7.Text = "Role";
            this.label7.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.label7.UseScrollBar = false;
            this.label7.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.LIGHT;
            // 
            // textBoxPSAssembly
            // 
            this.textBoxPSAssembly.BackColor = System.Drawing.Color.White;
            this.textBoxPSAssembly.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxPSAssembly.ForeColor = System.Drawing.Color.Black;
            this.textBoxPSAssembly.Location = new System.Drawing.Point(126, 46);
            this.textBoxPSAssembly.LocKey = "";
            this.textBoxPSAssembly.Name = "textBoxPSAssembly";
            this.textBoxPSAssembly.ReadOnly = true;
            this.textBoxPSAssembly.Size = new System.Drawing.Size(186, 22);
            this.textBoxPSAssembly.TabIndex = 3;
            this.textBoxPSAssembly.TextChanged += new System.EventHandler(this.textBoxPSAssembly_TextChanged);
            // 
            // comboBoxPSType
            // 
            this.comboBoxPSType.BackColor = System.Drawing.Color.White;
            this.comboBoxPSType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.comboBoxPSType.Font = new System.Drawing.Font("Tahoma", 9F);
            this.comboBoxPSType.ForeColor = System.Drawing.Color.Black;
            this.comboBoxPSType.FormattingEnabled = true;
            this.comboBoxPSType.Location = new System.Drawing.Point(126, 72);
            this.comboBoxPSType.Name = "comboBoxPSType";
            this.comboBoxPSType.Size = new System.Drawing.Size(239, 23);
            this.comboBoxPSType.TabIndex = 0;
            this.comboBoxPSType.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.LIGHT;
            this.comboBoxPSType.SelectionChangeCommitted += new System.EventHandler(this.comboBoxPSType_SelectionChangeCommitted);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.BackColor = System.Drawing.Color.Transparent;
            this.label9.Font = new System.Drawing.Font("Tahoma", 9F);
            this.label9.ForeColor = System.Drawing.Color.Black;
            this.label9.IsLocalizable = true;
            this.label9.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.TEXT;
            this.label9.Location = new System.Drawing.Point(6, 75);
            this.label9.LocKey = "";
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(40, 15);
            this.label9.TabIndex = 1;
            this.label9.Text = "Type";
            this.label9.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.label9.UseScrollBar = false;
            this.label9.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.LIGHT;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.BackColor = System.Drawing.Color.Transparent;
            this.label8.Font = new System.Drawing.Font("Tahoma", 9F);
            this.label8.ForeColor = System.Drawing.Color.Black;
            this.label8.IsLocalizable = true;
            this.label8.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.TEXT;
            this.label8.Location = new System.Drawing.Point(6, 49);
            this.label8.LocKey = "";
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(66, 15);
            this.label8.TabIndex = 2;
            this.label8.Text = "Assembly";
            this.label8.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.label8.UseScrollBar = false;
            this.label8.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.LIGHT;
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.FileName = "Plugins.xml";
            // 
            // openFileDialogAssembly
            // 
            this.openFileDialogAssembly.FileName = "GALDELIOLaserIO.dll";
            this.openFileDialogAssembly.Filter = "Assembly (*.dll)|*.dll|All files (*.*)|*.*";
            this.openFileDialogAssembly.InitialDirectory = "$(OutDir)";
            // 
            // groupBox2
            // 
            this.groupBox2.BackColor = System.Drawing.Color.Transparent;
            this.groupBox2.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
            this.groupBox2.Controls.Add(this.numericUpDownPUNumber);
            this.groupBox2.Controls.Add(this.groupBoxBeam);
            this.groupBox2.Controls.Add(this.label14);
            this.groupBox2.Controls.Add(this.groupBoxPowerSensor);
            this.groupBox2.Controls.Add(this.groupBox1);
            this.groupBox2.DisableColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.groupBox2.Font = new System.Drawing.Font("Tahoma", 9F);
            this.groupBox2.ForeColor = System.Drawing.Color.Black;
            this.groupBox2.FrameColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
            this.groupBox2.IsLocalizable = true;
            this.groupBox2.Location = new System.Drawing.Point(10, 29);
            this.groupBox2.LocKey = "";
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(383, 450);
            this.groupBox2.TabIndex = 21;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Beam config";
            this.groupBox2.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.LIGHT;
            // 
            // numericUpDownPUNumber
            // 
            this.numericUpDownPUNumber.BackColor = System.Drawing.Color.White;
            this.numericUpDownPUNumber.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numericUpDownPUNumber.ForeColor = System.Drawing.Color.Black;
            this.numericUpDownPUNumber.Increment = ((double)(1));
            this.numericUpDownPUNumber.Location = new System.Drawing.Point(216, 417);
            this.numericUpDownPUNumber.Name = "numericUpDownPUNumber";
            this.numericUpDownPUNumber.Size = new System.Drawing.Size(45, 22);
            this.numericUpDownPUNumber.TabIndex = 19;
            this.numericUpDownPUNumber.UserValue = ((double)(0));
            this.numericUpDownPUNumber.ValueChanged += new System.EventHandler(this.numericUpDownPUNumber_ValueChanged);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.BackColor = System.Drawing.Color.Transparent;
            this.label14.Font = new System.Drawing.Font("Tahoma", 9F);
            this.label14.ForeColor = System.Drawing.Color.Black;
            this.label14.IsLocalizable = true;
            this.label14.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.TEXT;
            this.label14.Location = new System.Drawing.Point(12, 419);
            this.label14.LocKey = "";
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(75, 15);
            this.label14.TabIndex = 18;
            this.label14.Text = "PU number";
            this.label14.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.label14.UseScrollBar = false;
            this.label14.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.LIGHT;
            // 
            // FormLaserConfig
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(933, 558);
            this.Name = "FormLaserConfig";
            this.Text = "FormLaserConfig";
            this.CloserPressed += new System.EventHandler<System.EventArgs>(this.FormLaserConfig_CloserPressed);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormLaserConfig_FormClosed);
            this.myBaseMainPanel.ResumeLayout(false);
            this.groupBoxBeam.ResumeLayout(false);
            this.groupBoxBeam.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numUpDownBeamSplitterIndex)).EndInit();
            this.groupBoxConfiguration.ResumeLayout(false);
            this.groupBoxConfiguration.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numUpDownInstanceIndex)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBoxPowerSensor.ResumeLayout(false);
            this.groupBoxPowerSensor.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPUNumber)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region Fct
        /// <summary>
        /// Only the directory of the chosen file is used. CheckFileExists is false, so typing a
        /// name inside the wanted folder is enough.
        /// </summary>
        private bool BrowseConfigPath()
        {
            FileInfo fi = null;
            // On Cancel the folder and the text box stay unchanged, and false tells
            // buttonLoadConfig_Click not to load.
            if (this.openFileDialog1.ShowDialog() != DialogResult.OK)
            {
                return false;
            }
            // A relative name such as the default "Plugins.xml" is resolved against the current
            // directory.
            fi = new FileInfo(this.openFileDialog1.FileName);
            // For "D:\cfg\Plugins.xml" this gives "D:\cfg", and the loader then reads
            // "D:\cfg\Plugins.xml" and "D:\cfg\GALDELIOPluginInit.xml".
            this.m_strConfigFilePath = fi.DirectoryName;

            this.textBoxConfigPath.Text = this.m_strConfigFilePath;
            return true;
        } //BrowseConfigPath

        private void LoadConfig()
        {
            PluginDescription pluginDescr;
            ConfigSet configSet;
            XmlDocument xmlPluginDescr = null;
            XmlDocument xmlPluginData = null;
            String strRootPath = null;

            pluginDescr = null;
            xmlPluginDescr = null;
            xmlPluginData = null;

            configSet = null;

            // The folder must contain both Plugins.xml and GALDELIOPluginInit.xml. For "c:\\temp"
            // the paths are "c:\\temp\\Plugins.xml" and "c:\\temp\\GALDELIOPluginInit.xml".
            strRootPath = this.m_strConfigFilePath;
            // Only null or empty is rejected here. A folder that does not exist passes this check.
            if (String.IsNullOrEmpty(strRootPath) == true)
            {
                MessageBox.Show(String.Format("Config path {0} is empty or invalid!", strRootPath));
                return;
            }

            DialogResult res = MessageBox.Show("Note: Config set will be loaded for the specified instance index!", "Note", MessageBoxButtons.OKCancel);
            if (res == DialogResult.Cancel)
            {
                return;
            }

            // The map and the list are emptied after the prompt, so choosing Cancel keeps both.
            m_pConfigSetMap.Clear();
            this.listBoxEntry.Items.Clear();

            try
            {
                // Both documents are read before any set is built. If either read throws, the map
                // and list stay empty from the clearing above and m_bLoaded is not set.
                xmlPluginDescr = InitXmlBaseHelper.LoadDocument(String.Format("{0}\\Plugins.xml", this.m_strConfigFilePath));
                xmlPluginData = InitXmlBaseHelper.LoadDocument(String.Format("{0}\\GALDELIOPluginInit.xml", this.m_strConfigFilePath));
            }
            catch (System.Exception exc)
            {
                System.Windows.Forms.MessageBox.Show(exc.Message);
                return;
            }

            int nInstanceIndex;
            // The instance index is fixed at 0 here. The section read is therefore
            // "GALDELIOPlugins_0", and the data element for role "Beam1" is "Beam1_0".
            nInstanceIndex = 0;

            PluginDescriptions pluginDescrList;

            // Reads the description list from the GALDELIOPluginManager root in the section for
            // instance 0. Each description yields one config set.
            pluginDescrList = InitXmlBaseHelper.GetElement<PluginDescriptions>(xmlPluginDescr, "GALDELIOPluginManager", String.Format("GALDELIOPlugins_{0}", nInstanceIndex));
            foreach (PluginDescription pd in pluginDescrList)
            {
                pluginDescr = pd;
                configSet = new ConfigSet();

                configSet.m_pDescr = pluginDescr;
                // The init data is looked up by role, so every description's Role needs a matching
                // "<Role>_0" element in GALDELIOPluginInit.xml.
                configSet.m_pData = InitXmlBaseHelper.GetElement<Laser.GALDELIOLaserPluginInitParam>(
                    xmlPluginData, "PluginInitRoot", String.Format("{0}_{1}", pluginDescr.Role, nInstanceIndex));

                // Role is the map key. A duplicate role in Plugins.xml makes Dictionary.Add throw
                // an ArgumentException, leaving the sets before it loaded.
                m_pConfigSetMap.Add(pluginDescr.Role, configSet);

                // The list item text equals the map key, which is how
                // listBoxEntry_SelectedIndexChanged finds the set again.
                this.listBoxEntry.Items.Add(pluginDescr.Role);
            }

            // With no descriptions in the section, nothing is selected and the controls keep their
            // previous values.
            if (this.m_pConfigSetMap.Count > 0)
            {
                // Setting the index raises SelectedIndexChanged, which already fills the controls.
                // The next two lines repeat that for the same entry.
                this.listBoxEntry.SelectedIndex = 0;

                this.textBoxBeamRole.Text = this.listBoxEntry.SelectedItem.ToString();
                this.UpdateControlsFromConfigSet(this.m_pConfigSetMap[this.textBoxBeamRole.Text]);
            }

            // Also reached when the section held no descriptions, which leaves the map and the
            // list empty.
            this.m_bLoaded = true;
        } //LoadConfig

        private void SaveConfig()
        {
            // Both documents start null. Each AddElement call returns the document, which is
            // passed into the next call, so the elements build up in one document per file.
            XmlDocument xmlPluginDescr = null;
            XmlDocument xmlPluginData = null;
            PluginDescriptions pluginDescrList = new PluginDescriptions();
            // Fixed at 0, so elements are named "<Role>_0" and the section "GALDELIOPlugins_0",
            // matching what LoadConfig reads.
            int nInstanceIndex = 0;

            if (String.IsNullOrEmpty(this.m_strConfigFilePath) == true)
            {
                MessageBox.Show(String.Format("Config path {0} is empty or invalid!", this.m_strConfigFilePath));
                return;
            }

            // The saved order of descriptions and init elements is the order in which the map
            // yields its values.
            foreach (ConfigSet configSet in m_pConfigSetMap.Values)
            {
                pluginDescrList.Add(configSet.m_pDescr);
                xmlPluginData = InitXmlBaseCreatorHelper.AddElement(xmlPluginData, configSet.m_pData,
                    String.Format("PluginInitRoot/{0}_{1}", configSet.m_pDescr.Role, nInstanceIndex));
            }
            // All descriptions go into one list element, added once after the loop.
            xmlPluginDescr = InitXmlBaseCreatorHelper.AddElement(xmlPluginDescr, pluginDescrList,
                String.Format("GALDELIOPluginManager/GALDELIOPlugins_{0}", nInstanceIndex));

            try
            {
                // Plugins.xml is written first. If the second write throws, the first file is
                // already written and m_bSaved keeps its old value.
                InitXmlBaseCreatorHelper.Save(xmlPluginDescr, String.Format("{0}\\Plugins.xml", this.m_strConfigFilePath));
                InitXmlBaseCreatorHelper.Save(xmlPluginData, String.Format("{0}\\GALDELIOPluginInit.xml", this.m_strConfigFilePath));
            }
            catch (System.Exception exc)
            {
                System.Windows.Forms.MessageBox.Show(exc.Message);
                return;
            }

            // Reached only when both writes returned without an exception.
            this.m_bSaved = true;
        } //SaveConfig

        #endregion

        #region Events
        private void buttonSaveConfigAs_Click(object sender, EventArgs e)
        {
            FileInfo fi = null;

            // Cancel returns before the folder changes, so nothing is saved.
            if (this.saveFileDialog1.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            // Only the directory of the chosen file is kept in m_strConfigFilePath; the file name
            // itself is not stored here.
            fi = new FileInfo(saveFileDialog1.FileName);
            this.m_strConfigFilePath = fi.DirectoryName;

            // SaveConfig always writes Plugins.xml and GALDELIOPluginInit.xml into the chosen
            // folder, whatever file name was typed. The path text box is not updated.
            SaveConfig();
        } //buttonSaveConfigAs_Click

        private void buttonSaveConfig_Click(object sender, EventArgs e)
        {
            // Writes to the folder in m_strConfigFilePath, which is c:\temp until a dialog changes
            // it.
            SaveConfig();
        } //buttonSaveConfig_Click

        private void buttonLoadConfig_Click(object sender, EventArgs e)
        {
            // Loads only when the folder dialog returned OK.
            if (this.BrowseConfigPath())
            {
                this.LoadConfig();
            }
        } //buttonLoadConfig_Click

        /// <summary>
        /// Writes the current control values into the given set. Each combo box must have a
        /// selection, or SelectedItem.ToString() throws. The method does nothing while
        /// m_bUpdateConfigSet is false.
        /// </summary>
        private void UpdateConfigSetFromControls(ConfigSet pConfigSet)
        {
            // UpdateControlsFromConfigSet clears this flag while it fills the controls. Their
            // TextChanged and ValueChanged handlers call back into this method. Without the guard,
            // a half-filled form would overwrite the set being shown.
            if (this.m_bUpdateConfigSet == false)
            {
                return;
            }

            // The handlers pass the set stored under this same text, so Role stays equal to the
            // map key.
            pConfigSet.m_pDescr.Role = String.Copy(this.textBoxBeamRole.Text);
            // The beam assembly box fills both ConfigAssembly and FileName.
            pConfigSet.m_pDescr.ConfigAssembly = this.textBoxBeamAssembly.Text;
            // The same config class is written for every beam description.
            pConfigSet.m_pDescr.ConfigClass = "BeamInitXml";
            pConfigSet.m_pDescr.FileName = this.textBoxBeamAssembly.Text;
            // Always 0, matching the fixed instance index in LoadConfig and SaveConfig.
            pConfigSet.m_pDescr.InstanceIndex = 0;
            // The PU number is written into the beam, laser and power sensor descriptions alike.
            // The cast truncates, so 2.7 becomes 2.
            pConfigSet.m_pDescr.Number = (int)this.numericUpDownPUNumber.Value;
            pConfigSet.m_pDescr.TypeName = this.comboBoxBeamType.SelectedItem.ToString();

            // The beam name in the init data repeats the role, so it also equals the map key.
            pConfigSet.m_pData.m_BeamName = pConfigSet.m_pDescr.Role;
            // Cleared on every write, so a path read from the file does not survive a later edit
            // of the set.
            pConfigSet.m_pData.m_ParamFilePath = "";
            pConfigSet.m_pData.m_strSplitterName = this.textBoxSplitterName.Text;
            // The cast truncates the spinner's double, as for the PU number above.
            pConfigSet.m_pData.m_nBeamNumber = (int)this.numUpDownBeamSplitterIndex.Value;

            // The laser and power sensor descriptions carry the placeholder "_" for config
            // assembly and class. Only the beam description gets a real config class.
            pConfigSet.m_pData.m_pLaserPluginDescr.ConfigAssembly = "_";
            pConfigSet.m_pData.m_pLaserPluginDescr.ConfigClass = "_";
            // The laser and sensor entries hold only the file names shown in their assembly boxes,
            // without a directory.
            pConfigSet.m_pData.m_pLaserPluginDescr.FileName = this.textBoxLaserAssembly.Text;
            pConfigSet.m_pData.m_pLaserPluginDescr.InstanceIndex = 0;
            pConfigSet.m_pData.m_pLaserPluginDescr.Number = (int)this.numericUpDownPUNumber.Value;
            // The laser and sensor roles are free text and are not checked against other sets.
            pConfigSet.m_pData.m_pLaserPluginDescr.Role = this.textBoxLaserRole.Text;
            pConfigSet.m_pData.m_pLaserPluginDescr.TypeName = this.comboBoxLaserType.SelectedItem.ToString();

            pConfigSet.m_pData.m_pPowerSensorPluginDescr.ConfigAssembly = "_";
            pConfigSet.m_pData.m_pPowerSensorPluginDescr.ConfigClass = "_";
            pConfigSet.m_pData.m_pPowerSensorPluginDescr.FileName = this.textBoxPSAssembly.Text;
            pConfigSet.m_pData.m_pPowerSensorPluginDescr.InstanceIndex = 0;
            pConfigSet.m_pData.m_pPowerSensorPluginDescr.Number = (int)this.numericUpDownPUNumber.Value;
            pConfigSet.m_pData.m_pPowerSensorPluginDescr.Role = this.textBoxPSRole.Text;
            pConfigSet.m_pData.m_pPowerSensorPluginDescr.TypeName = this.comboBoxPSType.SelectedItem.ToString();
        } //UpdateConfigSetFromControls

        /// <summary>
        /// Copies a set into the controls with write-back suspended. The flag is restored at the
        /// end, so an exception part way through leaves write-back off.
        /// </summary>
        private void UpdateControlsFromConfigSet(ConfigSet pConfigSet)
        {
            this.m_bUpdateConfigSet = false;

            // The role goes into the box first. The change handlers fired by later lines look the
            // set up by this text, and the cleared flag keeps them from writing into it.
            this.textBoxBeamRole.Text = pConfigSet.m_pDescr.Role;
            this.textBoxBeamAssembly.Text = pConfigSet.m_pDescr.FileName;
            this.numericUpDownPUNumber.Value = (double)pConfigSet.m_pDescr.Number;
            // Combo boxes report changes through SelectionChangeCommitted, which is raised only by
            // user action. Setting SelectedItem here therefore does not write back into the set.
            this.comboBoxBeamType.SelectedItem = pConfigSet.m_pDescr.TypeName;

            // m_nBeamNumber is an int shown as double, so a stored 2 comes back as 2 in the
            // spinner.
            this.numUpDownBeamSplitterIndex.Value = (double)pConfigSet.m_pData.m_nBeamNumber;

            // Only the text box is cleared. m_strConfigFilePath keeps the folder used for the next
            // save.
            this.textBoxConfigPath.Text = "";

            this.textBoxSplitterName.Text = pConfigSet.m_pData.m_strSplitterName;

            this.textBoxLaserAssembly.Text = pConfigSet.m_pData.m_pLaserPluginDescr.FileName;
            this.textBoxLaserRole.Text = pConfigSet.m_pData.m_pLaserPluginDescr.Role;
            this.comboBoxLaserType.SelectedItem = pConfigSet.m_pData.m_pLaserPluginDescr.TypeName;

            this.textBoxPSAssembly.Text = pConfigSet.m_pData.m_pPowerSensorPluginDescr.FileName;
            this.textBoxPSRole.Text = pConfigSet.m_pData.m_pPowerSensorPluginDescr.Role;
            this.comboBoxPSType.SelectedItem = pConfigSet.m_pData.m_pPowerSensorPluginDescr.TypeName;

            // Write-back turns on again only after every control holds this set's values.
            this.m_bUpdateConfigSet = true;
        } //UpdateControlsFromConfigSet

        /// <summary>
        /// Adds a new set under the role typed in the beam role box. An empty role or one already
        /// in the map is refused.
        /// </summary>
        private void buttonAddEntry_Click(object sender, EventArgs e)
        {
            ConfigSet configSet = null;

            // Only null or empty is refused, so a role made of spaces is accepted.
            if (String.IsNullOrEmpty(this.textBoxBeamRole.Text) == true)
            {
                MessageBox.Show("Enter a beam role name to add a new config set!");
                return;
            }
            // The map uses the default string comparer, which is case-sensitive, so "Beam1" and
            // "beam1" can both be added.
            if (this.m_pConfigSetMap.ContainsKey(this.textBoxBeamRole.Text) == true)
            {
                MessageBox.Show("config set is already in the list!");
                return;
            }

            configSet = new ConfigSet();
            // UpdateConfigSetFromControls writes into both objects, so neither may be null when it
            // runs.
            configSet.m_pDescr = new PluginDescription();
            configSet.m_pData = new Laser.GALDELIOLaserPluginInitParam();

            // The item goes into the list before the set goes into the map. When the selection
            // handler runs, ContainsKey is false, so the empty new set is not pushed into the
            // controls. The controls keep what the user entered.
            this.listBoxEntry.Items.Add(this.textBoxBeamRole.Text);
            this.listBoxEntry.SelectedItem = this.textBoxBeamRole.Text;

            // Fills the new set from the controls as they stand, including the current combo box
            // selections.
            this.UpdateConfigSetFromControls(configSet);
            // The key is a copy of the text taken after UpdateConfigSetFromControls, so it equals
            // the Role stored in the set.
            this.m_pConfigSetMap.Add(String.Copy(this.textBoxBeamRole.Text), configSet);
        } //buttonAddEntry_Click

        /// <summary>
        /// Removes the set whose key matches the beam role box, not necessarily the highlighted
        /// list item.
        /// </summary>
        private void buttonRemoveEntry_Click(object sender, EventArgs e)
        {
            // If the role in the box has no set, nothing is removed and only the reselection below
            // runs.
            if (this.m_pConfigSetMap.ContainsKey(this.textBoxBeamRole.Text) == true)
            {
                this.m_pConfigSetMap.Remove(this.textBoxBeamRole.Text);

                // The list item is found by its text, which equals the key just removed.
                this.listBoxEntry.Items.Remove(this.textBoxBeamRole.Text);
            }
            // When the last set is removed, the controls keep the removed set's values.
            if (this.listBoxEntry.Items.Count > 0)
            {
                // Selecting the first remaining entry reloads the controls from that set.
                this.listBoxEntry.SelectedIndex = 0;
            }
        } //buttonRemoveEntry_Click

        /// <summary>
        /// A cleared list reports index -1, which is skipped. Entries absent from the map only
        /// change the role text.
        /// </summary>
        private void listBoxEntry_SelectedIndexChanged(object sender, EventArgs e)
        {
            String strEntry = null;

            if (this.listBoxEntry.SelectedIndex < 0)
            {
                return;
            }

            strEntry = this.listBoxEntry.SelectedItem.ToString();
            // The role text is set before the lookup, so once write-back is on again the change
            // handlers target the selected set.
            this.textBoxBeamRole.Text = strEntry;
            if (this.m_pConfigSetMap.ContainsKey(strEntry) == true)
            {
                this.UpdateControlsFromConfigSet(this.m_pConfigSetMap[strEntry]);
            }
        } //listBoxEntry_SelectedIndexChanged

        private void buttonBrowseConfigPath_Click(object sender, EventArgs e)
        {
            // The result is ignored. The folder changes only when the dialog returns OK, and
            // nothing is loaded.
            this.BrowseConfigPath();
        } //buttonBrowseConfigPath_Click

        private void buttonBrowseBeamAssembly_Click(object sender, EventArgs e)
        {
            FileInfo fi = null;

            if (this.openFileDialogAssembly.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            fi = new FileInfo(this.openFileDialogAssembly.FileName);

            // Only the file name is kept, so "C:\\bin\\x.dll" becomes "x.dll". The same applies to
            // the laser and power sensor assemblies.
            this.textBoxBeamAssembly.Text = fi.Name;
        } //buttonBrowseBeamAssembly_Click

        private void buttonBrowseLaserAssembly_Click(object sender, EventArgs e)
        {
            FileInfo fi = null;

            if (this.openFileDialogAssembly.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            fi = new FileInfo(this.openFileDialogAssembly.FileName);

            // This raises TextChanged, which stores the new file name in the current set if its
            // role is in the map.
            this.textBoxLaserAssembly.Text = fi.Name;
        } //buttonBrowseLaserAssembly_Click

        private void buttonBrowsePSAssembly_Click(object sender, EventArgs e)
        {
            FileInfo fi = null;

            if (this.openFileDialogAssembly.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            fi = new FileInfo(this.openFileDialogAssembly.FileName);

            // This raises TextChanged, which stores the new file name in the current set if its
            // role is in the map.
            this.textBoxPSAssembly.Text = fi.Name;
        } //buttonBrowsePSAssembly_Click

        private void textBoxBeamRole_TextChanged(object sender, EventArgs e)
        {
        } //textBoxBeamRole_TextChanged

        private void textBoxBeamRole_KeyPress(object sender, KeyPressEventArgs e)
        {
        } //textBoxBeamRole_KeyPress

        private void comboBoxBeamType_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // The change handlers share this guard: they find the set by the beam role text and
            // leave a role that is not yet added alone.
            if (this.m_pConfigSetMap.ContainsKey(this.textBoxBeamRole.Text) == true)
            {
                this.UpdateConfigSetFromControls(this.m_pConfigSetMap[this.textBoxBeamRole.Text]);
            }
        } //comboBoxBeamType_SelectionChangeCommitted

        private void numUpDownBeamSplitterIndex_ValueChanged(object sender, EventArgs e)
        {
            if (this.m_pConfigSetMap.ContainsKey(this.textBoxBeamRole.Text) == true)
            {
                this.UpdateConfigSetFromControls(this.m_pConfigSetMap[this.textBoxBeamRole.Text]);
            }
        } //numUpDownBeamSplitterIndex_ValueChanged

        private void numericUpDownPUNumber_ValueChanged(object sender, EventArgs e)
        {
            // Every description takes this number, so one change updates the beam, laser and power
            // sensor entries together.
            if (this.m_pConfigSetMap.ContainsKey(this.textBoxBeamRole.Text) == true)
            {
                this.UpdateConfigSetFromControls(this.m_pConfigSetMap[this.textBoxBeamRole.Text]);
            }
        } //numericUpDownPUNumber_ValueChanged

        private void textBoxSplitterName_TextChanged(object sender, EventArgs e)
        {
            if (this.m_pConfigSetMap.ContainsKey(this.textBoxBeamRole.Text) == true)
            {
                this.UpdateConfigSetFromControls(this.m_pConfigSetMap[this.textBoxBeamRole.Text]);
            }
        } //textBoxSplitterName_TextChanged

        private void textBoxLaserRole_TextChanged(object sender, EventArgs e)
        {
            if (this.m_pConfigSetMap.ContainsKey(this.textBoxBeamRole.Text) == true)
            {
                this.UpdateConfigSetFromControls(this.m_pConfigSetMap[this.textBoxBeamRole.Text]);
            }
        } //textBoxLaserRole_TextChanged

        private void textBoxLaserAssembly_TextChanged(object sender, EventArgs e)
        {
            if (this.m_pConfigSetMap.ContainsKey(this.textBoxBeamRole.Text) == true)
            {
                this.UpdateConfigSetFromControls(this.m_pConfigSetMap[this.textBoxBeamRole.Text]);
            }
        } //textBoxLaserAssembly_TextChanged

        private void comboBoxLaserType_SelectionChangeCommitted(object sender, EventArgs e)
        {
            int nRes;
            
            // String.Compare here is case-sensitive, so only the exact item text selects the
            // special assembly.
            nRes = String.Compare(this.comboBoxLaserType.SelectedItem.ToString(), "GALDELIO.Core.IPGYLPB1.IpgYlpB1Laser");
            if (nRes == 0)
            {
                // Changing the assembly text raises TextChanged, which stores the set. The
                // explicit call below still runs when the text was already the same and no event
                // fired.
                this.textBoxLaserAssembly.Text = "GALDELIO.exe";
            }
            else
            {
                // Choosing any other laser type therefore replaces an assembly picked with the
                // browse button.
                this.textBoxLaserAssembly.Text = "GALDELIOLaserIO.dll";
            }

            if (this.m_pConfigSetMap.ContainsKey(this.textBoxBeamRole.Text) == true)
            {
                this.UpdateConfigSetFromControls(this.m_pConfigSetMap[this.textBoxBeamRole.Text]);
            }
        } //comboBoxLaserType_SelectionChangeCommitted

        private void textBoxPSRole_TextChanged(object sender, EventArgs e)
        {
            if (this.m_pConfigSetMap.ContainsKey(this.textBoxBeamRole.Text) == true)
            {
                this.UpdateConfigSetFromControls(this.m_pConfigSetMap[this.textBoxBeamRole.Text]);
            }
        } //textBoxPSRole_TextChanged

        private void textBoxPSAssembly_TextChanged(object sender, EventArgs e)
        {
            if (this.m_pConfigSetMap.ContainsKey(this.textBoxBeamRole.Text) == true)
            {
                this.UpdateConfigSetFromControls(this.m_pConfigSetMap[this.textBoxBeamRole.Text]);
            }
        } //textBoxPSAssembly_TextChanged

        private void comboBoxPSType_SelectionChangeCommitted(object sender, EventArgs e)
        {
            int nRes;

            // Same pattern as the laser type: one sensor type has its own assembly, all others use
            // GALDELIOLaserIO.dll.
            nRes = String.Compare(this.comboBoxPSType.SelectedItem.ToString(), "GALDELIOPowerSensorFieldMaxII");
            if (nRes == 0)
            {
                this.textBoxPSAssembly.Text = "GALDELIOPowerSensorFieldMaxII.dll";
            }
            else
            {
                // Likewise, any other sensor type replaces an assembly picked with the browse
                // button.
                this.textBoxPSAssembly.Text = "GALDELIOLaserIO.dll";
            }

            if (this.m_pConfigSetMap.ContainsKey(this.textBoxBeamRole.Text) == true)
            {
                this.UpdateConfigSetFromControls(this.m_pConfigSetMap[this.textBoxBeamRole.Text]);
            }
        } //comboBoxPSType_SelectionChangeCommitted

        private void numUpDownInstanceIndex_ValueChanged(object sender, EventArgs e)
        {
        } //numUpDownInstanceIndex_ValueChanged

        /// <summary>
        /// DialogResult is Abort when no sets exist and OK otherwise. The save prompt appears only
        /// when both m_bLoaded and m_bSaved are false.
        /// </summary>
        private void FormLaserConfig_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Abort is the default, so a form closed with no sets reports Abort.
            this.DialogResult = DialogResult.Abort;

            if (this.m_pConfigSetMap.Count > 0)
            {
                this.DialogResult = DialogResult.OK;
                if ((this.m_bLoaded == false) &&
                    (this.m_bSaved == false))
                {
                    DialogResult res = MessageBox.Show("Save the config sets?", "Save", MessageBoxButtons.YesNo);
                    if (res == DialogResult.Yes)
                    {
                        // SaveConfig shows its own errors and returns, so the result stays OK even
                        // if a write failed.
                        this.SaveConfig();
                        this.DialogResult = DialogResult.OK;
                    }
                    else
                    {
                        // Declining the save turns the result into Abort even though sets exist.
                        this.DialogResult = DialogResult.Abort;
                    }
                }
            }
        }

        private void FormLaserConfig_CloserPressed(object sender, EventArgs e)
        {
            // The "as" cast yields null here because the arguments are not FormClosedEventArgs.
            // The handler never reads e.
            this.FormLaserConfig_FormClosed(sender, e as FormClosedEventArgs);
        } //FormLaserConfig_CloserPressed
        #endregion

        #endregion
    }
}
