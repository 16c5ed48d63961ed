using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using System.Threading;

using GALDELIO.CPro2DBase.Machines.Auxiliaries;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using JallaNex;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.CPro2DBase.Machines.Settings;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.Utility.UI;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.Client;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Communication;
using GALDELIO.Core.Client.IContracts.Enumerations.ID;
using GALDELIO.Pritalio.Machines.Common;
using GALDELIO.Pritalio.Machines.ToolControlling ;
using GALDELIO.Pritalio.Machines.Auxiliaries.MillingDepthAdjusting ;
using GALDELIO.Pritalio.Machines.SettingsManagement;

namespace GALDELIO.Pritalio.Machines.Auxiliaries.Camera
  {
    public class Focus_Pritalio : Focus
    {
        public Focus_Pritalio(GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera.CameraController theCamera)
            : base(theCamera)
        {
        }


        protected new Camera_IP m_CameraIP
          {

            get
              {

                return m_Camera as Camera_IP;
              }
          }

        protected new PritalioController m_Pritalio
          {

            get
              {

                return this.m_Camera.Machine as PritalioController;
              }
          }



        /// <summary>
        /// Executes the auto focus and returns the success result.
        /// </summary>
        /// <returns>Success result of the auto focus process.</returns>
        public override Result AutoFocus()
          {

            return this.AutoFocus(true);
          }


        /// <summary>
        /// Executes the auto focus and returns the success result.
        /// </summary>
        /// <param dir="in" name="isDropTool">Indicator, if it is allowed to drop the current tool if necessary.</param>
        /// <returns>Success result of the auto focus process.</returns>
        public virtual Result AutoFocus(bool isDropTool)
          {

            Result t_Result;

            String t_Title;
            String t_Instruction;
            String t_Text;

            double t_MinimumFocusPos_mm;
            double t_MaximumFocusPos_mm;
            AutoFocusLimitation t_FocusLimitation;

            DialogResult t_Dialog;

            if(this.m_Pritalio == null || this.m_Pritalio.PritalioSettings == null)
                return (Result) 4140;

            if(isDropTool)
              {

                t_Result = this.m_Camera.RemoveToolIfNecessary();

                if(t_Result != Result.SUCCESS)
                    return t_Result;
              }

            getAutoFocusRange(out t_MinimumFocusPos_mm, out t_MaximumFocusPos_mm, out t_FocusLimitation);

            // An empty range, where the maximum is below the minimum of 0, means no height is
            // safe. The message tells the operator to disassemble in pure 2.5D mode, or that the
            // wrong tool is loaded otherwise.
            if(t_MaximumFocusPos_mm < t_MinimumFocusPos_mm)
              {

                t_Title = TranslationController.tr(CoreResources.Messages_Error, this);

                if(this.m_Pritalio.PritalioSettings.Material.IsPure25DMode)
                    t_Instruction = TranslationController.tr(CoreResources.GenericSendCameraData_InformDisassemble, this);
                else
                    t_Instruction = TranslationController.tr(CoreResources.GenericSendCameraDataFocus_WrongTool, this);

                this.m_Pritalio.EventsAndMessages.ShowError(this.m_Pritalio.MainApplicationForm, t_Title, t_Instruction);

                return Result.FUNCTION_NOT_ALLOWED;
              }

            // Near the magazine the range is capped at 1 mm, so the operator has to confirm before
            // the search runs.
            if((t_FocusLimitation & AutoFocusLimitation.SAFETY_TOOL_MAGAZINE) == AutoFocusLimitation.SAFETY_TOOL_MAGAZINE)
              {

                t_Text = TranslationController.tr(CoreResources.Messages_ContinueFocussing_Question, this);
                t_Instruction = TranslationController.tr(CoreResources.GenericSendCameraDataFocus_SafeFocus, this);

                t_Dialog = this.m_Pritalio.EventsAndMessages.ShowMessage(this.m_Pritalio.MainApplicationForm, this.m_Pritalio.MainApplicationForm, t_Instruction, t_Text, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation);

                if(t_Dialog == DialogResult.Cancel)
                    return Result.CAMERAERROR_CANCELLED;
              }

            return this.MoveToAutoFocus(t_MinimumFocusPos_mm, t_MaximumFocusPos_mm, this.AutoFocusStartInterval_mm, this.AutoFocusTargetPrecision_mm, isDropTool);
          }

        /// <summary>
        /// Calculates the auto focus range and the user limitation.
        /// </summary>
        /// <param dir="out" name="theMinValueForAutoFocus_mm">Minimum value of the Z axis for the auto focus range.</param>
        /// <param dir="out" name="theMaxValueForAutoFocus_mm">Maximum value of the Z axis for the auto focus range.</param>
        /// <param dir="out" name="theLimitation">Auto focus limitation of the Z axis, depending on machine behaviour or the operation currently executed.</param>
        private void getAutoFocusRangeD104
          (
            out double theMinValueForAutoFocus_mm ,
            out double theMaxValueForAutoFocus_mm ,
            out AutoFocusLimitation theLimitation)
          {

            double t_SafetyDistance_mm;
            Point2D t_ExpectedPosition;

            theLimitation = AutoFocusLimitation.NORMAL;
            theMinValueForAutoFocus_mm = 0;
            theMaxValueForAutoFocus_mm = this.m_Pritalio.PritalioSettings.TableHeightLevel_mm;

            if(this.m_Pritalio.Pen.SurfaceHeight_mm >= 0)
              {

                if(this.m_Pritalio.PritalioSettings.Camera.Type == CameraType.BOSCH_DIGITAL)
                    theMaxValueForAutoFocus_mm = Math.Min(theMaxValueForAutoFocus_mm, this.m_Pritalio.Pen.SurfaceHeight_mm - 8.5);
                else
                    theMaxValueForAutoFocus_mm = Math.Min(theMaxValueForAutoFocus_mm, this.m_Pritalio.Pen.SurfaceHeight_mm - 12);
              }

            t_SafetyDistance_mm = 20;

            if(this.m_Pritalio.PritalioSettings.ToolExchangeSettings != null)
                t_SafetyDistance_mm = this.m_Pritalio.PritalioSettings.ToolExchangeSettings.AutoFocusSafetyDistance_mm;

            t_ExpectedPosition = this.m_Pritalio.Movement.GetExpectedPosition();

            if(this.m_Pritalio.PritalioSettings.WorkingArea_mm == null
               || !this.m_Pritalio.PritalioSettings.WorkingArea_mm.AreAllValuesPositive()
               || !this.m_Pritalio.PritalioSettings.WorkingArea_mm.IsInside(t_ExpectedPosition))
              {

                if(this.m_Pritalio.ToolController != null
                   && !(this.m_Pritalio.ToolController.ToolExchange is ToolExchangeManual)
                   && this.m_Pritalio.PritalioSettings.ToolMagazineChangeHeight_mm > 0)
                  {

                    theMaxValueForAutoFocus_mm = Math.Min(theMaxValueForAutoFocus_mm, this.m_Pritalio.PritalioSettings.ToolMagazineChangeHeight_mm - 14);

                    // Near the magazine these fixed values replace the earlier limits instead of
                    // taking the smaller value. Only non-BOSCH cameras outside operation 16 get
                    // the 1 mm limit and the operator warning.
                    if(Math.Abs(t_ExpectedPosition.Y - this.m_Pritalio.ToolController.ToolExchange.getYPosOfMagazine()) <= t_SafetyDistance_mm)
                      {

                        if(this.m_Pritalio.ActiveOperations.Contains((ActiveOperation) 16))
                          {

                            theMaxValueForAutoFocus_mm = 17;

                            if(this.m_Pritalio.PritalioSettings.Camera.Type == CameraType.BOSCH_DIGITAL)
                                theMaxValueForAutoFocus_mm = 20.5;
                          }
                        else if(this.m_Pritalio.PritalioSettings.Camera.Type != CameraType.BOSCH_DIGITAL)
                          {

                            theMaxValueForAutoFocus_mm = Math.Min(theMaxValueForAutoFocus_mm, 1);
                            theLimitation |= AutoFocusLimitation.SAFETY_TOOL_MAGAZINE;
                          }
                        else
                          {

                            theMaxValueForAutoFocus_mm = 7;
                          }
                      }
                  }

                if(this.m_Pritalio.ToolController != null
                   && this.m_Pritalio.ToolController.ToolExchange != null
                   && this.m_Pritalio.ToolController.ToolExchange.getYPosOfMagazine() > 0)
                  {

                    // At more than the safety distance beyond the magazine in Y, a fixed maximum
                    // is set and the function returns. This clears the magazine flag and skips the
                    // pen up limit.
                    if(t_ExpectedPosition.Y - this.m_Pritalio.ToolController.ToolExchange.getYPosOfMagazine() > t_SafetyDistance_mm)
                      {

                        theMaxValueForAutoFocus_mm = 17;

                        if(this.m_Pritalio.PritalioSettings.Camera.Type == CameraType.BOSCH_DIGITAL)
                          {

                            theMaxValueForAutoFocus_mm = 20.5;

                            if(this.m_Pritalio.ActiveOperations.Contains((ActiveOperation) 5)
                               || this.m_Pritalio.ActiveOperations.Contains((ActiveOperation) 2))
                                theMaxValueForAutoFocus_mm = 27;
                          }

                        theLimitation &= (~AutoFocusLimitation.SAFETY_TOOL_MAGAZINE);

                        return;
                      }

                    if(this.m_Pritalio.PritalioSettings.Camera.Type == CameraType.BOSCH_DIGITAL
                       && this.m_Pritalio.ActiveOperations.Contains((ActiveOperation) 4))
                        theMaxValueForAutoFocus_mm = 20.5;
                  }
              }

            // With no pen, or with a blind or empty tool, the pen up height does not limit the
            // range.
            if(this.m_Pritalio.Pen == null)
                return;

            if(this.m_Pritalio.Pen.CurrentToolType == PritalioToolType.BLIND
               || this.m_Pritalio.Pen.CurrentToolType == PritalioToolType.NONE)
                return;

            theMaxValueForAutoFocus_mm = Math.Min(theMaxValueForAutoFocus_mm, this.m_Pritalio.PritalioSettings.PenUpHeight_mm);
          }


        /// <summary>
        /// Calculates the auto focus range and the user limitation.
        /// </summary>
        /// <param dir="out" name="theMinValueForAutoFocus_mm">Minimum value of the Z axis for the auto focus range.</param>
        /// <param dir="out" name="theMaxValueForAutoFocus_mm">Maximum value of the Z axis for the auto focus range.</param>
        /// <param dir="out" name="theLimitation">Auto focus limitation of the Z axis, depending on machine behaviour or the operation currently executed.</param>
        private void getAutoFocusRange
          (
            out double theMinValueForAutoFocus_mm ,
            out double theMaxValueForAutoFocus_mm ,
            out AutoFocusLimitation theLimitation)
          {

            double t_SafetyDistance_mm;
            double t_RampDistance_mm;
            double t_PenUpHeight_mm;
            Point2D t_ExpectedPosition;
            bool t_IsSurfaceMachine;

            theLimitation = AutoFocusLimitation.NORMAL;
            theMinValueForAutoFocus_mm = 0;
            theMaxValueForAutoFocus_mm = this.m_Pritalio.PritalioSettings.TableHeightLevel_mm;

            // H103 uses its own rules with camera-specific offsets.
            if(this.m_Pritalio.MachineType == PritalioTypes.H103)
              {

                getAutoFocusRangeD104(out theMinValueForAutoFocus_mm , out theMaxValueForAutoFocus_mm , out theLimitation);

                return;
              }

            t_IsSurfaceMachine = this.m_Pritalio.MachineType == PritalioTypes.E44
                                 || this.m_Pritalio.MachineType == PritalioTypes.E34
                                 || this.m_Pritalio.MachineType == PritalioTypes.E33;

            if(this.m_Pritalio.Pen.SurfaceHeight_mm >= 0)
              {

                if(t_IsSurfaceMachine)
                  {

                    // This assignment replaces the table height limit rather than taking the
                    // smaller of the two, so on these machines the surface can raise the limit
                    // above the table level.
                    theMaxValueForAutoFocus_mm = this.m_Pritalio.Pen.SurfaceHeight_mm - 1;

                    if(this.m_Pritalio.ToolController.CurrentlyLoadedTool != null
                       && !ToolTypeExtensions.IsLongTool(this.m_Pritalio.ToolController.CurrentlyLoadedTool.ToolClass.Type))
                        theMaxValueForAutoFocus_mm = theMaxValueForAutoFocus_mm - this.m_Pritalio.PritalioSettings.Material.SurfaceThickness_mm;
                  }
                else if(this.m_Pritalio.ActiveOperations.Contains((ActiveOperation) 5)
                        && (this.m_Pritalio.MachineType == PritalioTypes.S103 || this.m_Pritalio.MachineType == PritalioTypes.S63))
                  {

                    // On S103 and S63 while operation 5 is active, the table height minus 15 mm is
                    // used whatever the surface height is.
                    theMaxValueForAutoFocus_mm = this.m_Pritalio.PritalioSettings.TableHeightLevel_mm - 15;
                  }
                else
                  {

                    // Otherwise the camera stays 12 mm below the surface. For example, a surface
                    // at 40 mm caps the range at 28 mm.
                    theMaxValueForAutoFocus_mm = Math.Min(theMaxValueForAutoFocus_mm, this.m_Pritalio.Pen.SurfaceHeight_mm - 12);
                  }
              }

            t_SafetyDistance_mm = 20;

            if(this.m_Pritalio.PritalioSettings.ToolExchangeSettings != null)
                t_SafetyDistance_mm = this.m_Pritalio.PritalioSettings.ToolExchangeSettings.AutoFocusSafetyDistance_mm;

            t_ExpectedPosition = this.m_Pritalio.Movement.GetExpectedPosition();

            // The magazine and ramp limits apply only when the position is outside a usable
            // working area, or when no usable working area is set.
            if(this.m_Pritalio.PritalioSettings.WorkingArea_mm == null
               || !this.m_Pritalio.PritalioSettings.WorkingArea_mm.AreAllValuesPositive()
               || !this.m_Pritalio.PritalioSettings.WorkingArea_mm.IsInside(t_ExpectedPosition))
              {

                if(this.m_Pritalio.ToolController != null
                   && !(this.m_Pritalio.ToolController.ToolExchange is ToolExchangeManual)
                   && this.m_Pritalio.PritalioSettings.ToolMagazineChangeHeight_mm > 0)
                  {

                    theMaxValueForAutoFocus_mm = Math.Min(theMaxValueForAutoFocus_mm, this.m_Pritalio.PritalioSettings.ToolMagazineChangeHeight_mm - 14);

                    // Within the safety distance of the magazine in Y, the maximum drops to 1 mm.
                    // The SAFETY_TOOL_MAGAZINE flag then makes AutoFocus ask the operator before
                    // continuing.
                    if(Math.Abs(t_ExpectedPosition.Y - this.m_Pritalio.ToolController.ToolExchange.getYPosOfMagazine()) <= t_SafetyDistance_mm)
                      {

                        theMaxValueForAutoFocus_mm = Math.Min(theMaxValueForAutoFocus_mm, 1);
                        theLimitation |= AutoFocusLimitation.SAFETY_TOOL_MAGAZINE;
                      }
                  }

                if(this.m_Pritalio.ToolController != null
                   && this.m_Pritalio.ToolController.MillingDepthAdjuster != null
                   && this.m_Pritalio.ToolController.MillingDepthAdjuster.HasAdjusterRamp
                   && this.m_Pritalio.PritalioSettings.MillingWidthAdjusterConfig != null
                   && this.m_Pritalio.PritalioSettings.MillingWidthAdjusterConfig.DropHeight > 0)
                  {

                    // Clearance below the adjuster drop height. It is 1 mm by default, the
                    // adjusted depth plus 1 mm when a depth is set, and 3.5 mm when an active tool
                    // has no adjusted width.
                    t_RampDistance_mm = 1;

                    if(this.m_Pritalio.ToolController.ActiveToolId >= 0
                       && this.m_Pritalio.ToolController.CurrentAdjustedDepthValue_mm > 0)
                        t_RampDistance_mm = this.m_Pritalio.ToolController.CurrentAdjustedDepthValue_mm + 1;
                    else if(this.m_Pritalio.ToolController.ActiveToolId >= 0
                            && this.m_Pritalio.ToolController.CurrentAdjustedWidthValue_mm <= 0.001)
                        t_RampDistance_mm = 3.5;

                    theMaxValueForAutoFocus_mm = Math.Min(theMaxValueForAutoFocus_mm, this.m_Pritalio.PritalioSettings.MillingWidthAdjusterConfig.DropHeight - t_RampDistance_mm);
                  }
              }

            if(this.m_Pritalio.Pen == null)
                return;

            if(this.m_Pritalio.Pen.CurrentToolType == PritalioToolType.BLIND
               || this.m_Pritalio.Pen.CurrentToolType == PritalioToolType.NONE)
                return;

            t_PenUpHeight_mm = this.m_Pritalio.PritalioSettings.PenUpHeight_mm;

            // On surface machines the pen up height is replaced by the current maximum, so the
            // final minimum leaves that maximum unchanged.
            if(t_IsSurfaceMachine)
                t_PenUpHeight_mm = theMaxValueForAutoFocus_mm;

            theMaxValueForAutoFocus_mm = Math.Min(theMaxValueForAutoFocus_mm, t_PenUpHeight_mm);
          }


        /// <summary>
        /// Auto focuses around the focus height, which is derived from the surface height and the camera focus distance.
        /// - Falls back to the normal auto focus, if no camera focus distance is set or the working area is not usable.
        /// - Outside the working area the tool magazine change height is used as surface height.
        /// - Near an adjuster ramp the search interval is reduced so that the search stays below the drop height.
        /// </summary>
        /// <param dir="in" name="theSearchInterval_mm">The search interval around the focus height.</param>
        /// <returns>Success result of the autofocus process.</returns>
        public override Result AutoFocusAroundFocusHeight(double theSearchInterval_mm)
          {

            double t_SurfaceHeight_mm;
            double t_FocusHeight_mm;
            double t_RampRange_mm;
            Point2D t_ExpectedPosition;
            Point3D t_HeadPosition = null;
            Result t_Result;

            // Without a stored camera focus distance, or without a usable working area, a full
            // auto focus is used instead.
            if(!this.m_Pritalio.PritalioSettings.ShouldSerializeCameraFocusDistanceToSurface_mm())
                return this.AutoFocus();

            if(this.m_Pritalio.PritalioSettings.WorkingArea_mm == null
               || !this.m_Pritalio.PritalioSettings.WorkingArea_mm.AreAllValuesPositive())
                return this.AutoFocus();

            t_ExpectedPosition = this.m_Pritalio.Movement.GetExpectedPosition();

            if(this.m_Pritalio.PritalioSettings.WorkingArea_mm.IsInside(t_ExpectedPosition))
              {

                t_SurfaceHeight_mm = this.m_Pritalio.Pen.SurfaceHeight_mm;
              }
            else
              {

                // Outside the working area the magazine change height is the surface. If the head
                // position cannot be read, or the head is inside the area, the lower of that
                // height and the pen surface is used.
                t_Result = this.m_Pritalio.Head.GetHeadPosition(CurrentPosition.CURRENT, out t_HeadPosition);

                if(t_Result == Result.SUCCESS
                   && t_HeadPosition != null
                   && !this.m_Pritalio.PritalioSettings.WorkingArea_mm.IsInside(t_HeadPosition))
                    t_SurfaceHeight_mm = this.m_Pritalio.PritalioSettings.ToolMagazineChangeHeight_mm;
                else
                    t_SurfaceHeight_mm = Math.Min(this.m_Pritalio.PritalioSettings.ToolMagazineChangeHeight_mm, this.m_Pritalio.Pen.SurfaceHeight_mm);
              }

            // For example, a surface at 40 mm with a focus distance of 11.5 mm gives a focus
            // height of 28.5 mm.
            t_FocusHeight_mm = t_SurfaceHeight_mm - this.m_Pritalio.PritalioSettings.CameraFocusDistanceToSurface_mm;

            // A focus height at or below 0 cannot be reached, so a full auto focus is used.
            if(t_FocusHeight_mm <= 0)
                return this.AutoFocus();

            if(this.m_Pritalio.ToolController != null
               && this.m_Pritalio.ToolController.MillingDepthAdjuster != null
               && this.m_Pritalio.ToolController.MillingDepthAdjuster.HasAdjusterRamp
               && this.m_Pritalio.PritalioSettings.MillingWidthAdjusterConfig != null
               && !this.m_Pritalio.PritalioSettings.WorkingArea_mm.IsInside(t_ExpectedPosition)
               && Math.Abs(t_ExpectedPosition.Y - this.m_Pritalio.PritalioSettings.MillingWidthAdjusterConfig.LowestPositionY) < 30)
              {

                if(t_FocusHeight_mm + theSearchInterval_mm >= this.m_Pritalio.PritalioSettings.MillingWidthAdjusterConfig.DropHeight
                   && t_FocusHeight_mm < this.m_Pritalio.PritalioSettings.MillingWidthAdjusterConfig.DropHeight)
                  {

                    // When the search window would cross the drop height, it is moved to end
                    // exactly at the drop height. For example, a focus at 18, an interval of 4 and
                    // a drop at 20 give a range of 6, an interval of 3 and a new focus at 17, so
                    // the window reaches 20.
                    t_RampRange_mm = this.m_Pritalio.PritalioSettings.MillingWidthAdjusterConfig.DropHeight - (t_FocusHeight_mm - theSearchInterval_mm);

                    if(t_RampRange_mm > 0)
                      {

                        theSearchInterval_mm = 0.5 * t_RampRange_mm;
                        t_FocusHeight_mm = this.m_Pritalio.PritalioSettings.MillingWidthAdjusterConfig.DropHeight - theSearchInterval_mm;
                      }
                  }

                // A window that still reaches the drop height cannot be searched, so a full auto
                // focus is used.
                if(t_FocusHeight_mm + theSearchInterval_mm >= this.m_Pritalio.PritalioSettings.MillingWidthAdjusterConfig.DropHeight)
                    return this.AutoFocus();
              }

            return this.AutoFocusAround(t_FocusHeight_mm, theSearchInterval_mm);
          }


        /// <summary>
        /// Searches the focus level between the given minimum and maximum height of the Z axis.
        /// </summary>
        /// <param dir="in" name="theMinPos_mm">The minimum height position, the Z-Axis will check for focussing.</param>
        /// <param dir="in" name="theMaxPos_mm">The maximum height position, the Z-Axis will check for focussing.</param>
        /// <param dir="in" name="theStartIntervalLength_mm">The start interval length.</param>
        /// <param dir="in" name="theTargetIntervalLength_mm">The target interval length.</param>
        /// <returns>Success result of the focussing process.</returns>
        public override Result MoveToAutoFocus
            (
            double theMinPos_mm ,
            double theMaxPos_mm ,
            double theStartIntervalLength_mm ,
            double theTargetIntervalLength_mm)
          {

            return this.MoveToAutoFocus(theMinPos_mm, theMaxPos_mm, theStartIntervalLength_mm, theTargetIntervalLength_mm, true);
          }


        /// <summary>
        /// Searches the focus level between the given minimum and maximum height of the Z axis.
        /// The search starts at the current Z position, limited to the given range.
        /// </summary>
        /// <param dir="in" name="theMinPos_mm">The minimum height position, the Z-Axis will check for focussing.</param>
        /// <param dir="in" name="theMaxPos_mm">The maximum height position, the Z-Axis will check for focussing.</param>
        /// <param dir="in" name="theStartIntervalLength_mm">The start interval length.</param>
        /// <param dir="in" name="theTargetIntervalLength_mm">The target interval length.</param>
        /// <param dir="in" name="isDropTool">Indicator, if it is allowed to drop the current tool if necessary.</param>
        /// <returns>Success result of the focussing process.</returns>
        public virtual Result MoveToAutoFocus
            (
            double theMinPos_mm ,
            double theMaxPos_mm ,
            double theStartIntervalLength_mm ,
            double theTargetIntervalLength_mm ,
            bool isDropTool)
          {

            double t_Height;

            t_Height = this.m_Pritalio.Movement.CurrentPosition_mm.Z;

            // The start height is clamped into the range, with the maximum taking priority if the
            // range is inverted.
            t_Height = Math.Max(t_Height, theMinPos_mm);

            t_Height = Math.Min(t_Height, theMaxPos_mm);

            return this.MoveToAutoFocus
                (
                  theMinPos_mm ,
                  theMaxPos_mm ,
                  theStartIntervalLength_mm ,
                  theTargetIntervalLength_mm ,
                  t_Height ,
                  this.AutoFocusFilterType ,
                  this.AutoFocusFilterSize ,
                  isDropTool);
          }



        /// <summary>
        /// Searches the focus level with the given filter data.
        /// </summary>
        /// <param dir="in" name="theMinPos_mm">The minimum height position, the Z-Axis will check for focussing.</param>
        /// <param dir="in" name="theMaxPos_mm">The maximum height position, the Z-Axis will check for focussing.</param>
        /// <param dir="in" name="theStartIntervalLength_mm">The start interval length.</param>
        /// <param dir="in" name="theTargetIntervalLength_mm">The target interval length.</param>
        /// <param dir="in" name="theStartPosition_mm">The start position of the focus loop.</param>
        /// <param dir="in" name="theFilterType">The filter type to be used for the focus loop.</param>
        /// <param dir="in" name="theFilterLength">The filter length to be used for the focus loop.</param>
        /// <returns>Success result of the focussing process.</returns>
        internal Result MoveToAutoFocus
            (
            double theMinPos_mm ,
            double theMaxPos_mm ,
            double theStartIntervalLength_mm ,
            double theTargetIntervalLength_mm ,
            double theStartPosition_mm ,
            int theFilterType ,
            int theFilterLength)
          {

            return MoveToAutoFocus(theMinPos_mm, theMaxPos_mm, theStartIntervalLength_mm, theTargetIntervalLength_mm, theStartPosition_mm, theFilterType, theFilterLength, true);
          }



        /// <summary>
        /// Searches the focus level with the given filter data.
        /// - Drops the tool if allowed and necessary.
        /// - Moves the tool head out of the way if the camera sits on a Z axis.
        /// - Opens the camera dialog if the camera is not ready.
        /// - Runs the focus search with the fast stop switched on.
        /// </summary>
        /// <param dir="in" name="theMinPos_mm">The minimum height position, the Z-Axis will check for focussing.</param>
        /// <param dir="in" name="theMaxPos_mm">The maximum height position, the Z-Axis will check for focussing.</param>
        /// <param dir="in" name="theStartIntervalLength_mm">The start interval length.</param>
        /// <param dir="in" name="theTargetIntervalLength_mm">The target interval length.</param>
        /// <param dir="in" name="theStartPosition_mm">The start position of the focus loop.</param>
        /// <param dir="in" name="theFilterType">The filter type to be used for the focus loop.</param>
        /// <param dir="in" name="theFilterLength">The filter length to be used for the focus loop.</param>
        /// <param dir="in" name="isDropTool">Indicator, if it is allowed to drop the current tool if necessary.</param>
        /// <returns>Success result of the focussing process.</returns>
        internal Result MoveToAutoFocus
            (
            double theMinPos_mm ,
            double theMaxPos_mm ,
            double theStartIntervalLength_mm ,
            double theTargetIntervalLength_mm ,
            double theStartPosition_mm ,
            int theFilterType ,
            int theFilterLength ,
            bool isDropTool)
          {

            Result t_Result;

            Result t_FinalResult = (Result) 4130;

            bool t_IsFastStopActive;

            double t_HeadHeight_mm;

            int t_FocusResult;

            if(this.m_Pritalio == null)
                return (Result) (-1);

            if(!this.m_Pritalio.ZAxis.IsFullAxis)
                return (Result) (-1);

            if(!this.m_Pritalio.ZAxis.IsMoveableAxis)
                return (Result) (-1);

            if(isDropTool)
              {

                t_Result = this.m_Camera.RemoveToolIfNecessary();

                if(t_Result != Result.SUCCESS)
                    return t_Result;
              }

            // When the camera sits on axis 4 or 5, the tool head on ZAxis1 is first moved out of
            // the way. It goes to 0, or to 5 mm for the H103 BOSCH camera when operations 5, 2 and
            // 4 are all inactive.
            if(this.m_Pritalio.ZAxisWithCamera == (AxisID) 4 || this.m_Pritalio.ZAxisWithCamera == (AxisID) 5)
              {

                t_HeadHeight_mm = 0;

                if(this.m_Pritalio.PritalioSettings.Camera.Type == CameraType.BOSCH_DIGITAL
                   && this.m_Pritalio.MachineType == PritalioTypes.H103
                   && !this.m_Pritalio.ActiveOperations.Contains((ActiveOperation) 5)
                   && !this.m_Pritalio.ActiveOperations.Contains((ActiveOperation) 2)
                   && !this.m_Pritalio.ActiveOperations.Contains((ActiveOperation) 4))
                    t_HeadHeight_mm = 5;

                t_Result = this.m_Pritalio.ZAxis1.MoveAbsZ(t_HeadHeight_mm);

                if(t_Result != Result.SUCCESS)
                    return t_Result;

                // Synchronizes so that the head move is complete before focusing starts.
                this.m_Pritalio.SynchronizeMachine();
              }

            if(this.m_Camera.IsCameraInitialized == false
               || this.m_CameraIP.Ipman == null
               || this.m_Camera.CameraView == null
               || this.m_Camera.CameraView.Visible == false
               || this.m_Camera.CameraView.IsDisposed
               || this.m_CameraIP.ActiveImageChain == null
               || this.m_CameraIP.ActiveImageChain.CameraDisconnected)
              {

                t_Result = this.m_Camera.ShowCameraDialog(this.m_Camera.SubDialogOwnerControl, true);

                if(t_Result != Result.SUCCESS)
                    return t_Result;
              }

            // Checked again because the camera dialog may return success while leaving no
            // connected chain.
            if(this.m_CameraIP.ActiveImageChain == null || this.m_CameraIP.ActiveImageChain.CameraDisconnected)
                return (Result) 3030;

            // Operation 6 marks focusing as active. If it is already active, the call fails
            // instead of running a second search.
            if(this.m_Pritalio.ActiveOperations.Add((ActiveOperation) 6) == false)
                return (Result) 3000;

            try
              {

                this.m_Pritalio.EventsAndMessages.ExecuteTemporaryMessageNeeded
                    (
                    this ,
                    TemporaryMessageEventArgs.Type.FOCUSSING ,
                    TemporaryMessageEventArgs.Status.START);

                if(this.m_CameraIP.Ipman.Focussing == null)
                  {

                    t_FinalResult = (Result) (-1);

                    return t_FinalResult;
                  }

                // The fast stop is forced on for the search and restored to its previous state
                // afterwards. If FindFocusLevel throws, the restore is skipped.
                t_IsFastStopActive = this.m_Pritalio.Cover.IsFastStopActive;

                if(!t_IsFastStopActive)
                    this.m_Pritalio.Cover.SwitchFastStop(true);

                t_FocusResult = this.m_CameraIP.Ipman.Focussing.FindFocusLevel(this.m_CameraIP.ActiveImageChain,
                                                                                 theMinPos_mm,
                                                                                 theMaxPos_mm,
                                                                                 theStartIntervalLength_mm,
                                                                                 theTargetIntervalLength_mm,
                                                                                 theStartPosition_mm,
                                                                                 (EAFFilter)theFilterType,
                                                                                 theFilterLength);

                this.m_Pritalio.Cover.SwitchFastStop(t_IsFastStopActive);

                // Any nonzero result from FindFocusLevel counts as a focus failure.
                if(t_FocusResult != 0)
                    t_FinalResult = (Result) 4120;
                else
                    t_FinalResult = Result.SUCCESS;

                return t_FinalResult;
              }
            finally
              {

                // The finally block always clears operation 6 and reports END or ERROR. This
                // includes the early return when no focusing object exists.
                this.m_Pritalio.ActiveOperations.Remove((ActiveOperation) 6);

                if(t_FinalResult != Result.SUCCESS)
                  {
                    this.m_Pritalio.EventsAndMessages.ExecuteTemporaryMessageNeeded
                        (
                        this ,
                        TemporaryMessageEventArgs.Type.FOCUSSING ,
                        TemporaryMessageEventArgs.Status.ERROR);
                  }
                else
                  {
                    this.m_Pritalio.EventsAndMessages.ExecuteTemporaryMessageNeeded
                        (
                        this ,
                        TemporaryMessageEventArgs.Type.FOCUSSING ,
                        TemporaryMessageEventArgs.Status.END);
                  }
              }
          }


        /// <summary>
        /// Moves to the given focus height.
        /// </summary>
        /// <param dir="in" name="theOffset_mm">Offset for the focus height if necessary</param>
        /// <returns>Success result of the move to focus height process.</returns>
        public override Result MoveToFocusHeight(double theOffset_mm)
          {

            Result t_Result;

            double t_Height;

            double t_HeadHeight_mm;

            if(this.m_Pritalio == null)
                return (Result) (-1);

            if(!this.m_Pritalio.ZAxis.IsFullAxis)
                return (Result) (-1);

            if(!this.m_Pritalio.ZAxis.IsMoveableAxis)
                return (Result) (-1);

            if(this.m_Pritalio.ZAxisWithCamera == (AxisID) 4 || this.m_Pritalio.ZAxisWithCamera == (AxisID) 5)
              {

                // In MoveToFocusHeight the head defaults to 5 mm and goes to 0 during operations
                // 5, 2, 15 or 4. The default is the reverse of the one used for the search.
                t_HeadHeight_mm = 5;

                if(this.m_Pritalio.ActiveOperations.Contains((ActiveOperation) 5)
                   || this.m_Pritalio.ActiveOperations.Contains((ActiveOperation) 2)
                   || this.m_Pritalio.ActiveOperations.Contains((ActiveOperation) 15)
                   || this.m_Pritalio.ActiveOperations.Contains((ActiveOperation) 4))
                    t_HeadHeight_mm = 0;

                t_Result = this.m_Pritalio.ZAxis1.MoveAbsZ(t_HeadHeight_mm);

                if(t_Result != Result.SUCCESS)
                    return t_Result;

                this.m_Pritalio.SynchronizeMachine();
              }

            if(this.m_Pritalio.PritalioSettings == null)
                return Result.FUNCTION_NOT_ALLOWED;

            if(this.m_Pritalio.ZAxis == null)
                return Result.FUNCTION_NOT_ALLOWED;

            t_Result = getFocusHeightLevel(out t_Height);

            if(t_Result != Result.SUCCESS)
                return t_Result;

            t_Height += theOffset_mm;

            // A target outside the valid Z range is refused rather than moved to.
            if(this.m_Pritalio.ZAxis.isZPositionValid(t_Height, false) == false)
                return Result.FUNCTION_NOT_ALLOWED;

            return this.m_Pritalio.ZAxis.MoveAbsZ(t_Height);
          }

        /// <summary>
        /// Calculates the height of the Z axis, where the camera is in focus with the surface.
        /// </summary>
        /// <param dir="out" name="aFocusHeightLevel_mm">The focus height level; -1, if no camera focus distance is set.</param>
        /// <returns>Success result of the calculation.</returns>
        internal Result getFocusHeightLevel(out double aFocusHeightLevel_mm)
          {

            Point3D t_RPosition;
            Result t_Result;

            if(this.m_Pritalio.PritalioSettings.CameraFocusDistanceToSurface_mm <= 0)
              {

                aFocusHeightLevel_mm = -1;

                return Result.FUNCTION_NOT_ALLOWED;
              }

            t_Result = ((HeadController)this.m_Pritalio.Head).GetHeadPosition((HeadTypes) 2, CurrentPosition.CURRENT, out t_RPosition);

            aFocusHeightLevel_mm = this.m_Pritalio.Pen.SurfaceHeight_mm;

            // When the head position cannot be read or lies outside the working area, the surface
            // is capped at the magazine change height. It is also capped at the adjuster block
            // height when a ramp exists.
            if(t_Result != Result.SUCCESS || !this.m_Pritalio.PritalioSettings.WorkingArea_mm.IsInside(t_RPosition))
              {

                aFocusHeightLevel_mm = (Math.Min((aFocusHeightLevel_mm), this.m_Pritalio.PritalioSettings.ToolMagazineChangeHeight_mm));

                if(this.m_Pritalio.ToolController.MillingDepthAdjuster.HasAdjusterRamp
                   && this.m_Pritalio.PritalioSettings.MillingWidthAdjusterConfig != null)
                    aFocusHeightLevel_mm = (Math.Min((aFocusHeightLevel_mm), this.m_Pritalio.PritalioSettings.MillingWidthAdjusterConfig.BlockHeight));
              }

            // The result is the surface minus the focus distance. A focus distance of 0 or less
            // gives -1 and FUNCTION_NOT_ALLOWED instead.
            aFocusHeightLevel_mm = aFocusHeightLevel_mm - this.m_Pritalio.PritalioSettings.CameraFocusDistanceToSurface_mm;

            return Result.NOERROR;
          }



        /// <summary>
        /// Measures the distance from the camera focus to the surface.
        /// Auto focuses on every search point and calculates the mean height of the measured points
        /// without the highest and the lowest one, moves there and asks the user, if the focus fits.
        /// As long as the user denies, the search points are shifted and the measurement is repeated.
        /// The measured distance is stored in the camera settings.
        /// </summary>
        /// <param dir="in" name="theSearchPoints">The search points as List. Only X and Y are needed, they will be moved into the working area if necessary.</param>
        /// <param dir="in" name="theMainFocusPoint">The point to show after the measurement. If empty, the last search point stays.</param>
        /// <returns>Success result of the measurement process.</returns>
        internal override Result MeasureCurrentFocusDistanceToSurface_mm
            (
            List<Point2D> theSearchPoints ,
            Point2D theMainFocusPoint)
          {

            List<Point2D> t_SearchPointList = new List<Point2D>();
            double t_AreaOfQuadrant = 3;
            bool t_IsSafetyAreaEnabled = true;

            if(theSearchPoints == null || theSearchPoints.Count <= 0)
                return Result.FUNCTION_NOT_ALLOWED;

            t_IsSafetyAreaEnabled = true;

            Point2D t_Point;

            foreach(Point2D t_SearchPoint in theSearchPoints)
              {

                t_Point = new Point2D();
                t_SearchPoint.CopyValuesTo(ref t_Point);
                t_SearchPointList.Add(t_Point);
              }




            double t_FocusHeight = -1;

            Point2D t_CalculatedFocusPoint = new Point2D(0, 0);



                  // Repeats until the operator confirms a focus with Yes. A Yes sets t_FocusHeight
                  // from the surface height minus the Z position, so a Yes whose result is still
                  // negative starts another round.
                  while(t_FocusHeight < 0)
                  {

                    List<double> t_FocusHeightList;
                    Result t_Result;
                    DialogResult t_DialogResult;

                    t_FocusHeightList = new List<double>(t_SearchPointList.Count);

                    // A null working area ends the loop with no heights measured. The mean then
                    // stays 0 and Z is sent to 0.
                    for(int t_FocusPointCounter = 0;
                        t_FocusPointCounter < t_SearchPointList.Count && this.m_Pritalio.PritalioSettings.WorkingArea_mm != null;
                        t_FocusPointCounter++)
                      {





                        int t_ErrorHandlerCounter = 0;



                        // Points outside the working area step 0.9 mm (0.3 of 3) toward the center
                        // on each axis. After 11 steps the point is set to the center itself, so
                        // the loop always ends.
                        while(this.m_Pritalio.PritalioSettings.WorkingArea_mm.IsInside(t_SearchPointList[t_FocusPointCounter]) == false)
                          {

                            if(t_SearchPointList[t_FocusPointCounter].X > this.m_Pritalio.PritalioSettings.WorkingArea_mm.Center.X)
                              t_SearchPointList[t_FocusPointCounter].X -= 0.3 * t_AreaOfQuadrant;
                            else
                              t_SearchPointList[t_FocusPointCounter].X += 0.3 * t_AreaOfQuadrant;



                            if(t_SearchPointList[t_FocusPointCounter].Y > this.m_Pritalio.PritalioSettings.WorkingArea_mm.Center.Y)
                              t_SearchPointList[t_FocusPointCounter].Y -= 0.3 * t_AreaOfQuadrant;
                            else
                              t_SearchPointList[t_FocusPointCounter].Y += 0.3 * t_AreaOfQuadrant;


                            t_ErrorHandlerCounter = t_ErrorHandlerCounter + 1;
                            if(t_ErrorHandlerCounter > 10)
                              {



                                t_SearchPointList[t_FocusPointCounter].X = this.m_Pritalio.PritalioSettings.WorkingArea_mm.Center.X;



                                t_SearchPointList[t_FocusPointCounter].Y = this.m_Pritalio.PritalioSettings.WorkingArea_mm.Center.Y;
                                break;

                              }
                          }

                        t_Result = this.m_Pritalio.Camera.MoveCameraToPosition(t_SearchPointList[t_FocusPointCounter]);

                        if(t_Result != Result.SUCCESS)
                          return t_Result;

                        t_Result = this.m_Pritalio.Camera.FocusController.AutoFocus();

                        if(t_Result != Result.SUCCESS)
                          return t_Result;

                        // Records the Z position that auto focus reached for this point.
                        t_FocusHeightList.Add(this.m_Pritalio.ZAxis.ExpectedZPosition_mm);

                      }

                    double t_MidFocusHeight;
                    t_MidFocusHeight = 0;
                    // With a single height that height is used directly. With two, both are
                    // averaged. With three or more, the highest and the lowest are dropped and the
                    // rest are averaged.
                    if(t_FocusHeightList.Count == 1)
                      {
                        t_MidFocusHeight = t_FocusHeightList[0];
                      }
                    else
                      {
                        // Both indices start at 0. If all heights are equal, only index 0 is
                        // excluded.
                        int t_HighestHeight = 0;
                        int t_LowestHeight = 0;

                        for(int t_SortHeightList = 1;
                            t_SortHeightList < t_FocusHeightList.Count;
                            t_SortHeightList++)
                          {
                            if(t_FocusHeightList[t_SortHeightList] > t_FocusHeightList[t_HighestHeight])
                              t_HighestHeight = t_SortHeightList;
                            if(t_FocusHeightList[t_SortHeightList] < t_FocusHeightList[t_LowestHeight])
                              t_LowestHeight = t_SortHeightList;
                          }

                        double t_Height = 0;
                        int t_HeightCount = 0;

                        for(int t_CalculateCameraHeight = 0;
                            t_CalculateCameraHeight < t_FocusHeightList.Count;
                            t_CalculateCameraHeight++)
                          {
                            if(t_FocusHeightList.Count <= 2
                               || (t_CalculateCameraHeight != t_HighestHeight && t_CalculateCameraHeight != t_LowestHeight))
                              {
                                t_Height += t_FocusHeightList[t_CalculateCameraHeight];
                                t_HeightCount++;
                              }
                          }

                        // With exactly two points, both are kept and averaged. For example, heights
                        // 10, 12 and 14 give a mean of 12.
                        if(t_HeightCount > 1)
                          t_Height /= t_HeightCount;

                        t_MidFocusHeight = t_Height;
                      }



                    t_Result = this.m_Pritalio.ZAxis.MoveAbsZ(t_MidFocusHeight);

                    if(t_Result != Result.SUCCESS)
                      return t_Result;

                    // Moves to the main point only when it is given with all values positive. Any
                    // failure of that move is ignored.
                    if(theMainFocusPoint != null && theMainFocusPoint.AreAllValuesPositive(true))
                      {

                        t_Result = m_Camera.MoveCameraToPosition(theMainFocusPoint);
                      }



                    bool t_FastStopActiveTemp = this.m_Pritalio.Cover.IsFastStopActive;

                    // The fast stop is turned off while the operator may move the machine. The
                    // previous state is restored at the end of each round, and before the return
                    // on Cancel.
                    this.m_Pritalio.Cover.SwitchFastStop(false);

                    CProMessageBox t_MsgBox = null;

                    GALDELIO.Core.Utility.UI.ThreadSafeAccess.InvokeIfRequired
                    (
                      this.m_Pritalio.InvokableForm ,
                      delegate()
                        {
                          t_MsgBox = new GALDELIO.Core.UI.Common.CoreResources.Forms.CProMessageBox();
                          t_MsgBox.MessageIcon = Icons.Messages_ShowQuestions;
                          t_MsgBox.HeaderText = TranslationController.tr(CoreResources.Messages_MessageBoxCameraChange, this);
                          t_MsgBox.InfoText = TranslationController.tr(CoreResources.Messages_MessageBox_DoesOldFocusFit, this);
                          t_MsgBox.UpdateButtons(CProStdButton.YESNOCANCEL);
                          t_MsgBox.Show(this.m_Pritalio.InvokableForm);
                          // The result is reset after Show so the polling loop waits for a real
                          // button press.
                          t_MsgBox.DialogResult = DialogResult.None;
                          t_MsgBox.DefaultButton = MessageBoxDefaultButton.Button3;
                          this.fireAllowUserMovements(true);
                        });

                    // Polls the non-modal box every 250 ms while pumping messages, so the operator
                    // can jog the camera before answering. This holds the calling thread until a
                    // button sets a result other than None.
                    while(t_MsgBox.DialogResult == DialogResult.None)
                      {



                        System.Windows.Forms.Application.DoEvents();
                        Thread.Sleep(250);
                      }

                    this.fireAllowUserMovements(false);

                    t_DialogResult = t_MsgBox.DialogResult;

                    // Closing and disposing run on the form thread that created the box.
                    GALDELIO.Core.Utility.UI.ThreadSafeAccess.InvokeIfRequired
                    (
                      this.m_Pritalio.InvokableForm ,
                      delegate()
                        {
                          t_MsgBox.Close();
                          t_MsgBox.Dispose();
                        });


                    if(t_DialogResult == DialogResult.Yes)
                      {
                        // The stored distance is the settings surface height minus the Z position
                        // held after the confirmation. For example, a surface at 40 mm with Z at
                        // 28.5 mm stores 11.5 mm.
                        t_FocusHeight = m_Pritalio.PritalioSettings.SurfaceHeight_mm - m_Pritalio.ZAxis.ExpectedZPosition_mm;
                      }
                    else if(t_DialogResult == DialogResult.Cancel)
                      {
                        this.m_Pritalio.Cover.SwitchFastStop(t_FastStopActiveTemp);
                        return Result.CAMERAERROR_CANCELLED;
                      }
                    else if (!t_IsSafetyAreaEnabled)

                      return Result.CAMERAERROR_CANCELLED;






                    bool t_DidUserMoveCamera = false;



                    // With a single search point, a camera position that the operator moved
                    // becomes the new search point. The automatic quadrant shift is then skipped.
                    if(t_DialogResult == DialogResult.No && t_SearchPointList.Count == 1)
                      {



                        Point3D t_CurrentPosition;

                        t_Result = this.m_Pritalio.Head.GetHeadPosition((HeadTypes) 2, CurrentPosition.CURRENT, out t_CurrentPosition);



                        if(t_Result == Result.SUCCESS)
                          {
                            if(Math.Abs(t_CurrentPosition.X - t_SearchPointList[0].X) > 0.001 ||
                                Math.Abs(t_CurrentPosition.Y - t_SearchPointList[0].Y) > 0.001)
                              {
                                t_DidUserMoveCamera = true;
                                t_SearchPointList[0].X = t_CurrentPosition.X;
                                t_SearchPointList[0].Y = t_CurrentPosition.Y;
                              }
                          }
                      }

                    // The shift is added to t_CalculatedFocusPoint, which is never reset, so it
                    // grows by 3 mm per axis each round. For example, after two denials points
                    // move 3 mm and then a further 6 mm, heading toward the working area center.
                    if(t_DidUserMoveCamera == false)
                      {
                        // The direction is decided only from the first point and then applied to
                        // all points, so every point moves by the same offset.
                        if(t_SearchPointList[0].X < m_Pritalio.PritalioSettings.WorkingArea_mm.Center.X)
                          t_CalculatedFocusPoint.X += t_AreaOfQuadrant;
                        else
                          t_CalculatedFocusPoint.X -= t_AreaOfQuadrant;

                        if(t_SearchPointList[0].Y < m_Pritalio.PritalioSettings.WorkingArea_mm.Center.Y)
                          t_CalculatedFocusPoint.Y += t_AreaOfQuadrant;
                        else
                          t_CalculatedFocusPoint.Y -= t_AreaOfQuadrant;

                        for(int t_FocusPointCounter = 0;
                            t_FocusPointCounter < t_SearchPointList.Count;
                            t_FocusPointCounter++)
                          {
                            t_SearchPointList[t_FocusPointCounter].X += t_CalculatedFocusPoint.X;
                            t_SearchPointList[t_FocusPointCounter].Y += t_CalculatedFocusPoint.Y;
                          }
                      }

                    this.m_Pritalio.Cover.SwitchFastStop(t_FastStopActiveTemp);
                  }

            // Reached only after a Yes. Cancel, and any failed move or auto focus, return earlier
            // and leave the stored distance unchanged.
            m_Pritalio.PritalioSettings.Camera.CurrentFocusDistanceToSurface_mm = t_FocusHeight;

            return Result.NOERROR;

          }

    }
  }
