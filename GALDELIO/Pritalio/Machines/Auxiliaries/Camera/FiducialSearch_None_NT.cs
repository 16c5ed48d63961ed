namespace GALDELIO.Pritalio.Machines.Auxiliaries.Camera
{
    using System;
    using System.Collections.Generic;
    using GALDELIO.Core.Client.IContracts.Enumerations;
    using GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera;
    using GALDELIO.Pritalio.Machines.UI;

    /// <summary>
    /// Description of FiducialSearch_None_NT.
    /// </summary>
    public class FiducialSearch_None_NT : FiducialSearch
    {
        private FormImagingAlgoParams m_Form;

        public FiducialSearch_None_NT(GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera.CameraController theCamera)
            : base(theCamera)
        {
        }

		#region Public methods
		/// <summary>
		/// Executes the show fiducial search configuration.
		/// </summary>
        internal override void executeShowFiducialSearchConfig()
		{
            // The form must be created and shown on the camera view's UI thread, so calls from
            // other threads are marshalled there and repeat the whole method.
            if (m_Camera.CameraView.InvokeRequired)
            {
                System.Action method = delegate
                {
                	executeShowFiducialSearchConfig();
                };
                // Invoke blocks until the UI thread has finished the re-entered call, so returning
                // right afterwards leaves no work undone.
                m_Camera.CameraView.Invoke( method );
                return;
            }

			// A closed window is disposed, so a fresh one is built; otherwise the existing
			// instance is shown again and its state is kept.
			if ( (m_Form == null) || m_Form.IsDisposed)
            {
                m_Form = new FormImagingAlgoParams(m_Machine);
            }

            // If the form belongs to a different UI thread than the camera view, the call is
            // marshalled to that thread and the method runs again there.
            if(!m_Form.InvokeRequired)
            {
                m_Form.Show();
                return;
            }

            Action showMethod = delegate
            {
            	 executeShowFiducialSearchConfig();
            };

            m_Form.Invoke( showMethod );
		}
		#endregion
		
		#region Public methods
		/// <summary>
		/// Sets the fiducial values.
		/// </summary>
        /// <returns>The <see cref="Result"/>.</returns>
        public override Result SetFiducialValues()
		{
			// The search region is still forwarded even though no fiducial search runs, and the
			// method always reports success.
			m_Camera.ImageSettings.ForwardSearchROI();
			
			return Result.NO_ERROR;
		}
		/// <summary>
		/// Gets a value indicating whether line width measurement is available.
		/// </summary>
		/// <value><c>true</c> if [line width measurement available]; otherwise, <c>false</c>.</value>
        public override bool LineWidthMeasurementAvailable
        {
            get
            {
                // These flags report line width measurement and fiducial search as available and
                // circle finding as not available, even though the search methods below return
                // empty results.
                return true;
            }
        }
        /// <summary>
        /// Gets a value indicating whether [circle finder available].
        /// </summary>
        /// <value><c>true</c> [circle finder available]; otherwise, <c>false</c>.</value>
        public override bool CircleFinderAvailable
        {
            get
            {
                return false;
            }
        }
        /// <summary>
        /// Gets a value indicating whether [fiducial search available].
        /// </summary>
        /// <value><c>true</c> if [fiducial search available]; otherwise, <c>false</c>.</value>
        public override bool FiducialSearchAvailable
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// Finds the best fiducial.
        /// </summary>
        /// <param name="isFound">if set to <c>true</c> [is found].</param>
        /// <param name="theResult">The result.</param>
        /// <returns>The <see cref="Result"/>.</returns>
        public override Result FindBestFiducial( out bool isFound, out FiducialSearchResult theResult )
        {
			// Success is returned with isFound false and an empty result object, so callers must
			// check isFound rather than the Result code.
			isFound = false;
            theResult = new FiducialSearchResult();
            return Result.NO_ERROR;
        }
        /// <summary>
        /// Finds all fiducials.
        /// </summary>
        /// <param name="isFound">if set to <c>true</c> [is found].</param>
        /// <param name="theResult">The result.</param>
        /// <returns>The <see cref="Result"/>.</returns>
        public override Result FindAllFiducials( out bool isFound, out List<FiducialSearchResult> theResult )
        {
			isFound = false;
            // A new empty list is returned instead of null, so callers can iterate over it without
            // a null check.
            theResult = new List<FiducialSearchResult>();
			return Result.NO_ERROR;
        }
        /// <summary>
        /// Finds the fiducials.
        /// </summary>
        /// <param name="theNumberOfFiducialsFound">The number of fiducials found.</param>
        /// <returns></returns>
        public override int FindFiducials( ref int theNumberOfFiducialsFound )
        {
			// Both the count and the return value are zero, and the same holds for FindLines and
			// FindCorner.
			theNumberOfFiducialsFound = 0;
            return 0;
        }
        /// <summary>
        /// Inits the fiducial parameters.
        /// </summary>
        public override void InitFiducialParameters()
        {
        	return;
        }
        /// <summary>
        /// Gets the search result.
        /// </summary>
        /// <param name="Ci">The ci.</param>
        /// <param name="aPosX">A pos X.</param>
        /// <param name="aPosY">A pos Y.</param>
        /// <param name="aDiam">A diam.</param>
        /// <param name="anAngle">An angle.</param>
        /// <param name="aScale">A scale.</param>
        /// <param name="aScore">A score.</param>
        /// <param name="aTime">A time.</param>
        /// <returns></returns>
        public override int GetSearchResult( int Ci,  ref double aPosX, ref double aPosY, ref double aDiam, ref double anAngle, ref double aScale, ref double aScore, ref double aTime )
        {
			// The -1 return stands for "no result", and the ref values are left as the caller
			// passed them in.
			return -1;
		}
        /// <summary>
        /// Finds the circles.
        /// </summary>
        /// <param name="theNumberFound">The number found.</param>
        /// <returns></returns>
        public override int FindCircles( ref int theNumberFound )
        {
			// The ref count is left unchanged here, unlike FindLines and FindCorner, which reset
			// it to zero.
			return 0;
		}
        /// <summary>
        /// Gets the number of circles found.
        /// </summary>
        /// <returns></returns>
        public override int GetNumberOfCirclesFound()
        {
            return 0;
        }
        /// <summary>
        /// Gets the found circle.
        /// </summary>
        /// <param name="theIndex">The index.</param>
        /// <param name="theRadius">The radius.</param>
        /// <param name="theDistanceToCenterX">The distance to center X.</param>
        /// <param name="theDistanceToCenterY">The distance to center Y.</param>
        /// <returns></returns>
        public override int GetFoundCircle( int theIndex, ref double theRadius, ref double theDistanceToCenterX, ref double theDistanceToCenterY )
        {
            // Returns 0 without writing the ref values, so the caller's radius and distances stay
            // as they were passed in.
            return 0;
        }
        /// <summary>
        /// Finds the lines.
        /// </summary>
        /// <param name="theNumberFound">The number found.</param>
        /// <returns></returns>
        public override int FindLines( ref int theNumberFound )
        {
			theNumberFound = 0;
            return 0;
        }
        /// <summary>
        /// Finds the corner.
        /// </summary>
        /// <param name="theNumberFound">The number found.</param>
        /// <returns></returns>
        public override int FindCorner( ref int theNumberFound )
        {
			theNumberFound = 0;
            return 0;
        }
        /// <summary>
        /// Gets the found line.
        /// </summary>
        /// <param name="theIndex">The index.</param>
        /// <param name="theRadius">The radius.</param>
        /// <param name="theAngle">The angle.</param>
        /// <returns></returns>
        public override int GetFoundLine( int theIndex, ref double theRadius, ref double theAngle )
        {
			// The -1 return means no line is available, and the radius and angle are left as the
			// caller passed them in.
			return -1;
        }
        /// <summary>
        /// Gets the line distance.
        /// </summary>
        /// <param name="theDistance">The distance.</param>
        /// <returns></returns>
        public override int GetLineDistance( ref double theDistance )
        {
			return -1;
        }
        /// <summary>
        /// Loads the fiducial parameter set.
        /// </summary>
        /// <param name="theParameterSetName">The parameter set name.</param>
        /// <param name="theForceLoad">if set to <c>true</c> [the force load].</param>
        /// <returns></returns>
        public override Result LoadFiducialParameterSet( string theParameterSetName, bool theForceLoad )
        {
   			// Parameter sets are never loaded or saved for this camera type; every overload
   			// reports OBJECT_NOT_AVAILABLE whatever name or force flag is given.
   			return Result.OBJECT_NOT_AVAILABLE;
		}
		/// <summary>
		/// Saves the fiducial parameter set.
		/// </summary>
		/// <param name="theParameterSetName">The parameter set name.</param>
		/// <returns></returns>
        public override Result SaveFiducialParameterSet( string theParameterSetName )
        {
			return Result.OBJECT_NOT_AVAILABLE;
        }
        /// <summary>
        /// Loads the fiducial parameter set.
        /// </summary>
        /// <returns></returns>
        public override Result LoadFiducialParameterSet()
        {
            return Result.OBJECT_NOT_AVAILABLE;
        }
		#endregion        
    }
}
