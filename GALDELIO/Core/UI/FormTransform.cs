/*
 * Builds a dialog of nine tab pages, four for 2D (translate, rotate, mirror, scale) and five for
 * 3D (translate, rotate about an axis, rotate about a user axis, scale, invert).
 * InitializeComponent creates every control through the static helpers label, radio, number and
 * page, which take each localization key from the control name through locKey, and it lays out
 * each page with grid. Each input gets its change handler as it is created. The presets at the end
 * therefore fire those handlers, which is why myDontRaiseActionChanged is set before anything is
 * built.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using c = GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility.EventArgs;

using w = GALDELIO.Core.UI.Common.CoreResources.Controls;

namespace GALDELIO.Core.UI
{
	/// <summary>
	/// Dialog for various transformations
	/// </summary>
	public partial class FormTransform : OperationView
		{
		/// <summary>
		/// Called when a new action became the current one
		/// </summary>
		public event EventHandler<ActionEventArgs> CurrentActionChanged;

		/// <summary>
		/// Called to update the execute button of the userview
		/// </summary>
		public event EventHandler<ActionEventArgs> UpdateUserView3LayerTransButton;

		/// <summary>
		/// Released in Dispose, which checks it for null first, so the form can be disposed whether
		/// or not a container was ever assigned.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		/// <summary>
		/// Receives the nine pages in the order given to AddRange, first the four 2D pages and then
		/// the five 3D ones, and onTabChanged is attached to it; reordering AddRange changes the
		/// index each page has.
		/// </summary>
		private w.CProTabControl myTabCtrl;
		private w.CProTabPage my2DTabTranslate;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
		private w.CProNumericUpDown my2DTransRelY;
		private w.CProNumericUpDown my2DTransRelX;
		private w.CProLabel label18;
		private w.CProRadioButton myTransRelSimpleBtn;
		private w.CProLabel myTransRelStartYLbl;
		private w.CProNumericUpDown my2DTransRelYSt;
		private w.CProNumericUpDown my2DTransRelXSt;
		private w.CProNumericUpDown my2DTransRelYEnd;
		private w.CProNumericUpDown my2DTransRelXEnd;
		private w.CProNumericUpDown my2DTransAbsY;
		private w.CProLabel myTransRelEndXLbl;
		private w.CProRadioButton myTransAbsBtn;
		private w.CProNumericUpDown my2DTransAbsX;
		private w.CProLabel myTransRelEndYLbl;
		private w.CProRadioButton myTransRelBtn;
		private w.CProLabel myTransRelStartXLbl;
		private w.CProLabel label19;
		/// <summary>
		/// Each page starts with one of these nine selected-object labels; since the rest of that
		/// first row is null, grid spans the label across all columns of its page.
		/// </summary>
		private w.CProLabel my2DSelectedObjs1;
		private w.CProTabPage my2DTabRotate;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
		private w.CProNumericUpDown my2DRotateAngle;
		private w.CProLabel CProLabel1;
		private w.CProLabel my2DSelectedObjs2;
		private w.CProLabel CProLabel3;
		private w.CProNumericUpDown my2DRotateGivenPntY;
		private w.CProNumericUpDown my2DRotateGivenPntX;
		private w.CProRadioButton my2DRotatePointBtn;
		private w.CProRadioButton my2DRotateIndivCenterBtn;
		private w.CProRadioButton my2DRotateGroupCenterBtn;
		private w.CProLabel CProLabel4;
		private w.CProTabPage my2DTabMirror;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel5;
		private w.CProRadioButton myMirYBtn;
		private w.CProLabel myMirY1Lbl;
		private w.CProNumericUpDown my2DMirY1;
		private w.CProNumericUpDown my2DMirX1;
		private w.CProNumericUpDown my2DMirY2;
		private w.CProNumericUpDown my2DMirX2;
		private w.CProLabel my2DSelectedObjs3;
		private w.CProLabel myMirX2Lbl;
		private w.CProRadioButton myMirXBtn;
		private w.CProLabel myMirY2Lbl;
		private w.CProRadioButton myMirLineBtn;
		private w.CProLabel myMirX1Lbl;
		private w.CProTabPage my2DTabScale;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel6;
		private w.CProNumericUpDown myScaleInPercent;
		private w.CProLabel my2DSelectedObjs4;
		private w.CProRadioButton myScaleAsGroupBtn;
		private w.CProRadioButton myScaleIndividuallyBtn;
		private w.CProTabPage my3DTabTranslate;
		private System.Windows.Forms.TableLayoutPanel aMovePanel;
		private w.CProLabel my3DSelectedObjs1;
		private w.CProLabel aMoveXLbl;
		private w.CProNumericUpDown my3DTransX;
		private w.CProRadioButton myMoveToCoordsBtn;
		private w.CProRadioButton myMoveToCenterBtn;
		private w.CProLabel aMoveYLbl;
		private w.CProNumericUpDown my3DTransY;
		private w.CProLabel aMoveZLbl;
		private w.CProNumericUpDown my3DTransZ;
		private w.CProTabPage my3DTabRotateAuto;
		private System.Windows.Forms.TableLayoutPanel aRotatePanel;
		private w.CProRadioButton my3DRotateZBtn;
		private w.CProRadioButton my3DRotateYBtn;
		private w.CProRadioButton my3DRotateXBtn;
		private w.CProLabel aRotateStandardLbl;
		private w.CProNumericUpDown my3DRotateAutoAngle;
		private w.CProLabel aRotateAngleLbl;
		private w.CProLabel my3DSelectedObjs2;
		private w.CProRadioButton myRotateLocalZBtn;
		private w.CProRadioButton myRotateLocalYBtn;
		private w.CProLabel aAxesLbl;
		private w.CProRadioButton myRotateLocalXBtn;
		private w.CProTabPage my3DTabRotateUser;
		private System.Windows.Forms.TableLayoutPanel aRotateUserPanel;
		private w.CProNumericUpDown my3DRotateUserAngle;
		private w.CProLabel my3DSelectedObjs3;
		private w.CProLabel aRotateX1Lbl;
		private w.CProLabel aRotateY1Lbl;
		private w.CProLabel aRotateZ1Lbl;
		private w.CProNumericUpDown my3DRotateUserX1;
		private w.CProNumericUpDown my3DRotateUserY1;
		private w.CProNumericUpDown my3DRotateUserX2;
		private w.CProNumericUpDown my3DRotateUserZ1;
		private w.CProNumericUpDown my3DRotateUserY2;
		private w.CProNumericUpDown my3DRotateUserZ2;
		private w.CProLabel aRotateX2Lbl;
		private w.CProLabel aRotateY2Lbl;
		private w.CProLabel aRotateZ2Lbl;
		private w.CProLabel myFromPointLbl;
		private w.CProLabel myToPointLbl;
		private w.CProLabel aRotateAngle1Lbl;
		private w.CProLabel aRotateLbl;
		private w.CProTabPage my3DTabScale;
		private System.Windows.Forms.TableLayoutPanel aScalePanel;
		private w.CProNumericUpDown my3DScaleSym;
		private w.CProLabel my3DSelectedObjs4;
		private w.CProLabel aScaleXLbl;
		private w.CProNumericUpDown my3DNonSymmScaleX;
		private w.CProRadioButton myScaleNonSimBtn;
		private w.CProRadioButton myScaleSymBtn;
		private w.CProLabel aScaleYLbl;
		private w.CProNumericUpDown my3DNonSymmScaleY;
		private w.CProLabel aScaleZLbl;
		private w.CProNumericUpDown my3DNonSymmScaleZ;
		private w.CProTabPage my3DTabInvert;
		private System.Windows.Forms.TableLayoutPanel aInvertPanel;
		private w.CProLabel my3DSelectedObjs5;
		private w.CProLabel aInvertLbl;

		/// <summary>
		/// Standard dispose method the clean up any used resources
		/// </summary>
		/// <param name="disposing"></param>
		[System.Diagnostics.DebuggerNonUserCode()]
		protected override void Dispose(Boolean disposing)
		{
			// The container is released only when disposing is true; on the finalizer path only
			// the base class cleanup runs.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			// Runs on both paths, so the base class cleanup is never skipped.
			base.Dispose(disposing);
		}

		/// <summary>
		/// The display context handed to the scale input when the view is shown
		/// </summary>
		public object Context { get; set; }

		/// <summary>
		/// Creates the tabs of the dialog: each page holds its inputs in a table, row by row.
		/// </summary>
		private void InitializeComponent()
		{
			// No action is raised while the controls are built and preset.
			myDontRaiseActionChanged = true;
			SuspendLayout();
			tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel { Name = "tableLayoutPanel1", Dock = DockStyle.Fill, AutoSize = true, ColumnCount = 1, RowCount = 1 };
			myTabCtrl = new w.CProTabControl { Name = "myTabCtrl", Dock = DockStyle.Fill };

			my2DSelectedObjs1 = label("my2DSelectedObjs1"); my2DSelectedObjs2 = label("my2DSelectedObjs2");
			my2DSelectedObjs3 = label("my2DSelectedObjs3"); my2DSelectedObjs4 = label("my2DSelectedObjs4");
			my3DSelectedObjs1 = label("my3DSelectedObjs1"); my3DSelectedObjs2 = label("my3DSelectedObjs2");
			my3DSelectedObjs3 = label("my3DSelectedObjs3"); my3DSelectedObjs4 = label("my3DSelectedObjs4");
			my3DSelectedObjs5 = label("my3DSelectedObjs5");

			// 2D translation: absolute, simple relative and relative from a start to an end point
			myTransAbsBtn = radio("myTransAbsBtn", on2DTranslateModeChanged);
			myTransRelSimpleBtn = radio("myTransRelSimpleBtn", on2DTranslateModeChanged);
			myTransRelBtn = radio("myTransRelBtn", on2DTranslateModeChanged);
			my2DTransAbsX = number("my2DTransAbsX", on2DTranslatePointChanged); my2DTransAbsY = number("my2DTransAbsY", on2DTranslatePointChanged);
			my2DTransRelX = number("my2DTransRelX", on2DTranslatePointChanged); my2DTransRelY = number("my2DTransRelY", on2DTranslatePointChanged);
			my2DTransRelXSt = number("my2DTransRelXSt", on2DTranslatePointChanged); my2DTransRelYSt = number("my2DTransRelYSt", on2DTranslatePointChanged);
			my2DTransRelXEnd = number("my2DTransRelXEnd", on2DTranslatePointChanged); my2DTransRelYEnd = number("my2DTransRelYEnd", on2DTranslatePointChanged);
			label18 = label("label18"); label19 = label("label19");
			myTransRelStartXLbl = label("myTransRelStartXLbl"); myTransRelStartYLbl = label("myTransRelStartYLbl");
			myTransRelEndXLbl = label("myTransRelEndXLbl"); myTransRelEndYLbl = label("myTransRelEndYLbl");
			tableLayoutPanel2 = grid("tableLayoutPanel2", 5, my2DSelectedObjs1, null, null, null, null,
				myTransAbsBtn, label18, my2DTransAbsX, label19, my2DTransAbsY,
				myTransRelSimpleBtn, null, my2DTransRelX, null, my2DTransRelY,
				myTransRelBtn, myTransRelStartXLbl, my2DTransRelXSt, myTransRelStartYLbl, my2DTransRelYSt,
				null, myTransRelEndXLbl, my2DTransRelXEnd, myTransRelEndYLbl, my2DTransRelYEnd);
			my2DTabTranslate = page("my2DTabTranslate", tableLayoutPanel2);

			// 2D rotation about the group center, each object's center or a given point
			my2DRotateAngle = number("my2DRotateAngle", on2DRotateAngleChanged, -360, 360);
			my2DRotateGroupCenterBtn = radio("my2DRotateGroupCenterBtn", on2DRotateModeChanged);
			my2DRotateIndivCenterBtn = radio("my2DRotateIndivCenterBtn", on2DRotateModeChanged);
			my2DRotatePointBtn = radio("my2DRotatePointBtn", on2DRotateModeChanged);
			my2DRotateGivenPntX = number("my2DRotateGivenPntX", on2DRotatePointChanged); my2DRotateGivenPntY = number("my2DRotateGivenPntY", on2DRotatePointChanged);
			CProLabel1 = label("CProLabel1"); CProLabel3 = label("CProLabel3"); CProLabel4 = label("CProLabel4");
			tableLayoutPanel3 = grid("tableLayoutPanel3", 5, my2DSelectedObjs2, null, null, null, null,
				CProLabel1, null, my2DRotateAngle, null, null,
				my2DRotateGroupCenterBtn, null, null, null, null,
				my2DRotateIndivCenterBtn, null, null, null, null,
				my2DRotatePointBtn, CProLabel3, my2DRotateGivenPntX, CProLabel4, my2DRotateGivenPntY);
			my2DTabRotate = page("my2DTabRotate", tableLayoutPanel3);

			// 2D mirror about the x axis, the y axis or a line through two points
			myMirXBtn = radio("myMirXBtn", on2DMirrorModeChaged); myMirYBtn = radio("myMirYBtn", on2DMirrorModeChaged);
			myMirLineBtn = radio("myMirLineBtn", on2DMirrorModeChaged);
			my2DMirX1 = number("my2DMirX1", on2DMirrorPointChanged); my2DMirY1 = number("my2DMirY1", on2DMirrorPointChanged);
			my2DMirX2 = number("my2DMirX2", on2DMirrorPointChanged); my2DMirY2 = number("my2DMirY2", on2DMirrorPointChanged);
			myMirX1Lbl = label("myMirX1Lbl"); myMirY1Lbl = label("myMirY1Lbl"); myMirX2Lbl = label("myMirX2Lbl"); myMirY2Lbl = label("myMirY2Lbl");
			tableLayoutPanel5 = grid("tableLayoutPanel5", 5, my2DSelectedObjs3, null, null, null, null,
				myMirXBtn, null, null, null, null,
				myMirYBtn, null, null, null, null,
				myMirLineBtn, myMirX1Lbl, my2DMirX1, myMirY1Lbl, my2DMirY1,
				null, myMirX2Lbl, my2DMirX2, myMirY2Lbl, my2DMirY2);
			my2DTabMirror = page("my2DTabMirror", tableLayoutPanel5);

			// 2D scale in percent, as a group or each object on its own
			myScaleInPercent = number("myScaleInPercent", on2DScaleChanged, 1, 10000);
			myScaleInPercent.Value = 100;
			myScaleAsGroupBtn = radio("myScaleAsGroupBtn", null); myScaleIndividuallyBtn = radio("myScaleIndividuallyBtn", null);
			tableLayoutPanel6 = grid("tableLayoutPanel6", 1, my2DSelectedObjs4, myScaleInPercent, myScaleAsGroupBtn, myScaleIndividuallyBtn);
			my2DTabScale = page("my2DTabScale", tableLayoutPanel6);

			// 3D translation to the center of the processing volume or to given coordinates
			myMoveToCenterBtn = radio("myMoveToCenterBtn", onMoveToModeChanged); myMoveToCoordsBtn = radio("myMoveToCoordsBtn", onMoveToModeChanged);
			my3DTransX = number("my3DTransX", on3DTranslatePointChanged); my3DTransY = number("my3DTransY", on3DTranslatePointChanged);
			my3DTransZ = number("my3DTransZ", on3DTranslatePointChanged);
			aMoveXLbl = label("aMoveXLbl"); aMoveYLbl = label("aMoveYLbl"); aMoveZLbl = label("aMoveZLbl");
			aMovePanel = grid("aMovePanel", 2, my3DSelectedObjs1, null, myMoveToCenterBtn, null, myMoveToCoordsBtn, null,
				aMoveXLbl, my3DTransX, aMoveYLbl, my3DTransY, aMoveZLbl, my3DTransZ);
			my3DTabTranslate = page("my3DTabTranslate", aMovePanel);

			// 3D rotation about a global axis or a local (inertia) axis of the object
			my3DRotateAutoAngle = number("my3DRotateAutoAngle", null, -360, 360);
			my3DRotateXBtn = radio("my3DRotateXBtn", null); my3DRotateYBtn = radio("my3DRotateYBtn", null); my3DRotateZBtn = radio("my3DRotateZBtn", null);
			myRotateLocalXBtn = radio("myRotateLocalXBtn", null); myRotateLocalYBtn = radio("myRotateLocalYBtn", null); myRotateLocalZBtn = radio("myRotateLocalZBtn", null);
			aRotateAngleLbl = label("aRotateAngleLbl"); aRotateStandardLbl = label("aRotateStandardLbl"); aAxesLbl = label("aAxesLbl");
			aRotatePanel = grid("aRotatePanel", 3, my3DSelectedObjs2, null, null, aRotateAngleLbl, my3DRotateAutoAngle, null,
				aRotateStandardLbl, null, null, my3DRotateXBtn, my3DRotateYBtn, my3DRotateZBtn,
				aAxesLbl, null, null, myRotateLocalXBtn, myRotateLocalYBtn, myRotateLocalZBtn);
			my3DTabRotateAuto = page("my3DTabRotateAuto", aRotatePanel);

			// 3D rotation about the axis from a first to a second point
			my3DRotateUserAngle = number("my3DRotateUserAngle", onRotateUserAxisCoordsChanged, -360, 360);
			my3DRotateUserX1 = number("my3DRotateUserX1", null); my3DRotateUserY1 = number("my3DRotateUserY1", null); my3DRotateUserZ1 = number("my3DRotateUserZ1", null);
			my3DRotateUserX2 = number("my3DRotateUserX2", null); my3DRotateUserY2 = number("my3DRotateUserY2", null); my3DRotateUserZ2 = number("my3DRotateUserZ2", null);
			aRotateX1Lbl = label("aRotateX1Lbl"); aRotateY1Lbl = label("aRotateY1Lbl"); aRotateZ1Lbl = label("aRotateZ1Lbl");
			aRotateX2Lbl = label("aRotateX2Lbl"); aRotateY2Lbl = label("aRotateY2Lbl"); aRotateZ2Lbl = label("aRotateZ2Lbl");
			myFromPointLbl = label("myFromPointLbl"); myToPointLbl = label("myToPointLbl");
			aRotateAngle1Lbl = label("aRotateAngle1Lbl"); aRotateLbl = label("aRotateLbl");
			aRotateUserPanel = grid("aRotateUserPanel", 7, my3DSelectedObjs3, null, null, null, null, null, null,
				aRotateAngle1Lbl, my3DRotateUserAngle, null, null, null, null, null,
				aRotateLbl, null, null, null, null, null, null,
				myFromPointLbl, aRotateX1Lbl, my3DRotateUserX1, aRotateY1Lbl, my3DRotateUserY1, aRotateZ1Lbl, my3DRotateUserZ1,
				myToPointLbl, aRotateX2Lbl, my3DRotateUserX2, aRotateY2Lbl, my3DRotateUserY2, aRotateZ2Lbl, my3DRotateUserZ2);
			my3DTabRotateUser = page("my3DTabRotateUser", aRotateUserPanel);

			// 3D scale with one factor or one factor per axis
			myScaleSymBtn = radio("myScaleSymBtn", on3DScaleModeChanged); myScaleNonSimBtn = radio("myScaleNonSimBtn", on3DScaleModeChanged);
			my3DScaleSym = number("my3DScaleSym", on3DScaleValuesChanged, 0.001, 1000);
			my3DNonSymmScaleX = number("my3DNonSymmScaleX", on3DScaleValuesChanged, 0.001, 1000);
			my3DNonSymmScaleY = number("my3DNonSymmScaleY", on3DScaleValuesChanged, 0.001, 1000);
			my3DNonSymmScaleZ = number("my3DNonSymmScaleZ", on3DScaleValuesChanged, 0.001, 1000);
			aScaleXLbl = label("aScaleXLbl"); aScaleYLbl = label("aScaleYLbl"); aScaleZLbl = label("aScaleZLbl");
			aScalePanel = grid("aScalePanel", 2, my3DSelectedObjs4, null, myScaleSymBtn, my3DScaleSym, myScaleNonSimBtn, null,
				aScaleXLbl, my3DNonSymmScaleX, aScaleYLbl, my3DNonSymmScaleY, aScaleZLbl, my3DNonSymmScaleZ);
			my3DTabScale = page("my3DTabScale", aScalePanel);

			// 3D invert of the faces of bodies
			aInvertLbl = label("aInvertLbl");
			aInvertPanel = grid("aInvertPanel", 1, my3DSelectedObjs5, aInvertLbl);
			my3DTabInvert = page("my3DTabInvert", aInvertPanel);

			// The first option of each page is the preset one; the first of two pick points is
			// marked bold, so the first pick sets it.
			myTransRelSimpleBtn.Checked = true; my2DRotateGroupCenterBtn.Checked = true; myMirXBtn.Checked = true;
			myScaleAsGroupBtn.Checked = true; myMoveToCoordsBtn.Checked = true; my3DRotateZBtn.Checked = true; myScaleSymBtn.Checked = true;
			my3DScaleSym.Value = 1; my3DNonSymmScaleX.Value = 1; my3DNonSymmScaleY.Value = 1; my3DNonSymmScaleZ.Value = 1;
			setControlsFont(myTransRelStartXLbl, myTransRelEndXLbl, myTransRelEndYLbl);
			setControlsFont(myTransRelStartYLbl, myTransRelEndXLbl, myTransRelEndYLbl);
			setControlsFont(myMirX1Lbl, myMirX2Lbl, myMirY2Lbl);
			setControlsFont(myMirY1Lbl, myMirX2Lbl, myMirY2Lbl);

			myTabCtrl.TabPages.AddRange(new TabPage[] { my2DTabTranslate, my2DTabRotate, my2DTabMirror, my2DTabScale,
				my3DTabTranslate, my3DTabRotateAuto, my3DTabRotateUser, my3DTabScale, my3DTabInvert });
			myTabCtrl.SelectedIndexChanged += onTabChanged;
			tableLayoutPanel1.Controls.Add(myTabCtrl, 0, 0);
			myMainPanel.Controls.Add(tableLayoutPanel1);
			Name = "FormTransform";
			LocKey = "BaseDialogues_FormTransform.TITLE";
			ShowDialogButtons = "Apply,Close";
			ClientSize = new System.Drawing.Size(460, 300);
			ResumeLayout(false);
			PerformLayout();
		}

		/// <summary>
		/// The form title and every localized control share this prefix; for example, the tab page
		/// my2DTabRotate gets the key BaseDialogues_FormTransform.my2DTabRotate, so renaming a
		/// control also changes its key.
		/// </summary>
		private static string locKey(string theName)
		{
			return "BaseDialogues_FormTransform." + theName;
		}

		/// <summary>
		/// Labels size to their text and anchor to the left of their cell.
		/// </summary>
		private static w.CProLabel label(string theName)
		{
			return new w.CProLabel { Name = theName, LocKey = locKey(theName), IsLocalizable = true, AutoSize = true, Anchor = AnchorStyles.Left };
		}

		private static w.CProRadioButton radio(string theName, EventHandler theChanged)
		{
			var button = new w.CProRadioButton { Name = theName, LocKey = locKey(theName), IsLocalizable = true, AutoSize = true };
			// A null handler leaves the button unwired, as for the 2D scale group/individual
			// choice and the six 3D rotation axis buttons.
			if (theChanged != null) button.CheckedChanged += theChanged;
			return button;
		}

		/// <summary>
		/// A length input (or another range given) with three decimals
		/// </summary>
		private static w.CProNumericUpDown number(string theName, EventHandler theChanged, double theMin = -10000, double theMax = 10000)
		{
			// Every input has three decimals and a width of 80. Callers pass their own range, for
			// example -360 to 360 for angles, 1 to 10000 for the scale percent and 0.001 to 1000
			// for the 3D factors; otherwise the range is -10000 to 10000.
			var input = new w.CProNumericUpDown { Name = theName, DecimalPlaces = 3, Width = 80 };
			input.Minimum = theMin;
			input.Maximum = theMax;
			// The handler is attached only after the range is set, so setting Minimum and Maximum
			// raises nothing to it.
			if (theChanged != null) input.ValueChanged += theChanged;
			return input;
		}

		/// <summary>
		/// A table of the given columns of one width each, filled row by row; a null leaves its cell empty,
		/// or the cell before it spans it. The columns share the page, so that a long text (an untranslated
		/// key) does not push the inputs past it.
		/// </summary>
		private static System.Windows.Forms.TableLayoutPanel grid(string theName, int theColumns, params Control[] theCells)
		{
			// RowCount rounds up: the 25 cells of tableLayoutPanel2 in 5 columns give (25 + 4) / 5
			// = 5 rows, and the 12 cells of aMovePanel in 2 columns give 6.
			var table = new System.Windows.Forms.TableLayoutPanel { Name = theName, Dock = DockStyle.Fill, AutoSize = true, ColumnCount = theColumns, RowCount = (theCells.Length + theColumns - 1) / theColumns };
			// All columns get an equal percentage, for example 20% each for five columns.
			for (int i = 0; i < theColumns; i++) table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F / theColumns));
			for (int i = 0; i < theCells.Length; i++)
			{
				// A null only reserves space, either spanned by a control before it or left empty.
				if (theCells[i] == null) continue;
				// Cell i goes to column i % columns and row i / columns; for example, index 12 in
				// five columns is column 2, row 2.
				table.Controls.Add(theCells[i], i % theColumns, i / theColumns);
				// The span grows over the nulls that follow but stops at the row end. In
				// tableLayoutPanel2, myTransRelSimpleBtn at index 10 spans index 11 (span 2) and
				// my2DTransRelX at index 12 spans index 13, while my2DTransRelY at index 14 keeps
				// span 1 because 14 % 5 + 1 is not below 5. A null that opens a row, such as index
				// 20, has no control before it in that row, so its cell stays empty.
				int span = 1;
				while (i % theColumns + span < theColumns && i + span < theCells.Length && theCells[i + span] == null) span++;
				table.SetColumnSpan(theCells[i], span);
			}
			return table;
		}

		private static w.CProTabPage page(string theName, Control theContent)
		{
			// The page is localized through locKey like the labels and radio buttons, so its tab
			// text follows the same naming rule.
			var tabPage = new w.CProTabPage { Name = theName, LocKey = locKey(theName), IsLocalizable = true };
			tabPage.Controls.Add(theContent);
			return tabPage;
		}

		/// <summary>
		/// Presets the user axis along z, from the origin to (0, 0, 1)
		/// </summary>
		private void presetUserAxes()
		{
			// After this preset the axis from the first to the second point is (0, 0, 1), a unit
			// vector along z.
			my3DRotateUserX1.Value = 0; my3DRotateUserY1.Value = 0; my3DRotateUserZ1.Value = 0;
			my3DRotateUserX2.Value = 0; my3DRotateUserY2.Value = 0; my3DRotateUserZ2.Value = 1;
		}

		private static string getSelectionText(string theDescription)
		{
			// String.Format inserts the description at the placeholder of the resource format
			// string; a malformed format string throws FormatException.
			return String.Format(c.Strings.ActualSelectGroup, theDescription);
		}

		private void localizeControls()
		{
			// The whole form is handed to the inherited LocalizeForm rather than each control on
			// its own.
			LocalizeForm(this);
		}

		/// <summary>
		/// Enables the view again, as the base activation does
		/// </summary>
		private void ResetView()
		{
			// The base prefix calls the base class's ActivateView directly, bypassing any override
			// of it in this class.
			base.ActivateView();
		}

		#region Member

		/// <summary>
		/// Represents the selected transformation type
		/// </summary>
		TypeOfTransformDialog myType;

		/// <summary>
		/// Called when the transformation settings changed
		/// </summary>
		public event EventHandler TransformChanged;

		/// <summary>
		/// Called with the id of an affected object
		/// </summary>
		public event EventHandler<IdEventArgs> ObjectIdChanged;

		/// <summary>
		/// Suppresses raising the action changed notification
		/// </summary>
		private bool myDontRaiseActionChanged;
		#endregion
		}
}
