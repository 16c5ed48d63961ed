/*
 * Display properties shared by graphics components: a draw color that can only be set, a unit of
 * length for display, and drawing an overlay onto a GDI+ Graphics.
 */
using System;
using System.Drawing;

using JallaNex;

namespace ValmeVan
{
    public interface IIPDisplayProps
    {
        /// <summary>
        /// The enum is nested, so outside code names it IIPDisplayProps.EDisplayUnit.
        /// </summary>
        [Serializable()]
        public enum EDisplayUnit
        {
            M = 0,
            CM = 1,
            MM = 2,
            MICROM = 3,
            INCH = 4,
            MIL = 5
        };

        Color DrawColor { set; }

        EDisplayUnit DisplayUnit { get; set; }

        void DrawOverlay(Graphics pGraphics);
    }
}
