/*
 * Controls how operator results are drawn as overlays. It has switches to enable and activate
 * drawing, colors for good, medium and bad scores with two thresholds, per-index highlighting, and
 * access to the overlay regions.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Drawing;

using EvreBex;
using JallaNex;

namespace ValmeVan
{
    public interface IIPControlDraw
    {
        /// <summary>
        /// MarshalAs U1 makes each bool cross to native code as one byte instead of the default
        /// four-byte BOOL. Both sides must agree on this size.
        /// </summary>
        bool EnableControlDraw { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
        bool ActivateControlDraw { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }

        Color ClrGoodScore { get; set; }
        Color ClrMediumScore { get; set; }
        Color ClrBadScore { get; set; }
        Color ClrHighlight { get; set; }

        double GoodScoreThr { get; set; }
        double BadScoreThr { get; set; }

        /// <summary>
        /// Returns a color for the result at the given index with the given score.
        /// </summary>
        Color GetColorFromScore(int nIndex, double fScore);

        void ResetHighlighting();
        void SetHighlight(int nIndex, [MarshalAs(UnmanagedType.U1)]bool bHighlight);
        [return: MarshalAs(UnmanagedType.U1)]
        bool IsHighlighted(int nIndex);

        List<LANSATO.GALDELIORegionAndResults> GetOverlayRegions();

        void UpdateControlRegions();
    }

}
