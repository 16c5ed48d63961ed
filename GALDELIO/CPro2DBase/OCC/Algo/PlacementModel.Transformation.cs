namespace GALDELIO.CPro2DBase.OCC.Algo
{
    public partial class PlacementModel
    {
        /// @brief Creates the native placement data of a document's phases.
        public unsafe PlacementModel(GALDELIO.Core.OCC.Common.OccDocument theDocument)
            : base(theDocument)
        {
            this.myData = NativeMethods.MachData_Placement_Create();
        }

        /// @brief Appends the placed centres and diameters of a toolpath's fiducials. The fiducial
        /// geometry is the kernel's; the stand-in kernel holds none, so nothing is appended and
        /// the call reports false.
        public bool GetTransformedCenterAndDiameter(int theToolpathID, bool theIsMirroredPhase, System.Collections.Generic.IList<ExtendedFiducialDescription> theFiducials)
        {
            return false;
        }

        /// @brief Moves a fiducial description to its placed location. The placement transform is
        /// the kernel's; the stand-in kernel places nothing, so the description keeps its location
        /// and is kept.
        public bool AlignFiducial(ExtendedFiducialDescription theFiducial, bool theIsMirroredPhase)
        {
            return theFiducial != null;
        }

        /// @brief Gets the translation of a phase. The placement data is the kernel's; the stand-in
        /// kernel keeps none, so every phase reads as not moved and the call reports false.
        public bool GetTranslation(int theProjectID, out double theDirX, out double theDirY)
        {
            theDirX = 0.0;
            theDirY = 0.0;
            return false;
        }

        /// @brief Gets the multiplication of a phase: one placement on each axis, no offsets, as the
        /// stand-in kernel keeps no placement data; the call reports false.
        public bool GetMultiplication(int theProjectID, out int theXNumber, out double theXOffset, out int theYNumber, out double theYOffset)
        {
            theXNumber = 1;
            theXOffset = 0.0;
            theYNumber = 1;
            theYOffset = 0.0;
            return false;
        }

        /// @brief Gets the rotation angle of a phase: not rotated, as the stand-in kernel keeps no
        /// placement data; the call reports false.
        public bool GetRotationAngle(int theProjectID, out double theAngle)
        {
            theAngle = 0.0;
            return false;
        }

        /// @brief True when a toolpath holds no elements (the document counts them).
        public bool IsToolpathEmpty(int theToolpathID)
        {
            return getValue(getObject(theToolpathID, GALDELIO.Core.IContracts.ObjectType.ToolpathObject), "Elements", 0) == 0;
        }

        /// @brief Gets the curves of a toolpath as placed: the elements whose geometry the document
        /// keeps, as one curve, where the stand-in kernel places them (not moved, see GetTranslation);
        /// empty when it keeps none.
        public System.Collections.Generic.IList<System.Collections.Generic.IList<GALDELIO.Core.OCC.Common.Toolpath2DElement>> GetCurves(int theToolpathID)
        {
            var curves = new System.Collections.Generic.List<System.Collections.Generic.IList<GALDELIO.Core.OCC.Common.Toolpath2DElement>>();
            var curve = new System.Collections.Generic.List<GALDELIO.Core.OCC.Common.Toolpath2DElement>();
            GALDELIO.Core.OCC.UnmanagedCommon.NativeObject toolpath = getObject(theToolpathID, GALDELIO.Core.IContracts.ObjectType.ToolpathObject);
            string value;
            for (int i = 0; i < getValue(toolpath, "Elements", 0); i++)
            {
                if (toolpath.Values.TryGetValue("Element" + i, out value))
                {
                    double[] v = System.Array.ConvertAll(value.Split(' '), d => double.Parse(d, System.Globalization.CultureInfo.InvariantCulture));
                    System.Func<int, GALDELIO.Core.Utility.Point2D> point = k => double.IsNaN(v[k]) ? null : new GALDELIO.Core.Utility.Point2D(v[k], v[k + 1]);
                    curve.Add(new GALDELIO.Core.OCC.Common.Toolpath2DElement { Type = (GALDELIO.Core.OCC.Common.Toolpath2DElementType)(int)v[0], FirstPoint = point(1), SecondPoint = point(3), CenterPoint = point(5), Angle = point(7), ZLevel = v[9] });
                }
            }
            if (curve.Count > 0)
            {
                curves.Add(curve);
            }
            return curves;
        }

        /// @brief Gets the curves of a 2.5D toolpath as placed: those of GetCurves.
        public System.Collections.Generic.IList<System.Collections.Generic.IList<GALDELIO.Core.OCC.Common.Toolpath2DElement>> GetCurves25DMode(int theToolpathID)
        {
            return GetCurves(theToolpathID);
        }

        /// @brief Sets the top Z level of a 2.5D toolpath (the material height it is milled from); false
        /// when the document holds no such object.
        public bool SetTop25DToolpathZLevel(int theToolpathID, double theZLevel)
        {
            GALDELIO.Core.OCC.UnmanagedCommon.NativeObject toolpath = checkModelValidity() ? Document.Native.GetObject(theToolpathID) : null;
            if (toolpath == null)
            {
                return false;
            }
            setValue(toolpath, "TopZLevel", theZLevel);
            return true;
        }
    }
}
