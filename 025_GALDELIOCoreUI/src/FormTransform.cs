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
		/// Container for designer-created components; stays null when no component needing disposal
		/// was added, so Dispose checks it before use.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private w.CProTabControl myTabCtrl;
		/// <summary>
		/// The first four pages hold the flat-layout operations: translate, rotate, mirror and
		/// scale.
		/// </summary>
		private w.CProTabPage my2DTabTranslate;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
		private w.CProNumericUpDown my2DTransRelY;
		private w.CProNumericUpDown my2DTransRelX;
		private w.CProLabel label18;
		/// <summary>
		/// The simple, start/end and absolute translation options are radio buttons, so only one of
		/// them is checked at a time.
		/// </summary>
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
		/// Each tab has its own selected-objects label, so all of them need updating when the
		/// selection changes.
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
		/// <summary>
		/// Rotation uses either a given point, each object's own center or the group center; the
		/// point fields apply to the given-point option.
		/// </summary>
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
		/// <summary>
		/// The two mirror points define the line for the line option; the X and Y options use a
		/// single axis.
		/// </summary>
		private w.CProRadioButton myMirLineBtn;
		private w.CProLabel myMirX1Lbl;
		private w.CProTabPage my2DTabScale;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel6;
		private w.CProNumericUpDown myScaleInPercent;
		private w.CProLabel my2DSelectedObjs4;
		private w.CProRadioButton myScaleAsGroupBtn;
		private w.CProRadioButton myScaleIndividuallyBtn;
		/// <summary>
		/// The pages from here on hold the 3D operations: translate, automatic rotation,
		/// user-defined rotation, scale and invert.
		/// </summary>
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
		/// <summary>
		/// The user-defined 3D rotation axis runs from the first point to the second, so the two
		/// points must differ for the axis to have a direction.
		/// </summary>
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
		/// <summary>
		/// The per-axis scale fields belong to the non-symmetric option; the symmetric option uses
		/// a single factor.
		/// </summary>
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
			// Managed resources are released only on an explicit Dispose call; when called from
			// the finalizer, disposing is false and other managed objects may already be gone.
			if (disposing)
			{
				if (components != null)
				{
					// Disposing the container also disposes every component registered in it, so
					// those components need no separate cleanup here.
					components.Dispose();
				}
			}
			// Always reached, whatever the value of disposing, so the base form still releases its
			// handle and child controls.
			base.Dispose(disposing);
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
