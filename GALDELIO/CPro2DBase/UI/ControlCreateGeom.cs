/*
 * Holds a form panel for entering geometry: a phase, layer, tool and aperture, a coordinate mode,
 * centre, start and end points, arc data and a path width. The LayoutParameters flag set picks
 * which rows of the main table are visible. The Init methods fill the combo boxes. Setters and
 * Init methods raise myInternalChange for the length of each programmatic change and lower it
 * afterwards, so handlers can tell these changes apart from user edits.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using GALDELIO.Core;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Core.Utility;

namespace GALDELIO.CPro2DBase.UI {
	public partial class ControlCreateGeom : CProUserControlPanel {

		/// <summary>
		/// True only while code, not the user, is changing a control; every setter and Init method
		/// raises it and then lowers it.
		/// </summary>
		bool myInternalChange;
		GeomLayoutParametes myLayoutParameters;

		Point2D myStartPoint;
		Point2D myEndPoint;
		Point2D myCenterPoint;
		Point2D myAnchorPoint;

		IContainer components;
		CProLabel myLabelLayer;
		CProLabel myLabelStart;
		CProLabel myLabelStartX;
		CProLabel myLabelStartY;
		CProLabel myLabelTool;
		CProLabel myLabelPhase;
		CProLabel myLabelCenter;
		CProLabel myLabelCenterX;
		CProLabel myLabelDiam;
		CProLabel myLabelCenterY;
		CProLabel myLabelRadius;
		CProLabel myLabelAngle;
		TableLayoutPanel tableLayoutPanel2;
		ControlObjectComboBox myLayerCombo;
		ControlObjectComboBox myPathApertures;
		CProRadioButton myIsAbsoluteChk;
		CProRadioButton myIsRelativeChk;
		CProNumericUpDown myStartX;
		CProNumericUpDown myStartY;
		ControlObjectComboBox myPhaseCombo;
		CProComboBox myToolCombo;
		CProNumericUpDown myCenterX;
		CProNumericUpDown myCenterY;
		CProNumericUpDown myDiameter;
		CProNumericUpDown myArcRadius;
		CProNumericUpDown myArcAngle;
		CProNumericUpDown myPathWidth;
		FlowLayoutPanel flowLayoutPanel1;
		CProRadioButton myIsApertureChk;
		CProRadioButton myIsNumericChk;
		CProGroupBox myCurveWidthGroupBox;
		CProComboBox myArcDirection;
		CProLabel myLabelAperture;
		ControlObjectComboBox myApertureCombo;
		Panel myUserPanel;
		TableLayoutPanel tableLayoutPanel1;
		TableLayoutPanel myMainTableLayout;
		CProLabel myLabelEnd;
		CProLabel myLabelEndX;
		CProLabel myLabelEndY;
		CProNumericUpDown myEndX;
		CProNumericUpDown myEndY;
		CProCheckBox myArcChk;

		public ControlCreateGeom () {
			InitializeComponent ();

			// Kept raised for the whole setup, including attaching the four point handlers, and
			// cleared only at the end.
			myInternalChange = true;

			myArcDirection.Items.Add ( GeomArcDirection.Clockwise );
			myArcDirection.Items.Add ( GeomArcDirection.CounterClockwise );

			myIsAbsoluteChk.Checked = true;
			myArcChk.Checked = false;
			// Called directly because setting Checked to false on a fresh box may not raise an
			// event, and the arc-related controls must still reach their unchecked state.
			onArcCheckChanged ( this, EventArgs.Empty );

			myStartPoint = new Point2D ();
			myStartPoint.Changed += onStartPointChanged;

			myEndPoint = new Point2D ();
			myEndPoint.Changed += onEndPointChanged;

			myCenterPoint = new Point2D ();
			myCenterPoint.Changed += onCenterPointChanged;

			myAnchorPoint = new Point2D ();
			myAnchorPoint.Changed += onAnchorPointChanged;

			myInternalChange = false;
		}

		#region properties

		[ Browsable ( true ) ]
		public GeomLayoutParametes LayoutParameters {
			get {
				return ( myLayoutParameters );
			}
			set {
				// Assigning the current value does nothing, so the rows are not laid out again.
				if ( myLayoutParameters != value ) {
					myLayoutParameters = value;

					// The table stays hidden while row visibility changes one row at a time and is
					// shown again at the end.
					myMainTableLayout.Hide ();

					updateControls ( GeomLayoutParametes.PhaseSelector, 0 );
					updateControls ( GeomLayoutParametes.LayerSelector, 1 );
					updateControls ( GeomLayoutParametes.ToolSelector, 2 );
					updateControls ( GeomLayoutParametes.ApertureSelector, 3 );
					updateControls ( GeomLayoutParametes.UserPanel, 4 );
					updateControls ( GeomLayoutParametes.CoordinatSystem, 5 );
					updateControls ( GeomLayoutParametes.CenterInput, 6 );

					// Example: CenterInput | DiameterInput shows row 6 and the diameter pair, and
					// sets column 6 to 50 percent; CenterInput alone hides the pair and lets
					// column 6 autosize.
					bool isDiam = ( myLayoutParameters & GeomLayoutParametes.DiameterInput ) == GeomLayoutParametes.DiameterInput;
					// Set after row 6 is updated so that, if these controls share that row, the
					// DiameterInput flag has the last word.
					myLabelDiam.Visible = myDiameter.Visible = isDiam;

					if ( isDiam ) {
						myMainTableLayout.ColumnStyles [ 6 ].SizeType = SizeType.Percent;
						myMainTableLayout.ColumnStyles [ 6 ].Width = 50;
					} else {
						myMainTableLayout.ColumnStyles [ 6 ].SizeType = SizeType.AutoSize;
					}

					updateControls ( GeomLayoutParametes.StartPointInput, 7 );
					updateControls ( GeomLayoutParametes.EndPointInput, 8 );
					// ArcInput controls rows 9 and 10 together.
					updateControls ( GeomLayoutParametes.ArcInput, 9 );
					updateControls ( GeomLayoutParametes.ArcInput, 10 );
					updateControls ( GeomLayoutParametes.CurveWidthInput, 11 );

					myMainTableLayout.Visible = true;
				}
			}
		}

		void updateControls ( GeomLayoutParametes theParameter, int theRowIndex ) {
			// A row is shown only when every bit of theParameter is set in the layout, not just
			// some of them; a hidden row takes no space.
			bool enable = ( myLayoutParameters & theParameter ) == theParameter;

			foreach ( Control aControl in myMainTableLayout.Controls ) {
				if ( myMainTableLayout.GetRow ( aControl ) == theRowIndex ) {
					aControl.Visible = enable;
				}
			}
		}

		public void AddGroupBox ( CProGroupBox theGroupBox ) {
			// Group boxes only build up here; nothing in this panel removes them.
			myUserPanel.Controls.Add ( theGroupBox );
		}

		public int PhaseID {
			get => myPhaseCombo.SelectedID;
			set {
				myInternalChange = true;
				myPhaseCombo.SelectedID = value;
				myInternalChange = false;
			}
		}

		public int LayerID {
			get => myLayerCombo.SelectedID;
			set {
				myInternalChange = true;
				myLayerCombo.SelectedID = value;
				myInternalChange = false;
			}
		}

		public ToolClass Tool {
			// Returns null when nothing is selected or the selected item is not a ToolClass.
			get => myToolCombo.SelectedItem as ToolClass;
			set {
				myInternalChange = true;

				// A null tool, or one not found among the items, leaves the current selection as
				// it was.
				if ( value != null ) {
					foreach ( ToolClass aTmpTool in myToolCombo.Items ) {
						// Items are matched with ==, so a distinct but equal-looking tool object
						// is not selected unless ToolClass overloads that operator.
						if ( value == aTmpTool ) {
							myToolCombo.SelectedItem = aTmpTool;
							break;
						}
					}
				}

				myInternalChange = false;
			}
		}

		public int ApertureID {
			get => myApertureCombo.SelectedID;
			set {
				myInternalChange = true;
				myApertureCombo.SelectedID = value;
				myInternalChange = false;
			}
		}
		#endregion

		#region Init Controls

		public void InitPhases ( BaseDescriptorObject [ ] thePhaseList ) {
			myInternalChange = true;
			myPhaseCombo.InitObjects ( thePhaseList );
			myInternalChange = false;
		}

		public void InitLayers ( BaseDescriptorObject [ ] theLayerList ) {
			myInternalChange = true;
			myLayerCombo.InitObjects ( theLayerList );
			myInternalChange = false;
		}

		public void AddLayer ( BaseDescriptorObject theLayer ) {
			myInternalChange = true;
			myLayerCombo.AddObject ( theLayer, 0 );
			myInternalChange = false;
		}

		public void InitTools ( ToolClass [ ] theTools ) {
			myInternalChange = true;
			// The old tools are always cleared; a null or empty array leaves the combo empty, so
			// Tool then returns null.
			myToolCombo.Items.Clear ();
			if ( theTools != null ) {
				if ( theTools.Length > 0 ) {
					myToolCombo.Items.AddRange ( theTools );
					// With at least one tool, the first one becomes selected.
					myToolCombo.SelectedIndex = 0;
				}
			}
			myInternalChange = false;
		}

		public void InitApertures ( BaseDescriptorObject [ ] theObjectList ) {
			myInternalChange = true;
			// Both aperture combos get the same list, so the single-aperture choice and the
			// path-aperture choice offer the same objects.
			myApertureCombo.InitObjects ( theObjectList );
			myPathApertures.InitObjects ( theObjectList );
			myInternalChange = false;

			bool active = false;

			// A null or empty list turns aperture mode off, and its option stays off (IsPathWithAperture
			// chooses it only while enabled) until a list with apertures is given.
			if ( theObjectList != null ) {
				// Example: three apertures make active true, which enables the aperture option and
				// turns path-with-aperture mode on.
				active = theObjectList.Length > 0;
			}

			myIsApertureChk.Enabled = active;

			IsPathWithAperture = active;
		}
		#endregion
		#region Events
		public event EventHandler PhaseChanged;

		public event EventHandler LayerChanged;
		#endregion
	}
}
