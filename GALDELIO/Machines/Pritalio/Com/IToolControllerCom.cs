/*
 * Declares the COM contract for driving the tool changer: magazine positions, tool exchange and
 * depth adjustment, clamps, tool box pneumatics and exchange, sensor locations. Every method
 * returns a Result, and values come back through ref parameters rather than return values. With no
 * InterfaceType attribute, COM interop exposes it with the default dual interface.
 */
using System;
using System.Runtime.InteropServices;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;

namespace GALDELIO.Machines.Pritalio.Com
{
    [ComVisible(true),
   Guid("F7FD8E4D-66DA-45e2-A3FC-2715322C0310")]
    public interface IToolControllerCom
    {
        Result GetActiveToolId(ref int theActiveTool);

        /// <summary>
        /// Takes the PritalioCom object that the controller works with; the interface itself sets
        /// no order of calls.
        /// </summary>
        Result CreateToolController(PritalioCom thePritalioCom);

        /// <summary>
        /// Stores one magazine position's name, cycle, optional Z, X/Y location and ramp offset,
        /// all distances in millimetres.
        /// </summary>
        Result SetToolHolderMagazinePosition(int thePosition, string theName, double thePresentCycle, double theOpt_ZPosition,
            double theXPosition, double theYPosition, double theOffsetForRamp_mm);

        /// <summary>
        /// Reads back the same seven values in the same order as the setter, filling the ref
        /// parameters.
        /// </summary>
        Result GetToolHolderMagazinePosition(int thePosition, ref string theName, ref double thePresentCycle, ref double theOpt_ZPosition,
            ref double theXPosition, ref double theYPosition, ref double theOffsetForRamp_mm);

        Result GetToolHolderMagazineSize(ref int theSize);

        Result SetPresentCycle(int thePosition, double thePresentCycle);
        Result SaveToolHolderSettings();
        Result ExchangeTool(int thePosition, PritalioToolType theToolType);

        Result SetTool(int thePosition, string theName, double thePresentCycle, double theOpt_ZPosition);

        Result SetMagazineSpotLocation(int thePosition, double theX_mm, double theY_mm);

        Result SetToolMagazineChangeHeight(double theChangeHeight, double theMaxChangeHeight);

        Result SetToolExchangeAdditionalDownward(double theAdditionalDownward_mm);

        Result SetCurrentlyLoadedTool(int thePosition);

        /// <summary>
        /// Combines an exchange at the given position with a depth adjustment, while AdjustTool
        /// does the adjustment alone for the current tool.
        /// </summary>
        Result ExchangeAndAdjustTool(int thePosition, double theMillingDepth_mm, PritalioToolType theToolType);

        Result AdjustTool(double theMillingDepth_mm);

        Result ShowMillingDepthDialog();

        Result PickToolAndDrillReferenceHole(int theToolPosition, double theHolePositionX_mm, double theHolePositionY_mm);
        /// <summary>
        /// The two-hole variant takes two X/Y pairs in millimetres for the one tool position.
        /// </summary>
        Result PickToolAndDrillReferenceHoles(int theToolPosition, double theHole1_X_mm, double theHole1_Y_mm, double theHole2_X_mm, double theHole2_Y_mm);

        Result SetCurrentAdjustedHeight(double theValue_mm);

        Result GetCurrentAdjustedHeight(ref double theValue_mm);

        Result SetCurrentToolType(PritalioToolType theToolType);

        Result GetCurrentToolType(ref PritalioToolType theToolType);
        /// <summary>
        /// Width is in millimetres and the tool angle in degrees.
        /// </summary>
        Result AdjustWidth(double theWidth_mm, double theCurrentToolAngle_deg);

        Result SetSilentMode(SwitchState theSilentModeState);

        Result GetAutomaticExchangeState(ref SwitchState theAutomaticExchangeState);
        Result SetAutomaticExchangeState(SwitchState theAutomaticExchangeState);

        Result ShowToolExchangeStressTestDialog();

        Result GetAvailabilityOfWidthAdjustingRamp(ref SwitchState theAvailibility);

        Result GetToolBoxState(ref ToolBoxState theState);
        Result SetToolBoxState(ToolBoxState theState);

        /// <summary>
        /// The clamp is picked by ClampTypes, so one pair of methods serves each clamp the enum
        /// names.
        /// </summary>
        Result GetClampState(ClampTypes theClamp, ref ToolClampState theState);
        Result SetClampState(ClampTypes theClamp, ToolClampState theState);

        Result SetToolBoxPneumatic(SwitchState theState);
        Result GetToolBoxPneumaticState(ref SwitchState theState);

        /// <summary>
        /// Main and Auxiliary exchange positions are kept as separate X/Y pairs, each with its own
        /// getter and setter.
        /// </summary>
        Result SetExchangePositionLocation_Main(double theX_mm, double theY_mm);
        Result GetExchangePositionLocation_Main(ref double theX_mm, ref double theY_mm);

        Result SetExchangePositionLocation_Auxiliary(double theX_mm, double theY_mm);
        Result GetExchangePositionLocation_Auxiliary(ref double theX_mm, ref double theY_mm);

        Result SetToolSensorLocation(double theX_mm, double theY_mm);
        Result GetToolSensorLocation(ref double theX_mm, ref double theY_mm);
    }
}
