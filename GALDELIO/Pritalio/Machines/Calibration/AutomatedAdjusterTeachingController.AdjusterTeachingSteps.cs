/*
 * Declares the steps of the adjuster teaching process, an event argument type that carries one
 * step, and delegate signatures for running a step and for asking for a milling depth teaching
 * result.
 */
using System;
using GALDELIO.CPro2DBase.Machines;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Pritalio.Machines.ToolControlling;
using GALDELIO.Core.Client;
using Laser;
using GALDELIO.Core.Utility;
using GALDELIO.Pritalio.Machines.SettingsManagement;
using GALDELIO.Core.Client.IContracts;
using GALDELIO.Pritalio.Machines.Auxiliaries;
using GALDELIO.Pritalio.Machines.UI;


namespace GALDELIO.Pritalio.Machines.Calibration
{
   public partial class AutomatedAdjusterTeachingController : SetUpStepController
   {
      #region Enums

      public enum AdjusterTeachingSteps
      {
         SetUpperPosition,
         MoveToUpperPosition,
         SetLowerPosition,
         MoveToLowerPosition,
         SetDropDepth,
         MoveToDropDepth,
         SetPickHeight,
         MoveToPickHeight,
         TeachMicroCutter,
         TeachUniCutter,
         TeachEndMill,
         SetCurrentPosAsNextLine,
         AbortOperation,
         SaveAndClose,

         /// <summary>
         /// Enum values follow declaration order, so this member is 14; inserting a member above it
         /// shifts its value and the value of every later member.
         /// </summary>
         TeachZOffset25D
      }
      #endregion

      #region EventArgs

      public partial class AdjusterTeachingStepsEventArgs : EventArgs
      {
         #region Ctor

         public AdjusterTeachingStepsEventArgs(AdjusterTeachingSteps theStep)
         {
            m_Step = theStep;
         }
         #endregion

      }
      #endregion

      #region delegates
      private delegate void executeStepDelegate(AdjusterTeachingSteps theStep);
      /// <summary>
      /// Takes whether a line was found and the measured width in millimetres, and returns the
      /// teaching result.
      /// </summary>
      private delegate UI.MillingDepthAdjustmentTeachingResult askForResultDelegate(bool isLineFound, double theMeasuredWidth_mm);
      #endregion
   }
}
