/*
 * Represents a mutable two-component vector of doubles held in a two-element array, with
 * arithmetic, comparison, normalization, rotation and angle helpers. The operators and Rotated,
 * Normal, Cross and Clone build new instances and leave their operands alone, while Normalize,
 * Rotate and the X and Y setters change the instance in place. Equality comes in two forms: exact
 * component comparison, which == and != use after handling null and shared references, and a
 * tolerance form that measures the length of the difference vector.
 */
using System;

namespace GALDELIO.Core.Utility.Maths
{
    // Simple 2D Vector class

    //-----------------------------------------------------------------------------

    public partial class Vector2D
    {
        // the vector
        protected double[] myVector;
        //-------------------------------------------------------------------------

        public Vector2D()
        {
            // Both slots start at zero, giving the zero vector; throughout the class index 0 holds
            // X and index 1 holds Y.
            myVector = new double[2];
            myVector[0] = 0;
            myVector[1] = 0;
        }

        public Vector2D(double theX, double theY)
        {
            myVector = new double[] { theX, theY };
        }

        /// <summary>
        /// Copies the components through X and Y into a freshly allocated array, so later changes
        /// to either vector do not affect the other.
        /// </summary>
        public Vector2D(Vector2D theVector) : this(theVector.X, theVector.Y)
        {
        }

        /// <summary>The vector from theStart to theEnd.</summary>
        public Vector2D(Point2D theStart, Point2D theEnd) : this(theEnd.X - theStart.X, theEnd.Y - theStart.Y)
        {
        }
        //-------------------------------------------------------------------------

        public Vector2D Clone()
        {
            // Goes through the copy constructor, so the clone owns a separate array.
            return new Vector2D(this);
        }

        #region Properties

        /** <summary>
         * Returns or sets the X value of the position vector
         * </summary> 
         **/
        public double X
        {
            get { return myVector[0]; }
            set { myVector[0] = value; }
        }
        //-------------------------------------------------------------------------

        /** <summary>
         * Returns or sets the Y value of the position vector
         * </summary> 
         **/
        public double Y
        {
            get { return myVector[1]; }
            set { myVector[1] = value; }
        }

        #endregion
        //-------------------------------------------------------------------------

        public bool Equals(Vector2D theVector2D)
        {
            // Doubles are compared exactly, so (0.1 + 0.2, 0) does not equal (0.3, 0); the
            // tolerance overload suits values that come from arithmetic.
            if (myVector[0] == theVector2D.X && myVector[1] == theVector2D.Y)
                return true;
            else
                return false;
        }
        //-------------------------------------------------------------------------

        public bool Equals(Vector2D theVector2D, double theTolerance)
        {
            // True when the distance between the vectors is strictly below the tolerance: (1,0)
            // against (1,0.05) with tolerance 0.1 gives 0.05, so true; a distance equal to the
            // tolerance gives false, and a tolerance of zero never matches.
            if (Math.Abs((theVector2D - this).Length) < theTolerance)
                return true;
            else
                return false;
        }
        //-------------------------------------------------------------------------

        /** <summary>
         * Normalizes the vector
         * </summary> 
         **/
        public Vector2D Normalize()
        {
            // Divides both components by the length in place and returns this for chaining; (3,4)
            // becomes (0.6,0.8). A zero vector divides 0 by 0, so both components become NaN.
            double theLength = Length;
            myVector[0] = myVector[0] / theLength;
            myVector[1] = myVector[1] / theLength;

            return this;
        }
        //-------------------------------------------------------------------------

        public Vector2D Normal
        {
            get
            {
                // Normalizes a copy, so the original keeps its length; the zero-length rule of
                // Normalize applies here too.
                Vector2D theNormal = new Vector2D(this);
                (theNormal).Normalize();

                //------------
                return theNormal;
            }
        }
        //-------------------------------------------------------------------------

        public double Length
        {
            get
            {
                // Euclidean length, for example (3,4) gives 5.
                return Math.Sqrt(myVector[0] * myVector[0] + myVector[1] * myVector[1]);
            }
        }
        //-------------------------------------------------------------------------

        #region Operators

        public static Vector2D operator -(Vector2D theFirstPosition, Vector2D theSecondPosition)
        {
            // Each operator returns a new vector and leaves both operands unchanged; (5,2) minus
            // (1,1) gives (4,1).
            return
                new Vector2D(
                    theFirstPosition.X - theSecondPosition.X,
                    theFirstPosition.Y - theSecondPosition.Y);
        }
        //-------------------------------------------------------------------------

        public static Vector2D operator +(Vector2D theFirstPosition, Vector2D theSecondPosition)
        {
            return
                new Vector2D(
                    theFirstPosition.X + theSecondPosition.X,
                    theFirstPosition.Y + theSecondPosition.Y);
        }
        //-------------------------------------------------------------------------

        public static Vector2D operator *(Vector2D theFirstPosition, double theFactor)
        {
            return
                new Vector2D(
                    theFirstPosition.X * theFactor,
                    theFirstPosition.Y * theFactor);
        }

        /// <summary>
        /// Mirrors the vector-times-scalar operator so the factor may stand on either side; 2 *
        /// (1,-3) gives (2,-6).
        /// </summary>
        public static Vector2D operator *(double theFactor, Vector2D theFirstVector)
        {
            return
                new Vector2D(
                    theFirstVector.X * theFactor,
                    theFirstVector.Y * theFactor);
        }
        //-------------------------------------------------------------------------

        public static bool operator ==(Vector2D theFirstVector, Vector2D theOtherVector)
        {
            // If both are null, or both are same instance, return true.
            if (ReferenceEquals(theFirstVector, theOtherVector))
            {
                // Covers both operands being null or the same instance; the next check returns
                // before Equals can be reached with a null.
                return true;
            }

            // If one is null, but not both, return false.
            if (((object)theFirstVector == null) || ((object)theOtherVector == null))
            {
                return false;
            }

            // Return true if the fields match:
            return theFirstVector.Equals(theOtherVector);
        }
        //-------------------------------------------------------------------------

        public static bool operator !=(Vector2D theFirstVector, Vector2D theOtherVector)
        {
            // Defined through == so both operators share the same null handling and exact
            // comparison.
            return !(theFirstVector == theOtherVector);
        }
        //-------------------------------------------------------------------------

        #endregion
        //-------------------------------------------------------------------------

        #region Methods

        //-------------------------------------------------------------------------
        /** <summary>
         * Compute the 'dot' product of two vectors.
         * </summary> 
         **/
        public double Dot(Vector2D theSecondVector2D)
        {
            double theResult = 0;
            // Sum of componentwise products: (1,2) dot (3,4) gives 3 + 8 = 11.
            theResult =
                 myVector[0] * theSecondVector2D.X +
                 myVector[1] * theSecondVector2D.Y;

            return theResult;
        }

        //-------------------------------------------------------------------------
        /** <summary>
         * Compute the angle between two vectors
         * </summary>
         **/
        public double Angle(Vector2D theSecond)
        {
            // Atan2 gives each direction in radians between -π and π, so the difference is the
            // signed turn from this vector to the argument, positive when counterclockwise: (1,0)
            // to (0,1) gives π/2. The result is not wrapped, so from (-1,0.01) to (-1,-0.01) it is
            // close to -2π rather than a small negative angle.
            double theAngle = Math.Atan2(myVector[1], myVector[0]);
            double theAngle2 = Math.Atan2(theSecond.Y, theSecond.X);

            return theAngle2 - theAngle;
        }

        //-------------------------------------------------------------------------

        public Vector2D Cross(Vector2D theSecondVector2D)
        {
            Vector2D theResult;

            theResult = new Vector2D();

            // Works on d = this minus the argument and yields (d.Y, -d.X), d turned a quarter turn
            // clockwise; (3,1) and (1,1) give d = (2,0) and result (0,-2).
            theResult.X = Y - theSecondVector2D.Y;
            theResult.Y = -(X - theSecondVector2D.X);

            return theResult;
        }

        //-------------------------------------------------------------------------
        /** <summary>
         * Rotates this vector by a specified angle.
         * </summary> 
         **/
        public void Rotate(double theAngle)
        {
            // Both new components come from the old X and Y before either is written; assigning X
            // first and computing Y from it would mix old and new values.
            Vector2D theResult = Rotated(theAngle);
            X = theResult.X;
            Y = theResult.Y;
        }

        //-------------------------------------------------------------------------
        /** <summary>
         * Returns this vector rotated by a specified angle.
         * </summary>
         **/
        public Vector2D Rotated(double theAngle)
        {
            // Counterclockwise rotation with the angle in radians: (1,0) by π/2 gives about (0,1),
            // with a tiny X left by rounding in Math.Cos.
            return new Vector2D(
              X * Math.Cos(theAngle) - Y * Math.Sin(theAngle), 
              X * Math.Sin(theAngle) + Y * Math.Cos(theAngle));
        }

        //-------------------------------------------------------------------------


        #endregion
    }
}
