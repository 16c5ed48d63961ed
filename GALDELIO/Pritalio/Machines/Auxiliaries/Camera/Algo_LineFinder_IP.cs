namespace GALDELIO.Pritalio.Machines.Auxiliaries.Camera
{
	// IPManBase return values container class implementation
	// use this class if you need only the prm_ReturnValue, for instance for image setup parameters
	internal class ReturnIntResult
	{
		private int m_ReturnValue;	// IPManBase return value
		
		public int ReturnValue
		{
			get {return m_ReturnValue;}
			set {m_ReturnValue = value;}
		}

		// Constructor
		public ReturnIntResult()
		{
			// -1 stands for "no value yet", until the caller sets ReturnValue.
			m_ReturnValue = -1;
		}
	}

	// IPManBase return values container class implementation
	// use this class if you need prm_ReturnValue and prm_Number for instance for ROI parameters
	internal class GetNumberResult : ReturnIntResult
	{
		private int m_Number; // IPManBase return value
		
		public int Number
		{
			get {return m_Number;}
			set {m_Number = value;}
		}
	}

	// IPManBase return values container class implementation
	// use this class if you need prm_ReturnValue and prm_Text for instance for the camera productor
	internal class GetStringResult : ReturnIntResult
	{
		private string m_Text; // IPManBase return value
		
		public string Text
		{
			get {return m_Text;}
			set {m_Text = value;}
		}
	}

	// IPManBase return values container class implementation
	// use this class if you need prm_ReturnValue and prm_Number for instance for ROI parameters
	internal class GetIntIntResult : ReturnIntResult
	{
		private int m_Value1;	// IPManBase return value
		private int m_Value2;	// IPManBase return value
		
		public int Value1
		{
			get {return m_Value1;}
			set {m_Value1 = value;}
		}
		public int Value2
		{
			get {return m_Value2;}
			set {m_Value2 = value;}
		}
	}

	// IPManBase return values container class implementation
	// use this class if you need prm_ReturnValue and prm_Double for instance for the gain
	internal class GetListDoubleResult : ReturnIntResult
	{
		private System.Collections.Generic.List<double> m_Doubles; // IPManBase return value
		
		public System.Collections.Generic.List<double> Doubles
		{
			get {return m_Doubles;}
			set {m_Doubles = value;}
		}
	}

	// IPManBase return values container class implementation
	// use this class if you prm_ReturnValue a list of Strings like the image parameter sets
	internal class GetParameterSetsResult
	{
		private GALDELIO.Core.Client.IContracts.Enumerations.Result m_ReturnValue;
		private int m_KeyCount; // IPManBase return value
		private System.Collections.Generic.List<string> m_Keys; // IPManBase return value
		
		public GALDELIO.Core.Client.IContracts.Enumerations.Result ReturnValue
		{
			get {return m_ReturnValue;}
			set {m_ReturnValue = value;}
		}
		public int KeyCount
		{
			get {return m_KeyCount;}
			set {m_KeyCount = value;}
		}
		public System.Collections.Generic.List<string> Keys
		{
			get {return m_Keys;}
			set {m_Keys = value;}
		}

		// Constructor
		public GetParameterSetsResult()
		{
			// Starts as a parsing failure, so a result that is never filled in does not read as
			// success. Keys starts as an empty list, not null.
			m_ReturnValue = GALDELIO.Core.Client.IContracts.Enumerations.Result.CameraImageParameterParsingFail;
			m_KeyCount = 0;
			m_Keys = new System.Collections.Generic.List<string>();
		}
	}

	/// <summary>
	/// Implementation class for line finder
	/// <remarks>
	/// <para>This implementation uses the Machine settings for 2D Machines</para>
	/// <para>If you change the camera name from the device manager, the parameter sets cannot load automatically and you get an error</para>
	/// </remarks>
	/// </summary>
	public class Algo_LineFinder_IP
	{
		private GALDELIO.Pritalio.Machines.Machine.PritalioController m_Pritalio;

		#region construct / destruct

		/// <summary>
		/// <param name="thePritalio">Host pritalio machine</param>
		/// </summary>
		public Algo_LineFinder_IP(GALDELIO.Pritalio.Machines.Machine.PritalioController thePritalio)
		{
			m_Pritalio = thePritalio;
			
		}
	
		#endregion

		#region ILineFinder

		/// <summary>
		/// Find all lines and save them into the given buffer
		/// </summary>
		/// <param name="theNumberFound">Number of lines found in algorithm</param>
		/// <param name="aResults">Buffer which contains the found line(s)</param>
		/// <returns>GALDELIO_NOERROR on success, error code on fail</returns>
		public GALDELIO.Core.Client.IContracts.Enumerations.Result FindAllLines(out int theNumberFound, 
			out System.Collections.Generic.List<GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera.LineDescription> aResults)
		{
			// By default aResult den-reference
			theNumberFound = 0;

			// prepare buffer, remove old elements 
			aResults = new System.Collections.Generic.List<GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera.LineDescription>();

			// Camera must be initialized and visible
			if (!(m_Pritalio as GALDELIO.CPro2DBase.Machines.Controller.Machine2D).Camera.IsCameraInitialized ||
				!(m_Pritalio as GALDELIO.CPro2DBase.Machines.Controller.Machine2D).Camera.CameraView.Visible)
			{
				return GALDELIO.Core.Client.IContracts.Enumerations.Result.CameraNotReady;
			}

			// for debug 2014-07-15: The GALDELIO line finder DLL has internal problems if the actual 
			// camera parameter set has a changed preprocessing and you search the line with standard
			// parameter set in FF
			(m_Pritalio as GALDELIO.CPro2DBase.Machines.Controller.Machine2D).Camera.LoadCameraParameterSet(
				GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera.CameraParameterSetNameSpecification.GetDefaultName(GALDELIO.CPro2DBase.Machines.Enumerations.CameraParameterSetTypes.StandardLFParameterSetKey, (m_Pritalio as GALDELIO.CPro2DBase.Machines.Controller.Machine2D).Host),
				false);

			// grab an image and execute the line finder on it
			GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera.Camera_IP localCamera = (m_Pritalio as GALDELIO.CPro2DBase.Machines.Controller.Machine2D).Camera as GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera.Camera_IP;
			// Load the standard line-finder parameter set before grabbing, so the line finder
			// never runs on a chain whose preprocessing was changed by another parameter set. The
			// false argument is passed through unchanged.
			int localGrabResult = localCamera.Ipman.GrabAndExec(localCamera.Ipman.LineFinder, localCamera.ActiveImageChain);

			// get the number of lines
			theNumberFound = localCamera.Ipman.LineFinder.IPResults.Count;

			// return if grabbing or line finding fails
			if (ValmeVan.IImageOpBaseErrors.IMGOP_NOERR != localGrabResult)
			{
				// A grab or line-finder failure is reported as CameraNotReady, the same code as an
				// uninitialised or hidden camera, so callers cannot tell the two apart.
				return GALDELIO.Core.Client.IContracts.Enumerations.Result.CameraNotReady;
			}

			// No lines found
			if (theNumberFound <= 0)
			{
				// Zero lines is not an error here. The caller gets NoError, a count of 0 and an
				// empty list, and must test the count itself.
				return GALDELIO.Core.Client.IContracts.Enumerations.Result.NoError;
			}

			// Copy line(s) into buffer
			GALDELIO.Core.Client.IContracts.Enumerations.Result localReturnValue = GALDELIO.Core.Client.IContracts.Enumerations.Result.NoError;
			for (int i = 0; i < theNumberFound; i++)
			{
				// Get line results
				double localDistance = 0.0;
				// Sentinel angle, overwritten by getFoundLine on success. If a failure is
				// returned, the line is not added, so the sentinel never reaches aResults.
				double localAngle = -99999;
				localReturnValue = getFoundLine(i, ref localDistance, ref localAngle);

				// return if something fails
				if (GALDELIO.Core.Client.IContracts.Enumerations.Result.NoError != localReturnValue)
				{
					// A failing line stops the copy. Lines already added stay in aResults, so the
					// list can be shorter than theNumberFound.
					return localReturnValue;
				}

				// Attach line specification to buffer lines theIndex, theRadius, theAngle
				aResults.Add(new GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera.LineDescription(i, localDistance, localAngle));
			} // end of for (unsigned int i = 0; i < theNumberFound; i++)

			return GALDELIO.Core.Client.IContracts.Enumerations.Result.NoError;
		} // end of Algo_LineFinder_IP::FindAllLines(out int theNumberFound, out System.Collections.Generic.List<LineDescription> aResults)

		/// <summary>
		/// Find line and return its (maximal) length
		/// </summary>
		/// <param name="theOrientation">Line Orientation Key</param>
		/// <param name="theLineWidth">Line width</param>
		/// <returns>GALDELIO_NOERROR on success, error code on fail</returns>
		public GALDELIO.Core.Client.IContracts.Enumerations.Result FindMillingLine(GALDELIO.CPro2DBase.Machines.Enumerations.LineOrientation theOrientation, out double theLineWidth)
		{
			// -1 marks "no width measured". It stays -1 on every failure path, because only a
			// successful getBestParallelLineFromLastResult overwrites it.
			theLineWidth = -1;

			int localNumberOfLinesFound = 0;
			
			// Foud all lines in image and get ParameterSets of selected lines
			System.Collections.Generic.List<GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera.LineDescription> localLineBuffer = null;
			GALDELIO.Core.Client.IContracts.Enumerations.Result localReturnValue = FindAllLines(out localNumberOfLinesFound, out localLineBuffer);
			if (GALDELIO.Core.Client.IContracts.Enumerations.Result.NoError != localReturnValue)
			{
				// Any FindAllLines error, including CameraNotReady, is turned into
				// CameraLineFindingFail, so the original cause is lost to the caller.
				return GALDELIO.Core.Client.IContracts.Enumerations.Result.CameraLineFindingFail;
			}

			// Lines found?
			if (1 > localNumberOfLinesFound)
			{
				// No, fail
				return GALDELIO.Core.Client.IContracts.Enumerations.Result.CameraLineFindingFail;
			}
		
			// At least two Lines found?
			if (2 <= localNumberOfLinesFound)
			{
				// Yes, get parallel line
				if(getBestParallelLineFromLastResult(theOrientation, localNumberOfLinesFound, out theLineWidth))
				{
					// Success
					return GALDELIO.Core.Client.IContracts.Enumerations.Result.NoError;
				}
			}
		
			// Not Supported
			return GALDELIO.Core.Client.IContracts.Enumerations.Result.CameraLineFindingFail;
		} // end of Algo_LineFinder_IP::FindMillingLines(LineOrientation theOrientation, out double theLineWidth)

		#endregion

		#region Private Support Methods

		/// <summary>
		/// This works on the results of the last grab, so it must be called only after
		/// FindAllLines. theOrientation and theNumberOfLinesToCheck are not read; the width comes
		/// only from getLineDistance.
		/// </summary>
		private bool getBestParallelLineFromLastResult(GALDELIO.CPro2DBase.Machines.Enumerations.LineOrientation theOrientation, int theNumberOfLinesToCheck, out double aDistanceBestParallelLine)
		{
			// The out parameter must be set before the method returns. On failure it is reset to
			// -1, whatever getLineDistance may have written.
			aDistanceBestParallelLine = -1;
			
			// Get Distance between two found lines
			if (0 != getLineDistance(ref aDistanceBestParallelLine))
			{
				return false; // Fail
			}
			return true; // Success
		} // end of getBestParallelLineFromLastResult(LineOrientation theOrientation, int theNumberOfLinesToCheck, out double aDistanceBestParallelLine)

		/// <summary>
		/// Returns the line finder's own status, where 0 means success. The mean distance of the
		/// two outermost lines is written to theDistance. Lines count as parallel only while their
		/// angles differ by no more than MaxAngleDifferenceForParallelLines from the 2D camera
		/// settings.
		/// </summary>
		private int getLineDistance(ref double theDistance)
		{
			// --- Auswertungsvorschrift analog zu MIKROMAT2: Hier wird die Distanz der beiden 
			// aeussersten Linien bestimmt.
			return ((m_Pritalio as GALDELIO.CPro2DBase.Machines.Controller.Machine2D).Camera as GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera.Camera_IP).Ipman.LineFinder.GetMeanDistOfOuterLines(ref theDistance, 
				(m_Pritalio as GALDELIO.CPro2DBase.Machines.Controller.Machine2D).Settings2D.Camera.MaxAngleDifferenceForParallelLines);
		}

		/// <summary>
		/// theIndex must be within 0 .. IPResults.Count-1 of the last line-finder run. Radius and
		/// angle are copied only when the index is in range; otherwise the ref values stay as the
		/// caller passed them.
		/// </summary>
		private GALDELIO.Core.Client.IContracts.Enumerations.Result getFoundLine(int theIndex, ref double theRadius, ref double theAngle)
		{
			// Check index: <= ...
			if (theIndex < ((m_Pritalio as GALDELIO.CPro2DBase.Machines.Controller.Machine2D).Camera as GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera.Camera_IP).Ipman.LineFinder.IPResults.Count)
			{
				// The index is checked against IPResults.Count just above. Reading
				// AllLineFinderResults directly with an index at or past Count would fail.
				ValmeVan.ILineResult localLineResult = ((m_Pritalio as GALDELIO.CPro2DBase.Machines.Controller.Machine2D).Camera as GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera.Camera_IP).Ipman.LineFinder.IPResults.AllLineFinderResults[theIndex];
				theRadius = localLineResult.Radius;
				theAngle = localLineResult.Angle;
			}
			else
			{
				return GALDELIO.Core.Client.IContracts.Enumerations.Result.NotSupported;  // not supported
			}
			return GALDELIO.Core.Client.IContracts.Enumerations.Result.NoError; // success
		} // end of getFoundLine(int theIndex, ref double theRadius, ref double theAngle)

		#endregion
	}
}
