using System;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Machines.Pritalio.Common;
using GALDELIO.Core.Collections;
using GALDELIO.Core.Client;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using System.Windows.Forms;
using System.Threading;
using System.Runtime.InteropServices;

namespace GALDELIO.Machines.Pritalio.ToolControlling
{
	/// <summary>
	/// This class is the base for all adaption tool logic classes for the MillingWidth Adjustment. 
	/// There exist adjuster for all variants where the milling width can be adjusted. 
	/// </summary>
	[ComVisible(false)]
	public abstract class MillingDepthAdjuster
	{
		protected System.EventHandler<AbortExecutionEventArgs> m_AbortExecutionEventHandler;

		protected ToolController m_Controller;
		/// <summary>
		/// Holds Aborted once AbortAdjusting runs during an adjustment. Only subclasses can reset
		/// it, through the protected setter.
		/// </summary>
		private ToolExchange.AbortState m_HasAdjustingBeenAborted;
		#region abstract public Methods

		/// <summary>
		/// Gets a value indicating wether this instance has an adjuster ramp.
		/// </summary>
		/// <value><c>true</c> if this instance has an adjuster ramp; otherwise, <c>false</c>.</value>
		public abstract bool HasAdjusterRamp { get; }

		/// <summary>
		/// Gets a value indicating wether this instance has is able to adjust the width of the tool.
		/// </summary>
		/// <value><c>true</c> if the instance is able to adjust width; otherwise, <c>false</c>.</value>
		public abstract bool SupportsWidthAdjustment { get; }

		/// <summary>
		/// Gets a value indicating wether this instance has is able to adjust the depth (36mm) of the tool.
		/// </summary>
		/// <value><c>true</c> if the instance can adjust depth (36mm) ; otherwise, <c>false</c>.</value>
		public abstract bool SupportsDepthAdjustment_36mm { get; }

		/// <summary>
		/// Gets a value indicating wether this instance has is able to adjust the depth (38mm) of the tool.
		/// </summary>
		/// <value><c>true</c> if the instance can adjust depth (38mm) ; otherwise, <c>false</c>.</value>
		public abstract bool SupportsDepthAdjustment_38mm { get; }

		public abstract Enumerations.Result AdjustDepth(double theDepth_mm, bool theForceOperation);

		public abstract Enumerations.Result AdjustWidth(double theMillingWidth_mm, double theToolAngle_deg, bool theForceOperation);

		public abstract Enumerations.Result AdjustAtDistance(double theDistance_mm, bool theForceOperation);

		public abstract Enumerations.Result ShowConfigDialog(Form theWindowOwner);
		
		public abstract Enumerations.Result ShowTeachingDialog();

		internal abstract void writeComponentFile();

		public abstract double AdjusterLength  { get; }
		#endregion

		#region Constructor
		public MillingDepthAdjuster(ToolController theController)
		{
			m_Controller = theController;
			// The handler is only created here. It has no effect until it is added to an abort
			// event.
			m_AbortExecutionEventHandler = new System.EventHandler<AbortExecutionEventArgs>(Pritalio_AbortExecutionCalled);
			// Clears ToolAdjusting on the machine. This also removes a flag that another adjuster
			// on the same Pritalio has set.
			IsCurrentlyAdjusting = false;
		}
		#endregion Constructor

		#region public methods
		public abstract Enumerations.Result LoadMillingDepthSettings();

		public abstract Result IsOffsetOnRampForWidthPossible(double theOffsetOnRamp_mm, ToolInstance theTool, out bool theIsPossible);

		public abstract Result CalculateToolCompensation(ToolShapeType theToolType,
			double theWantedValue_mm, double theMeasuredValue_mm, out double theCompensationOffset_mm);

		/// <summary>
		/// This method adjusts the depth-wish to the given depth
		/// </summary>
		/// <param name="theDepth_mm">depth in mm</param>
		/// <returns>the result of the adjusting operation</returns>
		public Enumerations.Result AdjustDepth(double theDepth_mm)
		{
			// Not forced, so the adjuster can refuse the depth change.
			return AdjustDepth(theDepth_mm, false); ;
		}

		/// <summary>
		/// This method adjusts the width to the given width and tool angle.
		/// </summary>
		/// <param name="theMillingWidth_mm">milling width in mm</param>
		/// <param name="theToolAngle_deg">tool angle in degrees</param>
		/// <returns>the result of the adjusting operation</returns>
		public Enumerations.Result AdjustWidth(double theMillingWidth_mm, double theToolAngle_deg)
		{
			// Not forced, so the adjuster can refuse the width change.
			return AdjustWidth(theMillingWidth_mm, theToolAngle_deg, false);
		}

		/// <summary>
		/// This Method can be used to Show the configuration Dialog and set all parameters regarding the adaption
		/// </summary>
		/// <returns>the result of the Dialog operation</returns>
		public Enumerations.Result ShowConfigDialog()
		{
			// A null owner is passed on to the variant's dialog method.
			return ShowConfigDialog(null);
		}

		/// <summary>
		/// This method adjusts the width to the given width and tool-angle.
		/// </summary>
		/// <param name="theWidth_mm">new tool width for tool measurement in mm</param>
		/// <param name="theAngle">The tool measuremet-type the width should be used</param>
		/// <returns>the result of the adjusting operation</returns>
		public Enumerations.Result AdjustWidth(double theWidth_mm, Enumerations.Type.ToolShapeType theAngle)
		{
			// Not forced, so the adjuster can refuse the width change.
			return AdjustWidth(theWidth_mm, theAngle, false);
		}

		/// <summary>
		/// This method adjusts the width to the given width and tool-angle.
		/// 
		/// This method ignores the pathlength of the ongoing operations. That should be ensured by the user
		/// </summary>
		/// <param name="theWidth_mm">new tool width for tool measurement in mm</param>
		/// <param name="theAngle">The tool measuremet-type the width should be used</param>
		/// <returns>the result of the adjusting operation</returns>
		public Enumerations.Result AdjustWidth(double theWidth_mm, Enumerations.Type.ToolShapeType theAngle, bool theForceOperation)
		{
			// Maps the shape to an angle, for example Degree90 becomes 90, which goes to the angle
			// overload.
			double tAdaptionAngle = convertToolShapeType(theAngle);
			// A shape with no mapping yields -1 and is rejected as a wrong parameter. Every mapped
			// angle is positive.
			if (0 <= tAdaptionAngle)
			{
				return AdjustWidth(theWidth_mm, tAdaptionAngle, theForceOperation);
			}
			else
			{
				return Enumerations.Result._9010_PROT_WrongParameter;
			}
		}

		/// <summary>
		/// This method converts the Pritalio tool type into the MillingDepthAdjusterType.
		/// </summary>
		/// <param name="theAngle">The tool angle</param>
		/// <returns>double: tool angle value (60°, 90°, 180°)</returns>
		protected double convertToolShapeType(Enumerations.Type.ToolShapeType theAngle)
		{
			switch (theAngle)
			{
				case Enumerations.Type.ToolShapeType.Degree60:
					return 60;
				case Enumerations.Type.ToolShapeType.Degree90:
					return 90;
				case Enumerations.Type.ToolShapeType.Degree180:
					return 180;
				default:
					// -1 is the marker for an unknown shape that callers test for. Any new shape
					// needs a case here, or it is rejected.
					return -1;
			}
		}

		/// <summary>
		/// This method is used to check that there is currently no adaption ongoing. 
		/// If this is the case a new call to a adjustment method might cause problems
		/// </summary>
		protected bool IsCurrentlyAdjusting
		{
			get
			{
				// Returns false while the controller or its Pritalio is null, so AbortAdjusting
				// does nothing and the wait loop ends at once.
				return m_Controller != null && m_Controller.Pritalio != null && m_Controller.Pritalio.ActiveOperations.Contains(ActiveOperation.ToolAdjusting);
			}
			set
			{
				if (m_Controller != null && m_Controller.Pritalio != null)
				{
					// The flag lives in the machine's ActiveOperations set, not in this instance.
					// It is shared by every adjuster on the same machine. With no controller or
					// Pritalio, setting it does nothing.
					if (value) { m_Controller.Pritalio.ActiveOperations.Add(ActiveOperation.ToolAdjusting); }
					else { m_Controller.Pritalio.ActiveOperations.Remove(ActiveOperation.ToolAdjusting); }
				}
			}
		}

		/// <summary>
		/// AdjustingOpeation will be aborted
		/// </summary>
		/// <param name="theSender"></param>
		/// <param name="theEventArgs"></param>
		private void Pritalio_AbortExecutionCalled(object theSender, AbortExecutionEventArgs theEventArgs)
		{
			DateTime tBegin = System.DateTime.Now;
			DateTime tRefresh = System.DateTime.Now;

			// Abort first, then wait below, so the running adjustment can see the abort state and
			// wind down while this handler polls.
			if (IsCurrentlyAdjusting) { AbortAdjusting(); }

			// if the abort is not the result of a machine fault, wait until the operation
			// has been really aborted. Otherwise commands may be ignored by the machine.
			if (theEventArgs.Reason != AbortReason.MachineFault)
			{
				// Polls the shared ToolAdjusting flag. The loop ends when the flag is cleared or
				// when the 15 s limit is reached.
				while (IsCurrentlyAdjusting)
				{
					DateTime tNow = System.DateTime.Now;
					if ((tNow - tRefresh).TotalSeconds > 5)
					{
						tRefresh = tNow;
					}
					// The wait is capped at 15 s. After that the handler returns even though
					// ToolAdjusting may still be set, so later commands can meet a machine that is
					// still adjusting.
					if ((tNow - tBegin).TotalSeconds > 15)
					{
						// it takes to long to abort the operation. Abort waiting for the machine
						break;
					}
					else
					{
						// DoEvents keeps the message loop running so that code on this thread can
						// still clear the flag. With the 100 ms sleep, the 15 s cap allows about
						// 150 polls.
						Application.DoEvents();
						Thread.Sleep(100);
					}
				}
			}
		}

		/// <summary>
		/// aborts the current adjusting operation
		/// </summary>
		/// <returns>the result of the abort operation</returns>
		public Enumerations.Result AbortAdjusting()
		{
			// Aborting only records Aborted in the state. The running adjustment has to read
			// HasAdjustingBeenAborted to actually stop. NoError is returned whether or not
			// anything was running.
			if (!IsCurrentlyAdjusting) { return Enumerations.Result.NoError; }

			m_HasAdjustingBeenAborted = ToolExchange.AbortState.Aborted;
			return Enumerations.Result.NoError;
		}
		#endregion

		#region public properties
		/// <summary>
		/// Gets or sets the abort state of the current adjusting operation.
		/// </summary>
		public ToolExchange.AbortState HasAdjustingBeenAborted
		{
			get
			{
				return m_HasAdjustingBeenAborted;
			}
			protected set
			{
				m_HasAdjustingBeenAborted = value;
			}
		}
		#endregion
	}
}
