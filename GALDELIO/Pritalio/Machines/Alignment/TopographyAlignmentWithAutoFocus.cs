/*
 * Measures the surface height at each fiducial position by moving the camera head there, running
 * the camera auto focus one or more times and averaging the resulting Z positions into one CAAData
 * point per fiducial. executeSearch checks the fiducial count, raises the vacuum exhaust when a
 * vacuum table is mounted, then calls getDifferenceToSurface once per fiducial. Two ref values
 * carry over between fiducials: the averaged focus Z, so later points focus around the previous
 * result, and the focus-to-surface distance learned on the first measured point. ShowTestDialog
 * opens a property grid for a test run, first moving onto the UI thread when needed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Xml.Serialization;
using GALDELIO.Core.CAAManager;
using DeviceError;
using GALDELIO.Core.Device.SyreDex;
using Laser;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.CPro2DBase.Machines;
using GALDELIO.CPro2DBase.Machines.Alignment;
using GALDELIO.CPro2DBase.Machines.Auxiliaries;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Communication;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.ZAxes;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.CPro2DBase.Machines.Controller;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.UI;
using GALDELIO.Pritalio.Machines.Auxiliaries;
using GALDELIO.Pritalio.Machines.Auxiliaries.Dispensing;
using GALDELIO.Pritalio.Machines.Auxiliaries.PenController;
using GALDELIO.Pritalio.Machines.Common;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.UI;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Communication;

namespace GALDELIO.Pritalio.Machines.Alignment
{
	/// <summary>
	/// Implementation of an alignment controller using the camera auto focus
	/// </summary>
	public partial class TopographyAlignmentWithAutoFocus : AlignmentController
	{
		/// <summary>
		/// Holds the settings this controller reads: ShowErrorMessages, AutoFocusRepetitions and
		/// ShowAutoFocusResults.
		/// </summary>
		private TopographyAlignmentParameters m_Parameters = new TopographyAlignmentParameters();

		/// <summary>Translation keys of the messages.</summary>
		private static class TranslationKey
		{
			/// <summary>
			/// Keys passed to TranslationWrapper.tr or format to build the user messages.
			/// </summary>
			public const string TopographyAlignment_TooManySlopesDetected = "TopographyAlignment_TooManySlopesDetected";
			public const string TopographyAlignment_Error = "TopographyAlignment_Error";
			public const string TopographyAlignment_AutoFocusStarted = "TopographyAlignment_AutoFocusStarted";
			public const string TopographyAlignment_AutoFocusValue = "TopographyAlignment_AutoFocusValue";
			public const string TopographyAlignment_AutoFocusAverage = "TopographyAlignment_AutoFocusAverage";
			public const string TopographyTest_WindowText = "TopographyTest_WindowText";
		}

		public TopographyAlignmentWithAutoFocus(PritalioController thePritalio)
			: base(thePritalio)
		{
		}

		#region private properties

		/// <summary>
		/// Gets the pritalio instance
		/// </summary>
		private PritalioController m_Pritalio
		{
			get
			{
                // The "as" cast yields null when the stored machine is not a PritalioController.
                return m_Machine as PritalioController;
			}
		}

		#endregion

		#region public properties

		/// <summary>
		/// Gets or sets the parameters
		/// </summary>
		public TopographyAlignmentParameters Parameters
		{
			get { return m_Parameters; }
			set { m_Parameters = value; }
		}
	
		#endregion

		#region implementation of abstract functions

		/// <summary>
		/// Executes the search for the fiducials
		/// </summary>
		/// <param name="theFiducials">The fiducials to look for</param>
		/// <param name="theResultingData">The resulting data</param>
		/// <returns>Returns the result of the operation</returns>
		protected override GALDELIO.Core.Client.IContracts.Enumerations.Result executeSearch(
			IList<FiducialDescription> theFiducials, out CAAData theResultingData)
		{
			// Created before any early return so the out parameter is always assigned; after a
			// failure the caller gets the points gathered up to that fiducial.
			theResultingData = new CAAData();

			// Turn on exhaust
			if (m_Pritalio.PritalioSettings.IsVacuumTableMounted)
			{
				// Sets the exhaust to high before any head movement; a failure here returns the
				// exhaust result directly and nothing is measured.
				var theExhaustResult = m_Pritalio.VacuumCleaner.SetVacuumStatus(GALDELIO.Core.Client.IContracts.Enumerations.State.ExhaustState.High);
				if (theExhaustResult != Core.Client.IContracts.Enumerations.Result.ok)
				{
					return theExhaustResult;
				}
			}

			// check number of fiducials, two fiducials are not supported
			int theFiducialsCount = 0;
			if (theFiducials != null)
			{
				theFiducialsCount = theFiducials.Count;
			}

			// Zero or two fiducials are rejected, while one, three or more are measured; the
			// rejection is reported as the wrongCamera result code.
			if (theFiducialsCount <= 0 || theFiducialsCount == 2)
			{
				if (m_Parameters.ShowErrorMessages)
				{
                    m_Pritalio.EventsAndMessages.ExecuteMessageWithDataNeeded(this, m_Pritalio.MainApplicationForm, GALDELIO.Core.Client.IContracts.Enumerations.Type.InfoType.Error, GALDELIO.CPro2DBase.Machines.Auxiliaries.Communication.MessageWithDataType.Alignment_WrongNumberOfFiducials, theFiducialsCount);
				}
				return GALDELIO.Core.Client.IContracts.Enumerations.Result.wrongCamera;
			}

            // At this point theFiducials cannot be null because the count check above returned for
            // a count of zero.
            theFiducialsCount = theFiducials != null ? theFiducials.Count : 0;

            // The -1 values act as "not yet known": a negative Z makes the first fiducial run a
            // full auto focus, and a negative height makes it compute the focus-to-surface
            // distance. Both are updated by reference and reused for the following fiducials.
            double theZ = -1;
            double theMinHeight = -1;
            foreach (var theFiducial in theFiducials)
			{
                // Reports the number of fiducials still to do; for three fiducials the values are
                // 3, 2 and 1, then 0 after the loop.
                fireAlignmentProgress(theFiducialsCount, theFiducial);
                CAADataPoint theMeasuredPoint;
                // Any non-ok result stops the whole search, so later fiducials are not measured.
                var theResult = getDifferenceToSurface(theFiducial, out theMeasuredPoint, ref theZ, ref theMinHeight);
				if (theResult != GALDELIO.Core.Client.IContracts.Enumerations.Result.ok)
				{
					return theResult;
				}

				// check
				if (theMeasuredPoint == null)
				{
					if (m_Parameters.ShowErrorMessages)
					{
						m_Pritalio.EventsAndMessages.ShowError(m_Pritalio.InvokableForm, TranslationWrapper.tr(TranslationKey.TopographyAlignment_TooManySlopesDetected, this));
					}
					return GALDELIO.Core.Client.IContracts.Enumerations.Result.notFindTool;
				}

				// add to results
				theResultingData.AddDataPoint(theMeasuredPoint);
                theFiducialsCount -= 1;
			}
            // make sure the progress bar is reset
            fireAlignmentProgress(0,null);
			return GALDELIO.Core.Client.IContracts.Enumerations.Result.ok;
		}

		/// <summary>
		/// Gets the difference to the surface at the given position
		/// </summary>
		/// <param name="theFiducialDescription">The fiducial description, containing the position</param>
		/// <param name="theMeasuredPoint">The measured point including the surface height</param>
		/// <param name="initialZAtFocus_mm">if negative, a full auto focus is done, otherwise the auto focus is done around the given Z position; returns the averaged focus height</param>
		/// <param name="theExpectedFocusDistanceToSurface_mm">if negative, the distance is calculated from the measured height, otherwise the given distance will be used</param>
		/// <returns>Returns the result of the operation</returns>
		private GALDELIO.Core.Client.IContracts.Enumerations.Result getDifferenceToSurface(FiducialDescription theFiducialDescription, out CAADataPoint theMeasuredPoint, ref double initialZAtFocus_mm, ref double theExpectedFocusDistanceToSurface_mm)
		{
			// initialize the out param
            theMeasuredPoint = new CAADataPoint(new Point2D(theFiducialDescription.Position_mm.X, theFiducialDescription.Position_mm.Y), new Point2D(0, 0));

			// On a virtual machine the point keeps a zero offset, and the head is neither moved
			// nor focused; the ref values stay unchanged.
			if (m_Pritalio.MachineType == PritalioTypes.VIRTUAL)
            {
				// return out because there is no more work to do
				return GALDELIO.Core.Client.IContracts.Enumerations.Result.ok;
			}

			// activate head
			GALDELIO.Core.Client.IContracts.Enumerations.Result theResult = m_Pritalio.Head.SetActiveHead(GALDELIO.CPro2DBase.Machines.Enumerations.HeadTypes.UI, false);
			// A failed activation is tolerated when the UI head is active anyway.
			if (theResult != GALDELIO.Core.Client.IContracts.Enumerations.Result.ok && m_Pritalio.Head.ActiveHead != GALDELIO.CPro2DBase.Machines.Enumerations.HeadTypes.UI)
			{
				if (m_Parameters.ShowErrorMessages)
				{
					m_Pritalio.EventsAndMessages.ShowMessage(m_Pritalio.InvokableForm, m_Pritalio.ApplicationMainForm,
														  TranslationWrapper.format(TranslationKey.TopographyAlignment_Error, this, theResult),
														  m_Pritalio.EventsAndMessages.Title_Error,
														  MessageBoxButtons.OK, MessageBoxIcon.Error);
				}

				theMeasuredPoint = null;
				return theResult;
			}

		    // move to given position
			var theHead = m_Pritalio.Head;
			// The head moves to the fiducial's X/Y so that the camera focuses at that spot.
			theResult = theHead.MoveAbs(theFiducialDescription.Position_mm);

			if (theResult != GALDELIO.Core.Client.IContracts.Enumerations.Result.ok)
			{
				if (m_Parameters.ShowErrorMessages)
				{
					m_Pritalio.EventsAndMessages.ShowMessage(m_Pritalio.InvokableForm, m_Pritalio.ApplicationMainForm,
														  TranslationWrapper.format(TranslationKey.TopographyAlignment_Error, this, theResult),
														  m_Pritalio.EventsAndMessages.Title_Error,
														  MessageBoxButtons.OK, MessageBoxIcon.Error);
				}

				theMeasuredPoint = null;
				return theResult;
			}

            // Read after the move so that the thickness belongs to the fiducial's position; it
            // feeds GetSurfaceHeight below.
            double theMaterialThickness_mm = m_Pritalio.Dispenser.MaterialThicknessCurrentPosition_mm;
            var theHeightsList = new List<double>();
            double theHeights = 0;

			int theLoop;
			// With zero repetitions the loop is skipped and the averaged height stays 0.
			for (theLoop = 0; theLoop < m_Parameters.AutoFocusRepetitions; theLoop++)
			{
                // auto focus the camera, around the given height if there is one
                if (initialZAtFocus_mm < 0)
                {
                    // Full search when no earlier focus height is known, otherwise a search around
                    // it.
                    theResult = m_Pritalio.Camera.FocusController.AutoFocus();
                }
                else
                {
                    theResult = m_Pritalio.Camera.FocusController.AutoFocusAround(initialZAtFocus_mm);
                }

                if (theResult != GALDELIO.Core.Client.IContracts.Enumerations.Result.ok)
                {
                    if (m_Parameters.ShowErrorMessages)
                    {
                        m_Pritalio.EventsAndMessages.ShowMessage(m_Pritalio.InvokableForm, m_Pritalio.ApplicationMainForm,
                                                              TranslationWrapper.format(TranslationKey.TopographyAlignment_Error, this, theResult),
                                                              m_Pritalio.EventsAndMessages.Title_Error,
                                                              MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                    theMeasuredPoint = null;
                    return theResult;
                }

                // save heights after auto focus for average and display
                double theHeight = m_Pritalio.ZAxis.ExpectedZPosition_mm;
                theHeightsList.Add(theHeight);

                if (theLoop == 0)
                {
                    theHeights = theHeight;
                }
                else
                {
                    // Running mean: the previous mean is weighted by theLoop and the new value by
                    // 1. For heights 10.0, 10.2 and 10.4 the mean goes from 10.0 to
                    // 10.0*1/2+10.2/2 = 10.1, then to 10.1*2/3+10.4/3 = 10.2.
                    theHeights = theHeights * theLoop / (theLoop + 1)  + theHeight / (theLoop + 1);
                }
            }

            // set measured height to algorithm
            if (theExpectedFocusDistanceToSurface_mm < 0)
            {
                // Computed only while the distance is still negative, normally on the first
                // measured fiducial. For example, a surface height of 5 and an averaged focus of 2
                // give a distance of 3.
                theExpectedFocusDistanceToSurface_mm = m_Pritalio.Pen.GetSurfaceHeight(theMaterialThickness_mm) - theHeights;
            }

            // calculate the expected height at the current camera position
            var theFocusWithOffset = m_Pritalio.Pen.GetSurfaceHeight(theMaterialThickness_mm) - theExpectedFocusDistanceToSurface_mm;

            // use averaged value for the next focus
            initialZAtFocus_mm = theHeights;

            // The stored offset is the averaged focus minus the focus height expected from the
            // learned distance. On the first point the two cancel to 0. On a later point with a
            // surface height of 5 and a focus of 2.1, the expected focus is 5-3 = 2, so the offset
            // is 0.1.
            theMeasuredPoint = new CAADataPoint(new Point2D(theFiducialDescription.Position_mm.X, theFiducialDescription.Position_mm.Y), new Point2D(theHeights - theFocusWithOffset, 0));

            // The per-repetition report is shown only when more than one repetition ran; it is
            // also written to the dispenser log.
            if (m_Parameters.AutoFocusRepetitions > 1 && m_Parameters.ShowAutoFocusResults)
            {
                // the message
                var sMessage = TranslationWrapper.format(TranslationKey.TopographyAlignment_AutoFocusStarted, this, theFiducialDescription.Position_mm);
                foreach (var theHeight in theHeightsList)
                {
                    sMessage += Environment.NewLine;
                    // Each line shows one focus height and its absolute deviation from the
                    // average.
                    sMessage += TranslationWrapper.format(TranslationKey.TopographyAlignment_AutoFocusValue, this, theHeight, Math.Abs(theHeights - theHeight));
                }

                sMessage += Environment.NewLine;
                sMessage += TranslationWrapper.format(TranslationKey.TopographyAlignment_AutoFocusAverage, this, theHeights);

                m_Pritalio.EventsAndMessages.ShowMessage(m_Pritalio.InvokableForm, m_Pritalio.ApplicationMainForm, sMessage, m_Pritalio.EventsAndMessages.Title_Info, MessageBoxButtons.OK, MessageBoxIcon.Information);

                // log
                m_Pritalio.Dispenser.AddLineToLog(sMessage);
            }

            return GALDELIO.Core.Client.IContracts.Enumerations.Result.ok;
		}

        #region UI

        /// <summary>
        /// Runs on the UI thread and opens a modeless property grid for a
        /// TopographyAlignmentTestRun.
        /// </summary>
        internal DialogResult ShowTestDialog(Control theControlToInvoke, IWin32Window theOwner)
		{
            Control theControl = theControlToInvoke;
		    // Falls back to the machine's invokable form when no usable control is given.
		    if (theControl == null || theControl.IsDisposed)
            {
                theControl = m_Pritalio.InvokableForm;
            }

		    if (theControl != null && !theControl.IsDisposed && theControl.InvokeRequired)
		    {
                // use of a delegate, as we are in a different thread here
                UIHelper.Delegate_InvokeAndShowDialog d = ShowTestDialog;
                // Calls this same method again through Invoke so that the window is created on the
                // control's thread.
                var theResult = theControl.Invoke(d, theControl, theOwner);
                if (theResult is DialogResult)
                {
                    return (DialogResult) theResult;
                }

                // Any return value that is not a DialogResult is reported as OK.
                return DialogResult.OK;
		    }

            var theRun = new TopographyAlignmentTestRun(this, m_Pritalio);
            PropertyGridHost theResult1 = new PropertyGridHost();
            theResult1.SetPropertyGridContent(theRun, TranslationKey.TopographyTest_WindowText);
		
		    // started from toolstrip - don't wait		    
            theResult1.Show(theOwner);
            return DialogResult.OK;
		}
	
		#endregion

		#endregion
	}
}
