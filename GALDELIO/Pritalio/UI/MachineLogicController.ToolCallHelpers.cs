/*
 * Collects static forwarding helpers for MachineLogicController. Most take their target as a plain
 * object, cast it to one concrete settings, machine, tool-library or UI type, then read a
 * property, write one, or call one method, and return the result unchanged. A few instead compare
 * two TimeSpans, classify a ToolType, or call a static OperationToolMagazin method. No helper
 * keeps state or calls another helper. The only lasting effect is on the objects passed in, which
 * the setters and calls such as Clear change in place. A target of the wrong runtime type throws
 * InvalidCastException at the cast before any member runs, and a null target of an instance-member
 * helper throws NullReferenceException.
 */
namespace GALDELIO.Pritalio.UI
{
    #region using 

    using System;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    #endregion using

    public partial class   MachineLogicController : GALDELIO.CPro2DBase.UI.MachineLogicController
    {
        #region Methods

        /// <summary>
        /// Writes into the caller's own rectangle. C# does not allow assigning a property on an
        /// unboxed struct value, so RectangleBase is a reference type here and the change lands on
        /// the passed object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetYMin(
            object rectangle,
            double value)
        {
            ((GALDELIO.Core.Utility.Maths.RectangleBase)rectangle).YMin = value;
        }

        /// <summary>
        /// Changes only XMin. This helper does not check the new value against XMax, so any
        /// ordering rule among the four bounds belongs to RectangleBase and not to these setters.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetXMin(
            object rectangle,
            double value)
        {
            ((GALDELIO.Core.Utility.Maths.RectangleBase)rectangle).XMin = value;
        }

        /// <summary>
        /// Same pattern as SetYMin, for the upper Y bound.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetYMax(
            object rectangle,
            double value)
        {
            ((GALDELIO.Core.Utility.Maths.RectangleBase)rectangle).YMax = value;
        }

        /// <summary>
        /// Same pattern as SetXMin, for the upper X bound.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetXMax(
            object rectangle,
            double value)
        {
            ((GALDELIO.Core.Utility.Maths.RectangleBase)rectangle).XMax = value;
        }

        /// <summary>
        /// Returns the adjuster config typed as object, so the caller must cast it back to use it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetMillingWidthAdjusterConfig(
            object settings)
        {
            return ((GALDELIO.Pritalio.Machines.SettingsManagement.Settings)settings).MillingWidthAdjusterConfig;
        }

        /// <summary>
        /// The value is returned exactly as stored; no unit conversion or clamping happens here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetLowestPositionY(
            object rampSettings)
        {
            // The argument must be a PritalioSettings_AdjusterRamp. Other Settings types are
            // rejected by the cast.
            return ((GALDELIO.Pritalio.Machines.SettingsManagement.PritalioSettings_AdjusterRamp)rampSettings).LowestPositionY;
        }

        /// <summary>
        /// Takes the same ramp settings object as GetLowestPositionY and returns
        /// WidthOfWholeBlock_mm without conversion.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetWidthOfWholeBlock(
            object rampSettings)
        {
            return ((GALDELIO.Pritalio.Machines.SettingsManagement.PritalioSettings_AdjusterRamp)rampSettings).WidthOfWholeBlock_mm;
        }

        /// <summary>
        /// PritalioController here is the Machines.Machine type, the same one that
        /// AbortControllerExecution, GetIsBufferFilled and GetPressure cast to.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetHeadRadius(
            object controller)
        {
            // Head radius is read in millimetres from the PritalioController.
            return ((GALDELIO.Pritalio.Machines.Machine.PritalioController)controller).HeadRadius_mm;
        }

        /// <summary>
        /// Forwards the flag unchanged to GetFiducialRect and boxes the result as object.
        /// IsRectInside accepts that result only if it is a Rect2D.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFiducialMark(
            object processData,
            bool useMachineFiducials)
        {
            return ((GALDELIO.CPro2DBase.UI.MachineProcessDatas)processData).GetFiducialRect(useMachineFiducials);
        }

        /// <summary>
        /// IsInside is invoked on rectangle with test as its argument, so swapping the two
        /// arguments changes whose method runs. Both must be Rect2D, a different type from the
        /// RectangleBase used by the setters.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsRectInside(
            object rectangle,
            object test)
        {
            return ((GALDELIO.Core.Utility.Maths.Rect2D)rectangle).IsInside((GALDELIO.Core.Utility.Maths.Rect2D)test);
        }

        /// <summary>
        /// Returns the DialogResult from AskOutOfCameraArea unchanged and leaves acting on the
        /// user's answer to the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DialogResult AskOutOfCameraArea(
            object messages)
        {
            return ((GALDELIO.CPro2DBase.UI.MachineMessages)messages).AskOutOfCameraArea();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetIsVacuumTableMounted(
            object machineSettings)
        {
            // The cast targets the CPro2DBase MachineSettings type, not the Pritalio Settings type
            // used elsewhere in this class.
            return ((GALDELIO.CPro2DBase.Machines.Settings.MachineSettings)machineSettings).IsVacuumTableMounted;
        }

        /// <summary>
        /// Passes the reason through and returns the Result from AbortExecution. The helper does
        /// not inspect it, so a failed abort shows only if the caller checks the Result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static GALDELIO.Core.Client.IContracts.Enumerations.Result AbortControllerExecution(
            object controller,
            GALDELIO.Pritalio.Machines.AbortReason reason)
        {
            return ((GALDELIO.Pritalio.Machines.Machine.PritalioController)controller).AbortExecution(reason);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetIsBufferFilled(
            object controller)
        {
            return ((GALDELIO.Pritalio.Machines.Machine.PritalioController)controller).IsBufferFilled;
        }

        /// <summary>
        /// The comparison is strict, so equal spans give false. For example, 00:00:05 against
        /// 00:00:05 returns false, while 00:00:04 against 00:00:05 returns true. A negative span
        /// counts as shorter than zero.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsShorterThan(
            System.TimeSpan first,
            System.TimeSpan second)
        {
            return first < second;
        }

        /// <summary>
        /// Returns Pressure as object. SwitchAirCushion and SwitchAirSealing cast their argument to
        /// Auxiliaries.PressureController.Pressure, so this value fits them only if it has that
        /// type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetPressure(
            object controller)
        {
            return ((GALDELIO.Pritalio.Machines.Machine.PritalioController)controller).Pressure;
        }

        /// <summary>
        /// The SwitchState goes through unchanged. This helper does not read the current cushion
        /// state first and leaves air sealing alone, which has its own helper below.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static GALDELIO.Core.Client.IContracts.Enumerations.Result SwitchAirCushion(
            object pressure,
            GALDELIO.Core.Client.IContracts.Enumerations.State.SwitchState state)
        {
            return ((GALDELIO.Pritalio.Machines.Auxiliaries.PressureController.Pressure)pressure).SwitchAirCushion(state);
        }

        /// <summary>
        /// Mirrors SwitchAirCushion on the same Pressure type, but calls SwitchAirSealing and
        /// returns that method's Result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static GALDELIO.Core.Client.IContracts.Enumerations.Result SwitchAirSealing(
            object pressure,
            GALDELIO.Core.Client.IContracts.Enumerations.State.SwitchState state)
        {
            return ((GALDELIO.Pritalio.Machines.Auxiliaries.PressureController.Pressure)pressure).SwitchAirSealing(state);
        }

        /// <summary>
        /// Both points must be Point2D. The result is whatever ChebyshevDistanceTo returns when
        /// measuring from location to otherLocation.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetChebyshevDistance(
            object location,
            object otherLocation)
        {
            return ((GALDELIO.Core.Utility.Point2D)location).ChebyshevDistanceTo((GALDELIO.Core.Utility.Point2D)otherLocation);
        }

        /// <summary>
        /// Returns the active tool as object. ExchangeDispenseTool and CleanDispenserWithOneShot
        /// act on the same Dispenser type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetActiveDispenseTool(
            object dispenser)
        {
            return ((GALDELIO.Pritalio.Machines.Auxiliaries.Dispensing.Dispenser)dispenser).ActiveDispenseTool;
        }

        /// <summary>
        /// Reads only the settings flag. Whether a given tool counts as long is a separate check in
        /// IsLongToolType, and combining the two is up to the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetUseAdjustmentForLongTools(
            object settings)
        {
            return ((GALDELIO.Pritalio.Machines.SettingsManagement.Settings)settings).ToolExchange_UseAdjustmentForLongTools;
        }

        /// <summary>
        /// Calls the IsLongTool extension method in its static form, so the ToolType enum value is
        /// a plain argument and no object cast is involved.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsLongToolType(
            GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolType toolType)
        {
            return GALDELIO.Pritalio.Machines.Common.ToolTypeExtensions.IsLongTool(toolType);
        }

        /// <summary>
        /// ZPenetrationOffset is returned as stored on the ToolTask.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetZPenetrationOffset(
            object toolTask)
        {
            return ((GALDELIO.Core.ToolLibrary.ToolTask)toolTask).ZPenetrationOffset;
        }

        /// <summary>
        /// Returns Name as object. FindToolClass and AskInsertMissingTool cast their name arguments
        /// back to string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetToolClassName(
            object toolClass)
        {
            return ((GALDELIO.Core.ToolLibrary.ToolClass)toolClass).Name;
        }

        /// <summary>
        /// Repetition is an int, unlike the double speed values read from the same ToolTask.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetRepetition(
            object toolTask)
        {
            return ((GALDELIO.Core.ToolLibrary.ToolTask)toolTask).Repetition;
        }

        /// <summary>
        /// Reads the same FeedSpeed property that SetFeedSpeed writes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetFeedSpeed(
            object toolTask)
        {
            return ((GALDELIO.Core.ToolLibrary.ToolTask)toolTask).FeedSpeed;
        }

        /// <summary>
        /// Writes straight into the ToolTask; ToolTask is a reference type, since this property
        /// assignment through the cast compiles. Every holder of that task therefore sees the new
        /// speed, and no range check happens here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFeedSpeed(
            object toolTask,
            double value)
        {
            ((GALDELIO.Core.ToolLibrary.ToolTask)toolTask).FeedSpeed = value;
        }

        /// <summary>
        /// RepetitionSpeed1 through 3 have getters only in this group.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetRepetitionSpeed1(
            object toolTask)
        {
            return ((GALDELIO.Core.ToolLibrary.ToolTask)toolTask).RepetitionSpeed1;
        }

        /// <summary>
        /// Same as GetRepetitionSpeed1, for the second speed value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetRepetitionSpeed2(
            object toolTask)
        {
            return ((GALDELIO.Core.ToolLibrary.ToolTask)toolTask).RepetitionSpeed2;
        }

        /// <summary>
        /// Same as GetRepetitionSpeed1, for the third speed value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetRepetitionSpeed3(
            object toolTask)
        {
            return ((GALDELIO.Core.ToolLibrary.ToolTask)toolTask).RepetitionSpeed3;
        }

        /// <summary>
        /// Reads the value that SetRepetitionSpeedOld writes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetRepetitionSpeedOld(
            object toolTask)
        {
            return ((GALDELIO.Core.ToolLibrary.ToolTask)toolTask).RepetitionSpeedOld;
        }

        /// <summary>
        /// RepetitionSpeedOld and FeedSpeed are the only ToolTask values these helpers can write,
        /// and the write changes the shared task object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetRepetitionSpeedOld(
            object toolTask,
            double value)
        {
            ((GALDELIO.Core.ToolLibrary.ToolTask)toolTask).RepetitionSpeedOld = value;
        }

        /// <summary>
        /// Returns the Result of the save so the caller can detect a failure; the helper itself
        /// ignores it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static GALDELIO.Core.Client.IContracts.Enumerations.Result SaveToolHolderMagazineSettings(
            object toolController)
        {
            return ((GALDELIO.Pritalio.Machines.ToolControlling.ToolController)toolController).SaveToolHolderMagazineSettings();
        }

        /// <summary>
        /// Casts to the concrete List&lt;ToolInstance&gt;. An array or other IList holding the same
        /// elements fails the cast, and an empty list gives 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetToolInstanceCount(
            object toolInstances)
        {
            return ((System.Collections.Generic.List<GALDELIO.Core.ToolLibrary.ToolInstance>)toolInstances).Count;
        }

        /// <summary>
        /// Both arguments are cast before ReSyncToolParameters runs. A wrong toolInstance type
        /// therefore throws before any resync starts, even when toolController is valid.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static GALDELIO.Core.Client.IContracts.Enumerations.Result ReSyncToolParameters(
            object toolController,
            object toolInstance)
        {
            return ((GALDELIO.Pritalio.Machines.ToolControlling.ToolController)toolController).ReSyncToolParameters((GALDELIO.Core.ToolLibrary.ToolInstance)toolInstance);
        }

        /// <summary>
        /// Empties the list in place rather than replacing it, so every other reference to the same
        /// list also sees zero items afterward.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearToolsOfToolHolder(
            object toolsOfToolHolder)
        {
            ((System.Collections.Generic.List<MachineLogicController.ToolOfToolHolder>)toolsOfToolHolder).Clear();
        }

        /// <summary>
        /// Returns ClassID boxed as object, which is ready to compare with GetSpotToolClassId.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetToolClassId(
            object toolClass)
        {
            return ((GALDELIO.Core.ToolLibrary.ToolClass)toolClass).ClassID;
        }

        /// <summary>
        /// Color is a System.Drawing struct, so the caller receives a copy of the class colour.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Color GetToolClassColor(
            object toolClass)
        {
            return ((GALDELIO.Core.ToolLibrary.ToolClass)toolClass).Color;
        }

        /// <summary>
        /// Both this and GetToolClassId return object. Comparing two results with == on object
        /// compares references, so matching a spot's class to a tool class needs Equals.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSpotToolClassId(
            object spot)
        {
            return ((GALDELIO.Pritalio.Machines.ToolControlling.ToolHolderMagazineSpot)spot).ToolType_ClassId;
        }

        /// <summary>
        /// Returns whatever Tool the spot currently holds, as object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSpotTool(
            object spot)
        {
            return ((GALDELIO.Pritalio.Machines.ToolControlling.ToolHolderMagazineSpot)spot).Tool;
        }

        /// <summary>
        /// Opt_ZPosition is returned as stored for that spot.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetSpotOptZPosition(
            object spot)
        {
            return ((GALDELIO.Pritalio.Machines.ToolControlling.ToolHolderMagazineSpot)spot).Opt_ZPosition;
        }

        /// <summary>
        /// MaxToolPositions and Count are read by separate helpers, and no helper here relates one
        /// to the other.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetMaxToolPositions(
            object magazine)
        {
            return ((GALDELIO.Pritalio.Machines.ToolControlling.ToolHolderMagazine)magazine).MaxToolPositions;
        }

        /// <summary>
        /// Returns the magazine's Count property unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetMagazineCount(
            object magazine)
        {
            return ((GALDELIO.Pritalio.Machines.ToolControlling.ToolHolderMagazine)magazine).Count;
        }

        /// <summary>
        /// materialName is cast to string. A non-string value throws InvalidCastException, while
        /// null passes the cast and reaches FindMaterial as null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object FindMaterial(
            object toolDataHandler,
            object materialName)
        {
            return ((GALDELIO.Core.ToolLibrary.ToolDataHandler)toolDataHandler).FindMaterial((string)materialName);
        }

        /// <summary>
        /// Passes the index unchanged to GetClassID and returns its result as object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetToolModelClassId(
            object toolModel,
            int index)
        {
            return ((GALDELIO.Core.OCC.Common.ToolModel)toolModel).GetClassID(index);
        }

        /// <summary>
        /// Same string cast as FindMaterial, applied to the tool class name.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object FindToolClass(
            object toolDataHandler,
            object toolClassName)
        {
            return ((GALDELIO.Core.ToolLibrary.ToolDataHandler)toolDataHandler).FindToolClass((string)toolClassName);
        }

        /// <summary>
        /// Forwards enable and value unchanged to EnableLaser and returns its Result; this helper
        /// adds no range check on value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static GALDELIO.Core.Client.IContracts.Enumerations.Result EnableLaser(
            object beam,
            bool enable,
            int value)
        {
            return ((GALDELIO.Pritalio.Machines.Auxiliaries.Laser.Beam_Pritalio)beam).EnableLaser(enable, value);
        }

        /// <summary>
        /// Hands the Result to ErrRemoveTool for display and returns nothing, so the Result goes no
        /// further than this call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ShowRemoveToolError(
            object messages,
            GALDELIO.Core.Client.IContracts.Enumerations.Result result)
        {
            ((GALDELIO.CPro2DBase.UI.MachineMessages)messages).ErrRemoveTool(result);
        }

        /// <summary>
        /// Reads the flag from the depth-sensor settings, which is also the type that
        /// ShouldSerializeLastCalibratedZatb casts to.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetPerformToolFineAdjustment(
            object depthSensorSettings)
        {
            return ((GALDELIO.Pritalio.Machines.SettingsManagement.PritalioSettings_ToolDepthSensor)depthSensorSettings).PerformToolFineAdjustment;
        }

        /// <summary>
        /// The ToolShapeType returned here is the same type that AdjustMillingWidth takes as its
        /// shapeType parameter.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolShapeType GetShapeAngle(
            object toolClass)
        {
            return ((GALDELIO.Core.ToolLibrary.ToolClass)toolClass).ShapeAngle;
        }

        /// <summary>
        /// Takes no arguments and calls the static OperationToolMagazin method directly, so no
        /// instance is needed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CheckMillingWidthToolFineAdjustment()
        {
            return OperationToolMagazin.CheckMillingWidthToolFineAdjustment();
        }

        /// <summary>
        /// Passes the int position unchanged to SetCurrentlyLoadedTool and returns its Result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static GALDELIO.Core.Client.IContracts.Enumerations.Result SetCurrentlyLoadedTool(
            object toolController,
            int position)
        {
            return ((GALDELIO.Pritalio.Machines.ToolControlling.ToolController)toolController).SetCurrentlyLoadedTool(position);
        }

        /// <summary>
        /// theCycleToDo is passed through as a double. The returned object can be checked with
        /// IsValidToolInstance before use.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetNextToolInstance(
            object processTools,
            object toolClass,
            double theCycleToDo)
        {
            return ((MachineProcessTools)processTools).GetNextToolInstance((GALDELIO.Core.ToolLibrary.ToolClass)toolClass, theCycleToDo);
        }

        /// <summary>
        /// IsValid is static and receives the cast argument. ToolInstance is a reference type, so a
        /// null toolInstance passes the cast and reaches IsValid instead of failing here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsValidToolInstance(
            object toolInstance)
        {
            return GALDELIO.Core.ToolLibrary.ToolInstance.IsValid((GALDELIO.Core.ToolLibrary.ToolInstance)toolInstance);
        }

        /// <summary>
        /// IsEqual runs on toolInstance with otherToolInstance as its argument. A null first
        /// argument throws NullReferenceException, while a null second one reaches IsEqual.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsEqualToolInstance(
            object toolInstance,
            object otherToolInstance)
        {
            return ((GALDELIO.Core.ToolLibrary.ToolInstance)toolInstance).IsEqual((GALDELIO.Core.ToolLibrary.ToolInstance)otherToolInstance);
        }

        /// <summary>
        /// Reads IsExpired only; this helper does not consult IgnoreToolLifeTime.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsToolInstanceExpired(
            object toolInstance)
        {
            return ((GALDELIO.Core.ToolLibrary.ToolInstance)toolInstance).IsExpired;
        }

        /// <summary>
        /// Reads the process-wide IgnoreToolLifeTime flag from MachineProcessTools, separately from
        /// any single instance's expiry.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsToolLifeTimeIgnored(
            object processTools)
        {
            return ((MachineProcessTools)processTools).IgnoreToolLifeTime;
        }

        /// <summary>
        /// Casts to the unqualified MachineMessages, which C# resolves from this class and
        /// GALDELIO.Pritalio.UI outward. Other message helpers name
        /// GALDELIO.CPro2DBase.UI.MachineMessages in full. ErrInsertMissingTool's DialogResult is
        /// returned unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DialogResult AskInsertMissingTool(
            object messages,
            object toolName)
        {
            return ((MachineMessages)messages).ErrInsertMissingTool((string)toolName);
        }

        /// <summary>
        /// Casts toolName to string and returns the bool from the static
        /// ExecuteToolMagazineAssignment.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ExecuteToolMagazineAssignmentFor(
            object toolName)
        {
            return OperationToolMagazin.ExecuteToolMagazineAssignment((string)toolName);
        }

        /// <summary>
        /// MaxLifeCycle is a double, like the cycle values passed to GetNextToolInstance and
        /// AskToolLifetimeEnded.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetMaxLifeCycle(
            object toolTask)
        {
            return ((GALDELIO.Core.ToolLibrary.ToolTask)toolTask).MaxLifeCycle;
        }

        /// <summary>
        /// theNextCycle and theActualCycle go to MsgToolLifetimeEnded in that order. Both are
        /// doubles, so arguments swapped at the call site would not be caught.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DialogResult AskToolLifetimeEnded(
            object messages,
            object toolClass,
            double theNextCycle,
            double theActualCycle)
        {
            return ((MachineMessages)messages).MsgToolLifetimeEnded((GALDELIO.Core.ToolLibrary.ToolClass)toolClass, theNextCycle, theActualCycle);
        }

        /// <summary>
        /// Mutates the MachineProcessTools collection for that class and returns nothing to confirm
        /// the deletion.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DeleteOldestToolInstance(
            object processTools,
            object toolClass)
        {
            ((MachineProcessTools)processTools).DeleteOldestToolInstance((GALDELIO.Core.ToolLibrary.ToolClass)toolClass);
        }

        /// <summary>
        /// Like DeleteOldestToolInstance, this changes process tools in place and returns nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CreateToolInstanceIfNone(
            object processTools,
            object toolClass)
        {
            ((MachineProcessTools)processTools).CreateToolInstanceIfNone((GALDELIO.Core.ToolLibrary.ToolClass)toolClass);
        }

        /// <summary>
        /// Calls the ExchangeTool overload that takes only the instance; ExchangeToolAtPosition
        /// reaches the overload that also takes an int position.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static GALDELIO.Core.Client.IContracts.Enumerations.Result ExchangeToolInstance(
            object toolController,
            object toolInstance)
        {
            return ((GALDELIO.Pritalio.Machines.ToolControlling.ToolController)toolController).ExchangeTool((GALDELIO.Core.ToolLibrary.ToolInstance)toolInstance);
        }

        /// <summary>
        /// Passes the Result to ErrToolChange for display, and nothing is returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ShowToolChangeError(
            object messages,
            GALDELIO.Core.Client.IContracts.Enumerations.Result result)
        {
            ((GALDELIO.CPro2DBase.UI.MachineMessages)messages).ErrToolChange(result);
        }

        /// <summary>
        /// Returns GUID as object. Compare it with GetSpotToolInstanceGuid's result using Equals,
        /// since == on two objects compares references.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetToolInstanceGuid(
            object toolInstance)
        {
            return ((GALDELIO.Core.ToolLibrary.ToolInstance)toolInstance).GUID;
        }

        /// <summary>
        /// Reads the spot's stored instance GUID, which is the counterpart of GetToolInstanceGuid.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSpotToolInstanceGuid(
            object spot)
        {
            return ((GALDELIO.Pritalio.Machines.ToolControlling.ToolHolderMagazineSpot)spot).ToolInstance_GUID;
        }

        /// <summary>
        /// Returns the bool from InsertToolInMagazine for the given class.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool InsertToolInMagazine(
            object processTools,
            object toolClass)
        {
            return ((MachineProcessTools)processTools).InsertToolInMagazine((GALDELIO.Core.ToolLibrary.ToolClass)toolClass);
        }

        /// <summary>
        /// position comes before the instance, matching the ExchangeTool(int, ToolInstance)
        /// overload.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static GALDELIO.Core.Client.IContracts.Enumerations.Result ExchangeToolAtPosition(
            object toolController,
            int position,
            object toolInstance)
        {
            return ((GALDELIO.Pritalio.Machines.ToolControlling.ToolController)toolController).ExchangeTool(position, (GALDELIO.Core.ToolLibrary.ToolInstance)toolInstance);
        }

        /// <summary>
        /// Same static extension-call form as IsLongToolType, using IsMillingTool.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsMillingToolType(
            GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolType toolType)
        {
            return GALDELIO.Pritalio.Machines.Common.ToolTypeExtensions.IsMillingTool(toolType);
        }

        /// <summary>
        /// These four flag helpers cast to the CPro2DBase base MachineLogicController, which this
        /// class derives from. An instance of this class passes the cast just as a base instance
        /// does.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetHasMaterialThicknessChanged(
            object controller)
        {
            return ((GALDELIO.CPro2DBase.UI.MachineLogicController)controller).HasMaterialThicknessChanged;
        }

        /// <summary>
        /// Reads the surface-thickness flag, which is separate from the material-thickness flag
        /// above.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetHasMaterialSurfaceThicknessChanged(
            object controller)
        {
            return ((GALDELIO.CPro2DBase.UI.MachineLogicController)controller).HasMaterialSurfaceThicknessChanged;
        }

        /// <summary>
        /// Sets the flag directly on the passed controller. Resetting it to false is the caller's
        /// job, since nothing here clears it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetHasMaterialSurfaceThicknessChanged(
            object controller,
            bool value)
        {
            ((GALDELIO.CPro2DBase.UI.MachineLogicController)controller).HasMaterialSurfaceThicknessChanged = value;
        }

        /// <summary>
        /// Same pattern as SetHasMaterialSurfaceThicknessChanged, for the other flag.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetHasMaterialThicknessChanged(
            object controller,
            bool value)
        {
            ((GALDELIO.CPro2DBase.UI.MachineLogicController)controller).HasMaterialThicknessChanged = value;
        }

        /// <summary>
        /// Returns CurrentParameterSet as object. GetDiameter accepts it only if it is a
        /// ParameterSet.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCurrentParameterSet(
            object toolTask)
        {
            return ((GALDELIO.Core.ToolLibrary.ToolTask)toolTask).CurrentParameterSet;
        }

        /// <summary>
        /// Diameter is returned as stored, with no unit conversion.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetDiameter(
            object parameterSet)
        {
            return ((GALDELIO.Core.ToolLibrary.ParameterSet)parameterSet).Diameter;
        }

        /// <summary>
        /// Threshold and step are read by separate helpers. Any adjustment built from them is left
        /// to the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetThresholdLifeCycleAdjustmentIncrease(
            object toolClass)
        {
            return ((GALDELIO.Core.ToolLibrary.ToolClass)toolClass).ThresholdLifeCycle_AdjustmentIncrease;
        }

        /// <summary>
        /// Reads AdjustmentIncrease_Step from the same ToolClass as the threshold above.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetAdjustmentIncreaseStep(
            object toolClass)
        {
            return ((GALDELIO.Core.ToolLibrary.ToolClass)toolClass).AdjustmentIncrease_Step;
        }

        /// <summary>
        /// A ShouldSerialize method reports whether a serializer should write the matching
        /// property; calling it here simply returns that bool.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ShouldSerializeLastCalibratedZatb(
            object depthSensorSettings)
        {
            return ((GALDELIO.Pritalio.Machines.SettingsManagement.PritalioSettings_ToolDepthSensor)depthSensorSettings).ShouldSerializeLastCalibratedZATB_mm();
        }

        /// <summary>
        /// owner is cast to Control, so any Form or other control is accepted. text and caption are
        /// cast to string, so a non-string value throws before any box is shown.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DialogResult ShowDialogOnTopMost(
            object owner,
            object text,
            object caption,
            MessageBoxButtons buttons,
            MessageBoxIcon icon)
        {
            return GALDELIO.Core.UI.Common.CoreResources.Forms.CProMessageBox.ShowDialogOnTopMost((Control)owner, (string)text, (string)caption, buttons, icon);
        }

        /// <summary>
        /// width, shapeType and value reach AdjustWidth unchanged. AdjustMillingDepth calls
        /// AdjustDepth on the same MillingDepthAdjuster type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static GALDELIO.Core.Client.IContracts.Enumerations.Result AdjustMillingWidth(
            object adjuster,
            double width,
            GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolShapeType shapeType,
            bool value)
        {
            return ((GALDELIO.Pritalio.Machines.Auxiliaries.MillingDepthAdjusting.MillingDepthAdjuster)adjuster).AdjustWidth(width, shapeType, value);
        }

        /// <summary>
        /// Takes no shape type, unlike AdjustMillingWidth.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static GALDELIO.Core.Client.IContracts.Enumerations.Result AdjustMillingDepth(
            object adjuster,
            double depth,
            bool value)
        {
            return ((GALDELIO.Pritalio.Machines.Auxiliaries.MillingDepthAdjusting.MillingDepthAdjuster)adjuster).AdjustDepth(depth, value);
        }

        /// <summary>
        /// Casts the instance to ToolInstance and returns the Result of ExchangeDispenseTool.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static GALDELIO.Core.Client.IContracts.Enumerations.Result ExchangeDispenseTool(
            object dispenser,
            object toolInstance)
        {
            return ((GALDELIO.Pritalio.Machines.Auxiliaries.Dispensing.Dispenser)dispenser).ExchangeDispenseTool((GALDELIO.Core.ToolLibrary.ToolInstance)toolInstance);
        }

        /// <summary>
        /// Same pattern as GetActiveDispenseTool, for the laser beam.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetActiveLaserTool(
            object beam)
        {
            return ((GALDELIO.Pritalio.Machines.Auxiliaries.Laser.Beam_Pritalio)beam).ActiveLaserTool;
        }

        /// <summary>
        /// ToolTask is a reference type, so a null toolTask passes the cast and is stored as null
        /// on the instance.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCurrentToolTask(
            object toolInstance,
            object toolTask)
        {
            ((GALDELIO.Core.ToolLibrary.ToolInstance)toolInstance).CurrentToolTask = (GALDELIO.Core.ToolLibrary.ToolTask)toolTask;
        }

        /// <summary>
        /// Uses Beam_Pritalio.ExchangeTool, which is separate from ToolController's ExchangeTool
        /// overloads.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static GALDELIO.Core.Client.IContracts.Enumerations.Result ExchangeLaserTool(
            object beam,
            object toolInstance)
        {
            return ((GALDELIO.Pritalio.Machines.Auxiliaries.Laser.Beam_Pritalio)beam).ExchangeTool((GALDELIO.Core.ToolLibrary.ToolInstance)toolInstance);
        }

        /// <summary>
        /// Takes no parameters beyond the dispenser and returns the cleaning Result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static GALDELIO.Core.Client.IContracts.Enumerations.Result CleanDispenserWithOneShot(
            object dispenser)
        {
            return ((GALDELIO.Pritalio.Machines.Auxiliaries.Dispensing.Dispenser)dispenser).CleanWithOneShot();
        }

        /// <summary>
        /// Fits handlers whose event args are LoadedToolTaskChangedEventArgs; any other args type
        /// throws at the cast.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetLoadedToolTask(
            object eventArgs)
        {
            return ((GALDELIO.Pritalio.Machines.Common.LoadedToolTaskChangedEventArgs)eventArgs).LoadedToolTask;
        }

        /// <summary>
        /// The int count is passed through unchanged, and zero reaches the caller like any other
        /// value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int CountAvailableTools(
            object processTools,
            object toolClass)
        {
            return ((MachineProcessTools)processTools).CountOfAvailableTools((GALDELIO.Core.ToolLibrary.ToolClass)toolClass);
        }

        /// <summary>
        /// Writes LifeCycleOfCurrentTool directly on the controller, with no range check here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetLifeCycleOfCurrentTool(
            object toolController,
            double value)
        {
            ((GALDELIO.Pritalio.Machines.ToolControlling.ToolController)toolController).LifeCycleOfCurrentTool = value;
        }

        /// <summary>
        /// parameters is typed as ToolInstanceParams rather than object, so only toolDataHandler
        /// and toolInstance are cast.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static GALDELIO.Core.Client.IContracts.Enumerations.Result UpdateToolInstance(
            object toolDataHandler,
            object toolInstance,
            GALDELIO.Core.ToolLibrary.ToolInstanceParams parameters)
        {
            return ((GALDELIO.Core.ToolLibrary.ToolDataHandler)toolDataHandler).UpdateToolInstance((GALDELIO.Core.ToolLibrary.ToolInstance)toolInstance, parameters);
        }

        #endregion
    }
}
