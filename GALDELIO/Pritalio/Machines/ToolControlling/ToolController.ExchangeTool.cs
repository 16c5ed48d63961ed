#region Imports


using GALDELIO.Pritalio.Machines.UI;
using GALDELIO.Pritalio.Machines.Machine;

using GALDELIO.Core.Utility;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.CPro2DBase.Machines.Enumerations;

using GALDELIO.Pritalio.Machines.Auxiliaries.MillingDepthAdjusting;
#endregion

namespace GALDELIO.Pritalio.Machines.ToolControlling
{
	#region ToolController

	/// <summary>
	/// holds a tool exchange business object and releases access to it
	/// </summary>
	public partial class ToolController
	{
		#region LifeCycleOfCurrentTool
		/// <summary>
		/// Gets or sets the lifecycle of currently loaded tool.
		/// </summary>
		/// <value>
		/// The lifecycle of currently loaded tool.
		/// </value>
		public double LifeCycleOfCurrentTool
		{
			get
			{
				// A loaded tool instance takes precedence over the magazine entry; when neither
				// applies, the last cached value is returned unchanged.
				if (m_CurrentlyLoadedTool != null)
					m_LifeCycleOfCurrentTool = m_CurrentlyLoadedTool.LifeCycle;
				else if ((ToolHolderMagazine != null) && (ActiveToolId > 0) && (ActiveToolId <= ToolHolderMagazine.Count))
					m_LifeCycleOfCurrentTool = ToolHolderMagazine[ActiveToolId].PresentCycle;

				return m_LifeCycleOfCurrentTool;
			}
			set
			{
				// The value is cached first so the getter still returns it when no tool instance
				// is loaded and no magazine slot applies.
				m_LifeCycleOfCurrentTool = value;

				if (m_CurrentlyLoadedTool != null)
				{
					m_CurrentlyLoadedTool.LifeCycle = m_LifeCycleOfCurrentTool;
				}

				// The magazine is written as well as the tool instance so that both sources of the
				// usage value stay in step.
				if ((ToolHolderMagazine != null) && (ActiveToolId > 0) && (ActiveToolId <= ToolHolderMagazine.Count))
					ToolHolderMagazine[ActiveToolId].PresentCycle = m_LifeCycleOfCurrentTool;
			}
		}
		#endregion

		#region CurrentToolAngle
		/// <summary>
		/// Gets or sets the current cutterangle.
		/// </summary>
		/// <value>The current cutting angle.</value>
		public ToolShapeType CurrentToolAngle
		{
			get { return m_CurrentToolAngle; }
			set { m_CurrentToolAngle = value; }
		}
		#endregion

		#region remove and exchange
		/// <summary>
		/// Exchange a tool with a toolbject based on two assumptions - 1st that a ToolExchangeObject is available; 2nd it is registered as valid ToolExchangeObjekt for this system
		/// </summary>
		/// <param name="theTool">
		/// The tool.
		/// </param>
		/// <returns>
		/// Result code, tells whether exchange succeeded.
		/// </returns>
		public Result ExchangeTool(ToolInstance theTool)
		{
			Result exResult;

			// The last calibration is dropped before any exchange attempt, even one that returns
			// early because the tool is already loaded.
			resetLastCalibratedZATB();

			if (theTool == CurrentlyLoadedTool)
			{
				return Result.NO_ERROR;
			}

			exResult = initToolExchangeIfNecessary();

			if (exResult != Result.NO_ERROR)
			{
				return exResult;
			}

			// Leaving dispense mode is needed only when a tool is to be picked; a null tool means
			// unloading.
			if (theTool != null)
			{
				Result outOfModeResult;

				outOfModeResult = getOutOfDispenseMode();

				if (outOfModeResult != Result.NO_ERROR)
				{
					// Any failure to leave dispense mode is reported as having no clamp available,
					// and the underlying code is discarded.
					return Result.TOOL_CONTROLLING_NO_CLAMP_AVAILABLE;
				}
			}

			Result toolExchangeResult;

			toolExchangeResult = m_ToolExchange.ExchangeTool(theTool);

			return toolExchangeResult;
		}

		private Result getOutOfDispenseMode()
		{
			Result outOfModeResult;

			if (null != m_Pritalio.Dispenser)
			{
				if (m_Pritalio.Dispenser.IsInDispenseMode)
				{
					outOfModeResult = m_Pritalio.Head.SetActiveHead(HeadTypes.Mill, false);
					if (outOfModeResult != Result.NO_ERROR)
					{
						return outOfModeResult;
					}
				}
			}
			return Result.NO_ERROR;
		}

		/// <summary>
		/// Exchanges the tool.
		/// </summary>
		/// <param name="theToolHolderSpotId">The tool holder spot id - use wisely, do know what you are doing...</param>
		/// <param name="theTool">The tool object</param>
		/// <returns>
		/// The code for tool exchange results
		/// </returns>
		public Result ExchangeTool(int theToolHolderSpotId, ToolInstance theTool)
		{
			Result exResult, outOfModeResult;

			resetLastCalibratedZATB();
			exResult = initToolExchangeIfNecessary();

			if (exResult != Result.NO_ERROR)
			{
				return exResult;
			}

			// When the spot is already active but the tool instance differs, only the bookkeeping
			// is updated and no physical exchange takes place.
			if (ActiveToolId == theToolHolderSpotId)
				if (m_CurrentlyLoadedTool == theTool)
					return Result.NO_ERROR;
				else
					return SetCurrentlyLoadedTool(theToolHolderSpotId, theTool);

			// A negative spot id means removing the tool, which does not require leaving dispense
			// mode.
			if (theToolHolderSpotId >= 0)
			{
				outOfModeResult = getOutOfDispenseMode();

				if (outOfModeResult != Result.NO_ERROR)
				{
					return Result.TOOL_CONTROLLING_NO_CLAMP_AVAILABLE;
				}
			}

			Result toolExchangeResult;

			toolExchangeResult = m_ToolExchange.ExchangeTool(theToolHolderSpotId, theTool);

			return toolExchangeResult;
		}

		/// <summary>
		/// Removes the currently mounted tool.
		/// </summary>
		/// <returns>
		/// Result code, tells whether exchange succeeded.
		/// </returns>
		public Result RemoveTool()
		{
			// Spot -1 stands for no tool, so this exchange unloads the spindle.
			return ExchangeTool(-1, PritalioToolType.UNKNOWN);
		}

		/// <summary>
		/// Removes the currently mounted tool by dropping it to the socket by hitting a spot on the table
		/// </summary>
		/// <returns>The exchange result </returns>
		public Result RemoveToolByDropping()
		{
			resetLastCalibratedZATB();
			return m_ToolExchange.RemoveToolByDropping();
		}
		/// <summary>
		/// Removes the tool by dropping.
		/// </summary>
		/// <param name="theToolLocation">Where to drop.</param>
		/// <returns>
		/// Result code, tells whether exchange succeeded.
		/// </returns>
		public Result RemoveToolByDropping(ToolExchangeWithAuxiliaryClamp.ToolLocation theToolLocation)
		{
			resetLastCalibratedZATB();
			return m_ToolExchange.RemoveToolByDropping(theToolLocation);
		}

		/// <summary>
		/// Work through every possible exchange methods.
		/// </summary>
		/// <param name="theTool">
		/// The special tool spot id.
		/// </param>
		/// <param name="theToolType">
		/// what am i going to do with the tool?
		/// </param>
		/// <returns>
		/// Result code, tells whether exchange succeeded.
		/// </returns>
		public Result ExchangeTool(int theTool, PritalioToolType theToolType)
		{
			Result exResult, removeToolResult;

			resetLastCalibratedZATB();
			exResult = initToolExchangeIfNecessary();

			if (exResult != Result.NO_ERROR)
			{
				return exResult;
			}

			if (theTool == ActiveToolId)
			{
				return Result.NO_ERROR;
			}

			// Asking to remove a tool when none is loaded counts as success and does nothing.
			if ((theTool < 0) && (ActiveToolId < 0))
			{
				return Result.NO_ERROR;
			}

			if (theTool >= 0)
			{
				removeToolResult = getOutOfDispenseMode();

				if (removeToolResult != Result.NO_ERROR)
				{
					return Result.TOOL_CONTROLLING_NO_CLAMP_AVAILABLE;
				}
			}

			return m_ToolExchange.ExchangeTool(theTool, theToolType);
		}

		/// <summary>
		/// Loads the object to excahnge the tools easily
		/// </summary>
		/// <returns>Load result</returns>
		private Result initToolExchangeIfNecessary()
		{
			Result loadResult;

			if (m_ToolExchange == null)
			{
				createToolExchange();
			}

			// Checked again because createToolExchange may leave the field null.
			if (m_ToolExchange == null)
			{
				return Result.NO_EXCHANGE_OBJECT_LOADED;
			}

			// Machines without a tool changer need no magazine, so the magazine is neither checked
			// nor loaded for them.
			if (m_Pritalio.TypeOfToolExchange == ToolExchangeType.NONE)
				return Result.NO_ERROR;

			if ((ToolHolderMagazine != null) && ToolHolderMagazine.IsMagazineDefined && (ToolHolderMagazine.Count > 0))
				return Result.NO_ERROR;

			loadResult = LoadToolHolderMagazineSettings();
			if (loadResult != Result.NO_ERROR)
				return loadResult;
			// A successful load can still leave an empty or invalid magazine, which is reported as
			// a creation failure.
			if (ToolHolderMagazine.IsMagazineDefined && (ToolHolderMagazine.Count > 0))
				return Result.NO_ERROR;
			
			return Result.INSTANCE_CREATION_FAILED;
		}

		#endregion

		/// <summary>
		/// If the tool holder file cannot be found, a default one will be written.
		/// </summary>
		/// <returns>
		/// Result code, tells whether reading succeeded.
		/// </returns>
		private Result getPathAndReadTLS()
		{
			string FileName;
			Result result, saveResult;

			if (string.IsNullOrEmpty(m_Pritalio.PritalioSettings.TLSFile))
			{
				// When no file name is set, the machine's default name is stored back
				// into the settings so that later runs use it.
				m_Pritalio.PritalioSettings.TLSFile = m_Pritalio.ShortMachineName + ".tls";
			}

			// add the path
			FileName = m_Pritalio.PritalioSettings.TLSFile;
			m_Pritalio.AddPathInformation(ref FileName);

			if (ToolHolderMagazine == null)
			{
				// An existing magazine is reused; it is only created when none exists, sized by
				// the available holder positions.
				ToolHolderMagazine = new ToolHolderMagazine(m_Pritalio.MaxToolPositions);
			}

			result = ToolHolderMagazine.ReadTlsFile(FileName);

			// A missing file is replaced by saving the current magazine contents as the default
			// file; in that case no magazine updated event is fired.
			if (result == Result.ToolHolderTlsFileNotFound)
			{
				saveResult = ToolHolderMagazine.WriteTlsFile(FileName);

				if (saveResult != Result.NO_ERROR)
					return saveResult;

				m_Pritalio.EventsAndMessages.firePritalioControllerInfo(this, InfoType.WARNING, PritalioInfoCodes.DefaultTlsFileWritten, PritalioInfoCodes.DefaultTlsFileWritten.ToString());

				return saveResult;
			}

			// The updated event fires for any read result other than file not found, including
			// failed reads.
			fireToolHolderMagazineUpdated();

			return result;
		}

		/// <summary>
		/// Shows the milling depth AdjusterTestPattern dialog.
		/// </summary>
		public void ShowMillingDepthAdjusterTestPatternDialog()
		{
			MillingDepthTestForm adjuster;

			adjuster = new MillingDepthTestForm();
			adjuster.TestController = new MillingDepthTestController(this);
			adjuster.ShowDialog();
		}

		/// <summary>
		/// Exchanges the and adjust.
		/// </summary>
		public Result ExchangeAndAdjust(int theTool, double theWantedHeight)
		{
			return ExchangeAndAdjust(theTool, theWantedHeight, PritalioToolType.UNKNOWN);
		}

		/// <summary>
		/// Exchanges the and adjust.
		/// </summary>
		public Result ExchangeAndAdjust(int theTool, double theWantedHeight, PritalioToolType theToolType)
		{
			Result ExchangeResult, tmp;

			ExchangeResult = ExchangeTool(theTool, theToolType);

			if (ExchangeResult != Result.NO_ERROR)
				return ExchangeResult;

			// Depth adjustment runs only after a successful exchange, so it always applies to the
			// newly loaded tool.
			tmp = MillingDepthAdjuster.AdjustDepth(theWantedHeight);

			if (tmp != Result.NO_ERROR)
				return tmp;

			return Result.NO_ERROR;
		}



		/// <summary>
		/// Pickups the tool and drill reference holes.
		/// </summary>
		/// <param name="theToolPosition">
		/// that's the tool position.
		/// </param>
		/// <param name="theHoles">
		/// a list of points
		/// </param>
		/// <returns>
		/// success from pritalio controller
		/// </returns>
		public Result PickToolAndDrillReferenceHoles(int theToolPosition, params Point2D[] theHoles)
		{
			Result exchangeResult, retVal, removeResult;
			Point2D safePosition;

			// Etching mode is set before any tool motion so that the drilling and moves below run
			// in that mode.
			m_Pritalio.ProcessingMode = ProcessingMode.PROCESSINGMODE_ETCHING;

			// A loaded tool is removed first so that the reference hole drill is taken into an
			// empty spindle.
			if (ActiveToolId >= 0)
			{
				exchangeResult = RemoveTool();
				if (exchangeResult != Result.NO_ERROR)
				{
					return exchangeResult;
				}
			}

			exchangeResult = ExchangeTool(theToolPosition, PritalioToolType.REFHOLEDRILLING);
			if (exchangeResult != Result.NO_ERROR)
			{
				return exchangeResult;
			}

			safePosition = getSafePosition(new Point2D(m_Pritalio.Movement.CurrentPosition_mm.X, m_Pritalio.Movement.CurrentPosition_mm.Y));

			if (m_Pritalio.Movement.CurrentPosition_mm.Y > safePosition.Y)
			{
				m_Pritalio.Movement.MoveAbs(safePosition.X, m_Pritalio.Movement.CurrentPosition_mm.Y);
				// The second move goes to the mirror of the current Y about safePosition.Y, so it
				// ends as far below the safe line as it started above it; e.g. current Y 120 and
				// safe Y 100 gives a target of 80.
				m_Pritalio.Movement.MoveAbs(safePosition.X, m_Pritalio.Movement.CurrentPosition_mm.Y + 2 * (safePosition.Y - m_Pritalio.Movement.CurrentPosition_mm.Y));
			}

			retVal = Result.NO_ERROR;

			// Drilling stops at the first failing hole, and the tool is left in the spindle in
			// that case.
			foreach (Point2D HoleXY in theHoles)
			{
				retVal = m_Pritalio.Drilling.DrillReferenceHole(HoleXY);

				if (retVal != Result.NO_ERROR)
				{
					return retVal;
				}
			}

			// The spindle and the extraction are switched off; the result is not checked.
			m_Pritalio.SpindleMotor.SwitchOff(true, true);

			// The machine moves 30 below and then 15 above the safe Y before the tool is removed.
			retVal = m_Pritalio.Movement.MoveAbs(safePosition.X, safePosition.Y - 30);

			if (retVal != Result.NO_ERROR)
			{
				return retVal;
			}

			retVal = m_Pritalio.Movement.MoveAbs(safePosition.X, safePosition.Y + 15);

			if (retVal != Result.NO_ERROR)
			{
				return retVal;
			}

			removeResult = RemoveTool();

			if (removeResult != Result.NO_ERROR)
			{
				return removeResult;
			}

			// At this point retVal holds the result of the last move, which is already known to be
			// successful.
			return retVal;
		}
	}

	#endregion
}
