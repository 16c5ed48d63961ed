using System;
using System.Collections.Generic;

using GALDELIO.Core.Utility;

namespace GALDELIO.CPro2DBase.OCC.Algo
{
    /// <summary>
    /// Descriptor for one aperture taken from pen import data. The base class holds its ID and
    /// name, and this class holds the shape data.
    /// </summary>
    public class ApertureDescriptorObject : BaseDescriptorObject
    {
        ApertureType           myType;
        ApertureMode           myMode;
        Boolean                myIsTool;
        double                 myRotation;
        IList<double>          myDimension;
        int                    myApertureListID;
        /// <summary>
        /// Set only through the constructor or by copying, because the Contour property has no
        /// setter.
        /// </summary>
        private CurveHandle    myContour;

        /// <summary>
        /// Copy Constructor
        /// </summary>
        /// <param name="theApertureObject">Input Aperture Object</param>
        public ApertureDescriptorObject(ApertureDescriptorObject theApertureObject)
            : base(theApertureObject.ID, theApertureObject.Name)
        {
            // The base constructor call above takes the ID and name. copy() moves only the
            // aperture fields.
            copy(theApertureObject);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="theID">ID of the aperture</param>
        /// <param name="theName">Name of the aperture</param>
        /// <param name="theType">Aperture type</param>
        /// <param name="theMode">Aperture mode</param>
        /// <param name="theIsTool">Apertre is tool flag</param>
        /// <param name="theRot">Rotation angle</param>
        /// <param name="theDim">Dimensions</param>
        /// <param name="theApertureListID">ID of the aperture list</param>
        /// <param name="theCnt">Aperture contour</param>
        public ApertureDescriptorObject(int theID, String theName, ApertureType theType,
                                        ApertureMode theMode, bool theIsTool, double theRot,
                                        IList<double> theDim, int theApertureListID, CurveHandle theCnt)
            : base(theID, theName)
        {
            this.Type           = theType;
            this.Mode           = theMode;
            this.IsTool         = theIsTool;
            this.Rotation       = theRot;
            // The list is stored as given, not copied, so the caller should not reuse it for
            // another aperture. Null is accepted as is.
            this.Dimension      = theDim;
            this.ListID         = theApertureListID;
            this.myContour      = theCnt;
        }

        /// <summary>
        /// Copies the aperture data from the giving aperture data.
        /// </summary>
        /// <param name="theApertureObject"></param>
        public void CopyAperture(ApertureDescriptorObject theApertureObject)
        {
            // Unlike the copy constructor, this keeps this object's ID and name. After the call
            // the object carries another aperture's shape under its own identity.
            copy(theApertureObject);
        }

        /// <summary>
        /// get/sets the Type of the Aperture.
        /// </summary>
        public ApertureType Type
        {
            get { return myType; }
            set { myType = value; }
        }

        /// <summary>
        /// get/sets the Mode of the Aperture.
        /// </summary>
        public ApertureMode Mode
        {
            get { return myMode; }
            set { myMode = value; }
        }

        /// <summary>
        /// get/sets the Flag that specifies wheter this aperture will be used as an tool or not.
        /// </summary>
        public bool IsTool
        {
            get { return myIsTool; }
            set { myIsTool = value; }
        }

        /// <summary>
        /// get/sets the rotation angle in degree environment between 0 and 360 exclusive.
        /// </summary>
        public double Rotation
        {
            get { return myRotation; }
            set { myRotation = value; }
        }

        /// <summary>
        /// get/sets the dimension of the aperture (The amount of values inside this list depends on the
        /// type of the aperture e.g. a circle has just one Dimension a rectangular aperture has two, one for the X and an other for the Y.
        /// The Units for all elements in this vector is by default in millimeter.
        /// </summary>
        public IList<double> Dimension
        {
            get { return myDimension; }
            set { myDimension = value; }
        }

        /// <summary>
        /// get/sets the ID of this Aperture inside the Aperturelist.
        /// </summary>
        public int ListID
        {
            get { return myApertureListID; }
            set { myApertureListID = value; }
        }
        /// <summary>
        /// Get the contour form the aperture.
        /// </summary>
        public CurveHandle Contour
        {
            get { return myContour; }
        }

        /// <summary>
        /// Copy all members of the giving aperture object
        /// </summary>
        /// <param name="theApertureObject"></param>
        private void copy(ApertureDescriptorObject theApertureObject)
        {
            Type = theApertureObject.Type;
            Mode = theApertureObject.Mode;
            IsTool = theApertureObject.IsTool;
            Rotation = theApertureObject.Rotation;
            // Only the list reference is assigned, so both objects share one Dimension list. An
            // edit through either one shows in the other.
            Dimension = theApertureObject.Dimension;
            ListID = theApertureObject.ListID;
            // Contour has no setter, so the field is written directly.
            myContour = theApertureObject.Contour;
        }

    }
}
