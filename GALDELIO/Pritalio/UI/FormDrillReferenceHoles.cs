/*
 * Dialog where the user chooses which reference hole to drill and sets the hole offset and
 * spacing. It performs no drilling itself. Each button click only raises an event (StartClicked,
 * StopClicked, CancelClicked, DeletePositionsClicked), and subscribers act on it, reading
 * SelectedOperation and the two millimetre properties. The "use standard settings" check box
 * switches both length editors on or off through updateParametersView.
 */
using System;
using System.Windows.Forms;
using GALDELIO.Core.Utility.UI;
using ReferenceHoleDrillingController = GALDELIO.Pritalio.Machines.Operations.ReferenceHoleDrillingController;

namespace GALDELIO.Pritalio.UI
   {
   public partial class FormDrillReferenceHoles : Core.UI.Common.OperationView
      {
      public FormDrillReferenceHoles()
         {
         InitializeComponent();
         }

      #region Ereignisse

      public event EventHandler<Core.IContracts.EventArgs.EventArgs> StartClicked;

      /// <summary>
      /// Start and Close stay disabled while the StartClicked handlers run synchronously on this
      /// thread. They are enabled again only after the handlers return normally, so a long
      /// operation run inside a handler keeps the user from starting it twice or closing the
      /// dialog.
      /// </summary>
      private void fireStartClicked()
         {
         myStartOperationButton.Enabled = false;
         myCloseButton.Enabled = false;

         if (StartClicked != null)
            StartClicked(this, new Core.IContracts.EventArgs.EventArgs());

         myStartOperationButton.Enabled = true;
         myCloseButton.Enabled = true;
         }


      public event EventHandler<Core.IContracts.EventArgs.EventArgs> CancelClicked;

      private void fireCancelClicked()
         {
         if (CancelClicked != null)
            CancelClicked(this, new Core.IContracts.EventArgs.EventArgs());
         }

      #endregion

      #region Properties
      /// <summary>
      /// Aktuell eingestellte Operation (Bohrweg 1, Bohrweg 2)
      /// </summary>
      public ReferenceHoleDrillingController.ReferenceHoleDrillingOperations SelectedOperation
         {
         // The checks run in order first, second, then a fallback. If neither of those two buttons
         // is checked, the result is DrillBoth. The designer checks the "both" button by default.
         get
            {
            if ( myDrillFirstRadioButton.Checked )
               return ReferenceHoleDrillingController.ReferenceHoleDrillingOperations.DrillFirst;
            
            if ( myDrillSecondRadioButton.Checked )
               return ReferenceHoleDrillingController.ReferenceHoleDrillingOperations.DrillSecond;

            return ReferenceHoleDrillingController.ReferenceHoleDrillingOperations.DrillBoth;
            }
         }
      #endregion

      #region Event-Handler

      private void myStartOperationButton_Click(object sender, System.EventArgs e)
         {
         fireStartClicked();
         }

      #endregion

      /// <summary>
      /// Setzt dern Zustand des Dialogs auf beschäftigt
      /// </summary>
      public bool IsBusy
         {
         // Write-only. True disables only the operation radio group, so the choice can't change
         // mid-run. The buttons and the parameter editors are left as they are.
         set { groupBoxOperations.SetControlEnabled(!value); }
         }

      #region Ereignisse
      public event EventHandler<System.EventArgs> StopClicked;

      private void fireStopClicked()
         {
         if (StopClicked != null)
            StopClicked(this, new System.EventArgs());
         }
      #endregion

      #region Event-Handler
      private void myStopButton_Click(object sender, System.EventArgs e)
         {
         fireStopClicked();
         }
      #endregion

      #region Properties

      /// <summary>
      /// Offset, um die die Referenzbohrung gegenüber der Home-Position verschoben ist
      /// </summary>
      public double OffsetReferenceHoleToHome_mm
         {
         get { return myOffsetEdt.Value; }
         set { Core.UI.Common.CoreResources.Controls.CProNumericUpDown.SetValue(myOffsetEdt, value); }
         }

      /// <summary>
      /// Abstand zwischen den beiden anzufahrenden Referenzbohrungen
      /// </summary>
      public double DistanceBetweenRefHoles_mm
         {
         get { return myDistanceEdt.Value; }
         set
            {
            // Zero or negative values are ignored and the editor keeps its previous value. This
            // matches the editor's minimum of 0 and its Positive range type.
            if (value > 0)
               Core.UI.Common.CoreResources.Controls.CProNumericUpDown.SetValue(myDistanceEdt, value);
            }
         }

      public bool UseStandardSettings
         {
         get { return myUseStandardSettingsChk.Checked; }
         set
            {
            // The editors' enabled state is refreshed explicitly after setting the box. If the
            // CheckedChanged handler also fires, running updateParametersView twice is harmless
            // because it only sets Enabled flags.
            this.SetCheckedState(myUseStandardSettingsChk, value);
            updateParametersView();
            }
         }


      #endregion

      #region Methoden

      internal void updateParametersView()
         {
         // The method may be called from a worker thread, so it re-enters itself on the UI thread
         // through a blocking Invoke and then returns.
         if (this.InvokeRequired)
            {
            ThreadSafeAccess.ParameterlessVoidFunctionDelegate function = updateParametersView;
            Invoke(function);
            return;
            }

         // With standard settings, both editors are locked. Their values remain readable through
         // the properties, since only Enabled is changed.
         if (UseStandardSettings)
            {
            myOffsetEdt.Enabled = false;
            myDistanceEdt.Enabled = false;
            }
         else
            {
            myOffsetEdt.Enabled = true;
            myDistanceEdt.Enabled = true;
            }
         }

      #endregion

      private void buttonClose_Click(object sender, System.EventArgs e)
         {
         // Three routes lead here, as wired in the designer: the Close button, the Escape key
         // (Close is the CancelButton) and the window closer.
         fireCancelClicked();
         }

      private void checkBoxUseStandardSettings_CheckedChanged(object sender, System.EventArgs e)
         {
         updateParametersView();
         }

      #region Ereignisse

      public event EventHandler<System.EventArgs> DeletePositionsClicked;

      private void fireDeletePositionsClicked()
         {
         if (DeletePositionsClicked != null)
            DeletePositionsClicked(this, new System.EventArgs());
         }

      #endregion

      #region Event-Handler

      private void myDeletePositionsButton_Click(object sender, System.EventArgs e)
         {
         fireDeletePositionsClicked();
         }

      #endregion
      }
   }
