using System;
using System.Runtime.InteropServices;

using GALDELIO.Core.Utility;

namespace GALDELIO.Core.OCC.Common
{
    public partial class Toolpath3DModel : BaseModel
    {
        #region Specials types of toolpath cycles
        /// <summary>
        /// The cycle is not used at the moment.
        /// </summary>
        public static int CT_NotUsed = 0;
        /// <summary>
        /// The cycle contains one or more "production" toolpath - i.e. the ones to be moved by CPro
        /// </summary>
        public static int CT_Production = 1;
        /// <summary>
        /// The cycle is named with the reserved name and it contains at least one highlevel algorithm - is used for
        /// informing about front-panel extension pilot drilling (will not work in CPro 4.xx) - will not work in versions of Client prior to 6.10,
        /// where it is not possible to create named cycles with high-level algorithms
        /// </summary>
        public static int CT_Cleaning = 2;
        #endregion

        #region Constructor/Destructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="theDocument"></param>
        public Toolpath3DModel(OccDocument theDocument)
            : base(theDocument)
        { }

        private void cleanUp()
        {
        }

        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool theDisposing)
        {
            if (theDisposing)
            {
                try
                {
                    cleanUp();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Checks whether the toolpath is ready for production. There are such toolpaths, that ate only used for cleaning, or are just not running 
        /// (e.g. empty or manualy operated ones) and the like. These are not ready for the usual production, and are not listed in the list of cycles to
        /// run.
        /// </summary>
        ///<param name="theID">>ID of the toolpath</param>
        /// <returns>Boolean value indicating whether the toolpath is ready for production.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsReadyForProduction(int theID)
        {
            // An element needs an assigned algorithm (not -1) and a cycle type that is in use.
            // Only a production cycle that has a tool which is not pure virtual counts as ready.
            if ((GetAlgorithm(theID) != -1) && (GetCycleType(theID) != CT_NotUsed))
            {
                bool isProductionCycle = (GetCycleType(theID) == CT_Production);
                if (isProductionCycle)
                {
                    int toolID = GetTool(theID);
                    if (-1 != toolID)
                    {
                        // A new ToolModel is created for the document just to check whether the
                        // tool is virtual.
                        ToolModel model = new ToolModel(this.myDocument);
                        if (!model.IsPureVirtualTool(toolID))
                            return true;
                    }
                }
            }


            return false;
        }
        #endregion
    }


    #region 2D element descriptor used for array

    /// <summary>
    /// Struct for 2D element of toolpath.
    /// </summary>
    public struct Toolpath2DElement
    {
        private Toolpath2DElementType type;
        private Point2D firstPoint;
        private Point2D secondPoint;
        private Point2D centerPoint;
        private Point2D angle;
        private Double zLevel;

        public Toolpath2DElement(Point2D theFirstPoint, Point2D theSecondPoint, Point2D theCenterPoint, Point2D theAngle, Double theZLevel)
            : this()
        {
            iniArc(theFirstPoint, theSecondPoint, theCenterPoint, theAngle, theZLevel);
        }

        public Toolpath2DElement(Point2D theFirstPoint, Point2D theSecondPoint, Toolpath2DElementType theType, Double theZLevel)
            : this()
        {
            iniSegment(theFirstPoint, theSecondPoint, theType, theZLevel);
        }

        public Toolpath2DElement(Point2D theFirstPoint, Double theZLevel)
            : this()
        {
            iniPoint(theFirstPoint, theZLevel);
        }

        public Toolpath2DElement(Point2D theFirstPoint, Point2D theSecondPoint, Point2D theCenterPoint, Point2D theAngle)
            : this()
        {
            // Without a Z level, the smallest normal double is stored in its place.
            iniArc(theFirstPoint, theSecondPoint, theCenterPoint, theAngle, 2.2250738585072014e-308);
        }

        public Toolpath2DElement(Point2D theFirstPoint, Point2D theSecondPoint, Toolpath2DElementType theType)
            : this()
        {
            iniSegment(theFirstPoint, theSecondPoint, theType, 2.2250738585072014e-308);
        }

        public Toolpath2DElement(Point2D theFirstPoint)
            : this()
        {
            iniPoint(theFirstPoint, 2.2250738585072014e-308);
        }

        public Toolpath2DElementType Type
        {
            get
            {
                return type;
            }
            set
            {
                type = value;
            }
        }

        public Point2D FirstPoint
        {
            get
            {
                return firstPoint;
            }
            set
            {
                firstPoint = value;
            }
        }

        public Point2D SecondPoint
        {
            get
            {
                return secondPoint;
            }
            set
            {
                secondPoint = value;
            }
        }

        public Point2D CenterPoint
        {
            get
            {
                return centerPoint;
            }
            set
            {
                centerPoint = value;
            }
        }

        public Point2D Angle
        {
            get
            {
                return angle;
            }
            set
            {
                angle = value;
            }
        }

        public Double ZLevel
        {
            get
            {
                return zLevel;
            }
            set
            {
                zLevel = value;
            }
        }
        /// <summary>
        /// checks whether element has valid data
        /// </summary>
        /// <returns>true if element is valid.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsValid()
        {
            // Point2D is compared with null, so the element counts as invalid when it has no first
            // point.
            if (null == FirstPoint)
            {
                return false;
            }

            // A segment needs two distinct points.
            if (Toolpath2DElementType.TypeSegment == Type)
            {
                if (null == SecondPoint)
                {
                    return false;
                }
                else
                {
                    if (FirstPoint.Equals(SecondPoint))
                    {
                        return false;
                    }
                }
            }

            // An arc needs a center, and its first, second and center points must all be pairwise
            // distinct.
            if (Toolpath2DElementType.TypeArc == Type)
            {
                if (null == CenterPoint)
                {
                    return false;
                }
                else
                {
                    if (FirstPoint.Equals(SecondPoint))
                    {
                        return false;
                    }

                    if (CenterPoint.Equals(SecondPoint))
                    {
                        return false;
                    }

                    if (CenterPoint.Equals(FirstPoint))
                    {
                        return false;
                    }
                }
            }

            return true;
        }
        #region Auxiliary methods.

        private void iniPoint(Point2D theFirstPoint, Double theZLevel)
        {
            FirstPoint = theFirstPoint;
            Type = Toolpath2DElementType.TypePoint;
            ZLevel = theZLevel;
        }

        private void iniSegment(Point2D theFirstPoint, Point2D theSecondPoint, Toolpath2DElementType theType, Double theZLevel)
        {
            FirstPoint = theFirstPoint;
            SecondPoint = theSecondPoint;
            Type = theType;
            ZLevel = theZLevel;
        }

        private void iniArc(Point2D theFirstPoint, Point2D theSecondPoint, Point2D theCenterPoint, Point2D theAngle, Double theZLevel)
        {
            FirstPoint = theFirstPoint;
            SecondPoint = theSecondPoint;
            CenterPoint = theCenterPoint;
            Angle = theAngle;
            Type = Toolpath2DElementType.TypeArc;
            ZLevel = theZLevel;
        }
        #endregion
    }
    #endregion
}
