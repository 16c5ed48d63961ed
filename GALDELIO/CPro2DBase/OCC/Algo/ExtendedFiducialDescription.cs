using System;
using GALDELIO.CPro2DBase.Machines.Alignment;

namespace GALDELIO.CPro2DBase.OCC.Algo;

/// <summary>
/// This class contains a FiducialDescription and the Index of the instance the fiducial belongs to (in a SetOfBlocks-Set).
/// </summary>
public class ExtendedFiducialDescription : IDisposable
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ExtendedFiducialDescription"/> class.
    /// </summary>
    /// <param name="theDescription">The description.</param>
    /// <param name="theObjectID">The object ID.</param>
    /// <param name="theChildCurveIndex">Index of the child curve.</param>
    /// <param name="theLocation">The Instance-Location of the SetOfBlocks this fiducial is a part of.</param>
    public ExtendedFiducialDescription(FiducialDescription theDescription, int theObjectID, int theChildCurveIndex,
        StepAndRepeatLocation theLocation)
    {
        // Arguments are stored without checks, so validating them is up to the caller.
        FidDescription = theDescription;
        ObjectID = theObjectID;
        ChildCurveIndex = theChildCurveIndex;
        // Location tells apart copies of the same fiducial that sit in different instances of the
        // set; ObjectID and ChildCurveIndex alone do not say which copy is meant.
        Location = theLocation;
    }

    /// <summary>
    /// Releases unused resources.
    /// </summary>
    /// <param name="theIsExplicitDestruction">if set to <c>true</c> this instance is being closed by the explicit call.</param>
    protected virtual void Dispose(bool theIsExplicitDestruction)
    {
        // Both branches are empty, so disposing releases nothing. The instance holds no native
        // memory of its own.
        if (theIsExplicitDestruction)
        {
            // dispose managed objects
        }
        else
        {
            //unmanaged code
        }
    }

    /// <summary>
    /// Releases unused resources.
    /// </summary>
    public void Dispose()
    {
        //also call dispose for all managed objects
        Dispose(true);
        // After explicit disposal the runtime need not run a finalizer for this object.
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Gets or sets the fiducial description.
    /// </summary>
    /// <value>The description.</value>
    public FiducialDescription FidDescription { get; set; }

    /// <summary>
    /// Gets or sets the object ID.
    /// </summary>
    /// <value>The object ID.</value>
    public int ObjectID { get; set; }

    /// <summary>
    /// Gets or sets the index of the child curve.
    /// </summary>
    /// <value>The index of the child curve.</value>
    public int ChildCurveIndex { get; set; }

    /// <summary>
    /// Gets or sets the location.
    /// </summary>
    /// <value>The location.</value>
    public StepAndRepeatLocation Location { get; set; }
}
