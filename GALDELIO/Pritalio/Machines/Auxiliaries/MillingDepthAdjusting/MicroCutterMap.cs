/*
 * Converts a change in cut width into a Z offset for a micro cutter. The constructor takes a list
 * of width/Z points from the controller's tool exchange settings. MicroCutterMapMapLinear2 looks
 * up or interpolates a Z for both the current and the wanted width and returns their difference.
 * When either width falls outside the list's range, it switches to a fixed 30° flank formula
 * instead. MicroCutterMapMapLinear applies the same formula at 36° without consulting the list.
 */
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Pritalio.Machines.Machine;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.CompilerServices;

namespace GALDELIO.Pritalio.Machines.Auxiliaries.MillingDepthAdjusting
{
    public class MicroCutterMap
    {
        #region Fields
        private PritalioController m_Pritalio;
        /// <summary>
        /// Width/Z points in whatever order the settings hold them; nothing here sorts them, and
        /// the bracketing folds below scan every entry.
        /// </summary>
        private List<WidthPair> m_PowerMap = null;
        #endregion Fields

        #region Properties

        #endregion Properties

        #region public methods

        /// <summary>
        /// Initializes a new instance of the <see cref="MicroCutterMap" /> class.
        /// </summary>
        /// <param name="thePritalio">The the controller.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MicroCutterMap(PritalioController thePritalio)
        {
            m_Pritalio = thePritalio;
            // Reads the point list once, so the controller and its settings must already be set up
            // when this runs.
            m_PowerMap = m_Pritalio.PritalioSettings.ToolExchangeSettings.MicroCutterMap;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result MicroCutterMapMapLinear2(double theWantedWidth_mm, double theCurrentWidth_mm, out double theZOffset_mm)
        {
            // -9999 marks Z values not yet found; they only reach the final subtraction when
            // useLinear is set, and that path overwrites the result.
            double wantedZ = -9999, currentZ = -9999;
            bool useLinear = false;
            WidthPair foundWidthPair;
            WidthPair upperWidthPair;
            WidthPair lowerWidthPair;

            theZOffset_mm = -9999;
            // Two points are the minimum for bracketing. A short list or a negative current width
            // gives DataAddonReading_2, while a negative wanted width gives Error. theZOffset_mm
            // stays -9999 on every early return.
            if (m_PowerMap.Count < 2) return Result.DataAddonReading_2;
            if (theWantedWidth_mm < 0) return Result.Error;
            if (theCurrentWidth_mm < 0) return Result.DataAddonReading_2;

            // Exact double equality only; a width a hair off a stored point goes through
            // interpolation instead.
            foundWidthPair = m_PowerMap.Find(x => x.Width_mm == theCurrentWidth_mm);
            if (foundWidthPair != null)
            {
                currentZ = foundWidthPair.Z_mm;
            }
            else
            {
                // The folds yield the bracketing points: for widths 1, 2, 3 and a target of 2.5,
                // upper ends at 3 and lower at 2. Past the list's end both settle on the same
                // point: for a target of 5, upper and lower are both 3.
                upperWidthPair = m_PowerMap.Aggregate((x, y) => x.Width_mm - theCurrentWidth_mm < y.Width_mm - theCurrentWidth_mm
                             ? (x.Width_mm > theCurrentWidth_mm ? x : y)
                             : (y.Width_mm > theCurrentWidth_mm ? y : x));
                lowerWidthPair = m_PowerMap.Aggregate((x, y) => theCurrentWidth_mm - x.Width_mm < theCurrentWidth_mm - y.Width_mm
                             ? (theCurrentWidth_mm - x.Width_mm > 0 ? x : y)
                             : (theCurrentWidth_mm - y.Width_mm > 0 ? y : x));
                if (lowerWidthPair == null) return Result.DataAddonReading_2;
                if (upperWidthPair == null) return Result.DataAddonReading_2;

                if (lowerWidthPair.Width_mm != upperWidthPair.Width_mm)
                {
                    // Straight-line interpolation between the brackets: with points (2, Z 0.4) and
                    // (3, Z 0.9) and a width of 2.5, Z = 0.4 + 0.5 × 0.5 / 1 = 0.65.
                    currentZ = lowerWidthPair.Z_mm + ((upperWidthPair.Z_mm - lowerWidthPair.Z_mm) *
                                                      (theCurrentWidth_mm - lowerWidthPair.Width_mm)) /
                                                     (upperWidthPair.Width_mm - lowerWidthPair.Width_mm);
                }
                else
                {
                    // Equal bracket widths mean the target lies outside the map, so the flank
                    // formula below takes over.
                    useLinear = true;
                }
            }

            // Same lookup as for the current width, now for the wanted width.
            foundWidthPair = m_PowerMap.Find(x => x.Width_mm == theWantedWidth_mm);
            if (foundWidthPair != null)
            {
                wantedZ = foundWidthPair.Z_mm;
            }
            else
            {
                upperWidthPair = m_PowerMap.Aggregate((x, y) => x.Width_mm - theWantedWidth_mm < y.Width_mm - theWantedWidth_mm
                             ? (x.Width_mm > theWantedWidth_mm ? x : y)
                             : (y.Width_mm > theWantedWidth_mm ? y : x));
                lowerWidthPair = m_PowerMap.Aggregate((x, y) => theWantedWidth_mm - x.Width_mm < theWantedWidth_mm - y.Width_mm
                             ? (theWantedWidth_mm - x.Width_mm > 0 ? x : y)
                             : (theWantedWidth_mm - y.Width_mm > 0 ? y : x));
                if (lowerWidthPair == null) return Result.DataAddonReading_2;
                if (upperWidthPair == null) return Result.DataAddonReading_2;

                if (lowerWidthPair.Width_mm != upperWidthPair.Width_mm)
                {
                    wantedZ = lowerWidthPair.Z_mm + ((upperWidthPair.Z_mm - lowerWidthPair.Z_mm) *
                                                     (theWantedWidth_mm - lowerWidthPair.Width_mm)) /
                                                    (upperWidthPair.Width_mm - lowerWidthPair.Width_mm);
                }
                else
                {
                    useLinear = true;
                }
            }

            // Positive when the wanted width maps to a higher Z than the current one.
            theZOffset_mm = wantedZ - currentZ;
            if (useLinear)
            {
                // 30°
                double tan = Math.Tan(0.5235987755982988);
                // Overrides the map difference whenever either width fell outside the map, using
                // both raw widths: a cut 1 mm wider gives 1 / (2 × 0.577) ≈ 0.866.
                theZOffset_mm = (theWantedWidth_mm - theCurrentWidth_mm) / (2 * tan);
            }
            return Result.Ok;
        }

        /// <summary>
        /// Flank formula only, with no map lookup and no input checks, so it always returns Ok. A 1
        /// mm width change gives about 1 / (2 × 0.727) ≈ 0.688. Being virtual, it can be replaced
        /// in a subclass.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Result MicroCutterMapMapLinear(double theWantedWidth_mm, double theCurrentWidth_mm, out double theZOffset_mm)
        {
            // 36°
            double tan = Math.Tan(0.62831853072);
            theZOffset_mm = (theWantedWidth_mm - theCurrentWidth_mm) / (2 * tan);
            return Result.Ok;
        }

        #endregion public methods

        #region protected methods

        #endregion protected methods

        #region private methods

        #endregion private methods
        /// <summary>
        /// One map entry, pairing a cut width with its Z value.
        /// </summary>
        public class WidthPair
        {
            /// <summary>
            /// Gets or sets the Z_mm.
            /// </summary>
            /// <value>
            /// The Z_mm.
            /// </value>
            public double Z_mm { get; set; }

            /// <summary>
            /// Gets or sets the Width_mm.
            /// </summary>
            /// <value>
            /// The Width_mm.
            /// </value>
            public double Width_mm { get; set; }

            /// <summary>
            /// Returns a <see cref="System.String" /> that represents this instance.
            /// </summary>
            /// <returns>
            /// A <see cref="System.String" /> that represents this instance.
            /// </returns>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public override String ToString()
            {
                // Numbers are formatted with the current culture, so the decimal separator depends
                // on the machine's settings.
                return "Z: " + this.Z_mm.ToString() + "; W: " + this.Width_mm.ToString();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public WidthPair()
            {
                // Für Serialisierung erzwingen
            }
        }
    }
}
