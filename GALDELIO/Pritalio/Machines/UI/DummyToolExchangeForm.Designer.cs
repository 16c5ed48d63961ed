using System.Drawing;
using GALDELIO.Core.Utility.UI;
using System.Windows.Forms;


namespace GALDELIO.Pritalio.Machines.UI
{
	partial class DummyToolExchangeForm
	{
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
            this.labelCurrentTool = new System.Windows.Forms.Label();
            this.labelActions = new System.Windows.Forms.Label();
            this.comboBoxCurrentTooltype = new System.Windows.Forms.ComboBox();
            this.buttonChangeOffset = new System.Windows.Forms.Button();
            this.propertyGridParameters = new System.Windows.Forms.PropertyGrid();
            this.buttonUseChangedValues = new System.Windows.Forms.Button();
            this.labelAdjustValue = new System.Windows.Forms.Label();
            this.labelToolDefault = new System.Windows.Forms.Label();
            this.buttonRefresh = new System.Windows.Forms.Button();
            this.buttonCurrentToolId = new System.Windows.Forms.Button();
            this.buttonExchangeAndAdjustToValue = new System.Windows.Forms.Button();
            this.buttonAdjustToValue = new System.Windows.Forms.Button();
            this.numericUpDownCurrentToolId = new System.Windows.Forms.NumericUpDown();
            this.buttonLayDown = new System.Windows.Forms.Button();
            this.numericUpDownOffset = new System.Windows.Forms.NumericUpDown();
            this.buttonExchangeAndAdjust = new System.Windows.Forms.Button();
            this.numericUpDownAdjustValue = new System.Windows.Forms.NumericUpDown();
            this.labelToolHolderToPick = new System.Windows.Forms.Label();
            this.buttonMoveToLayDownPos = new System.Windows.Forms.Button();
            this.buttonMoveToDropPos = new System.Windows.Forms.Button();
            this.buttonExchangeTool = new System.Windows.Forms.Button();
            this.numericUpDownHolderForExchange = new System.Windows.Forms.NumericUpDown();
            this.buttonTowardsMagazine = new System.Windows.Forms.Button();
            this.buttonFromMagazine = new System.Windows.Forms.Button();
            this.buttonSetCurrentToolType = new System.Windows.Forms.Button();
            this.comboBoxToolTypeForExchange = new System.Windows.Forms.ComboBox();
            this.tableLayoutPanelMain.SuspendLayout();
            ( (System.ComponentModel.ISupportInitialize) ( this.numericUpDownCurrentToolId ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize) ( this.numericUpDownOffset ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize) ( this.numericUpDownAdjustValue ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize) ( this.numericUpDownHolderForExchange ) ).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanelMain
            // 
            this.tableLayoutPanelMain.ColumnCount = 8;
            this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 16.66667F));
            this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 16.66667F));
            this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 16.66667F));
            this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 16.66667F));
            this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 16.66667F));
            this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 16.66667F));
            this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 57F));
            this.tableLayoutPanelMain.Controls.Add(propertyGridParameters, 4, 1);
            this.tableLayoutPanelMain.Controls.Add(buttonFromMagazine, 4, 13);
            this.tableLayoutPanelMain.Controls.Add(this.labelCurrentTool, 1, 1);
            this.tableLayoutPanelMain.Controls.Add(this.labelActions, 1, 5);
            this.tableLayoutPanelMain.Controls.Add(this.labelToolHolderToPick, 1, 6);
            this.tableLayoutPanelMain.Controls.Add(this.comboBoxToolTypeForExchange, 2, 7);
            this.tableLayoutPanelMain.Controls.Add(this.labelToolDefault, 2, 6);
            this.tableLayoutPanelMain.Controls.Add(this.buttonRefresh, 3, 3);
            this.tableLayoutPanelMain.Controls.Add(this.comboBoxCurrentTooltype, 2, 2);
            this.tableLayoutPanelMain.Controls.Add(this.numericUpDownCurrentToolId, 2, 3);
            this.tableLayoutPanelMain.Controls.Add(buttonSetCurrentToolType, 1, 2);
            this.tableLayoutPanelMain.Controls.Add(this.buttonCurrentToolId, 1, 3);
            this.tableLayoutPanelMain.Controls.Add(this.labelAdjustValue, 2, 10);
            this.tableLayoutPanelMain.Controls.Add(this.buttonUseChangedValues, 6, 12);
            this.tableLayoutPanelMain.Controls.Add(this.numericUpDownAdjustValue, 2, 11);
            this.tableLayoutPanelMain.Controls.Add(this.buttonExchangeAndAdjustToValue, 1, 10);
            this.tableLayoutPanelMain.Controls.Add(this.buttonAdjustToValue, 1, 11);
            this.tableLayoutPanelMain.Controls.Add(this.buttonLayDown, 3, 8);
            this.tableLayoutPanelMain.Controls.Add(this.buttonChangeOffset, 1, 13);
            this.tableLayoutPanelMain.Controls.Add(this.numericUpDownOffset, 2, 13);
            this.tableLayoutPanelMain.Controls.Add(this.buttonExchangeAndAdjust, 2, 8);
            this.tableLayoutPanelMain.Controls.Add(this.buttonExchangeTool, 1, 8);
            this.tableLayoutPanelMain.Controls.Add(this.numericUpDownHolderForExchange, 1, 7);
            this.tableLayoutPanelMain.Controls.Add(this.buttonMoveToLayDownPos, 5, 12);
            this.tableLayoutPanelMain.Controls.Add(this.buttonMoveToDropPos, 5, 13);
            this.tableLayoutPanelMain.Controls.Add(this.buttonTowardsMagazine, 4, 12);
            this.tableLayoutPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelMain.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) ( 0 ) ));
            this.tableLayoutPanelMain.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanelMain.Name = "tableLayoutPanelMain";
            this.tableLayoutPanelMain.RowCount = 15;
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanelMain.Size = new System.Drawing.Size(722, 544);
            this.tableLayoutPanelMain.TabIndex = 0;
            // 
            // labelCurrentTool
            // 
            this.tableLayoutPanelMain.SetColumnSpan(this.labelCurrentTool, 3);
            this.labelCurrentTool.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) ( 0 ) ));
            this.labelCurrentTool.Location = new System.Drawing.Point(45, 19);
            this.labelCurrentTool.Name = "labelCurrentTool";
            this.labelCurrentTool.Size = new System.Drawing.Size(246, 26);
            this.labelCurrentTool.TabIndex = 0;
            this.labelCurrentTool.Text = "Current Tool";
            this.labelCurrentTool.Anchor = AnchorStyles.Bottom;
            this.labelCurrentTool.AutoSize = true;
            // 
            // labelActions
            // 
            this.tableLayoutPanelMain.SetColumnSpan(this.labelActions, 3);
            this.labelActions.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) ( 0 ) ));
            this.labelActions.Location = new System.Drawing.Point(126, 152);
            this.labelActions.Name = "labelActions";
            this.labelActions.Size = new System.Drawing.Size(84, 26);
            this.labelActions.TabIndex = 1;
            this.labelActions.Text = "Actions";
            this.labelActions.Anchor = AnchorStyles.Bottom;
            this.labelActions.AutoSize = true;
            // 
            // labelToolHolderToPick
            // 
            this.labelToolHolderToPick.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) ( 0 ) ));
            this.labelToolHolderToPick.Location = new System.Drawing.Point(11, 196);
            this.labelToolHolderToPick.Name = "labelToolHolderToPick";
            this.labelToolHolderToPick.Size = new System.Drawing.Size(97, 26);
            this.labelToolHolderToPick.TabIndex = 13;
            this.labelToolHolderToPick.Text = "Tool holder to pick:";
            this.labelToolHolderToPick.Anchor = AnchorStyles.Bottom;
            this.labelToolHolderToPick.AutoSize = true;
            this.labelToolHolderToPick.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // comboBoxToolTypeForExchange
            // 
            this.tableLayoutPanelMain.SetColumnSpan(this.comboBoxToolTypeForExchange, 2);
            this.comboBoxToolTypeForExchange.FormattingEnabled = true;
            this.comboBoxToolTypeForExchange.Location = new System.Drawing.Point(117, 233);
            this.comboBoxToolTypeForExchange.Name = "comboBoxToolTypeForExchange";
            this.comboBoxToolTypeForExchange.Size = new System.Drawing.Size(212, 21);
            this.comboBoxToolTypeForExchange.TabIndex = 12;
            this.comboBoxToolTypeForExchange.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) ( 0 ) ));
            this.comboBoxToolTypeForExchange.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            // 
            // labelToolDefault
            // 
            this.tableLayoutPanelMain.SetColumnSpan(this.labelToolDefault, 2);
            this.labelToolDefault.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) ( 0 ) ));
            this.labelToolDefault.Location = new System.Drawing.Point(167, 209);
            this.labelToolDefault.Name = "labelToolDefault";
            this.labelToolDefault.Size = new System.Drawing.Size(112, 13);
            this.labelToolDefault.TabIndex = 14;
            this.labelToolDefault.Text = "Default:";
            this.labelToolDefault.Anchor = AnchorStyles.Bottom;
            this.labelToolDefault.AutoSize = true;
            this.labelToolDefault.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // buttonRefresh
            // 
            this.buttonRefresh.Anchor = AnchorStyles.Left;
            this.buttonRefresh.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) ( 0 ) ));
            this.buttonRefresh.Location = new System.Drawing.Point(226, 92);
            this.buttonRefresh.Name = "buttonRefresh";
            this.buttonRefresh.Size = new System.Drawing.Size(101, 38);
            this.buttonRefresh.TabIndex = 11;
            this.buttonRefresh.Text = "Reset";
            this.buttonRefresh.UseVisualStyleBackColor = true;
            // 
            // buttonCurrentToolId
            // 
            this.buttonCurrentToolId.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) ( 0 ) ));
            this.buttonCurrentToolId.Location = new System.Drawing.Point(8, 92);
            this.buttonCurrentToolId.Name = "buttonCurrentToolId";
            this.buttonCurrentToolId.Size = new System.Drawing.Size(103, 38);
            this.buttonCurrentToolId.TabIndex = 5;
            this.buttonCurrentToolId.Text = "Set";
            this.buttonCurrentToolId.UseVisualStyleBackColor = true;
            this.buttonCurrentToolId.Anchor = ( (AnchorStyles) ( ( AnchorStyles.Left | AnchorStyles.Right ) ) );
            // 
            // buttonExchangeAndAdjustToValue
            // 
            this.buttonExchangeAndAdjustToValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) ( 0 ) ));
            this.buttonExchangeAndAdjustToValue.Location = new System.Drawing.Point(8, 357);
            this.buttonExchangeAndAdjustToValue.Name = "buttonExchangeAndAdjustToValue";
            this.buttonExchangeAndAdjustToValue.Size = new System.Drawing.Size(103, 38);
            this.buttonExchangeAndAdjustToValue.TabIndex = 15;
            this.buttonExchangeAndAdjustToValue.Text = "Set tool & adjust to value";
            this.buttonExchangeAndAdjustToValue.UseVisualStyleBackColor = true;
            this.buttonExchangeAndAdjustToValue.Anchor = ( (AnchorStyles) ( ( AnchorStyles.Left | AnchorStyles.Right ) ) );
            // 
            // buttonAdjustToValue
            // 
            this.buttonAdjustToValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) ( 0 ) ));
            this.buttonAdjustToValue.Location = new System.Drawing.Point(8, 403);
            this.buttonAdjustToValue.Name = "buttonAdjustToValue";
            this.buttonAdjustToValue.Size = new System.Drawing.Size(103, 34);
            this.buttonAdjustToValue.TabIndex = 18;
            this.buttonAdjustToValue.Text = "Adjust to value";
            this.buttonAdjustToValue.UseVisualStyleBackColor = true;
            this.buttonAdjustToValue.Anchor = ( (AnchorStyles) ( ( AnchorStyles.Left | AnchorStyles.Right ) ) );
            // 
            // numericUpDownCurrentToolId
            // 
            this.numericUpDownCurrentToolId.Location = new System.Drawing.Point(117, 101);
            this.numericUpDownCurrentToolId.Maximum = new decimal(new int[] {
            15,
            0,
            0,
            0});
            this.numericUpDownCurrentToolId.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            -2147483648});
            this.numericUpDownCurrentToolId.Name = "numericUpDownCurrentToolId";
            this.numericUpDownCurrentToolId.Size = new System.Drawing.Size(103, 20);
            this.numericUpDownCurrentToolId.TabIndex = 6;
            this.numericUpDownCurrentToolId.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) ( 0 ) ));
            this.numericUpDownCurrentToolId.Anchor = ( (AnchorStyles) ( ( AnchorStyles.Left | AnchorStyles.Right ) ) );
            // 
            // propertyGridParameters
            // 
            this.tableLayoutPanelMain.SetColumnSpan(this.propertyGridParameters, 3);
            this.propertyGridParameters.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyGridParameters.Location = new System.Drawing.Point(335, 8);
            this.propertyGridParameters.Name = "propertyGridParameters";
            this.tableLayoutPanelMain.SetRowSpan(this.propertyGridParameters, 11);
            this.propertyGridParameters.Size = new System.Drawing.Size(321, 431);
            this.propertyGridParameters.TabIndex = 2;
            this.propertyGridParameters.HelpVisible = false;
            this.propertyGridParameters.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) ( 0 ) ));
            // 
            // buttonUseChangedValues
            // 
            this.buttonUseChangedValues.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) ( 0 ) ));
            this.buttonUseChangedValues.Location = new System.Drawing.Point(553, 445);
            this.buttonUseChangedValues.Name = "buttonUseChangedValues";
            this.buttonUseChangedValues.Size = new System.Drawing.Size(103, 38);
            this.buttonUseChangedValues.TabIndex = 23;
            this.buttonUseChangedValues.Text = "Use changed values";
            this.buttonUseChangedValues.UseVisualStyleBackColor = true;
            this.buttonUseChangedValues.Dock = DockStyle.Fill;
            // 
            // labelAdjustValue
            // 
            this.tableLayoutPanelMain.SetColumnSpan(this.labelAdjustValue, 2);
            this.labelAdjustValue.Location = new System.Drawing.Point(178, 385);
            this.labelAdjustValue.Name = "labelAdjustValue";
            this.labelAdjustValue.Size = new System.Drawing.Size(89, 13);
            this.labelAdjustValue.TabIndex = 16;
            this.labelAdjustValue.Text = "Value:";
            this.labelAdjustValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) ( 0 ) ));
            this.labelAdjustValue.Anchor = AnchorStyles.Bottom;
            this.labelAdjustValue.AutoSize = true;
            // 
            // numericUpDownAdjustValue
            // 
            this.tableLayoutPanelMain.SetColumnSpan(this.numericUpDownAdjustValue, 2);
            this.numericUpDownAdjustValue.DecimalPlaces = 3;
            this.numericUpDownAdjustValue.Location = new System.Drawing.Point(117, 410);
            this.numericUpDownAdjustValue.Maximum = new decimal(new int[] {
            330,
            0,
            0,
            0});
            this.numericUpDownAdjustValue.Increment = new decimal(new int[] {
            5,
            0,
            0,
            131072});
            this.numericUpDownAdjustValue.Name = "numericUpDownAdjustValue";
            this.numericUpDownAdjustValue.Size = new System.Drawing.Size(212, 20);
            this.numericUpDownAdjustValue.TabIndex = 17;
            this.numericUpDownAdjustValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) ( 0 ) ));
            this.numericUpDownAdjustValue.Anchor = ( (AnchorStyles) ( ( AnchorStyles.Left | AnchorStyles.Right ) ) );
            // 
            // buttonMoveToLayDownPos
            // 
            this.buttonMoveToLayDownPos.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) ( 0 ) ));
            this.buttonMoveToLayDownPos.Location = new System.Drawing.Point(444, 445);
            this.buttonMoveToLayDownPos.Name = "buttonMoveToLayDownPos";
            this.buttonMoveToLayDownPos.Size = new System.Drawing.Size(103, 38);
            this.buttonMoveToLayDownPos.TabIndex = 19;
            this.buttonMoveToLayDownPos.Text = "Move to laydown position";
            this.buttonMoveToLayDownPos.UseVisualStyleBackColor = true;
            this.buttonMoveToLayDownPos.Anchor = ( (AnchorStyles) ( ( AnchorStyles.Left | AnchorStyles.Right ) ) );
            // 
            // buttonMoveToDropPos
            // 
            this.buttonMoveToDropPos.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) ( 0 ) ));
            this.buttonMoveToDropPos.Location = new System.Drawing.Point(444, 489);
            this.buttonMoveToDropPos.Name = "buttonMoveToDropPos";
            this.buttonMoveToDropPos.Size = new System.Drawing.Size(103, 38);
            this.buttonMoveToDropPos.TabIndex = 20;
            this.buttonMoveToDropPos.Text = "Move to drop position";
            this.buttonMoveToDropPos.UseVisualStyleBackColor = true;
            this.buttonMoveToDropPos.Dock = DockStyle.Fill;
            // 
            // buttonExchangeTool
            // 
            this.buttonExchangeTool.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) ( 0 ) ));
            this.buttonExchangeTool.Location = new System.Drawing.Point(8, 278);
            this.buttonExchangeTool.Name = "buttonExchangeTool";
            this.tableLayoutPanelMain.SetRowSpan(this.buttonExchangeTool, 2);
            this.buttonExchangeTool.Size = new System.Drawing.Size(103, 64);
            this.buttonExchangeTool.TabIndex = 8;
            this.buttonExchangeTool.Text = "Exchange tool";
            this.buttonExchangeTool.UseVisualStyleBackColor = true;
            this.buttonExchangeTool.Anchor = ( (AnchorStyles) ( ( AnchorStyles.Left | AnchorStyles.Right ) ) );
            // 
            // numericUpDownHolderForExchange
            // 
            this.numericUpDownHolderForExchange.Location = new System.Drawing.Point(8, 234);
            this.numericUpDownHolderForExchange.Name = "numericUpDownHolderForExchange";
            this.numericUpDownHolderForExchange.Size = new System.Drawing.Size(103, 20);
            this.numericUpDownHolderForExchange.TabIndex = 10;
            this.numericUpDownHolderForExchange.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) ( 0 ) ));
            this.numericUpDownHolderForExchange.Anchor = ( (AnchorStyles) ( ( AnchorStyles.Left | AnchorStyles.Right ) ) );
            // 
            // buttonTowardsMagazine
            // 
            this.buttonTowardsMagazine.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) ( 0 ) ));
            this.buttonTowardsMagazine.Location = new System.Drawing.Point(335, 445);
            this.buttonTowardsMagazine.Name = "buttonTowardsMagazine";
            this.buttonTowardsMagazine.Size = new System.Drawing.Size(103, 38);
            this.buttonTowardsMagazine.TabIndex = 21;
            this.buttonTowardsMagazine.Text = "Towards magazine";
            this.buttonTowardsMagazine.UseVisualStyleBackColor = true;
            this.buttonTowardsMagazine.Dock = DockStyle.Fill;
            // 
            // buttonFromMagazine
            // 
            this.buttonFromMagazine.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) ( 0 ) ));
            this.buttonFromMagazine.Location = new System.Drawing.Point(335, 489);
            this.buttonFromMagazine.Name = "buttonFromMagazine";
            this.buttonFromMagazine.Size = new System.Drawing.Size(103, 38);
            this.buttonFromMagazine.TabIndex = 22;
            this.buttonFromMagazine.Text = "From magazine";
            this.buttonFromMagazine.UseVisualStyleBackColor = true;
            this.buttonFromMagazine.Dock = DockStyle.Fill;
            // 
            // buttonSetCurrentToolType
            // 
            this.buttonSetCurrentToolType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) ( 0 ) ));
            this.buttonSetCurrentToolType.Location = new System.Drawing.Point(8, 48);
            this.buttonSetCurrentToolType.Name = "buttonSetCurrentToolType";
            this.buttonSetCurrentToolType.Size = new System.Drawing.Size(103, 38);
            this.buttonSetCurrentToolType.TabIndex = 3;
            this.buttonSetCurrentToolType.Text = "Set";
            this.buttonSetCurrentToolType.UseVisualStyleBackColor = true;
            this.buttonSetCurrentToolType.Anchor = ( (AnchorStyles) ( ( AnchorStyles.Left | AnchorStyles.Right ) ) );
            // 
            // comboBoxCurrentTooltype
            // 
            this.tableLayoutPanelMain.SetColumnSpan(this.comboBoxCurrentTooltype, 2);
            this.comboBoxCurrentTooltype.FormattingEnabled = true;
            this.comboBoxCurrentTooltype.Location = new System.Drawing.Point(117, 56);
            this.comboBoxCurrentTooltype.Name = "comboBoxCurrentTooltype";
            this.comboBoxCurrentTooltype.Size = new System.Drawing.Size(212, 21);
            this.comboBoxCurrentTooltype.TabIndex = 4;
            this.comboBoxCurrentTooltype.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) ( 0 ) ));
            this.comboBoxCurrentTooltype.Anchor = ( (AnchorStyles) ( ( AnchorStyles.Left | AnchorStyles.Right ) ) );
            // 
            // buttonChangeOffset
            // 
            this.buttonChangeOffset.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) ( 0 ) ));
            this.buttonChangeOffset.Location = new System.Drawing.Point(8, 489);
            this.buttonChangeOffset.Name = "buttonChangeOffset";
            this.buttonChangeOffset.Size = new System.Drawing.Size(103, 38);
            this.buttonChangeOffset.TabIndex = 24;
            this.buttonChangeOffset.Text = "Change Offset";
            this.buttonChangeOffset.UseVisualStyleBackColor = true;
            this.buttonChangeOffset.Anchor = ( (AnchorStyles) ( ( AnchorStyles.Left | AnchorStyles.Right ) ) );
            // 
            // numericUpDownOffset
            // 
            this.tableLayoutPanelMain.SetColumnSpan(this.numericUpDownOffset, 2);
            this.numericUpDownOffset.Location = new System.Drawing.Point(117, 498);
            this.numericUpDownOffset.Maximum = new decimal(new int[] {
            9999999,
            0,
            0,
            0});
            this.numericUpDownOffset.Minimum = new decimal(new int[] {
            99999999,
            0,
            0,
            -2147483648});
            this.numericUpDownOffset.Name = "numericUpDownOffset";
            this.numericUpDownOffset.Size = new System.Drawing.Size(212, 20);
            this.numericUpDownOffset.TabIndex = 25;
            this.numericUpDownOffset.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) ( 0 ) ));
            this.numericUpDownOffset.Anchor = ( (AnchorStyles) ( ( AnchorStyles.Left | AnchorStyles.Right ) ) );
            this.numericUpDownOffset.DecimalPlaces = 3;
            // 
            // buttonExchangeAndAdjust
            // 
            this.buttonExchangeAndAdjust.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) ( 0 ) ));
            this.buttonExchangeAndAdjust.Location = new System.Drawing.Point(117, 278);
            this.buttonExchangeAndAdjust.Name = "buttonExchangeAndAdjust";
            this.tableLayoutPanelMain.SetRowSpan(this.buttonExchangeAndAdjust, 2);
            this.buttonExchangeAndAdjust.Size = new System.Drawing.Size(103, 64);
            this.buttonExchangeAndAdjust.TabIndex = 9;
            this.buttonExchangeAndAdjust.Text = "Exchange & adjust to default";
            this.buttonExchangeAndAdjust.UseVisualStyleBackColor = true;
            this.buttonExchangeAndAdjust.Anchor = ( (AnchorStyles) ( ( AnchorStyles.Left | AnchorStyles.Right ) ) );
            // 
            // buttonLayDown
            // 
            this.buttonLayDown.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) ( 0 ) ));
            this.buttonLayDown.Location = new System.Drawing.Point(226, 278);
            this.buttonLayDown.Name = "buttonLayDown";
            this.tableLayoutPanelMain.SetRowSpan(this.buttonLayDown, 2);
            this.buttonLayDown.Size = new System.Drawing.Size(101, 64);
            this.buttonLayDown.TabIndex = 7;
            this.buttonLayDown.Text = "Lay down && remove tool";
            this.buttonLayDown.UseVisualStyleBackColor = true;
            this.buttonLayDown.Anchor = AnchorStyles.Left;
            // 
            // DummyToolExchangeView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(722, 544);
            this.Controls.Add(tableLayoutPanelMain);
            this.Name = "DummyToolExchangeView";
            Text = "DummyToolExchangeView";
            this.tableLayoutPanelMain.ResumeLayout(false);
            this.tableLayoutPanelMain.PerformLayout();
            ( (System.ComponentModel.ISupportInitialize) ( this.numericUpDownCurrentToolId ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize) ( this.numericUpDownOffset ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize) ( this.numericUpDownAdjustValue ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize) ( this.numericUpDownHolderForExchange ) ).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private TableLayoutPanel tableLayoutPanelMain;
        private System.Windows.Forms.Label labelCurrentTool;
        private System.Windows.Forms.Label labelActions;
        private System.Windows.Forms.PropertyGrid propertyGridParameters;
        private System.Windows.Forms.Button buttonSetCurrentToolType;
        private System.Windows.Forms.ComboBox comboBoxCurrentTooltype;
        private System.Windows.Forms.Button buttonCurrentToolId;
        private System.Windows.Forms.NumericUpDown numericUpDownCurrentToolId;
        private System.Windows.Forms.Button buttonLayDown;
        private System.Windows.Forms.Button buttonExchangeAndAdjust;
        private System.Windows.Forms.Button buttonExchangeTool;
        private System.Windows.Forms.NumericUpDown numericUpDownHolderForExchange;
        private System.Windows.Forms.Button buttonRefresh;
        private System.Windows.Forms.ComboBox comboBoxToolTypeForExchange;
        private System.Windows.Forms.Label labelToolHolderToPick;
        private System.Windows.Forms.Label labelToolDefault;
        private System.Windows.Forms.Button buttonExchangeAndAdjustToValue;
        private System.Windows.Forms.Label labelAdjustValue;
        private System.Windows.Forms.NumericUpDown numericUpDownAdjustValue;
        private System.Windows.Forms.Button buttonAdjustToValue;
        private System.Windows.Forms.Button buttonMoveToLayDownPos;
        private System.Windows.Forms.Button buttonMoveToDropPos;
        private System.Windows.Forms.Button buttonTowardsMagazine;
        private System.Windows.Forms.Button buttonFromMagazine;
        private System.Windows.Forms.Button buttonUseChangedValues;
        private System.Windows.Forms.Button buttonChangeOffset;
        private System.Windows.Forms.NumericUpDown numericUpDownOffset;

	}
}
