using System;
using System.Collections.Generic;
using GALDELIO.Core.OCC.Common;

/// <summary>
/// The module. Defines certain inline functions.
/// </summary>
internal partial class Module1
{
/// <summary>
	/// Creates the default layer for the document and sets the properties.
	/// </summary>
	/// <param name="theDocument">the document</param>
	/// <param name="theLayerName">the laer name</param>
	internal static unsafe void setUpDefaultLayer(GALDELIO.Core.OCC.Common.OccDocument theDocument, sbyte* theLayerName)
	{
		GALDELIO.Core.OCC.Common.LayerModel e;
		Int32 i;
		System.String t = null;

		e = null;
		// The sbyte* constructor reads theLayerName as a null-terminated string, so the pointer
		// must end in a zero byte.
		t = new System.String(theLayerName);
		e = new GALDELIO.Core.OCC.Common.LayerModel(theDocument);
		// GetLayer gives -1 when no layer of that name is found. In that case the method returns
		// without changing anything and creates no layer.
		i = e.GetLayer(t);
		if (i != -1)
		{
			// Both flags are set only on the found index, so a layer that already exists becomes
			// visible and selectable.
			e.SetIsVisible(i, true);
			e.SetIsSelectable(i, true);
		}
	}


	/// <summary>
	/// Copies every field of theParameters onto the insulation algorithm behind theAlgo through the
	/// native setters, resolving the algorithm from the handle again for each call. The tool and
	/// source handles are always passed, while the available-tools and rubout handles are passed
	/// only when non-null.
	/// </summary>
	internal static unsafe void prepareParameters(
		Handle_Mill2D_InsulationAlgo* theAlgo,
		GALDELIO.CPro2DBase.OCC.Algo.InsulationParameter theParameters,
		Handle_DataModel_ITool* thePrimaryTool,
		Handle_DataModel_ITool* thePreCutTool,
		Handle_DataModel_ISelection* theSourceObjs,
		Handle_DataModel_ISelection* theAvailableTools,
		Handle_DataModel_ISelection* theRuboutObjs)
	{
		InsulationAlgoSetPrimaryTool(InsulationAlgoFromHandle(theAlgo), thePrimaryTool);
		InsulationAlgoSetPreCutTool(InsulationAlgoFromHandle(theAlgo), thePreCutTool);
		InsulationAlgoSetSourceObjects(InsulationAlgoFromHandle(theAlgo), theSourceObjs);
		// The available tools are passed only when HandleIsNull returns 0 for that handle. Otherwise the
		// algorithm is left with whatever tool selection it already holds. The same rule applies
		// to the rubout objects below.
		if (HandleIsNull((Handle_Standard_Transient*)theAvailableTools) == 0u)
		{
			InsulationAlgoSetAvailableTools(InsulationAlgoFromHandle(theAlgo), theAvailableTools);
		}
		// Managed bools go through Util.ToStandardBoolean before reaching the native setters. The
		// same conversion is used for the four flags that follow.
		InsulationAlgoSetIndependentZLevels(InsulationAlgoFromHandle(theAlgo), GALDELIO.Core.OCC.Common.Util.ToStandardBoolean(theParameters.IsIndependentZLevels));
		InsulationAlgoSetEnforceInsulation(InsulationAlgoFromHandle(theAlgo), GALDELIO.Core.OCC.Common.Util.ToStandardBoolean(theParameters.IsEnforceInsulation));
		InsulationAlgoSetInnerInsulation(InsulationAlgoFromHandle(theAlgo), GALDELIO.Core.OCC.Common.Util.ToStandardBoolean(theParameters.IsInnerInsulation));
		InsulationAlgoSetOptimizedInsulation(InsulationAlgoFromHandle(theAlgo), GALDELIO.Core.OCC.Common.Util.ToStandardBoolean(theParameters.IsOptimizedInsulation));
		InsulationAlgoSetRfApplication(InsulationAlgoFromHandle(theAlgo), GALDELIO.Core.OCC.Common.Util.ToStandardBoolean(theParameters.IsRfApplication));
		InsulationAlgoSetCopperThickness(InsulationAlgoFromHandle(theAlgo), theParameters.CopperThickness);
		InsulationAlgoSetTolerance(InsulationAlgoFromHandle(theAlgo), theParameters.Tolerance);
		InsulationAlgoSetCombineTolerance(InsulationAlgoFromHandle(theAlgo), theParameters.CombineTolerance);
		InsulationAlgoSetPrimaryWidth(InsulationAlgoFromHandle(theAlgo), theParameters.PrimaryWidth);
		InsulationAlgoSetPadsWidth(InsulationAlgoFromHandle(theAlgo), theParameters.PadsWidth);
		// RemoveExisting is set through the DataModel_IAlgo base pointer as an unsigned 1 or 0,
		// not through an insulation-specific setter.
		AlgoSetRemoveExisting((DataModel_IAlgo*)InsulationAlgoFromHandle(theAlgo), (UInt32)(theParameters.IsRemoveExisting ? 1 : 0));
		if (HandleIsNull((Handle_Standard_Transient*)theRuboutObjs) == 0u)
		{
			InsulationAlgoSetRuboutObjects(InsulationAlgoFromHandle(theAlgo), theRuboutObjs);
		}
		// RuboutStyle is cast by its numeric value, so its members must line up with
		// Mill2D_InsulationBaseAlgo.RuboutType.
		InsulationAlgoSetRuboutType(InsulationAlgoFromHandle(theAlgo), (Mill2D_InsulationBaseAlgo.RuboutType)theParameters.RuboutStyle);
		if (!theParameters.IsRemoveSpikes)
		{
			// A width of 0 is what disables spikes. The spike angle is not set here, so the
			// algorithm keeps its earlier angle.
			InsulationAlgoSetSpikeWidth(InsulationAlgoFromHandle(theAlgo), 0d);
		}
		else
		{
			InsulationAlgoSetSpikeWidth(InsulationAlgoFromHandle(theAlgo), theParameters.DefaultSpikeWidth);
			InsulationAlgoSetSpikeAngle(InsulationAlgoFromHandle(theAlgo), theParameters.DefaultSpikeAngle);
		}
		InsulationAlgoSetMaxJoinablePinLength(InsulationAlgoFromHandle(theAlgo), theParameters.MaxJoinablePinLength);
		InsulationAlgoSetMaxCuttingLinkLength(InsulationAlgoFromHandle(theAlgo), theParameters.MaxCuttingLinkLength);
		InsulationAlgoSetOverlapNbLaserTracks(InsulationAlgoFromHandle(theAlgo), theParameters.OverlapNbLaserTracks);
	}


	/// <summary>
	/// Creates any missing levels under an existing toolpath ID, ending in an empty element list,
	/// so callers can index all four keys at once. theToolpathID must already be a key, or the
	/// first indexer throws KeyNotFoundException. For example, (5, 0, 2, 7) makes [5][0][2][7] an
	/// empty list.
	/// </summary>
	internal static void checkInit(Dictionary<Int32, SortedDictionary<Int32, SortedDictionary<Int32, SortedDictionary<Int32, List<Toolpath2DElement>>>>> theMegaStructure, Int32 theToolpathID, Int32 theToolpathIndex, Int32 theCurveIndex, Int32 theElementIndex)
	{
		if (!theMegaStructure[theToolpathID].ContainsKey(theToolpathIndex))
		{
			theMegaStructure[theToolpathID].Add(theToolpathIndex, new SortedDictionary<Int32, SortedDictionary<Int32, List<Toolpath2DElement>>>());
		}
		if (!theMegaStructure[theToolpathID][theToolpathIndex].ContainsKey(theCurveIndex))
		{
			theMegaStructure[theToolpathID][theToolpathIndex].Add(theCurveIndex, new SortedDictionary<Int32, List<Toolpath2DElement>>());
		}
		// Existing lists are never replaced, so calling this twice with the same keys keeps
		// earlier elements.
		if (!theMegaStructure[theToolpathID][theToolpathIndex][theCurveIndex].ContainsKey(theElementIndex))
		{
			theMegaStructure[theToolpathID][theToolpathIndex][theCurveIndex].Add(theElementIndex, new List<Toolpath2DElement>());
		}
	}
}
