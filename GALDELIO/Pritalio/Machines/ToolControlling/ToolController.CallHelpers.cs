/*
 * Static pass-through helpers let ToolController code work on values typed as object. Each takes
 * its receiver as object, casts it to one concrete type, and then reads a property, writes one, or
 * calls one method, returning the result unchanged. Getters typed object return values that other
 * helpers here cast back: for example, the output of GetTlsFileOf can go to AreStringsDifferent,
 * ConcatStrings or SetTlsFileOf, which cast it to string. No helper keeps state, and a receiver of
 * the wrong type throws InvalidCastException at the cast.
 */
using System.IO;
using GALDELIO.Core.Client;
using GALDELIO.CPro2DBase.Machines;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Communication;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.MovementControlling;
using GALDELIO.Pritalio.Machines.Auxiliaries.Dispensing;
using GALDELIO.Pritalio.Machines.Auxiliaries.MillingDepthAdjusting;
using GALDELIO.Pritalio.Machines.Common;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.Utility;

namespace GALDELIO.Pritalio.Machines.ToolControlling
{
  public partial class ToolController
  {
    /// <summary>
    /// The argument must be a RestoreConfiguration, and the stored value is returned with no
    /// conversion or range check. NoInlining on this helper and on each one below stops the JIT
    /// from merging it into its caller, so every helper stays a distinct call frame.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static double GetLastOffsetUsedForMillingDepthAdjustment(object e)
    {
      return ((RestoreConfiguration)e).LastOffsetUsedForMillingDepthAdjustment_mm;
    }

    /// <summary>
    /// Only reports the flag. GetRestoredActiveToolAdjustedHeight returns the height without
    /// looking at this flag, so pairing the two is left to the caller.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static bool GetRestoredActiveToolAdjustedHeightSpecified(object e)
    {
      return ((RestoreConfiguration)e).ActiveToolAdjustedHeightSpecified;
    }

    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static double GetRestoredActiveToolAdjustedHeight(object e)
    {
      return ((RestoreConfiguration)e).ActiveToolAdjustedHeight;
    }

    /// <summary>
    /// Returns the restored tool type as stored. SetPenCurrentToolType takes the same
    /// PritalioToolType, so a value read here can be written to a pen without conversion.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static PritalioToolType GetRestoredToolType(object e)
    {
      return ((RestoreConfiguration)e).ToolType;
    }

    /// <summary>
    /// Casts to the Pen type nested under Auxiliaries.PenController and assigns the value with no
    /// validation in this helper.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void SetPenCurrentToolType(object e, PritalioToolType value)
    {
      ((Auxiliaries.PenController.Pen)e).CurrentToolType = value;
    }

    /// <summary>
    /// Reads the same ToolExchangeState property that SetRestoredToolExchangeState writes.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static ToolExchangeState GetRestoredToolExchangeState(object e)
    {
      return ((RestoreConfiguration)e).ToolExchangeState;
    }

    /// <summary>
    /// Returns the RestoredFrom value nested in RestoreConfiguration, unchanged.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static RestoreConfiguration.RestoredFrom GetTypeOfRestoring(object e)
    {
      return ((RestoreConfiguration)e).TypeOfRestoring;
    }

    /// <summary>
    /// The three arguments are cast in order: e to RestoreConfiguration, i to PritalioController, j
    /// to string. Passing them in a different order throws InvalidCastException. A null j passes
    /// the cast and reaches SaveRestoreFile as null. The bool result comes straight from
    /// SaveRestoreFile.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static bool SaveRestoreFileOf(object e, object i, object j)
    {
      return ((RestoreConfiguration)e).SaveRestoreFile((PritalioController)i, (string)j);
    }

    /// <summary>
    /// Writes only the in-memory RestoreConfiguration. Of the helpers shown, SaveRestoreFileOf is
    /// the one that calls its save method.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void SetRestoredActiveToolId(object e, int value)
    {
      ((RestoreConfiguration)e).ActiveToolId = value;
    }

    /// <summary>
    /// Like SetRestoredActiveToolId, this changes only the object passed in.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void SetRestoredToolExchangeState(object e, ToolExchangeState value)
    {
      ((RestoreConfiguration)e).ToolExchangeState = value;
    }

    /// <summary>
    /// File.Delete does not throw when the file is already absent, so a second delete of the same
    /// path is harmless. It does throw for a null or malformed path, a missing directory, or a file
    /// another process holds open.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void DeleteFileAt(object e)
    {
      File.Delete((string)e);
    }

    /// <summary>
    /// Returns the machine type enum from a PritalioController, with no mapping.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static PritalioTypes GetMachineTypeOf(object e)
    {
      return ((PritalioController)e).MachineType;
    }

    /// <summary>
    /// Returns InfoCode from an InfoEventArgs as a plain int.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static int GetInfoCodeOf(object e)
    {
      return ((InfoEventArgs)e).InfoCode;
    }

    /// <summary>
    /// The receiver is cast to the base MachineSettings type, so any derived settings object is
    /// accepted. The Result of SaveSettings is passed back as is, so a failed save shows up in that
    /// Result, not as an exception here.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static GALDELIO.Core.Client.IContracts.Enumerations.Result SaveMachineSettings(object e)
    {
      return ((GALDELIO.CPro2DBase.Machines.Settings.MachineSettings)e).SaveSettings();
    }

    /// <summary>
    /// Returns TLSFile as object. SetTlsFileOf assigns it from a string cast, which shows the
    /// property holds a string.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object GetTlsFileOf(object e)
    {
      return ((SettingsManagement.Settings)e).TLSFile;
    }

    /// <summary>
    /// Casting both arguments to string makes the string inequality operator compare contents
    /// rather than references. Two separate instances of "abc" give false, and null with "" gives
    /// true because null equals only null. A non-string argument throws InvalidCastException.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static bool AreStringsDifferent(object e, object i)
    {
      return (string)e != (string)i;
    }

    /// <summary>
    /// The result is typed object. The active-spot helpers below cast it to
    /// PritalioSettings_ToolExchange, so passing it there only works if it is that type.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object GetToolExchangeSettingsOf(object e)
    {
      return ((SettingsManagement.Settings)e).ToolExchangeSettings;
    }

    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static int GetActiveToolSpotOf(object e)
    {
      return ((SettingsManagement.PritalioSettings_ToolExchange)e).ActiveToolSpot;
    }

    /// <summary>
    /// Stores the spot number with no range check in this helper.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void SetActiveToolSpotOf(object e, int value)
    {
      ((SettingsManagement.PritalioSettings_ToolExchange)e).ActiveToolSpot = value;
    }

    /// <summary>
    /// Methods named ShouldSerializeX follow the pattern that XmlSerializer and the WinForms
    /// designer query to decide whether property X is written. This helper only forwards that
    /// answer.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static bool IsActiveToolSpotSerialized(object e)
    {
      return ((SettingsManagement.PritalioSettings_ToolExchange)e).ShouldSerializeActiveToolSpot();
    }

    /// <summary>
    /// The head is returned as object. GetActiveHeadOf and SetActiveHeadOf cast it to
    /// HeadController.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object GetHeadOf(object e)
    {
      return ((PritalioController)e).Head;
    }

    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static GALDELIO.CPro2DBase.Machines.Enumerations.HeadTypes GetActiveHeadOf(object e)
    {
      return ((GALDELIO.CPro2DBase.Machines.Auxiliaries.HeadController)e).ActiveHead;
    }

    /// <summary>
    /// i is the head to activate and j is forwarded unchanged. Success or failure comes back in the
    /// Result rather than as an exception raised here.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static GALDELIO.Core.Client.IContracts.Enumerations.Result SetActiveHeadOf(object e, GALDELIO.CPro2DBase.Machines.Enumerations.HeadTypes i, bool j)
    {
      return ((GALDELIO.CPro2DBase.Machines.Auxiliaries.HeadController)e).SetActiveHead(i, j);
    }

    /// <summary>
    /// Reads LifeCycle as a double. SetToolLifeCycle writes the same property, and neither helper
    /// clamps the value.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static double GetToolLifeCycle(object e)
    {
      return ((ToolInstance)e).LifeCycle;
    }

    /// <summary>
    /// Reads PresentCycle from a magazine spot. It pairs with SetSpotPresentCycle, which writes the
    /// same property with no check.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static double GetSpotPresentCycle(object e)
    {
      return ((ToolHolderMagazineSpot)e).PresentCycle;
    }

    /// <summary>
    /// Assigns i directly, so a caller that computes a new cycle count must do any bounding before
    /// this call.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void SetToolLifeCycle(object e, double i)
    {
      ((ToolInstance)e).LifeCycle = i;
    }

    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void SetSpotPresentCycle(object e, double value)
    {
      ((ToolHolderMagazineSpot)e).PresentCycle = value;
    }

    /// <summary>
    /// The three ExchangeTool helpers select different overloads at compile time from the cast
    /// argument types. This one passes only a ToolInstance, ExchangeToolAtSpot passes a spot number
    /// and an instance, and ExchangeToolOfType passes a number and a PritalioToolType.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static GALDELIO.Core.Client.IContracts.Enumerations.Result ExchangeToolInstance(object e, object i)
    {
      return ((ToolExchange)e).ExchangeTool((ToolInstance)i);
    }

    /// <summary>
    /// The dispenser is returned as object. IsDispenserInDispenseMode casts it to Dispenser.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object GetDispenserOf(object e)
    {
      return ((PritalioController)e).Dispenser;
    }

    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static bool IsDispenserInDispenseMode(object e)
    {
      return ((Dispenser)e).IsInDispenseMode;
    }

    /// <summary>
    /// theToolHolderSpotId is forwarded as the first argument, so this helper reaches the
    /// int-and-ToolInstance overload. A null i passes the cast and reaches ExchangeTool as null.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static GALDELIO.Core.Client.IContracts.Enumerations.Result ExchangeToolAtSpot(object e, int theToolHolderSpotId, object i)
    {
      return ((ToolExchange)e).ExchangeTool(theToolHolderSpotId, (ToolInstance)i);
    }

    /// <summary>
    /// Calls the overload of RemoveToolByDropping that takes no arguments. DropToolAt calls the
    /// overload that takes a ToolLocation nested in ToolExchangeWithAuxiliaryClamp.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static GALDELIO.Core.Client.IContracts.Enumerations.Result DropTool(object e)
    {
      return ((ToolExchange)e).RemoveToolByDropping();
    }

    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static GALDELIO.Core.Client.IContracts.Enumerations.Result DropToolAt(object e, ToolExchangeWithAuxiliaryClamp.ToolLocation theToolLocation)
    {
      return ((ToolExchange)e).RemoveToolByDropping(theToolLocation);
    }

    /// <summary>
    /// Both values are forwarded unchanged. Which tool they select is decided inside ExchangeTool.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static GALDELIO.Core.Client.IContracts.Enumerations.Result ExchangeToolOfType(object e, int theTool, PritalioToolType theToolType)
    {
      return ((ToolExchange)e).ExchangeTool(theTool, theToolType);
    }

    /// <summary>
    /// Reports IsMagazineDefined. ReadMagazineTlsFile and WriteMagazineTlsFile take the same
    /// ToolHolderMagazine receiver.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static bool IsMagazineDefinedOf(object e)
    {
      return ((ToolHolderMagazine)e).IsMagazineDefined;
    }

    /// <summary>
    /// The string + operator treats null as empty. So null + "x" gives "x", and null + null gives
    /// "" rather than null. The result is typed object, so callers cast it back to use it as a
    /// string.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object ConcatStrings(object e, object i)
    {
      return (string)e + (string)i;
    }

    /// <summary>
    /// A null i passes the string cast and is stored as null.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void SetTlsFileOf(object e, object i)
    {
      ((SettingsManagement.Settings)e).TLSFile = (string)i;
    }

    /// <summary>
    /// The path is cast to string and read by ToolHolderMagazine.ReadTlsFile. Failure is reported
    /// through the returned Result.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static GALDELIO.Core.Client.IContracts.Enumerations.Result ReadMagazineTlsFile(object e, object i)
    {
      return ((ToolHolderMagazine)e).ReadTlsFile((string)i);
    }

    /// <summary>
    /// Mirrors ReadMagazineTlsFile, but writes the magazine's TLS data to the given path.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static GALDELIO.Core.Client.IContracts.Enumerations.Result WriteMagazineTlsFile(object e, object i)
    {
      return ((ToolHolderMagazine)e).WriteTlsFile((string)i);
    }

    /// <summary>
    /// i is forwarded as object without a cast, and j is cast to string. The info type and code
    /// pass through unchanged to firePritalioControllerInfo.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void FireControllerInfo(object e, object i, InfoType theType, PritalioInfoCodes theInfoCode, object j)
    {
      ((GALDELIO.Pritalio.Machines.StateControlling.Messages.EventsAndMessages)e).firePritalioControllerInfo(i, theType, theInfoCode, (string)j);
    }

    /// <summary>
    /// Only assigns TestController on the form. Showing the form is left to ShowControl or
    /// ShowFormDialog.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void SetMillingDepthTestController(object e, object i)
    {
      ((UI.MillingDepthTestForm)e).TestController = (MillingDepthTestController)i;
    }

    /// <summary>
    /// Control.Show is modeless and returns at once, while ShowFormDialog blocks until the form
    /// closes.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void ShowControl(object e)
    {
      ((global::System.Windows.Forms.Control)e).Show();
    }

    /// <summary>
    /// Forwards the depth value unchanged to AdjustDepth and returns its Result.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static GALDELIO.Core.Client.IContracts.Enumerations.Result AdjustMillingDepth(object e, double theDepth_mm)
    {
      return ((MillingDepthAdjuster)e).AdjustDepth(theDepth_mm);
    }

    /// <summary>
    /// Casts to the Machine2D base type and assigns ProcessingMode.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void SetProcessingModeOf(object e, GALDELIO.CPro2DBase.Machines.Enumerations.ProcessingMode i)
    {
      ((GALDELIO.CPro2DBase.Machines.Controller.Machine2D)e).ProcessingMode = i;
    }

    /// <summary>
    /// Movement is returned as object. GetCurrentPositionOf and MoveAbsolute cast it to
    /// Movement2DMachines.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object GetMovementOf(object e)
    {
      return ((GALDELIO.CPro2DBase.Machines.Controller.Machine2D)e).Movement;
    }

    /// <summary>
    /// The position comes back as object. Reading its coordinates needs the point helper whose cast
    /// matches its actual type, and a mismatch throws InvalidCastException.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object GetCurrentPositionOf(object e)
    {
      return ((Movement2DMachines)e).CurrentPosition_mm;
    }

    /// <summary>
    /// Reads X from a Point3D. GetPoint3DY reads Y, and neither helper reads any third coordinate.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static double GetPoint3DX(object e)
    {
      return ((Point3D)e).X;
    }

    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static double GetPoint3DY(object e)
    {
      return ((Point3D)e).Y;
    }

    /// <summary>
    /// The Point2D getters are independent, so they can be called in either order.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static double GetPoint2DY(object e)
    {
      return ((Point2D)e).Y;
    }

    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static double GetPoint2DX(object e)
    {
      return ((Point2D)e).X;
    }

    /// <summary>
    /// i and j are forwarded positionally to MoveAbs. Swapping them moves to the mirrored point,
    /// for example (20, 10) instead of (10, 20).
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static GALDELIO.Core.Client.IContracts.Enumerations.Result MoveAbsolute(object e, double i, double j)
    {
      return ((Movement2DMachines)e).MoveAbs(i, j);
    }

    /// <summary>
    /// Drilling is returned as object, for DrillReferenceHoleAt, which casts it to
    /// Auxiliaries.Drilling.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object GetDrillingOf(object e)
    {
      return ((PritalioController)e).Drilling;
    }

    /// <summary>
    /// The hole position must be a Point2D. A Point3D here fails the cast.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static GALDELIO.Core.Client.IContracts.Enumerations.Result DrillReferenceHoleAt(object e, object i)
    {
      return ((Auxiliaries.Drilling)e).DrillReferenceHole((Point2D)i);
    }

    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object GetSpindleMotorOf(object e)
    {
      return ((PritalioController)e).SpindleMotor;
    }

    /// <summary>
    /// The two bools are forwarded in order, isForceAsynchronous first and then isSwitchOffVacuum.
    /// Swapping them still compiles but changes which option each value controls.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static GALDELIO.Core.Client.IContracts.Enumerations.Result SwitchOffSpindleMotor(object e, bool isForceAsynchronous, bool isSwitchOffVacuum)
    {
      return ((Auxiliaries.SpindleMotor.SpindleMotor)e).SwitchOff(isForceAsynchronous, isSwitchOffVacuum);
    }

    /// <summary>
    /// The spot position is returned as object. GetDistanceSqr casts both of its arguments to
    /// Point2D, so this value only works there if it is one.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object GetSpotPosition(object e)
    {
      return ((ToolHolderMagazineSpot)e).Position;
    }

    /// <summary>
    /// Both points are cast before the static Point2D.DistanceSqr call, and its value is returned
    /// unchanged.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static double GetDistanceSqr(object e, object i)
    {
      return Point2D.DistanceSqr((Point2D)e, (Point2D)i);
    }

    /// <summary>
    /// These helpers form a chain: a ToolInstance gives its ToolClass, GetToolClassType reads that
    /// class's ToolType, and ConvertToPritalioToolType maps the ToolType to a PritalioToolType.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object GetInstanceToolClass(object e)
    {
      return ((ToolInstance)e).ToolClass;
    }

    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static ToolType GetToolClassType(object e)
    {
      return ((ToolClass)e).Type;
    }

    /// <summary>
    /// Takes the enum directly rather than an object, so no InvalidCastException can arise in this
    /// helper.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static PritalioToolType ConvertToPritalioToolType(ToolType toolType)
    {
      return ToolTypeExtensions.ConvertToolType(toolType);
    }

    /// <summary>
    /// Calls SaveRestoreConfig on the ToolExchange and returns its Result.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static GALDELIO.Core.Client.IContracts.Enumerations.Result SaveToolExchangeRestoreConfig(object e)
    {
      return ((ToolExchange)e).SaveRestoreConfig();
    }

    /// <summary>
    /// ShowDialog is modal and blocks the calling thread's message loop until the form closes. It
    /// then returns the DialogResult that closed it, such as OK or Cancel.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static global::System.Windows.Forms.DialogResult ShowFormDialog(object e)
    {
      return ((global::System.Windows.Forms.Form)e).ShowDialog();
    }

    /// <summary>
    /// Both arguments go unchanged to fireDialogClosed.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void FireDialogClosed(object e, Dialogs theDialog, bool theToolMightHaveChanged)
    {
      ((GALDELIO.Pritalio.Machines.StateControlling.Messages.EventsAndMessages)e).fireDialogClosed(theDialog, theToolMightHaveChanged);
    }

    /// <summary>
    /// The GUID is returned as object. Comparing it with AreStringsEqual works only if it is a
    /// string or null, and any other boxed type throws at that cast.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object GetToolInstanceGuid(object e)
    {
      return ((ToolInstance)e).GUID;
    }

    /// <summary>
    /// Returns the spot's class id as object. It can be compared with GetToolClassId's result
    /// through AreStringsEqual when both are strings.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object GetSpotToolTypeClassId(object e)
    {
      return ((ToolHolderMagazineSpot)e).ToolType_ClassId;
    }

    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object GetToolClassId(object e)
    {
      return ((ToolClass)e).ClassID;
    }

    /// <summary>
    /// The string casts make == compare contents. Two distinct "x" instances give true, null with
    /// null gives true, and null with "" gives false.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static bool AreStringsEqual(object e, object i)
    {
      return (string)e == (string)i;
    }

    /// <summary>
    /// Returns DefaultMovementValues as object. The velocity helpers below cast it to
    /// SettingsManagement.DefaultMovementValues.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object GetDefaultMovementValuesOf(object e)
    {
      return ((PritalioController)e).DefaultMovementValues;
    }

    /// <summary>
    /// Each movement-limit and task-speed helper returns its raw double. No helper here compares a
    /// task speed against the minimum or maximum limits.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static double GetMinVelocityXY(object e)
    {
      return ((SettingsManagement.DefaultMovementValues)e).MinVelocityXY_mm_s;
    }

    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static double GetFeedSpeed(object e)
    {
      return ((ToolTask)e).FeedSpeed;
    }

    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object GetTaskToolClass(object e)
    {
      return ((ToolTask)e).ToolClass;
    }

    /// <summary>
    /// Takes a ToolType value directly and returns what IsMillingTool reports for it.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static bool IsMillingToolType(ToolType theToolType)
    {
      return ToolTypeExtensions.IsMillingTool(theToolType);
    }

    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static double GetMinVelocityZ(object e)
    {
      return ((SettingsManagement.DefaultMovementValues)e).MinVelocityZ_mm_s;
    }

    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static double GetZSpeed(object e)
    {
      return ((ToolTask)e).ZSpeed;
    }

    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static double GetZSpeedPrecise(object e)
    {
      return ((ToolTask)e).ZSpeedPrecise;
    }

    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static double GetMaxVelocityXY(object e)
    {
      return ((SettingsManagement.DefaultMovementValues)e).MaxVelocityXY_mm_s;
    }

    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static double GetMaxVelocityZ(object e)
    {
      return ((SettingsManagement.DefaultMovementValues)e).MaxVelocityZ_mm_s;
    }

    /// <summary>
    /// MaxRotation_rpm is a long while the task rotation speeds are int. Comparing them widens the
    /// int to long without loss, for example 24000 against 60000L.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static long GetMaxRotation(object e)
    {
      return ((SettingsManagement.Settings)e).MaxRotation_rpm;
    }

    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static int GetRotationSpeed(object e)
    {
      return ((ToolTask)e).RotationSpeed;
    }

    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static int GetRotationSpeedPrecise(object e)
    {
      return ((ToolTask)e).RotationSpeedPrecise;
    }

    /// <summary>
    /// Reads IsConnected on the Machine2D base type.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static bool IsMachineConnected(object e)
    {
      return ((GALDELIO.CPro2DBase.Machines.Controller.Machine2D)e).IsConnected;
    }

    /// <summary>
    /// Like IsMillingToolType, this passes the enum straight through with no cast.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static bool IsPritalioToolType(ToolType toolType)
    {
      return ToolTypeExtensions.IsPritalioTool(toolType);
    }

    /// <summary>
    /// CurrentToolTask is returned as object. The ToolTask getters here cast it back.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object GetCurrentToolTask(object e)
    {
      return ((ToolInstance)e).CurrentToolTask;
    }

    /// <summary>
    /// Returns the DummyToolTypes value nested in DummyTools.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static DummyTools.DummyToolTypes GetDummyType(object e)
    {
      return ((DummyTools)e).DummyType;
    }

    /// <summary>
    /// A null i passes the ToolTask cast, so this can clear the current task.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void SetCurrentToolTask(object e, object i)
    {
      ((ToolInstance)e).CurrentToolTask = (ToolTask)i;
    }

    /// <summary>
    /// IsValid is static, so a null argument is not dereferenced here and reaches IsValid as null.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static bool IsToolTaskValid(object e)
    {
      return ToolTask.IsValid((ToolTask)e);
    }

    /// <summary>
    /// The task's Material is returned as object.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object GetTaskMaterial(object e)
    {
      return ((ToolTask)e).Material;
    }

    /// <summary>
    /// Casts to Material, while GetMaterialInsertedType casts to Settings_Material. A value from
    /// GetTaskMaterial or GetSettingsMaterial must go to the helper whose cast matches its actual
    /// type.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object GetMaterialGuid(object e)
    {
      return ((Material)e).GUID;
    }

    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object GetSettingsMaterial(object e)
    {
      return ((GALDELIO.CPro2DBase.Machines.Settings.MachineSettings)e).Material;
    }

    /// <summary>
    /// Returns Material_InsertedType as object from a Settings_Material receiver.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object GetMaterialInsertedType(object e)
    {
      return ((GALDELIO.CPro2DBase.Machines.Settings.Settings_Material)e).Material_InsertedType;
    }

    /// <summary>
    /// i is forwarded as object without a cast, and j and n pass through unchanged. The
    /// DialogResult comes from ExecuteMessageNeeded.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static global::System.Windows.Forms.DialogResult ExecuteNeededMessage(object e, object i, MessageEventType j, InfoType n)
    {
      return ((CommunicationController)e).ExecuteMessageNeeded(i, j, n);
    }

    /// <summary>
    /// Returns HeadDownTime from the task as a double, with no conversion here.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static double GetHeadDownTime(object e)
    {
      return ((ToolTask)e).HeadDownTime;
    }

    /// <summary>
    /// Returns the SystemType enum from the Machine2D base type.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static GALDELIO.Core.MotionIO.Enumerations.MotionIOConstants.SystemType GetSystemTypeOf(object e)
    {
      return ((GALDELIO.CPro2DBase.Machines.Controller.Machine2D)e).SystemType;
    }

    /// <summary>
    /// The drilling times array is returned as object. SetDrillingTimes casts it back to double[].
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object GetDrillingTimes(object e)
    {
      return ((SettingsManagement.Settings)e).DrillingTimes_ms;
    }

    /// <summary>
    /// A non-array argument throws InvalidCastException, while null passes the cast and is stored
    /// as null.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void SetDrillingTimes(object e, object i)
    {
      ((SettingsManagement.Settings)e).DrillingTimes_ms = (double[])i;
    }
  }
}
