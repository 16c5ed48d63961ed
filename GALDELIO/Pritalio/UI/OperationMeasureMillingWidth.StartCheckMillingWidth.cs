/*
 * Runs one milling-width check on the active tool and, depending on the mode, turns the measured
 * width into a new Z tool offset. A result form from executePreWaitCheckMillingWidth is polled
 * until the user chooses something; choosing No measures the milling line again. OK, Yes and Retry
 * in the offset-changing modes pass the width to MillingDepthAdjuster, upload the offset through
 * the ToolChanger and move the Z axis. Any exit, including the early returns, ends in the finally
 * block, which redraws, clears the UI and may call the method again for a retry.
 */
using System;
using System.Windows.Forms;
using GALDELIO.Core.Client;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.Operations;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.BaseClasses;
using GALDELIO.CPro2DBase.Formats.Layouts;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.CPro2DBase.Primitives;
using GALDELIO.CPro2DBase.UI.Common.BaseClasses;
using GALDELIO.CPro2DBase.UI.Modeless;
using GALDELIO.Pritalio.Machines;
using GALDELIO.Pritalio.Machines.Auxiliaries.MillingDepthAdjusting;
using Type = GALDELIO.Core.Client.IContracts.Enumerations.Type;

namespace GALDELIO.Pritalio.UI
{
	/// <summary>
	/// Operation for measuring the width of a milling bit.
	/// </summary>
	internal partial class OperationMeasureMillingWidth : OperationController, IParameterizable
	{
		private void startCheckMillingWidth(Mode theMode)
		{
			Form mainForm = UIManager.MainForm;

			try
			{
				var activeTool = getActiveTool();
				if (activeTool == null)
					return;

				int toolNumberBeforeMeasurement = LivingParameters.ActiveToolIndex;

				// m_Z2pos is the base for every later absolute Z move in this method, so on these
				// machines it is captured before the measurement run starts.
				if (myMachine.UserIsADeveloper || myMachine.MachineType == PritalioTypes.Pritalio_E66 || myMachine.MachineType == PritalioTypes.Pritalio_E66S)
					myMachine.ZAxis2DBase.ReadMachinePosition(ref m_Z2pos);

				var result = executePreWaitCheckMillingWidth(theMode);
				if (result == null || result.AnalysisResult == null)
					return;

				// The graver head is selected and positioned here so that the result form opens
				// with that head in place.
				if (AxisPositionHead2isZ && !isManual60DegMode)
				{
					myMachine.SelectHead(HeadTypes.Graver);
					ViewFramePositioning machineComponent = UIManager.MachineComponent as ViewFramePositioning;
					machineComponent.PositionGraver();
				}

				bool repeat = true;
				FormCheckMillingWidthResult frmCheckWidth = (FormCheckMillingWidthResult)result.AnalysisResult;
				frmCheckWidth.Show();
				while (repeat)
				{
					// A closed form is rebuilt through mainForm.Invoke so that it is created on
					// the UI thread, using the saved step and width factor.
					if (frmCheckWidth == null || frmCheckWidth.IsDisposed)
						mainForm.Invoke(() => { frmCheckWidth = new FormCheckMillingWidthResult(myStep_mm * mySavedMillingWidthFactor); });

					// Each handler is removed before it is added again, so a form kept across
					// repeat passes holds only one subscription. Removing a new delegate works
					// because delegates compare equal by target and method.
					frmCheckWidth.MeasuredChanged -= myMeasuredChangedHandler;
					if (theMode == Mode.ChangeOffsetCylindrical)
						frmCheckWidth.MeasuredChanged += myMeasuredChangedHandler;

					frmCheckWidth.SaveForAllToolsPressed -= mySaveForAllToolsHandler;
					frmCheckWidth.SaveForAllToolsPressed += mySaveForAllToolsHandler;
					
					frmCheckWidth.RetryPressed -= new EventHandler(m_ReMeasureHandler);
					frmCheckWidth.RetryPressed += new EventHandler(m_ReMeasureHandler);
					frmCheckWidth.RepeatPressed -= new EventHandler(aForm_RepeatCheckMillingWidth);
					frmCheckWidth.RepeatPressed += new EventHandler(aForm_RepeatCheckMillingWidth);
					frmCheckWidth.CancelPressed -= new EventHandler<GALDELIO.Core.IContracts.EventArgs.EventArgs>(aForm_CancelPressed);
					frmCheckWidth.CancelPressed += new EventHandler<GALDELIO.Core.IContracts.EventArgs.EventArgs>(aForm_CancelPressed);

					// Cleared on every pass, so only this pass's choice can start the retry in the
					// finally block.
					myIsRetryMode = false;

					if (!frmCheckWidth.Visible)
						frmCheckWidth.Invoke(() => frmCheckWidth.Show());

					// This is a polling loop: None means still waiting and No means measure again.
					// DoEvents keeps the form responsive between the 250 ms sleeps.
					while (frmCheckWidth.DialogResult == DialogResult.None ||
						   frmCheckWidth.DialogResult == DialogResult.No)
					{
						if (frmCheckWidth.DialogResult == DialogResult.No)
						{
							if (theMode == Mode.CheckWidth || theMode == Mode.StandardMeasure || theMode == Mode.FineAdjustment)
							{
								bool flagIsOk;
								double widthMeasured;
								frmCheckWidth.DialogResult = DialogResult.None; // vorher den DialogResult löschen, sonst wird das Formular nach der 1. Messung geschlossen
								frmCheckWidth.EvaluateRepeatButtonEnabling(false);

								// A failed measurement shows zeros instead of keeping the previous
								// values.
								measureLine(activeTool.FindShape2D(), out flagIsOk, out widthMeasured);
								if (flagIsOk)
								{
									frmCheckWidth.MillingWidthMeasured = widthMeasured;
									// The difference is nominal minus measured: with
									// myShouldBeWidth_mm 0.20 and a measured 0.25, the form shows
									// -0.05.
									frmCheckWidth.WidthDifference = myShouldBeWidth_mm - widthMeasured;
								}
								else
								{
									frmCheckWidth.MillingWidthMeasured = 0.0;
									frmCheckWidth.WidthDifference = 0.0;
								}
								frmCheckWidth.EvaluateRepeatButtonEnabling(true);
							}
						}

						Application.DoEvents();
						System.Threading.Thread.Sleep(250);
					}
					// This is set true again only by the out-of-range branch, which sends the
					// outer loop back to the same form.
					repeat = false;

					if (frmCheckWidth.DialogResult == DialogResult.Retry && theMode == Mode.CheckWidth)
						myIsRetryMode = true;

					if (frmCheckWidth.DialogResult == DialogResult.OK ||
						frmCheckWidth.DialogResult == DialogResult.Yes ||
						frmCheckWidth.DialogResult == DialogResult.Retry)
					{
						if (theMode == Mode.StandardMeasure || theMode == Mode.ChangeOffsetCylindrical || theMode == Mode.FineAdjustment)
						{
							// zuletzt gemessene Fräsbreite
							double widthMeasured = frmCheckWidth.MillingWidthMeasured;
							// The value -1.0 is only an initial value; CalculateToolCompensation
							// sets deltaZ through its out parameter.
							double deltaZ = -1.0;
							// The flag is true when the tool already has a nonzero offset (more
							// than 0.001 mm either way), and it is read before the offset is
							// changed below.
							bool adjustAll4FlukeTools = Math.Abs(activeTool.Offset) > 0.001;
							MillingDepthAdjuster adjuster = myMachine.MillingDepthAdjuster;
							Result isNewToolOffset = adjuster.CalculateToolCompensation(result.ToolShape, widthMeasured, 0.0, out deltaZ);
							// A relocation tool type is taken from the measured shape only while
							// it is still unknown, so the first known shape stays.
							if (myMachine.PostTragerRelocToolType == Type.ToolShapeType.unknown)
								myMachine.PostTragerRelocToolType = result.ToolShape;
							if (myMachine.PostTragerAdjust && isNewToolOffset == Result.OK)
							{
								if (activeTool != null)
								{
									// A tool with no offset, confirmed with OK or Retry, gets an
									// absolute offset: the machine's tool length for the
									// relocation shape plus deltaZ. An unknown shape falls back to
									// drilllongv90deg. In every other case deltaZ is added to the
									// existing offset.
									if (Math.Abs(activeTool.Offset) < 0.001 &&
										(frmCheckWidth.DialogResult == DialogResult.OK ||
										 frmCheckWidth.DialogResult == DialogResult.Retry))
									{
										if (myMachine.PostTragerRelocToolType == Type.ToolShapeType.drill60deg)
										{
											activeTool.Offset = myMachine.FindToolLengthByShape(Type.ToolShapeType.drill60deg) + deltaZ;
										}
										else if (myMachine.PostTragerRelocToolType == Type.ToolShapeType.drill90deg)
										{
											activeTool.Offset = myMachine.FindToolLengthByShape(Type.ToolShapeType.drill90deg) + deltaZ;
										}
										else if (myMachine.PostTragerRelocToolType == Type.ToolShapeType.drilllongv90deg ||
												 myMachine.PostTragerRelocToolType == Type.ToolShapeType.unknown)
										{
											activeTool.Offset = myMachine.FindToolLengthByShape(Type.ToolShapeType.drilllongv90deg) + deltaZ;
										}
									}
									else
										activeTool.Offset += deltaZ; 

									// The offset is uploaded to the tool changer first, and tool
									// usage is saved after that.
									myMachine.ToolChanger.UploadToolData(myMachine.LocalToolpath, activeTool, ToolInstanceParams.Offset);

									myMachine.ToolChanger.SaveToolUsage();

									if (frmCheckWidth.DialogResult == DialogResult.Yes)
									{
										if (theMode == Mode.ChangeOffsetCylindrical)
											reportOffsetToUser(myMachine.PostTragerRelocToolType, activeTool.Offset);
										else if (theMode == Mode.StandardMeasure || theMode == Mode.FineAdjustment)
										{
											if (myMachine.PostTragerRelocToolType == Type.ToolShapeType.drill60deg)
											{
												if (adjustAll4FlukeTools)
													reportOffsetToUser(Type.ToolShapeType.drill60deg, activeTool.Offset);
												else
													reportOffsetToUser(Type.ToolShapeType.drill60deg, activeTool.Offset);
											}
											else if (myMachine.PostTragerRelocToolType == Type.ToolShapeType.drill90deg)
											{
												if (adjustAll4FlukeTools)
													reportOffsetToUser(Type.ToolShapeType.drill90deg, activeTool.Offset);
												else
													reportOffsetToUser(Type.ToolShapeType.drill90deg, activeTool.Offset);
											}
										}

										// With Yes, the offset of each tool instance returned for
										// the active tool's class is set to zero and uploaded. The
										// active tool is then written again after this loop.
										foreach (ToolInstance currentToolInstance in myMachine.ToolData.FindToolInstancesByShapeAngle(activeTool.ToolClass))
										{
											currentToolInstance.Offset = 0;
											myMachine.ToolChanger.UploadToolData(myMachine.LocalToolpath, currentToolInstance, ToolInstanceParams.Offset);
										}

										myMachine.ToolChanger.UploadToolData(myMachine.LocalToolpath, activeTool, ToolInstanceParams.Offset);
										myMachine.ToolChanger.SaveToolUsage();
									}
								}
								// Bei Pritalioen mit fester Z-Achse wird der Werkstücktisch um den Weg deltaZ ausgefahren
								if (myMachine.Z_protection > 0.0 && deltaZ > 0.0)
								{
									// With Z protection and a positive deltaZ, the axis goes past
									// the target first. For example, with m_Z2pos 10, deltaZ 0.05
									// and protection 1, it moves to 11.05 and then to 10.05.
									// BoardMaster waits between the two moves.
									myMachine.ZAxis2DBase.MoveAbsolute(m_Z2pos + deltaZ + myMachine.Z_protection);

									if (myMachine.MachineType == PritalioTypes.GALDELIO_BoardMaster)
										myMachine.WaitFetureMoveExecution();


									myMachine.ZAxis2DBase.MoveAbsolute(m_Z2pos + deltaZ);
								}
								else
								{
									myMachine.ZAxis2DBase.MoveAbsolute(m_Z2pos + deltaZ);
								}

								myMachine.WaitFetureMoveExecution();

								// The position is read back only after the move finishes. That
								// position becomes the adjuster's ToolOffSet and the milling-depth
								// slider value.
								myMachine.ZAxis2DBase.ReadMachinePosition(ref m_Z2pos);
								myMachine.MillingDepthAdjuster.ToolOffSet = m_Z2pos;
								myMachine.UpdateMillingDepthSliderPosition();

								if (frmCheckWidth.DialogResult == DialogResult.Retry)
									myIsRetryMode = true;
							}
							else if (isNewToolOffset == Result.OK)
							{
								// Without PostTragerAdjust, deltaZ plus the adjusting offset
								// becomes the tool's absolute offset, but only if
								// isNewOffsetPossible accepts it.
								deltaZ += getAdjustingOffset(activeTool);
								if (isNewOffsetPossible(deltaZ, activeTool))
								{
									if (myMachine.MillingDepthAdjuster != null)
										myMachine.MillingDepthAdjuster.ToolOffSet = deltaZ;
									if (activeTool != null)
									{
										activeTool.Offset = deltaZ;
										myMachine.ToolChanger.UploadToolData(myMachine.LocalToolpath, activeTool, ToolInstanceParams.Offset);
										myMachine.ToolChanger.SaveToolUsage();
										if (frmCheckWidth.DialogResult == DialogResult.Yes)
											copyOffsetOnRampToAllTools(activeTool);
									}
								}
								else
								{
									string strText = Language.ToString(CoreStr.RES.PT2_WIDTH_OUT_OF_RANGE_TEXT, this);
									string strCaption = Language.ToString(CoreStr.RES.PT2_WIDTH_OUT_OF_RANGE_CAPTION, this);

									MessageBox.Show(strText, strCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
									// When the value is out of range, the outer loop repeats and
									// the DialogResult is reset. The same form is then polled
									// again instead of closing.
									repeat = true;
									frmCheckWidth.DialogResult = DialogResult.None;
								}

								if (frmCheckWidth.DialogResult == DialogResult.Retry)
									myIsRetryMode = true;
							}
							// The Z retreat below is skipped; the while condition decides whether
							// to go round again.
							continue;
						}
					}

					// die Z-Achse wegfahren, wenn gefährdet
					if (AxisPositionHead2isZ)
					{
						// On these machines the axis goes back to m_Z2pos. That is either the
						// position captured at the start or the position read after an adjustment.
						// If the axis is below m_Z2pos and protection is set, it goes above that
						// position first and then comes down to it.
						if (myMachine.UserIsADeveloper || myMachine.MachineType == PritalioTypes.Pritalio_E66S || myMachine.MachineType == PritalioTypes.Pritalio_E66)
						{
							// wenn Z-Achse super weit unten -> langsamer hoch
							double z2currentpos = -1.0;
							myMachine.ZAxis2DBase.ReadMachinePosition(ref z2currentpos);
							if (myMachine.Z_protection > 0.0 && m_Z2pos > z2currentpos)
							{
								myMachine.ZAxis2DBase.MoveAbsolute(m_Z2pos + myMachine.Z_protection);
								myMachine.ZAxis2DBase.MoveAbsolute(m_Z2pos);
							}
							else
							{
								myMachine.ZAxis2DBase.MoveAbsolute(m_Z2pos);
							}
						}
					}
				}
			}
			finally
			{
				try
				{
					// These cleanup steps run even after an early return or an exception, so the
					// line and the manual form's state are always refreshed.
					if (myFormManual != null)
						ShiftStartPoint(myFormManual.MillingWidthCross);
					drawMillingLine();

					if (mainForm != null)
						mainForm.Invoke(new Action(() =>
											{
												if (myFormManual != null)
													myFormManual.AdjustUIState();

												clearPresentations();
											}));

					myFormManual = null;

					if (myIsRetryMode == true)
					{
						// The retry calls the whole method again while still inside this finally.
						// That inner call does its own cleanup, and by the time it returns it has
						// set myIsRetryMode again.
						startCheckMillingWidth(theMode);
					}
				}
				finally
				{
					// if repeat do not delete all references to the measurement objects
					if (!myIsRetryMode)
						ResetContext();
				}
			}
		}
	}
}
