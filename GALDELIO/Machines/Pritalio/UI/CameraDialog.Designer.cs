using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GALDELIO.Machines.Pritalio.Auxiliaries.Camera;

namespace GALDELIO.Machines.Pritalio.UI
{
    public partial class CameraDialog
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private PictureBox pictureBoxCamera;
        private MenuStrip menuStripMain;
        private ToolStripMenuItem optionsToolStripMenuItem;
        private ToolStripMenuItem showCameraImageSettingsToolStripMenuItem;
        private ToolStripMenuItem actionsToolStripMenuItem;
        private ToolStripComboBox toolStripComboBoxMeasureMode;
        private ToolStripMenuItem measureModeToolStripMenuItem;
        private ToolStripMenuItem saveCameraSettingsToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem setFiducialParametersToolStripMenuItem;
        private ToolStripMenuItem findFiducialToolStripMenuItem;
        private ToolStripMenuItem calibrateCameraToolStripMenuItem;
        private ToolStripMenuItem switchCrosshairStateToolStripMenuItem;
        private ToolStripMenuItem autoFocusToolStripMenuItem;
        private ToolStripMenuItem changeCameraLightToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem moveToFocusHeightToolStripMenuItem;
        private ToolStripMenuItem moveCameraOffsetToolStripMenuItem;
        private ToolStripMenuItem saveCurrentImageToolStripMenuItem;
        private ToolStripMenuItem movementToolStripMenuItem;
        private ToolStripMenuItem overlayToolStripMenuItem;
        private ToolStripMenuItem clearOverlayToolStripMenuItem;
        private ToolStripMenuItem searchToolStripMenuItem;
        private ToolStripMenuItem findCirclesToolStripMenuItem;
        private ToolStripMenuItem findLinesToolStripMenuItem;
        private ToolStripMenuItem moveHeadToCurrentCameraPositionToolStripMenuItem;
        private ToolStripMenuItem setColorToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem pickCircleFinderParamsetToolStripMenuItem;
        private ToolStripMenuItem pickLineFinderParamsetToolStripMenuItem;
        private ToolStripMenuItem reloadCameraSettingsToolStripMenuItem;
        private ToolStripMenuItem reInitCameraToolStripMenuItem;
        private ToolStripMenuItem saveCurrentParameterSetToolStripMenuItem;
        private ToolStripMenuItem loadCameraParameterSetToolStripMenuItem;
        private ToolStripMenuItem pickFiducialSearchParamsetToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem spiralSearchToolStripMenuItem;
        private ToolStripMenuItem createCameraParameterSetToolStripMenuItem;
        private ToolStripMenuItem outdateMenuItemsToolStripMenuItem;
        private StatusStrip statusStripBottom;
        private ToolStripStatusLabel toolStripStatusLabelBottom;
        private ToolStripMenuItem findCornerToolStripMenuItem;
        private ToolStripMenuItem setCurrentHeightAsFocusHeightToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripMenuItem changeConnectedCameraToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator6;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">
        /// true if managed resources should be disposed;
        /// otherwise, false.
        /// </param>
        protected override void Dispose( bool disposing )
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            menuStripMain = new MenuStrip();
            optionsToolStripMenuItem = new ToolStripMenuItem();
            showCameraImageSettingsToolStripMenuItem = new ToolStripMenuItem();
            changeCameraLightToolStripMenuItem = new ToolStripMenuItem();
            toolStripSeparator2 = new ToolStripSeparator();
            saveCameraSettingsToolStripMenuItem = new ToolStripMenuItem();
            saveCurrentParameterSetToolStripMenuItem = new ToolStripMenuItem();
            loadCameraParameterSetToolStripMenuItem = new ToolStripMenuItem();
            createCameraParameterSetToolStripMenuItem = new ToolStripMenuItem();
            actionsToolStripMenuItem = new ToolStripMenuItem();
            measureModeToolStripMenuItem = new ToolStripMenuItem();
            toolStripComboBoxMeasureMode = new ToolStripComboBox();
            toolStripSeparator1 = new ToolStripSeparator();
            setFiducialParametersToolStripMenuItem = new ToolStripMenuItem();
            findFiducialToolStripMenuItem = new ToolStripMenuItem();
            calibrateCameraToolStripMenuItem = new ToolStripMenuItem();
            autoFocusToolStripMenuItem = new ToolStripMenuItem();
            saveCurrentImageToolStripMenuItem = new ToolStripMenuItem();
            movementToolStripMenuItem = new ToolStripMenuItem();
            setCurrentHeightAsFocusHeightToolStripMenuItem = new ToolStripMenuItem();
            moveToFocusHeightToolStripMenuItem = new ToolStripMenuItem();
            toolStripSeparator5 = new ToolStripSeparator();
            moveCameraOffsetToolStripMenuItem = new ToolStripMenuItem();
            moveHeadToCurrentCameraPositionToolStripMenuItem = new ToolStripMenuItem();
            overlayToolStripMenuItem = new ToolStripMenuItem();
            switchCrosshairStateToolStripMenuItem = new ToolStripMenuItem();
            clearOverlayToolStripMenuItem = new ToolStripMenuItem();
            setColorToolStripMenuItem = new ToolStripMenuItem();
            searchToolStripMenuItem = new ToolStripMenuItem();
            findCirclesToolStripMenuItem = new ToolStripMenuItem();
            findLinesToolStripMenuItem = new ToolStripMenuItem();
            toolStripSeparator3 = new ToolStripSeparator();
            pickCircleFinderParamsetToolStripMenuItem = new ToolStripMenuItem();
            pickLineFinderParamsetToolStripMenuItem = new ToolStripMenuItem();
            pickFiducialSearchParamsetToolStripMenuItem = new ToolStripMenuItem();
            toolStripSeparator4 = new ToolStripSeparator();
            spiralSearchToolStripMenuItem = new ToolStripMenuItem();
            findCornerToolStripMenuItem = new ToolStripMenuItem();
            outdateMenuItemsToolStripMenuItem = new ToolStripMenuItem();
            reloadCameraSettingsToolStripMenuItem = new ToolStripMenuItem();
            reInitCameraToolStripMenuItem = new ToolStripMenuItem();
            pictureBoxCamera = new PictureBox();
            statusStripBottom = new StatusStrip();
            toolStripStatusLabelBottom = new ToolStripStatusLabel();
            changeConnectedCameraToolStripMenuItem = new ToolStripMenuItem();
            toolStripSeparator6 = new ToolStripSeparator();
            menuStripMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)( pictureBoxCamera )).BeginInit();
            statusStripBottom.SuspendLayout();
            SuspendLayout();
            // 
            // menuStripMain
            // 
            menuStripMain.Items.AddRange( new ToolStripItem[] { optionsToolStripMenuItem,
            actionsToolStripMenuItem,
            movementToolStripMenuItem,
            overlayToolStripMenuItem,
            searchToolStripMenuItem,
            outdateMenuItemsToolStripMenuItem} );
            menuStripMain.Location = new Point( 0, 0 );
            menuStripMain.Name = "menuStripMain";
            menuStripMain.Size = new Size( 692, 24 );
            menuStripMain.TabIndex = 1;
            menuStripMain.Text = "Main";
            // 
            // optionsToolStripMenuItem
            // 
            optionsToolStripMenuItem.DropDownItems.AddRange( new ToolStripItem[] { changeConnectedCameraToolStripMenuItem,
            toolStripSeparator6,
            showCameraImageSettingsToolStripMenuItem,
            changeCameraLightToolStripMenuItem,
            toolStripSeparator2,
            saveCameraSettingsToolStripMenuItem,
            saveCurrentParameterSetToolStripMenuItem,
            loadCameraParameterSetToolStripMenuItem,
            createCameraParameterSetToolStripMenuItem} );
            optionsToolStripMenuItem.Name = "optionsToolStripMenuItem";
            optionsToolStripMenuItem.Size = new Size( 56, 20 );
            optionsToolStripMenuItem.Text = "Options";
            // 
            // showCameraImageSettingsToolStripMenuItem
            // 
            showCameraImageSettingsToolStripMenuItem.Name = "showCameraImageSettingsToolStripMenuItem";
            showCameraImageSettingsToolStripMenuItem.Size = new Size( 230, 22 );
            showCameraImageSettingsToolStripMenuItem.Text = "Show Camera Image Settings";
            // 
            // changeCameraLightToolStripMenuItem
            // 
            changeCameraLightToolStripMenuItem.Name = "changeCameraLightToolStripMenuItem";
            changeCameraLightToolStripMenuItem.Size = new Size( 230, 22 );
            changeCameraLightToolStripMenuItem.Text = "Change Camera Light";
            // 
            // toolStripSeparator2
            // 
            toolStripSeparator2.Name = "toolStripSeparator2";
            toolStripSeparator2.Size = new Size( 227, 6 );
            // 
            // saveCameraSettingsToolStripMenuItem
            // 
            saveCameraSettingsToolStripMenuItem.Name = "saveCameraSettingsToolStripMenuItem";
            saveCameraSettingsToolStripMenuItem.Size = new Size( 230, 22 );
            saveCameraSettingsToolStripMenuItem.Text = "Save Camera Settings";
            // 
            // saveCurrentParameterSetToolStripMenuItem
            // 
            saveCurrentParameterSetToolStripMenuItem.Name = "saveCurrentParameterSetToolStripMenuItem";
            saveCurrentParameterSetToolStripMenuItem.Size = new Size( 230, 22 );
            saveCurrentParameterSetToolStripMenuItem.Text = "Save Current Parameter Set";
            // 
            // loadCameraParameterSetToolStripMenuItem
            // 
            loadCameraParameterSetToolStripMenuItem.Name = "loadCameraParameterSetToolStripMenuItem";
            loadCameraParameterSetToolStripMenuItem.Size = new Size( 230, 22 );
            loadCameraParameterSetToolStripMenuItem.Text = "Load Camera Parameter Set";
            // 
            // createCameraParameterSetToolStripMenuItem
            // 
            createCameraParameterSetToolStripMenuItem.Name = "createCameraParameterSetToolStripMenuItem";
            createCameraParameterSetToolStripMenuItem.Size = new Size( 230, 22 );
            createCameraParameterSetToolStripMenuItem.Text = "Create Camera Parameter Set";
            // 
            // actionsToolStripMenuItem
            // 
            actionsToolStripMenuItem.DropDownItems.AddRange( new ToolStripItem[] { measureModeToolStripMenuItem,
            toolStripComboBoxMeasureMode,
            toolStripSeparator1,
            setFiducialParametersToolStripMenuItem,
            findFiducialToolStripMenuItem,
            calibrateCameraToolStripMenuItem,
            autoFocusToolStripMenuItem,
            saveCurrentImageToolStripMenuItem} );
            actionsToolStripMenuItem.Name = "actionsToolStripMenuItem";
            actionsToolStripMenuItem.Size = new Size( 54, 20 );
            actionsToolStripMenuItem.Text = "Actions";
            // 
            // measureModeToolStripMenuItem
            // 
            measureModeToolStripMenuItem.Enabled = false;
            measureModeToolStripMenuItem.Name = "measureModeToolStripMenuItem";
            measureModeToolStripMenuItem.Size = new Size( 197, 22 );
            measureModeToolStripMenuItem.Text = "Measure Mode:";
            // 
            // toolStripComboBoxMeasureMode
            // 
            toolStripComboBoxMeasureMode.Name = "toolStripComboBoxMeasureMode";
            toolStripComboBoxMeasureMode.Size = new Size( 121, 21 );
            // 
            // toolStripSeparator1
            // 
            toolStripSeparator1.Name = "toolStripSeparator1";
            toolStripSeparator1.Size = new Size( 194, 6 );
            // 
            // setFiducialParametersToolStripMenuItem
            // 
            setFiducialParametersToolStripMenuItem.Name = "setFiducialParametersToolStripMenuItem";
            setFiducialParametersToolStripMenuItem.Size = new Size( 197, 22 );
            setFiducialParametersToolStripMenuItem.Text = "Set Fiducial Parameters";
            // 
            // findFiducialToolStripMenuItem
            // 
            findFiducialToolStripMenuItem.Name = "findFiducialToolStripMenuItem";
            findFiducialToolStripMenuItem.Size = new Size( 197, 22 );
            findFiducialToolStripMenuItem.Text = "Find Fiducial";
            // 
            // calibrateCameraToolStripMenuItem
            // 
            calibrateCameraToolStripMenuItem.Name = "calibrateCameraToolStripMenuItem";
            calibrateCameraToolStripMenuItem.Size = new Size( 197, 22 );
            calibrateCameraToolStripMenuItem.Text = "Calibrate Camera";
            // 
            // autoFocusToolStripMenuItem
            // 
            autoFocusToolStripMenuItem.Name = "autoFocusToolStripMenuItem";
            autoFocusToolStripMenuItem.Size = new Size( 197, 22 );
            autoFocusToolStripMenuItem.Text = "Auto Focus";
            // 
            // saveCurrentImageToolStripMenuItem
            // 
            saveCurrentImageToolStripMenuItem.Name = "saveCurrentImageToolStripMenuItem";
            saveCurrentImageToolStripMenuItem.Size = new Size( 197, 22 );
            saveCurrentImageToolStripMenuItem.Text = "Save Current Image";
            // 
            // movementToolStripMenuItem
            // 
            movementToolStripMenuItem.DropDownItems.AddRange( new ToolStripItem[] { setCurrentHeightAsFocusHeightToolStripMenuItem,
            moveToFocusHeightToolStripMenuItem,
            toolStripSeparator5,
            moveCameraOffsetToolStripMenuItem,
            moveHeadToCurrentCameraPositionToolStripMenuItem} );
            movementToolStripMenuItem.Name = "movementToolStripMenuItem";
            movementToolStripMenuItem.Size = new Size( 69, 20 );
            movementToolStripMenuItem.Text = "Movement";
            // 
            // setCurrentHeightAsFocusHeightToolStripMenuItem
            // 
            setCurrentHeightAsFocusHeightToolStripMenuItem.Name = "setCurrentHeightAsFocusHeightToolStripMenuItem";
            setCurrentHeightAsFocusHeightToolStripMenuItem.Size = new Size( 274, 22 );
            setCurrentHeightAsFocusHeightToolStripMenuItem.Text = "Set Current Height As Focus Height";
            // 
            // moveToFocusHeightToolStripMenuItem
            // 
            moveToFocusHeightToolStripMenuItem.Name = "moveToFocusHeightToolStripMenuItem";
            moveToFocusHeightToolStripMenuItem.Size = new Size( 274, 22 );
            moveToFocusHeightToolStripMenuItem.Text = "Move To Focus Height";
            // 
            // toolStripSeparator5
            // 
            toolStripSeparator5.Name = "toolStripSeparator5";
            toolStripSeparator5.Size = new Size( 271, 6 );
            // 
            // moveCameraOffsetToolStripMenuItem
            // 
            moveCameraOffsetToolStripMenuItem.Name = "moveCameraOffsetToolStripMenuItem";
            moveCameraOffsetToolStripMenuItem.Size = new Size( 274, 22 );
            moveCameraOffsetToolStripMenuItem.Text = "Move Camera To Current Head Position";
            // 
            // moveHeadToCurrentCameraPositionToolStripMenuItem
            // 
            moveHeadToCurrentCameraPositionToolStripMenuItem.Name = "moveHeadToCurrentCameraPositionToolStripMenuItem";
            moveHeadToCurrentCameraPositionToolStripMenuItem.Size = new Size( 274, 22 );
            moveHeadToCurrentCameraPositionToolStripMenuItem.Text = "Move Head To Current Camera Position";
            // 
            // overlayToolStripMenuItem
            // 
            overlayToolStripMenuItem.DropDownItems.AddRange( new ToolStripItem[] { switchCrosshairStateToolStripMenuItem,
            clearOverlayToolStripMenuItem,
            setColorToolStripMenuItem} );
            overlayToolStripMenuItem.Name = "overlayToolStripMenuItem";
            overlayToolStripMenuItem.Size = new Size( 57, 20 );
            overlayToolStripMenuItem.Text = "Overlay";
            // 
            // switchCrosshairStateToolStripMenuItem
            // 
            switchCrosshairStateToolStripMenuItem.Name = "switchCrosshairStateToolStripMenuItem";
            switchCrosshairStateToolStripMenuItem.Size = new Size( 193, 22 );
            switchCrosshairStateToolStripMenuItem.Text = "Switch Crosshair State";
            // 
            // clearOverlayToolStripMenuItem
            // 
            clearOverlayToolStripMenuItem.Name = "clearOverlayToolStripMenuItem";
            clearOverlayToolStripMenuItem.Size = new Size( 193, 22 );
            clearOverlayToolStripMenuItem.Text = "Clear Overlay";
            // 
            // setColorToolStripMenuItem
            // 
            setColorToolStripMenuItem.Name = "setColorToolStripMenuItem";
            setColorToolStripMenuItem.Size = new Size( 193, 22 );
            setColorToolStripMenuItem.Text = "Set Color";
            // 
            // searchToolStripMenuItem
            // 
            searchToolStripMenuItem.DropDownItems.AddRange( new ToolStripItem[] { findCirclesToolStripMenuItem,
            findLinesToolStripMenuItem,
            toolStripSeparator3,
            pickCircleFinderParamsetToolStripMenuItem,
            pickLineFinderParamsetToolStripMenuItem,
            pickFiducialSearchParamsetToolStripMenuItem,
            toolStripSeparator4,
            spiralSearchToolStripMenuItem,
            findCornerToolStripMenuItem} );
            searchToolStripMenuItem.Name = "searchToolStripMenuItem";
            searchToolStripMenuItem.Size = new Size( 52, 20 );
            searchToolStripMenuItem.Text = "Search";
            // 
            // findCirclesToolStripMenuItem
            // 
            findCirclesToolStripMenuItem.Name = "findCirclesToolStripMenuItem";
            findCirclesToolStripMenuItem.Size = new Size( 225, 22 );
            findCirclesToolStripMenuItem.Text = "Find Circles";
            // 
            // findLinesToolStripMenuItem
            // 
            findLinesToolStripMenuItem.Name = "findLinesToolStripMenuItem";
            findLinesToolStripMenuItem.Size = new Size( 225, 22 );
            findLinesToolStripMenuItem.Text = "Find Lines";
            // 
            // toolStripSeparator3
            // 
            toolStripSeparator3.Name = "toolStripSeparator3";
            toolStripSeparator3.Size = new Size( 222, 6 );
            // 
            // pickCircleFinderParamsetToolStripMenuItem
            // 
            pickCircleFinderParamsetToolStripMenuItem.Name = "pickCircleFinderParamsetToolStripMenuItem";
            pickCircleFinderParamsetToolStripMenuItem.Size = new Size( 225, 22 );
            pickCircleFinderParamsetToolStripMenuItem.Text = "Pick Circle Finder Paramset";
            // 
            // pickLineFinderParamsetToolStripMenuItem
            // 
            pickLineFinderParamsetToolStripMenuItem.Name = "pickLineFinderParamsetToolStripMenuItem";
            pickLineFinderParamsetToolStripMenuItem.Size = new Size( 225, 22 );
            pickLineFinderParamsetToolStripMenuItem.Text = "Pick Line Finder Paramset";
            // 
            // pickFiducialSearchParamsetToolStripMenuItem
            // 
            pickFiducialSearchParamsetToolStripMenuItem.Name = "pickFiducialSearchParamsetToolStripMenuItem";
            pickFiducialSearchParamsetToolStripMenuItem.Size = new Size( 225, 22 );
            pickFiducialSearchParamsetToolStripMenuItem.Text = "Pick Fiducial Search Paramset";
            // 
            // toolStripSeparator4
            // 
            toolStripSeparator4.Name = "toolStripSeparator4";
            toolStripSeparator4.Size = new Size( 222, 6 );
            // 
            // spiralSearchToolStripMenuItem
            // 
            spiralSearchToolStripMenuItem.Name = "spiralSearchToolStripMenuItem";
            spiralSearchToolStripMenuItem.Size = new Size( 225, 22 );
            spiralSearchToolStripMenuItem.Text = "Spiral Search";
            // 
            // findCornerToolStripMenuItem
            // 
            findCornerToolStripMenuItem.Name = "findCornerToolStripMenuItem";
            findCornerToolStripMenuItem.Size = new Size( 225, 22 );
            findCornerToolStripMenuItem.Text = "Find Corner";
            // 
            // outdateMenuItemsToolStripMenuItem
            // 
            outdateMenuItemsToolStripMenuItem.DropDownItems.AddRange( new ToolStripItem[] { reloadCameraSettingsToolStripMenuItem,
            reInitCameraToolStripMenuItem} );
            outdateMenuItemsToolStripMenuItem.Name = "outdateMenuItemsToolStripMenuItem";
            outdateMenuItemsToolStripMenuItem.Size = new Size( 118, 20 );
            outdateMenuItemsToolStripMenuItem.Text = "OutdatedMenuItems";
            outdateMenuItemsToolStripMenuItem.Visible = false;
            // 
            // reloadCameraSettingsToolStripMenuItem
            // 
            reloadCameraSettingsToolStripMenuItem.Name = "reloadCameraSettingsToolStripMenuItem";
            reloadCameraSettingsToolStripMenuItem.Size = new Size( 200, 22 );
            reloadCameraSettingsToolStripMenuItem.Text = "Reload Camera Settings";
            // 
            // reInitCameraToolStripMenuItem
            // 
            reInitCameraToolStripMenuItem.Name = "reInitCameraToolStripMenuItem";
            reInitCameraToolStripMenuItem.Size = new Size( 200, 22 );
            reInitCameraToolStripMenuItem.Text = "re-Init Camera";
            // 
            // pictureBoxCamera
            // 
            pictureBoxCamera.Dock = DockStyle.Fill;
            pictureBoxCamera.Location = new Point( 0, 24 );
            pictureBoxCamera.Name = "pictureBoxCamera";
            pictureBoxCamera.Size = new Size( 692, 509 );
            pictureBoxCamera.TabIndex = 0;
            pictureBoxCamera.TabStop = false;
            // 
            // statusStripBottom
            // 
            statusStripBottom.Items.AddRange( new ToolStripItem[] { toolStripStatusLabelBottom} );
            statusStripBottom.Location = new Point( 0, 511 );
            statusStripBottom.Name = "statusStripBottom";
            statusStripBottom.Size = new Size( 692, 22 );
            statusStripBottom.TabIndex = 2;
            // 
            // toolStripStatusLabelBottom
            // 
            toolStripStatusLabelBottom.Name = "toolStripStatusLabelBottom";
            toolStripStatusLabelBottom.Size = new Size( 75, 17 );
            toolStripStatusLabelBottom.Text = "Camera dialog";
            // 
            // changeConnectedCameraToolStripMenuItem
            // 
            changeConnectedCameraToolStripMenuItem.Name = "changeConnectedCameraToolStripMenuItem";
            changeConnectedCameraToolStripMenuItem.Size = new Size( 230, 22 );
            changeConnectedCameraToolStripMenuItem.Text = "Change Connected Camera";
            // 
            // toolStripSeparator6
            // 
            toolStripSeparator6.Name = "toolStripSeparator6";
            toolStripSeparator6.Size = new Size( 227, 6 );
            // 
            // CameraDialog
            // 
            AutoScaleDimensions = new SizeF( 6F, 13F );
            AutoScaleMode = AutoScaleMode.Font;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            ClientSize = new Size( 692, 533 );
            Controls.Add( statusStripBottom );
            Controls.Add( pictureBoxCamera );
            Controls.Add( menuStripMain );
            MainMenuStrip = menuStripMain;
            Name = "CameraDialog";
            Text = "Camera";
            ResizeEnd += new EventHandler( CameraDialog_ResizeEnd );
            menuStripMain.ResumeLayout( false );
            menuStripMain.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)( pictureBoxCamera )).EndInit();
            statusStripBottom.ResumeLayout( false );
            statusStripBottom.PerformLayout();
            ResumeLayout( false );
            PerformLayout();
        }

        #endregion Component Designer generated code

        bool ICameraView.IsDisposed
        {
            get
            {
                return IsDisposed;
            }
        }

        bool ICameraView.Visible
        {
            get
            {
                return Visible;
            }
        }

        object ICameraView.Invoke( Delegate e )
        {
            return Invoke( e );
        }

        event FormClosingEventHandler ICameraView.FormClosing
        {
            add
            {
                FormClosing += value;
            }
            remove
            {
                FormClosing -= value;
            }
        }

        void ICameraView.Hide()
        {
            Hide();
        }

        void ICameraView.Show( IWin32Window e )
        {
            Show( e );
        }
    }

    #endregion Windows Form Designer generated code
}
