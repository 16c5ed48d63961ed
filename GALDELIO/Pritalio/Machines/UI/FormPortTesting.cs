/*
 * A Windows Forms test panel for digital ports. It lays out eight rows, one per port offset 0 to
 * 7, and maps each small switch button to a DigitalPorts value counted from the start port given
 * to the constructor. Output buttons map to start+row and input buttons to start+row+10. Clicking
 * a button raises SwitchPortCalled with the mapped port: "_1" buttons ask for high and "_0"
 * buttons ask for low. The owner reports actual states back through SetPortState, which recolors
 * the matching buttons; the maps used by both directions exist only after the constructor
 * finishes.
 */
namespace GALDELIO.Pritalio.Machines.UI
{
   using System;
   using System.ComponentModel;
   using System.Collections.Generic;
   using System.Drawing;
   using System.Windows.Forms;
   using GALDELIO.Core.MotionIO.Enumerations;
   using GALDELIO.Core.Utility.UI;
   using System.Runtime.CompilerServices;

   public class FormPortTesting : Form
   {
      private IContainer components;
      private TableLayoutPanel tableLayoutPanelMain;
      private Label label1;
      private Label label2;
      private Button buttonPort1;
      private Button buttonPort2;
      private Button buttonPort3;
      private Button buttonPort4;
      private Button buttonPort5;
      private Button buttonPort6;
      private Button buttonPort7;
      private Button buttonPort0;
      private Button button_In_1_1;
      private Button button_In_1_0;
      private Button button_In_2_1;
      private Button button_In_2_0;
      private Button button_In_3_1;
      private Button button_In_3_0;
      private Button button_In_4_1;
      private Button button_In_4_0;
      private Button button_In_5_1;
      private Button button_In_5_0;
      private Button button_In_6_1;
      private Button button_In_6_0;
      private Button button_In_7_1;
      private Button button_In_7_0;
      private Button button_In_0_1;
      private Button button_In_0_0;
      private Button button_Out_1_1;
      private Button button_Out_1_0;
      private Button button_Out_2_1;
      private Button button_Out_2_0;
      private Button button_Out_3_1;
      private Button button_Out_3_0;
      private Button button_Out_4_1;
      private Button button_Out_4_0;
      private Button button_Out_5_1;
      private Button button_Out_5_0;
      private Button button_Out_6_1;
      private Button button_Out_6_0;
      private Button button_Out_7_1;
      private Button button_Out_7_0;
      private Button button_Out_0_1;
      private Button button_Out_0_0;
      [MethodImpl( MethodImplOptions.NoInlining )]
      protected override void Dispose( bool disposing )
      {
         // disposing is true only for an explicit Dispose call, so owned components are released
         // only then and never from a finalizer.
         if( disposing )
         {
            if( this.components != null )
#pragma warning disable S3966
               this.components.Dispose();
#pragma warning restore S3966
         }
         base.Dispose( disposing ); 
      }

      /// <summary>
      /// The grid has 9 columns (5, 40, 40, 5, remaining width, 5, 40, 40, 5 pixels): input pairs
      /// sit in columns 1 and 2, the disabled "Port n" label buttons in column 4, and output pairs
      /// in columns 6 and 7. Port n sits in row n+2 with its "_1" button on the left and its "_0"
      /// button on the right, below the Input/Output labels in row 1.
      /// </summary>
      [MethodImpl( MethodImplOptions.NoInlining )]
      private void InitializeComponent()
      {
         this.tableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
         this.label1 = new System.Windows.Forms.Label();
         this.label2 = new System.Windows.Forms.Label();
         this.buttonPort1 = new System.Windows.Forms.Button();
         this.buttonPort2 = new System.Windows.Forms.Button();
         this.buttonPort3 = new System.Windows.Forms.Button();
         this.buttonPort4 = new System.Windows.Forms.Button();
         this.buttonPort5 = new System.Windows.Forms.Button();
         this.buttonPort6 = new System.Windows.Forms.Button();
         this.buttonPort7 = new System.Windows.Forms.Button();
         this.buttonPort0 = new System.Windows.Forms.Button();
         this.button_In_1_1 = new System.Windows.Forms.Button();
         this.button_In_1_0 = new System.Windows.Forms.Button();
         this.button_In_2_1 = new System.Windows.Forms.Button();
         this.button_In_2_0 = new System.Windows.Forms.Button();
         this.button_In_3_1 = new System.Windows.Forms.Button();
         this.button_In_3_0 = new System.Windows.Forms.Button();
         this.button_In_4_1 = new System.Windows.Forms.Button();
         this.button_In_4_0 = new System.Windows.Forms.Button();
         this.button_In_5_1 = new System.Windows.Forms.Button();
         this.button_In_5_0 = new System.Windows.Forms.Button();
         this.button_In_6_1 = new System.Windows.Forms.Button();
         this.button_In_6_0 = new System.Windows.Forms.Button();
         this.button_In_7_1 = new System.Windows.Forms.Button();
         this.button_In_7_0 = new System.Windows.Forms.Button();
         this.button_In_0_1 = new System.Windows.Forms.Button();
         this.button_In_0_0 = new System.Windows.Forms.Button();
         this.button_Out_1_1 = new System.Windows.Forms.Button();
         this.button_Out_1_0 = new System.Windows.Forms.Button();
         this.button_Out_2_1 = new System.Windows.Forms.Button();
         this.button_Out_2_0 = new System.Windows.Forms.Button();
         this.button_Out_3_1 = new System.Windows.Forms.Button();
         this.button_Out_3_0 = new System.Windows.Forms.Button();
         this.button_Out_4_1 = new System.Windows.Forms.Button();
         this.button_Out_4_0 = new System.Windows.Forms.Button();
         this.button_Out_5_1 = new System.Windows.Forms.Button();
         this.button_Out_5_0 = new System.Windows.Forms.Button();
         this.button_Out_6_1 = new System.Windows.Forms.Button();
         this.button_Out_6_0 = new System.Windows.Forms.Button();
         this.button_Out_7_1 = new System.Windows.Forms.Button();
         this.button_Out_7_0 = new System.Windows.Forms.Button();
         this.button_Out_0_1 = new System.Windows.Forms.Button();
         this.button_Out_0_0 = new System.Windows.Forms.Button();
         this.tableLayoutPanelMain.SuspendLayout();
         this.SuspendLayout();
         // 
         // tableLayoutPanelMain
         // 
         this.tableLayoutPanelMain.ColumnCount = 9;
         this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
         this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
         this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
         this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
         this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
         this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
         this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
         this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
         this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
         this.tableLayoutPanelMain.Controls.Add(this.label1, 1, 1);
         this.tableLayoutPanelMain.Controls.Add(this.label2, 6, 1);
         this.tableLayoutPanelMain.Controls.Add(this.buttonPort1, 4, 3);
         this.tableLayoutPanelMain.Controls.Add(this.buttonPort2, 4, 4);
         this.tableLayoutPanelMain.Controls.Add(this.buttonPort3, 4, 5);
         this.tableLayoutPanelMain.Controls.Add(this.buttonPort4, 4, 6);
         this.tableLayoutPanelMain.Controls.Add(this.buttonPort5, 4, 7);
         this.tableLayoutPanelMain.Controls.Add(this.buttonPort6, 4, 8);
         this.tableLayoutPanelMain.Controls.Add(this.buttonPort7, 4, 9);
         this.tableLayoutPanelMain.Controls.Add(this.buttonPort0, 4, 2);
         this.tableLayoutPanelMain.Controls.Add(this.button_In_1_1, 1, 3);
         this.tableLayoutPanelMain.Controls.Add(this.button_In_1_0, 2, 3);
         this.tableLayoutPanelMain.Controls.Add(this.button_In_2_1, 1, 4);
         this.tableLayoutPanelMain.Controls.Add(this.button_In_2_0, 2, 4);
         this.tableLayoutPanelMain.Controls.Add(this.button_In_3_1, 1, 5);
         this.tableLayoutPanelMain.Controls.Add(this.button_In_3_0, 2, 5);
         this.tableLayoutPanelMain.Controls.Add(this.button_In_4_1, 1, 6);
         this.tableLayoutPanelMain.Controls.Add(this.button_In_4_0, 2, 6);
         this.tableLayoutPanelMain.Controls.Add(this.button_In_5_1, 1, 7);
         this.tableLayoutPanelMain.Controls.Add(this.button_In_5_0, 2, 7);
         this.tableLayoutPanelMain.Controls.Add(this.button_In_6_1, 1, 8);
         this.tableLayoutPanelMain.Controls.Add(this.button_In_6_0, 2, 8);
         this.tableLayoutPanelMain.Controls.Add(this.button_In_7_1, 1, 9);
         this.tableLayoutPanelMain.Controls.Add(this.button_In_7_0, 2, 9);
         this.tableLayoutPanelMain.Controls.Add(this.button_In_0_1, 1, 2);
         this.tableLayoutPanelMain.Controls.Add(this.button_In_0_0, 2, 2);
         this.tableLayoutPanelMain.Controls.Add(this.button_Out_1_1, 6, 3);
         this.tableLayoutPanelMain.Controls.Add(this.button_Out_1_0, 7, 3);
         this.tableLayoutPanelMain.Controls.Add(this.button_Out_2_1, 6, 4);
         this.tableLayoutPanelMain.Controls.Add(this.button_Out_2_0, 7, 4);
         this.tableLayoutPanelMain.Controls.Add(this.button_Out_3_1, 6, 5);
         this.tableLayoutPanelMain.Controls.Add(this.button_Out_3_0, 7, 5);
         this.tableLayoutPanelMain.Controls.Add(this.button_Out_4_1, 6, 6);
         this.tableLayoutPanelMain.Controls.Add(this.button_Out_4_0, 7, 6);
         this.tableLayoutPanelMain.Controls.Add(this.button_Out_5_1, 6, 7);
         this.tableLayoutPanelMain.Controls.Add(this.button_Out_5_0, 7, 7);
         this.tableLayoutPanelMain.Controls.Add(this.button_Out_6_1, 6, 8);
         this.tableLayoutPanelMain.Controls.Add(this.button_Out_6_0, 7, 8);
         this.tableLayoutPanelMain.Controls.Add(this.button_Out_7_1, 6, 9);
         this.tableLayoutPanelMain.Controls.Add(this.button_Out_7_0, 7, 9);
         this.tableLayoutPanelMain.Controls.Add(this.button_Out_0_1, 6, 2);
         this.tableLayoutPanelMain.Controls.Add(this.button_Out_0_0, 7, 2);
         this.tableLayoutPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
         this.tableLayoutPanelMain.Location = new System.Drawing.Point( 0, 0 );
         this.tableLayoutPanelMain.Name = "tableLayoutPanelMain";
         this.tableLayoutPanelMain.RowCount = 11;
         this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
         this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 11.11111F));
         this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 11.11111F));
         this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 11.11111F));
         this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 11.11111F));
         this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 11.11111F));
         this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 11.11111F));
         this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 11.11111F));
         this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 11.11111F));
         this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 11.11111F));
         this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
         this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
         this.tableLayoutPanelMain.Size = new System.Drawing.Size( 470, 466 );
         this.tableLayoutPanelMain.TabIndex = 0;
         // 
         // label1
         // 
         this.label1.AutoSize = true;
         this.tableLayoutPanelMain.SetColumnSpan(this.label1, 2);
         this.label1.Location = new System.Drawing.Point( 29, 42 );
         this.label1.Name = "label1";
         this.label1.Size = new System.Drawing.Size( 31, 13 );
         this.label1.TabIndex = 0;
         this.label1.Text = "Input";
         this.label1.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
         // 
         // label2
         // 
         this.label2.AutoSize = true;
         this.tableLayoutPanelMain.SetColumnSpan(this.label2, 2);
         this.label2.Location = new System.Drawing.Point( 405, 42 );
         this.label2.Name = "label2";
         this.label2.Size = new System.Drawing.Size( 39, 13 );
         this.label2.TabIndex = 1;
         this.label2.Text = "Output";
         this.label2.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
         // 
         // buttonPort1
         // 
         this.buttonPort1.Dock = System.Windows.Forms.DockStyle.Fill;
         this.buttonPort1.Enabled = false;
         this.buttonPort1.Location = new System.Drawing.Point( 93, 108 );
         this.buttonPort1.Name = "buttonPort1";
         this.buttonPort1.Size = new System.Drawing.Size( 284, 44 );
         this.buttonPort1.TabIndex = 2;
         this.buttonPort1.Text = "Port 1";
         this.buttonPort1.UseVisualStyleBackColor = true;
         // 
         // buttonPort2
         // 
         this.buttonPort2.Dock = System.Windows.Forms.DockStyle.Fill;
         this.buttonPort2.Enabled = false;
         this.buttonPort2.Location = new System.Drawing.Point( 93, 158 );
         this.buttonPort2.Name = "buttonPort2";
         this.buttonPort2.Size = new System.Drawing.Size( 284, 44 );
         this.buttonPort2.TabIndex = 3;
         this.buttonPort2.Text = "Port 2";
         this.buttonPort2.UseVisualStyleBackColor = true;
         // 
         // buttonPort3
         // 
         this.buttonPort3.Dock = System.Windows.Forms.DockStyle.Fill;
         this.buttonPort3.Enabled = false;
         this.buttonPort3.Location = new System.Drawing.Point( 93, 208 );
         this.buttonPort3.Name = "buttonPort3";
         this.buttonPort3.Size = new System.Drawing.Size( 284, 44 );
         this.buttonPort3.TabIndex = 4;
         this.buttonPort3.Text = "Port 3";
         this.buttonPort3.UseVisualStyleBackColor = true;
         // 
         // buttonPort4
         // 
         this.buttonPort4.Dock = System.Windows.Forms.DockStyle.Fill;
         this.buttonPort4.Enabled = false;
         this.buttonPort4.Location = new System.Drawing.Point( 93, 258 );
         this.buttonPort4.Name = "buttonPort4";
         this.buttonPort4.Size = new System.Drawing.Size( 284, 44 );
         this.buttonPort4.TabIndex = 5;
         this.buttonPort4.Text = "Port 4";
         this.buttonPort4.UseVisualStyleBackColor = true;
         // 
         // buttonPort5
         // 
         this.buttonPort5.Dock = System.Windows.Forms.DockStyle.Fill;
         this.buttonPort5.Enabled = false;
         this.buttonPort5.Location = new System.Drawing.Point( 93, 308 );
         this.buttonPort5.Name = "buttonPort5";
         this.buttonPort5.Size = new System.Drawing.Size( 284, 44 );
         this.buttonPort5.TabIndex = 6;
         this.buttonPort5.Text = "Port 5";
         this.buttonPort5.UseVisualStyleBackColor = true;
         // 
         // buttonPort6
         // 
         this.buttonPort6.Dock = System.Windows.Forms.DockStyle.Fill;
         this.buttonPort6.Enabled = false;
         this.buttonPort6.Location = new System.Drawing.Point( 93, 358 );
         this.buttonPort6.Name = "buttonPort6";
         this.buttonPort6.Size = new System.Drawing.Size( 284, 44 );
         this.buttonPort6.TabIndex = 7;
         this.buttonPort6.Text = "Port 6";
         this.buttonPort6.UseVisualStyleBackColor = true;
         // 
         // buttonPort7
         // 
         this.buttonPort7.Dock = System.Windows.Forms.DockStyle.Fill;
         this.buttonPort7.Enabled = false;
         this.buttonPort7.Location = new System.Drawing.Point( 93, 408 );
         this.buttonPort7.Name = "buttonPort7";
         this.buttonPort7.Size = new System.Drawing.Size( 284, 44 );
         this.buttonPort7.TabIndex = 8;
         this.buttonPort7.Text = "Port 7";
         this.buttonPort7.UseVisualStyleBackColor = true;
         // 
         // buttonPort0
         // 
         this.buttonPort0.Dock = System.Windows.Forms.DockStyle.Fill;
         this.buttonPort0.Enabled = false;
         this.buttonPort0.Location = new System.Drawing.Point( 93, 58 );
         this.buttonPort0.Name = "buttonPort0";
         this.buttonPort0.Size = new System.Drawing.Size( 284, 44 );
         this.buttonPort0.TabIndex = 9;
         this.buttonPort0.Text = "Port 0";
         this.buttonPort0.UseVisualStyleBackColor = true;
         // 
         // button_In_1_1
         // 
         this.button_In_1_1.Dock = System.Windows.Forms.DockStyle.Fill;
         this.button_In_1_1.Location = new System.Drawing.Point( 8, 108 );
         this.button_In_1_1.Name = "button_In_1_1";
         this.button_In_1_1.Size = new System.Drawing.Size( 34, 44 );
         this.button_In_1_1.TabIndex = 10;
         this.button_In_1_1.UseVisualStyleBackColor = true;
         // 
         // button_In_1_0
         // 
         this.button_In_1_0.Dock = System.Windows.Forms.DockStyle.Fill;
         this.button_In_1_0.Location = new System.Drawing.Point( 48, 108 );
         this.button_In_1_0.Name = "button_In_1_0";
         this.button_In_1_0.Size = new System.Drawing.Size( 34, 44 );
         this.button_In_1_0.TabIndex = 11;
         this.button_In_1_0.UseVisualStyleBackColor = true;
         // 
         // button_In_2_1
         // 
         this.button_In_2_1.Dock = System.Windows.Forms.DockStyle.Fill;
         this.button_In_2_1.Location = new System.Drawing.Point( 8, 158 );
         this.button_In_2_1.Name = "button_In_2_1";
         this.button_In_2_1.Size = new System.Drawing.Size( 34, 44 );
         this.button_In_2_1.TabIndex = 12;
         this.button_In_2_1.UseVisualStyleBackColor = true;
         // 
         // button_In_2_0
         // 
         this.button_In_2_0.Dock = System.Windows.Forms.DockStyle.Fill;
         this.button_In_2_0.Location = new System.Drawing.Point( 48, 158 );
         this.button_In_2_0.Name = "button_In_2_0";
         this.button_In_2_0.Size = new System.Drawing.Size( 34, 44 );
         this.button_In_2_0.TabIndex = 13;
         this.button_In_2_0.UseVisualStyleBackColor = true;
         // 
         // button_In_3_1
         // 
         this.button_In_3_1.Dock = System.Windows.Forms.DockStyle.Fill;
         this.button_In_3_1.Location = new System.Drawing.Point( 8, 208 );
         this.button_In_3_1.Name = "button_In_3_1";
         this.button_In_3_1.Size = new System.Drawing.Size( 34, 44 );
         this.button_In_3_1.TabIndex = 14;
         this.button_In_3_1.UseVisualStyleBackColor = true;
         // 
         // button_In_3_0
         // 
         this.button_In_3_0.Dock = System.Windows.Forms.DockStyle.Fill;
         this.button_In_3_0.Location = new System.Drawing.Point( 48, 208 );
         this.button_In_3_0.Name = "button_In_3_0";
         this.button_In_3_0.Size = new System.Drawing.Size( 34, 44 );
         this.button_In_3_0.TabIndex = 15;
         this.button_In_3_0.UseVisualStyleBackColor = true;
         // 
         // button_In_4_1
         // 
         this.button_In_4_1.Dock = System.Windows.Forms.DockStyle.Fill;
         this.button_In_4_1.Location = new System.Drawing.Point( 8, 258 );
         this.button_In_4_1.Name = "button_In_4_1";
         this.button_In_4_1.Size = new System.Drawing.Size( 34, 44 );
         this.button_In_4_1.TabIndex = 16;
         this.button_In_4_1.UseVisualStyleBackColor = true;
         // 
         // button_In_4_0
         // 
         this.button_In_4_0.Dock = System.Windows.Forms.DockStyle.Fill;
         this.button_In_4_0.Location = new System.Drawing.Point( 48, 258 );
         this.button_In_4_0.Name = "button_In_4_0";
         this.button_In_4_0.Size = new System.Drawing.Size( 34, 44 );
         this.button_In_4_0.TabIndex = 17;
         this.button_In_4_0.UseVisualStyleBackColor = true;
         // 
         // button_In_5_1
         // 
         this.button_In_5_1.Dock = System.Windows.Forms.DockStyle.Fill;
         this.button_In_5_1.Location = new System.Drawing.Point( 8, 308 );
         this.button_In_5_1.Name = "button_In_5_1";
         this.button_In_5_1.Size = new System.Drawing.Size( 34, 44 );
         this.button_In_5_1.TabIndex = 18;
         this.button_In_5_1.UseVisualStyleBackColor = true;
         // 
         // button_In_5_0
         // 
         this.button_In_5_0.Dock = System.Windows.Forms.DockStyle.Fill;
         this.button_In_5_0.Location = new System.Drawing.Point( 48, 308 );
         this.button_In_5_0.Name = "button_In_5_0";
         this.button_In_5_0.Size = new System.Drawing.Size( 34, 44 );
         this.button_In_5_0.TabIndex = 19;
         this.button_In_5_0.UseVisualStyleBackColor = true;
         // 
         // button_In_6_1
         // 
         this.button_In_6_1.Dock = System.Windows.Forms.DockStyle.Fill;
         this.button_In_6_1.Location = new System.Drawing.Point( 8, 358 );
         this.button_In_6_1.Name = "button_In_6_1";
         this.button_In_6_1.Size = new System.Drawing.Size( 34, 44 );
         this.button_In_6_1.TabIndex = 20;
         this.button_In_6_1.UseVisualStyleBackColor = true;
         // 
         // button_In_6_0
         // 
         this.button_In_6_0.Dock = System.Windows.Forms.DockStyle.Fill;
         this.button_In_6_0.Location = new System.Drawing.Point( 48, 358 );
         this.button_In_6_0.Name = "button_In_6_0";
         this.button_In_6_0.Size = new System.Drawing.Size( 34, 44 );
         this.button_In_6_0.TabIndex = 21;
         this.button_In_6_0.UseVisualStyleBackColor = true;
         // 
         // button_In_7_1
         // 
         this.button_In_7_1.Dock = System.Windows.Forms.DockStyle.Fill;
         this.button_In_7_1.Location = new System.Drawing.Point( 8, 408 );
         this.button_In_7_1.Name = "button_In_7_1";
         this.button_In_7_1.Size = new System.Drawing.Size( 34, 44 );
         this.button_In_7_1.TabIndex = 22;
         this.button_In_7_1.UseVisualStyleBackColor = true;
         // 
         // button_In_7_0
         // 
         this.button_In_7_0.Dock = System.Windows.Forms.DockStyle.Fill;
         this.button_In_7_0.Location = new System.Drawing.Point( 48, 408 );
         this.button_In_7_0.Name = "button_In_7_0";
         this.button_In_7_0.Size = new System.Drawing.Size( 34, 44 );
         this.button_In_7_0.TabIndex = 23;
         this.button_In_7_0.UseVisualStyleBackColor = true;
         // 
         // button_In_0_1
         // 
         this.button_In_0_1.Dock = System.Windows.Forms.DockStyle.Fill;
         this.button_In_0_1.Location = new System.Drawing.Point( 8, 58 );
         this.button_In_0_1.Name = "button_In_0_1";
         this.button_In_0_1.Size = new System.Drawing.Size( 34, 44 );
         this.button_In_0_1.TabIndex = 24;
         this.button_In_0_1.UseVisualStyleBackColor = true;
         // 
         // button_In_0_0
         // 
         this.button_In_0_0.Dock = System.Windows.Forms.DockStyle.Fill;
         this.button_In_0_0.Location = new System.Drawing.Point( 48, 58 );
         this.button_In_0_0.Name = "button_In_0_0";
         this.button_In_0_0.Size = new System.Drawing.Size( 34, 44 );
         this.button_In_0_0.TabIndex = 25;
         this.button_In_0_0.UseVisualStyleBackColor = true;
         // 
         // button_Out_1_1
         // 
         this.button_Out_1_1.Dock = System.Windows.Forms.DockStyle.Fill;
         this.button_Out_1_1.Location = new System.Drawing.Point( 388, 108 );
         this.button_Out_1_1.Name = "button_Out_1_1";
         this.button_Out_1_1.Size = new System.Drawing.Size( 34, 44 );
         this.button_Out_1_1.TabIndex = 26;
         this.button_Out_1_1.UseVisualStyleBackColor = true;
         // 
         // button_Out_1_0
         // 
         this.button_Out_1_0.Dock = System.Windows.Forms.DockStyle.Fill;
         this.button_Out_1_0.Location = new System.Drawing.Point( 428, 108 );
         this.button_Out_1_0.Name = "button_Out_1_0";
         this.button_Out_1_0.Size = new System.Drawing.Size( 34, 44 );
         this.button_Out_1_0.TabIndex = 27;
         this.button_Out_1_0.UseVisualStyleBackColor = true;
         // 
         // button_Out_2_1
         // 
         this.button_Out_2_1.Dock = System.Windows.Forms.DockStyle.Fill;
         this.button_Out_2_1.Location = new System.Drawing.Point( 388, 158 );
         this.button_Out_2_1.Name = "button_Out_2_1";
         this.button_Out_2_1.Size = new System.Drawing.Size( 34, 44 );
         this.button_Out_2_1.TabIndex = 28;
         this.button_Out_2_1.UseVisualStyleBackColor = true;
         // 
         // button_Out_2_0
         // 
         this.button_Out_2_0.Dock = System.Windows.Forms.DockStyle.Fill;
         this.button_Out_2_0.Location = new System.Drawing.Point( 428, 158 );
         this.button_Out_2_0.Name = "button_Out_2_0";
         this.button_Out_2_0.Size = new System.Drawing.Size( 34, 44 );
         this.button_Out_2_0.TabIndex = 29;
         this.button_Out_2_0.UseVisualStyleBackColor = true;
         // 
         // button_Out_3_1
         // 
         this.button_Out_3_1.Dock = System.Windows.Forms.DockStyle.Fill;
         this.button_Out_3_1.Location = new System.Drawing.Point( 388, 208 );
         this.button_Out_3_1.Name = "button_Out_3_1";
         this.button_Out_3_1.Size = new System.Drawing.Size( 34, 44 );
         this.button_Out_3_1.TabIndex = 30;
         this.button_Out_3_1.UseVisualStyleBackColor = true;
         // 
         // button_Out_3_0
         // 
         this.button_Out_3_0.Dock = System.Windows.Forms.DockStyle.Fill;
         this.button_Out_3_0.Location = new System.Drawing.Point( 428, 208 );
         this.button_Out_3_0.Name = "button_Out_3_0";
         this.button_Out_3_0.Size = new System.Drawing.Size( 34, 44 );
         this.button_Out_3_0.TabIndex = 31;
         this.button_Out_3_0.UseVisualStyleBackColor = true;
         // 
         // button_Out_4_1
         // 
         this.button_Out_4_1.Dock = System.Windows.Forms.DockStyle.Fill;
         this.button_Out_4_1.Location = new System.Drawing.Point( 388, 258 );
         this.button_Out_4_1.Name = "button_Out_4_1";
         this.button_Out_4_1.Size = new System.Drawing.Size( 34, 44 );
         this.button_Out_4_1.TabIndex = 32;
         this.button_Out_4_1.UseVisualStyleBackColor = true;
         // 
         // button_Out_4_0
         // 
         this.button_Out_4_0.Dock = System.Windows.Forms.DockStyle.Fill;
         this.button_Out_4_0.Location = new System.Drawing.Point( 428, 258 );
         this.button_Out_4_0.Name = "button_Out_4_0";
         this.button_Out_4_0.Size = new System.Drawing.Size( 34, 44 );
         this.button_Out_4_0.TabIndex = 33;
         this.button_Out_4_0.UseVisualStyleBackColor = true;
         // 
         // button_Out_5_1
         // 
         this.button_Out_5_1.Dock = System.Windows.Forms.DockStyle.Fill;
         this.button_Out_5_1.Location = new System.Drawing.Point( 388, 308 );
         this.button_Out_5_1.Name = "button_Out_5_1";
         this.button_Out_5_1.Size = new System.Drawing.Size( 34, 44 );
         this.button_Out_5_1.TabIndex = 34;
         this.button_Out_5_1.UseVisualStyleBackColor = true;
         // 
         // button_Out_5_0
         // 
         this.button_Out_5_0.Dock = System.Windows.Forms.DockStyle.Fill;
         this.button_Out_5_0.Location = new System.Drawing.Point( 428, 308 );
         this.button_Out_5_0.Name = "button_Out_5_0";
         this.button_Out_5_0.Size = new System.Drawing.Size( 34, 44 );
         this.button_Out_5_0.TabIndex = 35;
         this.button_Out_5_0.UseVisualStyleBackColor = true;
         // 
         // button_Out_6_1
         // 
         this.button_Out_6_1.Dock = System.Windows.Forms.DockStyle.Fill;
         this.button_Out_6_1.Location = new System.Drawing.Point( 388, 358 );
         this.button_Out_6_1.Name = "button_Out_6_1";
         this.button_Out_6_1.Size = new System.Drawing.Size( 34, 44 );
         this.button_Out_6_1.TabIndex = 36;
         this.button_Out_6_1.UseVisualStyleBackColor = true;
         // 
         // button_Out_6_0
         // 
         this.button_Out_6_0.Dock = System.Windows.Forms.DockStyle.Fill;
         this.button_Out_6_0.Location = new System.Drawing.Point( 428, 358 );
         this.button_Out_6_0.Name = "button_Out_6_0";
         this.button_Out_6_0.Size = new System.Drawing.Size( 34, 44 );
         this.button_Out_6_0.TabIndex = 37;
         this.button_Out_6_0.UseVisualStyleBackColor = true;
         // 
         // button_Out_7_1
         // 
         this.button_Out_7_1.Dock = System.Windows.Forms.DockStyle.Fill;
         this.button_Out_7_1.Location = new System.Drawing.Point( 388, 408 );
         this.button_Out_7_1.Name = "button_Out_7_1";
         this.button_Out_7_1.Size = new System.Drawing.Size( 34, 44 );
         this.button_Out_7_1.TabIndex = 38;
         this.button_Out_7_1.UseVisualStyleBackColor = true;
         // 
         // button_Out_7_0
         // 
         this.button_Out_7_0.Dock = System.Windows.Forms.DockStyle.Fill;
         this.button_Out_7_0.Location = new System.Drawing.Point( 428, 408 );
         this.button_Out_7_0.Name = "button_Out_7_0";
         this.button_Out_7_0.Size = new System.Drawing.Size( 34, 44 );
         this.button_Out_7_0.TabIndex = 39;
         this.button_Out_7_0.UseVisualStyleBackColor = true;
         // 
         // button_Out_0_1
         // 
         this.button_Out_0_1.Dock = System.Windows.Forms.DockStyle.Fill;
         this.button_Out_0_1.Location = new System.Drawing.Point( 388, 58 );
         this.button_Out_0_1.Name = "button_Out_0_1";
         this.button_Out_0_1.Size = new System.Drawing.Size( 34, 44 );
         this.button_Out_0_1.TabIndex = 40;
         this.button_Out_0_1.UseVisualStyleBackColor = true;
         // 
         // button_Out_0_0
         // 
         this.button_Out_0_0.Dock = System.Windows.Forms.DockStyle.Fill;
         this.button_Out_0_0.Location = new System.Drawing.Point( 428, 58 );
         this.button_Out_0_0.Name = "button_Out_0_0";
         this.button_Out_0_0.Size = new System.Drawing.Size( 34, 44 );
         this.button_Out_0_0.TabIndex = 41;
         this.button_Out_0_0.UseVisualStyleBackColor = true;
         // 
         // FormPortTesting
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.ClientSize = new System.Drawing.Size( 470, 466 );
         this.Controls.Add( this.tableLayoutPanelMain );
         this.Name = "FormPortTesting";
         this.tableLayoutPanelMain.ResumeLayout( false );
         this.tableLayoutPanelMain.PerformLayout();
         this.ResumeLayout( false );
      }

      /// <summary>
      /// Holds every "_1" button, both input and output, with the port it switches high; each
      /// button appears in exactly one of the two maps.
      /// </summary>
      private Dictionary<Button, MotionIOConstants.DigitalPorts> mySwitchHighPorts;
      /// <summary>
      /// Holds every "_0" button with the port it switches low; click handlers and SetPortState
      /// both look buttons up here.
      /// </summary>
      private Dictionary<Button, MotionIOConstants.DigitalPorts> mySwitchLowPorts;

      [MethodImpl( MethodImplOptions.NoInlining )]
      public FormPortTesting( MotionIOConstants.DigitalPorts theStartPort )
      {
         // Must run first, because the mapping step reads the button fields and Dictionary.Add
         // would throw on a null key.
         this.InitializeComponent();

         // Connect all buttons to their events according to the start input.
         this.connectButtonsToEvents( theStartPort );
      }

      [MethodImpl( MethodImplOptions.NoInlining )]
      private void connectButtonsToEvents( MotionIOConstants.DigitalPorts theStartPort )
      {
         // Both maps are created before the per-row calls, which add to them.
         this.mySwitchLowPorts = new Dictionary<Button, MotionIOConstants.DigitalPorts>();
         this.mySwitchHighPorts = new Dictionary<Button, MotionIOConstants.DigitalPorts>();

         // If theStartPort has value P, row 0 maps its output pair to P and its input pair to
         // P+10. Adding an int to an enum yields a DigitalPorts value that need not be a named
         // member.
         this.connectButtonsToEvents( 0, this.button_In_0_0, this.button_In_0_1, this.button_Out_0_0, this.button_Out_0_1, theStartPort );
         this.connectButtonsToEvents( 1, this.button_In_1_0, this.button_In_1_1, this.button_Out_1_0, this.button_Out_1_1, theStartPort );
         this.connectButtonsToEvents( 2, this.button_In_2_0, this.button_In_2_1, this.button_Out_2_0, this.button_Out_2_1, theStartPort );
         this.connectButtonsToEvents( 3, this.button_In_3_0, this.button_In_3_1, this.button_Out_3_0, this.button_Out_3_1, theStartPort );
         this.connectButtonsToEvents( 4, this.button_In_4_0, this.button_In_4_1, this.button_Out_4_0, this.button_Out_4_1, theStartPort );
         this.connectButtonsToEvents( 5, this.button_In_5_0, this.button_In_5_1, this.button_Out_5_0, this.button_Out_5_1, theStartPort );
         this.connectButtonsToEvents( 6, this.button_In_6_0, this.button_In_6_1, this.button_Out_6_0, this.button_Out_6_1, theStartPort );
         this.connectButtonsToEvents( 7, this.button_In_7_0, this.button_In_7_1, this.button_Out_7_0, this.button_Out_7_1, theStartPort );

         // Connect the events
         foreach( Button aButton in this.mySwitchLowPorts.Keys )
         {
            // Handlers are attached only after all eight rows are mapped, so each button gets
            // exactly one Click handler.
            aButton.Click += new EventHandler( this.SwitchLow_Click );
         }

         foreach( Button aButton in this.mySwitchHighPorts.Keys )
         {
            aButton.Click += new EventHandler( this.SwitchHigh_Click );
         }
      }

      [MethodImpl( MethodImplOptions.NoInlining )]
      private void SwitchLow_Click( object sender, EventArgs e )
      {
         // A handler attached to any control not in this map does nothing.
         if( sender is Button aButton && this.mySwitchLowPorts.ContainsKey( aButton ) )
         {
            // false tells listeners to switch the port low.
            this.fireSwitchPortCalled( this.mySwitchLowPorts[aButton], false );
         }
      }

      [MethodImpl( MethodImplOptions.NoInlining )]
      private void SwitchHigh_Click( object sender, EventArgs e )
      {
         if( sender is Button aButton && this.mySwitchHighPorts.ContainsKey( aButton ) )
         {
            // true tells listeners to switch the port high.
            this.fireSwitchPortCalled( this.mySwitchHighPorts[aButton], true );
         }
      }

      /// <summary>
      /// Changes the state of the button with theport.
      /// </summary>
      /// <param name="thePort"></param>
      /// <param name="theIsHigh"></param>
      [MethodImpl( MethodImplOptions.NoInlining )]
      public void SetPortState( MotionIOConstants.DigitalPorts thePort, bool theIsHigh )
      {
         // These defaults apply to a low state: the "_0" button turns LightGreen and the "_1"
         // button turns Gray. A high state swaps the colors, so the green button always shows the
         // current level.
         Color theBackgroundColorHigh = Color.Gray;
         Color theBackgroundColorLow = Color.LightGreen;

         if( theIsHigh )
         {
            theBackgroundColorHigh = Color.LightGreen;
            theBackgroundColorLow = Color.Gray;
         }

         // The scan must go through the whole map because it is keyed by button. Outputs and
         // inputs of a row differ by 10 while rows differ by at most 7, so each port matches at
         // most one low button and one high button.
         foreach( Button aButton in this.mySwitchLowPorts.Keys )
         {
            if( this.mySwitchLowPorts[aButton] == thePort )
            {
               // aButton is a per-iteration variable in a C# foreach, so each queued lambda
               // recolors its own button.
               ThreadSafeAccess.InvokeIfRequired( aButton, () => aButton.BackColor = theBackgroundColorLow );
            }
         }

         foreach( Button aButton in this.mySwitchHighPorts.Keys )
         {
            if( this.mySwitchHighPorts[aButton] == thePort )
            {
               ThreadSafeAccess.InvokeIfRequired( aButton, () => aButton.BackColor = theBackgroundColorHigh );
            }
         }
      }

      /// <summary>
      /// Creates connections between pushbuttons and port numbers to buttons and ports.
      /// </summary>
      [MethodImpl( MethodImplOptions.NoInlining )]
      private void connectButtonsToEvents( int thePortOffset, Button the_In_0, Button the_In_1, Button the_Out_0, Button the_Out_1, MotionIOConstants.DigitalPorts theStartPort )
      {
         // For example, with start P and offset 3, button_Out_3_0 maps to P+3 and button_In_3_0
         // maps to P+13. Passing the same button twice would throw ArgumentException.
         this.mySwitchLowPorts.Add( the_Out_0, theStartPort + thePortOffset );
         this.mySwitchLowPorts.Add( the_In_0, theStartPort + thePortOffset + 10 );

         this.mySwitchHighPorts.Add( the_Out_1, theStartPort + thePortOffset );
         this.mySwitchHighPorts.Add( the_In_1, theStartPort + thePortOffset + 10 );
      }

      /// <summary>
      /// Raised if a port switch button was clicked.
      /// </summary>
      public event EventHandler<SwitchPortEventArgs> SwitchPortCalled;

      /// <summary>
      /// Eventing to inform listeners that GPIO event occured.
      /// </summary>
      [MethodImpl( MethodImplOptions.NoInlining )]
      private void fireSwitchPortCalled( MotionIOConstants.DigitalPorts thePortNumber, bool theIsSwitchHigh )
      {
         // Fire event
         if( this.SwitchPortCalled != null )
         {
            // The form is the sender, and subscribers run synchronously on the thread that handled
            // the click.
            this.SwitchPortCalled( this, new SwitchPortEventArgs( thePortNumber, theIsSwitchHigh ) );
         }
      }

      /// <summary>Eventargs for new gpio events.</summary>
      public class SwitchPortEventArgs : GALDELIO.Core.IContracts.EventArgs.EventArgs
      {
         /// <summary>
         /// Both values come from the constructor. Because the setters are public, a handler can
         /// change the one instance that later subscribers receive.
         /// </summary>
         private MotionIOConstants.DigitalPorts m_PortNumber;
         private bool m_IsSwitchHigh;

         public MotionIOConstants.DigitalPorts PortNumber
         {
            [MethodImpl( MethodImplOptions.NoInlining )]
            get
            {
               return this.m_PortNumber;
            }
            [MethodImpl( MethodImplOptions.NoInlining )]
            set
            {
               this.m_PortNumber = value;
            }
         }

         public bool IsSwitchHigh
         {
            [MethodImpl( MethodImplOptions.NoInlining )]
            get
            {
               return this.m_IsSwitchHigh;
            }
            [MethodImpl( MethodImplOptions.NoInlining )]
            set
            {
               this.m_IsSwitchHigh = value;
            }
         }

         [MethodImpl( MethodImplOptions.NoInlining )]
         public SwitchPortEventArgs( MotionIOConstants.DigitalPorts thePortNumber, bool theIsSwitchHigh )
         {
            this.m_PortNumber = thePortNumber;
            this.m_IsSwitchHigh = theIsSwitchHigh;
         }
      }
   }
}
