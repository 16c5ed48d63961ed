/*
 * Holds the parameters of one aperture on top of the ID and name kept by the base class: shape
 * type, use mode, tool flag, rotation, dimension list, owning list ID and an optional contour
 * curve. The copy constructor and CopyAperture both go through the private copy helper, so the set
 * of copied fields is defined in one place. Copying assigns references, so the source and the copy
 * share the same dimension list and the same CurveHandle rather than holding duplicates.
 */
using System;
using System.Collections.Generic;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.Utility;

namespace GALDELIO.Pritalio.OCC.Algo
{
    /// <summary>
    /// Container to store infos stored in apertures.
    /// </summary>
    public class ApertureDescriptorObject : BaseDescriptorObject
    {
        #region public methods

        /// <summary>
        /// Copy constructor.
        /// </summary>
        public ApertureDescriptorObject(ApertureDescriptorObject theApertureObject) :
            base(theApertureObject.ID, theApertureObject.Name)
        {
            // The base constructor takes ID and Name first, and copy then fills only the
            // aperture-specific fields, so the two steps together reproduce the whole object.
            copy(theApertureObject);
        }

        public ApertureDescriptorObject(int theID, string theName, ApertureType theType, ApertureMode theMode, bool theIsTool, double theRot, IList<double> theDim, int theApertureListID, CurveHandle theCnt)
            : base(theID, theName)
        {
            Type = theType;
            Mode = theMode;
            IsTool = theIsTool;
            Rotation = theRot;
            Dimension = theDim;
            ListID = theApertureListID;
            // The handle is kept as given, not cloned, so disposing it ends the native curve for
            // every descriptor that holds it.
            myContour = theCnt;
        }

        /// <summary>
        /// Copy aperture parameter for this aperture
        /// </summary>
        /// <param name="theApertureObject"></param>
        public void CopyAperture(ApertureDescriptorObject theApertureObject)
        {
            // ID and Name stay those of this object; only the aperture fields are taken over from
            // the argument.
            copy(theApertureObject);
        }


        /// <summary>
        /// Returns Type.
        /// </summary>
        public ApertureType Type
        {
            get { return myType; }
            set { myType = value; }
        }

        /// <summary>
        /// Returns Mode.
        /// </summary>
        public ApertureMode Mode
        {
            get { return myMode; }
            set { myMode = value; }
        }

        /// <summary>
        /// Returns IsTool.
        /// </summary>
        public bool IsTool
        {
            get { return myIsTool; }
            set { myIsTool = value; }
        }

        /// <summary>
        /// Returns Rotation.
        /// </summary>
        public double Rotation
        {
            get { return myRotation; }
            set { myRotation = value; }
        }

        /// <summary>
        /// Returns Dimension.
        /// </summary>
        public IList<double> Dimension
        {
            get { return myDimension; }
            set { myDimension = value; }
        }

        /// <summary>
        /// Returns ListID.
        /// </summary>
        public int ListID
        {
            get { return myApertureListID; }
            set { myApertureListID = value; }
        }

        /// <summary>
        /// Returns the contour of this aperture.
        /// </summary>
        public CurveHandle Contour
        {
            // There is no setter, so the contour can be set only by the full constructor or
            // through copy.
            get { return myContour; }
        }

        #endregion


        #region member variables

        ApertureType myType;
        ApertureMode myMode;
        bool myIsTool;
        double myRotation;
        IList<double> myDimension;
        int myApertureListID;

        CurveHandle myContour;

        #endregion

        #region private methods

        /// <summary>
        /// Copy the content of the settings object.
        /// </summary>
        private void copy(ApertureDescriptorObject theApertureObject)
        {
            Type = theApertureObject.Type;
            Mode = theApertureObject.Mode;
            IsTool = theApertureObject.IsTool;
            Rotation = theApertureObject.Rotation;
            // These are reference assignments: a later change to the source's dimension list shows
            // here too, and both objects end up holding the same CurveHandle instance.
            Dimension = theApertureObject.Dimension;
            ListID = theApertureObject.ListID;
            myContour = theApertureObject.Contour;
        }

        #endregion
    }
}
