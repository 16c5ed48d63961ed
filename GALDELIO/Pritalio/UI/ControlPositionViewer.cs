/*
 * A WinForms user control that shows X, Y and Z positions and an rpm value in bordered labels,
 * each beside a caption label whose text comes from a localization key. Each value setter stores
 * the number and then writes its formatted text through ThreadSafeAccess. The positions use the
 * format string in myFixedPoint, which FixedPoint sets; rpm uses the default format.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using GALDELIO.Core.Utility.UI;
using GALDELIO.Core.Utility.Maths;
using GALDELIO.Core.UI.Common.CoreResources.Controls;

namespace GALDELIO.Pritalio.UI
{
	public class ControlPositionViewer : UserControl
	{
		private IContainer components;

		private CProLabel myXPosLabel;
		private CProLabel myYPosLabel;
		private CProLabel myZPosLabel;
		private CProLabel myRpmLabel;

		private CProLabel myXTextLabel;
		private CProLabel myYTextLabel;
		private CProLabel myZTextLabel;
		private CProLabel myRpmTextLabel;

		
		/// <summary>
		/// Empty means default number formatting; otherwise "F" followed by the clamped decimal
		/// count.
		/// </summary>
		private string myFixedPoint;					// format string for the positions

		/// the displayed x-position
		private double    myXValue;
		/// the displayed y-position
		private double    myYValue;
		/// the displayed z-position
		private double    myZValue;
		/// the displayed rpm value
		private double    myRpmValue;
		

		protected override void Dispose(bool disposing)
		{
			// Only an explicit Dispose releases the container, not finalization.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Lays out the four value labels at x=35 on rows 10, 35, 60 and 100, with their captions
		/// to the left. Layout is suspended until all eight labels are added.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Compiler generated")]
		private void InitializeComponent()
		{
			this.myXPosLabel = new CProLabel();
			this.myYPosLabel = new CProLabel();
			this.myZPosLabel = new CProLabel();
			this.myRpmLabel  = new CProLabel();
			
			this.myXTextLabel = new CProLabel();
			this.myYTextLabel = new CProLabel();
			this.myZTextLabel = new CProLabel();
			this.myRpmTextLabel = new CProLabel();
			this.SuspendLayout();

			// 
			// Position
			// 
			this.myXPosLabel.BackColor = System.Drawing.Color.Transparent;
			this.myXPosLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.myXPosLabel.ForeColor = System.Drawing.Color.Black;
			this.myXPosLabel.Location = new System.Drawing.Point(35, 10);
			this.myXPosLabel.Name = "myXPosLabel";
			this.myXPosLabel.Size = new System.Drawing.Size(70, 23);
			this.myXPosLabel.TabIndex = 0;
			this.myXPosLabel.Text = "9999.99";
			this.myXPosLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.myXPosLabel.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			this.myXPosLabel.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Notion;
			this.myXPosLabel.LabelType = LabelType.PLAIN_TEXT;
			
			// 
			// Position
			// 
			this.myYPosLabel.BackColor = System.Drawing.Color.Transparent;
			this.myYPosLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.myYPosLabel.ForeColor = System.Drawing.Color.Black;
			this.myYPosLabel.Location = new System.Drawing.Point(35, 35);
			this.myYPosLabel.Name = "myYPosLabel";
			this.myYPosLabel.Size = new System.Drawing.Size(70, 23);
			this.myYPosLabel.TabIndex = 1;
			this.myYPosLabel.Text = "9999.99";
			this.myYPosLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.myYPosLabel.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			this.myYPosLabel.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Notion;
			this.myYPosLabel.LabelType = LabelType.PLAIN_TEXT;
			
			// 
			// Position
			// 
			this.myZPosLabel.BackColor = System.Drawing.Color.Transparent;
			this.myZPosLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.myZPosLabel.ForeColor = System.Drawing.Color.Black;
			this.myZPosLabel.Location = new System.Drawing.Point(35, 60);
			this.myZPosLabel.Name = "myZPosLabel";
			this.myZPosLabel.Size = new System.Drawing.Size(70, 23);
			this.myZPosLabel.TabIndex = 2;
			this.myZPosLabel.Text = "9999.99";
			this.myZPosLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.myZPosLabel.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			this.myZPosLabel.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Notion;
			this.myZPosLabel.LabelType = LabelType.PLAIN_TEXT;
			
			// 
			// Position
			// 
			this.myRpmLabel.BackColor = System.Drawing.Color.Transparent;
			this.myRpmLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.myRpmLabel.ForeColor = System.Drawing.Color.Black;
			this.myRpmLabel.Location = new System.Drawing.Point(35, 100);
			this.myRpmLabel.Name = "myRpmLabel";
			this.myRpmLabel.Size = new System.Drawing.Size(70, 23);
			this.myRpmLabel.TabIndex = 3;
			this.myRpmLabel.Text = "0.00";
			this.myRpmLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.myRpmLabel.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			this.myRpmLabel.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Notion;
			this.myRpmLabel.LabelType = LabelType.PLAIN_TEXT;

			// 
			// Text Position
			// 
			this.myXTextLabel.BackColor = System.Drawing.Color.Transparent;
			this.myXTextLabel.ForeColor = System.Drawing.Color.Black;
			this.myXTextLabel.Location = new System.Drawing.Point(15, 10);
			this.myXTextLabel.Name = "myXTextLabel";
			this.myXTextLabel.Size = new System.Drawing.Size(20, 23);
			this.myXTextLabel.TabIndex = 7;
			this.myXTextLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.myXTextLabel.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			this.myXTextLabel.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Notion;
			this.myXTextLabel.LabelType = LabelType.PLAIN_TEXT;
			this.myXTextLabel.LocKey = "Pritalio.UI.MainWindow_Standard_1B40FC";
			
			// 
			// TextPosition
			// 
			this.myYTextLabel.BackColor = System.Drawing.Color.Transparent;
			this.myYTextLabel.ForeColor = System.Drawing.Color.Black;
			this.myYTextLabel.Location = new System.Drawing.Point(15, 35);
			this.myYTextLabel.Name = "myYTextLabel";
			this.myYTextLabel.Size = new System.Drawing.Size(20, 23);
			this.myYTextLabel.TabIndex = 6;
			this.myYTextLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.myYTextLabel.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			this.myYTextLabel.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Notion;
			this.myYTextLabel.LabelType = LabelType.PLAIN_TEXT;
			this.myYTextLabel.LocKey = "Pritalio.UI.MainWindow_Standard_1B4146";
			
			// 
			// TextPosition
			// 
			this.myZTextLabel.BackColor = System.Drawing.Color.Transparent;
			this.myZTextLabel.ForeColor = System.Drawing.Color.Black;
			this.myZTextLabel.Location = new System.Drawing.Point(15, 60);
			this.myZTextLabel.Name = "myZTextLabel";
			this.myZTextLabel.Size = new System.Drawing.Size(20, 23);
			this.myZTextLabel.TabIndex = 5;
			this.myZTextLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.myZTextLabel.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			this.myZTextLabel.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Notion;
			this.myZTextLabel.LabelType = LabelType.PLAIN_TEXT;
			this.myZTextLabel.LocKey = "Pritalio.UI.MainWindow_Standard_1B4158";
			
			// 
			// RPMPosition
			// 
			this.myRpmTextLabel.BackColor = System.Drawing.Color.Transparent;
			this.myRpmTextLabel.ForeColor = System.Drawing.Color.Black;
			this.myRpmTextLabel.Location = new System.Drawing.Point(0, 100);
			this.myRpmTextLabel.Name = "myRpmTextLabel";
			this.myRpmTextLabel.Size = new System.Drawing.Size(35, 23);
			this.myRpmTextLabel.TabIndex = 4;
			this.myRpmTextLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.myRpmTextLabel.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			this.myRpmTextLabel.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Notion;
			this.myRpmTextLabel.LabelType = LabelType.PLAIN_TEXT;
			this.myRpmTextLabel.LocKey = "Pritalio.UI.MainWindow_Standard_29BA70";
			
			// 
			// PositionViewer
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Transparent;
			this.Controls.Add(this.myXTextLabel);
			this.Controls.Add(this.myYTextLabel);
			this.Controls.Add(this.myZTextLabel);
			this.Controls.Add(this.myRpmTextLabel);
			this.Controls.Add(this.myRpmLabel);
			this.Controls.Add(this.myZPosLabel);
			this.Controls.Add(this.myYPosLabel);
			this.Controls.Add(this.myXPosLabel);
			this.Name = "ControlPositionViewer";
			this.Size = new System.Drawing.Size(115, 130);
			this.ResumeLayout(false);

		}

		public ControlPositionViewer(): base()
		{
			// Must run first, since every setter writes to the labels created here.
			InitializeComponent();

			// An empty format makes ToString behave like the general "G" format.
			myFixedPoint        = "";

		}

		#region properties
		/// <summary>
		///  the displayed x-position
		/// </summary>
		public double XPosition
		{
			get
			{
				return myXValue;
			}
			set
			{
				myXValue = value;

				// Uses the current format, so changing FixedPoint later does not reformat text
				// already shown.
				ThreadSafeAccess.SetControlText(myXPosLabel, value.ToString(myFixedPoint));
			}
		}

		/// <summary>
		///  the displayed y-position
		/// </summary>
		public double YPosition
		{
			get
			{
				return myYValue;
			}
			set
			{
				myYValue = value;

				ThreadSafeAccess.SetControlText(myYPosLabel, value.ToString(myFixedPoint));
				
			}
		}

		/// <summary>
		///  the displayed z-position
		/// </summary>
		public double ZPosition
		{
			get
			{
				return myZValue;
			}
			set
			{
				myZValue = value;

				ThreadSafeAccess.SetControlText(myZPosLabel, value.ToString(myFixedPoint));
				
			}
		}

		/// <summary>
		///  the displayed rpm value
		/// </summary>
		public double RpmValue
		{
			get
			{
				return myRpmValue;
			}
			set
			{
				myRpmValue = value;
				
				// Ignores FixedPoint: 1500.5 shows as "1500.5".
				ThreadSafeAccess.SetControlText(myRpmLabel, value.ToString());
			}
		}

		/// <summary>
		/// back color of the x-position display
		/// </summary>
		public Color XBackColor
		{
			set
			{
				ThreadSafeAccess.SetBackColor(myXPosLabel, value);
			}
		}

		/// <summary>
		/// back color of the y-position display
		/// </summary>
		public Color YBackColor
		{
			set
			{
				ThreadSafeAccess.SetBackColor(myYPosLabel, value);
			}
		}

		/// <summary>
		/// back color of the z-position display
		/// </summary>
		public Color ZBackColor
		{
			set
			{
				ThreadSafeAccess.SetBackColor(myZPosLabel, value);
			}
		}

		/// <summary>
		/// back color of the rpm display
		/// </summary>
		public Color RpmBackColor
		{
			set
			{
				ThreadSafeAccess.SetBackColor(myRpmLabel, value);
			}
		}


		/// <summary>
		///  Anzahl der Nachkommastellen
		/// </summary>
		public int FixedPoint
		{
			get
			{
				// Reports an empty format as -1, matching what a negative set stores.
				if (myFixedPoint.Length == 0)
				{
					return -1;
				}

				// Reads back the single digit the setter put after the format letter, e.g. "F3" gives 3.
				// This holds only while the stored count stays one digit.
				return myFixedPoint[1] - '0';
			}
			set
			{
				if (value < 0)
				{
					myFixedPoint = "";
				}
                else
                {
                    // With value 2 this stores "F2", so 1.5 shows "1.50"; the getter's one-digit
                    // read depends on the 0 to 4 bounds.
                    myFixedPoint = "F"+MathEx.LimitedValue(value, 0, 4).ToString();
                }
			}
		}


		#endregion
	}
}
