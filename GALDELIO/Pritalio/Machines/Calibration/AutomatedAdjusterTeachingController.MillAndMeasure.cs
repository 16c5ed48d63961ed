/*
 * Runs one step of teaching the milling depth. millAndGetResult mills a line, or marks a circle,
 * measures its width with the camera and loops on a user dialog until the result is accepted,
 * entered by hand or the run is aborted. getNextStepDistance logs that width, stores it with the
 * distance used in a rolling history and extrapolates the distance expected to hit the middle of
 * the target width range. measureMarking is the camera-only remeasure of a mark. The methods share
 * m_PreviousResults, m_AutoFocusHeight, m_Parameters and the running and aborted flags with the
 * rest of the class.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GALDELIO.Core.Utility;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Pritalio.Machines.UI;
#endregion Using Directives

namespace GALDELIO.Pritalio.Machines.Calibration
{
	/// <summary>
	/// Procedure for teaching the automated adjuster
	/// </summary>
	public partial class AutomatedAdjusterTeachingController : SetUpStepController
	{
		#region Private Methods
		/// <summary>
		/// Determines the next distance for milling and measuring (in mm)
		/// </summary>
		private double getNextStepDistance(double theMinWidthToReach, double theMaxWidthToReach, double aNextDistance_mm, ref double aCurrentWidth, bool isLineFound)
		{
			double theResultToReturn = -1;

			if (isLineFound)
			{
				m_Dialog.AddToLog(Messages.TeachingLineWidth + aCurrentWidth.ToString());
			}
			else
			{
				m_Dialog.AddToLog(Messages.TeachingLineNotFound);
				// A missing line is recorded as width zero, so the extrapolation still gets a
				// point for this distance.
				aCurrentWidth = 0;
			}

			// The removal happens before the add, so the history holds at most five points: with
			// five stored, the oldest is dropped and the new one makes five again.
			if (m_PreviousResults.Count > 4) // keep only the latest results for the extrapolation
			{
				m_PreviousResults.RemoveAt(0);
			}

			m_PreviousResults.Add(new Point2D(aNextDistance_mm, aCurrentWidth));

			// The target is the middle of the range; for example, min 0.2 and max 0.3 ask for the
			// distance giving 0.25.
			theResultToReturn = extrapolateFromPrevResults(0.5 * (theMaxWidthToReach + theMinWidthToReach)); // extrapolate for desired line width

			return theResultToReturn;
		}

		#region Scary lambda magic!
		/// <summary>
		/// Mills or marks the material, measures the width and lets the user decide about the result.
		/// </summary>
		private void millAndGetResult(bool theDoLine, GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolShapeType theToolAngle, ref double aCurrentWidth, ref Result aResult, ref bool isLineFound)
		{
			// False on the first pass, so the material is milled or marked; true after
			// MeasureAgain, so the existing result is only measured again.
			bool doRefresh = false;
			bool doRetry = true;

			// Save the last timeout since it has to be increased
			double theLastTimeout = -1;

			try
			{
				// For the A45 tool the LS timeout is raised by 2 and restored in the finally
				// block. Otherwise theLastTimeout stays -1, and the restore is skipped.
				bool isRotated = ToolShapeType.A45 == theToolAngle;

				if (isRotated)
				{
					theLastTimeout = this.Pritalio.LS.Timeout;
					this.Pritalio.LS.Timeout = this.Pritalio.LS.Timeout + 2;
				}

				while (doRetry)
				{
					MillingDepthAdjustmentTeachingResult aDialog = null;

					if (theDoLine)
					{
						if (doRefresh)
						{
							// The Imaging_None check chooses between the older search controller
							// and the newer one.
							if (this.Pritalio.Camera.SearchControllerNT is Imaging_None)
							{
								aResult = this.Pritalio.Camera.SearchController.MeasureChannelWidth(theToolAngle, ref aCurrentWidth);
							}
							else
							{
								List<LineDescription> theLines = new List<LineDescription>();
								aResult = this.Pritalio.Camera.SearchControllerNT.FindMillingLine(true, out aCurrentWidth, out theLines);
							}

							if (aResult != Result.Success)
							{
								isLineFound = false;
							}
						}
						else if (isRotated)
						{
							// Mill parallel lines of 10 mm around the position
							for (double theOffset = -1; theOffset <= 1; theOffset += 0.8 * m_Parameters.EndMillTool_Diameter_mm)
							{
								// Each line runs 10 mm in X, from +5 to -5 around the position,
								// and is shifted in Y by the offset. With a 1 mm tool the offsets
								// are -1, -0.2 and 0.6, giving three lines.
								Point2D theStart = m_Parameters.PositionOfNextLine_mm + new Point2D(0, theOffset) + new Point2D(5, 0);
								Point2D theEnd = m_Parameters.PositionOfNextLine_mm + new Point2D(0, theOffset) - new Point2D(5, 0);
								this.Pritalio.Milling.MillLine(theStart, theEnd);
							}

							// This path measures nothing, so the check below always opens the
							// dialog for a rotated tool.
							this.Pritalio.SpindleMotor.SwitchOff(false, true);
							this.Pritalio.Movement.MoveToPause();
						}
						else
						{
							aResult = this.Pritalio.Milling.MillLineAndMeasureWidth(m_Parameters.PositionOfNextLine_mm, false, m_AutoFocusHeight, out isLineFound, out aCurrentWidth);
						}
					}
					else
					{
						if (doRefresh)
						{
							aResult = measureMarking(out isLineFound, out aCurrentWidth);

							if (aResult != Result.Success)
							{
								isLineFound = false;
							}
						}
						else
						{
							aResult = markAndMeasure(m_Parameters.PositionOfNextLine_mm, m_AutoFocusHeight, out isLineFound, out aCurrentWidth);
						}

						// A mark as wide as 0.9 × tool diameter + 0.1 × residual circle diameter
						// or more is reduced to 0.001. For example, a 1.0 mm tool and a 0.2 mm
						// circle give a 0.92 mm threshold. A mark not found counts as the full
						// tool diameter.
						if (aCurrentWidth >= 0.9 * m_Parameters.EndMillTool_Diameter_mm + 0.1 * m_Parameters.EndMill_ResidualCircleDiameter_mm)
						{
							aCurrentWidth = 0.001;
						}
						else if (!isLineFound)
						{
							aCurrentWidth = m_Parameters.EndMillTool_Diameter_mm;
						}
					}

					// The autofocus height and next position are updated on every pass, including
					// remeasure passes.
					m_AutoFocusHeight = this.Pritalio.ZAxis.ExpectedZPosition_mm;
					updateNextPosition();

					if (isRotated
						|| aResult != Result.Success
						|| !isLineFound
						|| aCurrentWidth <= 0)
					{
						// The dialog is forced here and gets false and -1, so no measured width is
						// offered.
						askForResultDelegate theAskForResult = new askForResultDelegate(askForResult);
						// askForResult runs asynchronously. This thread pumps window messages
						// every 250 ms until it finishes, then EndInvoke returns the dialog.
						IAsyncResult theAsyncResult = theAskForResult.BeginInvoke(false, -1, null, null);

						while (!theAsyncResult.IsCompleted)
						{
							Application.DoEvents();
							System.Threading.Thread.Sleep(250);
						}

						aDialog = theAskForResult.EndInvoke(theAsyncResult);
					}
					else if (m_Parameters.AskForConfirmations)
					{
						// The confirmation dialog is shown with the measured values.
						askForResultDelegate theAskForResult = new askForResultDelegate(askForResult);
						IAsyncResult theAsyncResult = theAskForResult.BeginInvoke(isLineFound, aCurrentWidth, null, null);

						while (!theAsyncResult.IsCompleted)
						{
							Application.DoEvents();
							System.Threading.Thread.Sleep(250);
						}

						aDialog = theAskForResult.EndInvoke(theAsyncResult);
					}
					else
					{
						// Without confirmations, a successful measurement is accepted as is.
						doRetry = false;
					}

					if (null != aDialog)
					{
						switch (aDialog.SelectedOperation)
						{
							case MillingDepthAdjustmentTeachingResult.SelectedOption.NoLineMilledAtAll:
							{
								// A line reported as absent ends the loop with isLineFound false.
								isLineFound = false;
								doRetry = false;
								doRefresh = false;
								break;
							}
							case MillingDepthAdjustmentTeachingResult.SelectedOption.AbortExecution:
							{
								// Abort clears the running flag and sets m_IsAborted.
								m_IsCurrentlyRunning = false;
								doRetry = false;
								doRefresh = false;
								m_IsAborted = true;
								break;
							}
							case MillingDepthAdjustmentTeachingResult.SelectedOption.Accept:
							{
								doRetry = false;
								doRefresh = false;
								break;
							}
							case MillingDepthAdjustmentTeachingResult.SelectedOption.MeasureAgain:
							{
								doRetry = true;
								doRefresh = true;
								break;
							}
							case MillingDepthAdjustmentTeachingResult.SelectedOption.MillAgain:
							{
								// MillAgain clears isLineFound and starts a fresh mill pass.
								isLineFound = false;
								doRetry = true;
								doRefresh = false;
								break;
							}
							case MillingDepthAdjustmentTeachingResult.SelectedOption.ManualValue:
							{
								doRetry = false;
								doRefresh = false;

								// On CircuitPro, a manual value above the maximum material
								// thickness for the rotated tool needs confirmation. Answering No
								// sends the loop back to measure again.
								if (isRotated
									&& aDialog.ManualValue > this.Pritalio.MaxMaterialThickness2D_mm
									&& HostApplication.CircuitPro == this.Pritalio.Host
									&& DialogResult.No == MessageBox.Show(this.Pritalio.ApplicationMainForm, Messages.TeachingManualValueTooLargeStart + aDialog.ManualValue.ToString() + Messages.TeachingManualValueTooLargeEnd, Messages.TeachingManualValueCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation))
								{
									doRetry = true;
									doRefresh = true;
								}
								else if (aDialog.ManualValue > 0)
								{
									aCurrentWidth = aDialog.ManualValue;
									isLineFound = true;
								}
								else
								{
									// A manual value of zero or less counts as no line found.
									aCurrentWidth = 0;
									isLineFound = false;
								}

								break;
							}
							default:
							{
								// An unknown option is logged and stops the run.
								m_Dialog.AddToLog(string.Format(Messages.TeachingUnknownOption, aDialog.SelectedOperation));
								m_IsCurrentlyRunning = false;
								doRetry = false;
								doRefresh = false;
								break;
							}
						}

						if (!aDialog.IsDisposed)
						{
							// Close is marshalled to the dialog's own thread, because the dialog
							// was created by the asynchronous call.
							aDialog.Invoke(new Action(() => aDialog.Close()));
						}
					}
				}
			}
			finally
			{
				// Reset the timeout
				if (theLastTimeout >= 0)
				{
					// The timeout is restored even when milling or the dialog throws.
					this.Pritalio.LS.Timeout = theLastTimeout;
				}
			}
		}

		/// <summary>
		/// Measures the mask presence using the camera
		/// </summary>
		private Result measureMarking(out bool isLineFound, out double aCurrentWidth)
		{
			Result result = Result.Success;
			FiducialSearchResult aFsr;

			try
			{
				// The search configuration is set before either search path, so the legacy search
				// uses the residual circle diameter.
				this.Pritalio.Camera.SearchController.FiducialSearchConfig.FiducialCircleDiameter = m_Parameters.EndMill_ResidualCircleDiameter_mm;
				this.Pritalio.Camera.SearchController.FiducialSearchConfig.MinFiducialDiameter = 0.1;
				this.Pritalio.Camera.SearchController.FiducialSearchConfig.MinFiducialQuality_Percent = 0.5;
				Result preResult = Result.Success;

				if (this.Pritalio.Camera.SearchControllerNT is Imaging_None)
				{
					preResult = this.Pritalio.Camera.SearchController.FindBestFiducial(out isLineFound, out aFsr);
				}
				else
				{
					// The circle search window is ±0.1 mm around the residual circle diameter; for
					// example, 0.5 searches 0.4 to 0.6.
					preResult = this.Pritalio.Camera.SearchControllerNT.FindCircle(m_Parameters.EndMill_ResidualCircleDiameter_mm, m_Parameters.EndMill_ResidualCircleDiameter_mm - 0.1, m_Parameters.EndMill_ResidualCircleDiameter_mm + 0.1, 25, Imaging_Base.CircleType.Fiducial, Imaging_Base.AlgoType.Normal, out isLineFound, out aFsr);
				}

				if (preResult != Result.Success)
				{
					result = preResult;
					// A width of -1 marks a measurement that failed or found nothing.
					aCurrentWidth = -1.0;
				}
				else if (null == aFsr
					|| !isLineFound)
				{
					aCurrentWidth = -1;
				}
				else
				{
					aCurrentWidth = aFsr.Diameter_mm;
				}
			}
			catch (Exception e)
			{
				// Don't allow exceptions to run loose up to the top
				UI.UIHelper.ServiceExceptionMessage(this, e, GALDELIO.Pritalio.Machines.Calibration.Messages.SentryMeasurementFailed);
				// The out parameters must be assigned on this path too. The exception is reported
				// and turned into HR_E_EXCEPTION.
				isLineFound = false;
				aCurrentWidth = -1;
				result = Result.HR_E_EXCEPTION;
			}

			return result;
		}
		#endregion Scary lambda magic!
		#endregion Private Methods
	}
}
