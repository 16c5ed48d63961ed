/*
 * Static helpers that work on GDI+ bitmaps through LockBits. Each locked area is copied into a
 * managed int array holding one 32-bit ARGB value per element, and the writing helpers copy that
 * array back before UnlockBits. Row offsets come from the stride divided by four, so every helper
 * except the palette one expects 32-bit-per-pixel bitmaps. The helpers turn bitmaps into point
 * sets and paint point sets back, clear or copy whole bitmaps, and build black-and-white or
 * two-color images from a mask. They also run a four-neighbor breadth-first fill, either painting
 * a region or only testing whether it stays clear of the border. Each call locks and unlocks on
 * its own and shares no state with the others.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Collections.Generic;
using System.Diagnostics;

namespace LANSATO {
	
/// <summary>
/// Holds only static helpers, and the private constructor keeps it from being instantiated.
/// </summary>
public class GALDELIODrawingFuncs {
    private GALDELIODrawingFuncs() {
    }

    /// <summary>
    /// Fills each palette entry i with opaque gray (i, i, i), so in an 8-bit indexed bitmap index 0
    /// is black and index 255 is white.
    /// </summary>
    public static void Set8BitGrayPalette(Bitmap pBmp) {
        ColorPalette pal = null;
        pal = pBmp.Palette;
        Color[] entries = pal.Entries;
        for (int i = 0; i < entries.Length; i++) {
            entries[i] = Color.FromArgb(255, i, i, i);
        }
        // Bitmap.Palette hands out a copy, so the edited palette takes effect only once it is
        // assigned back.
        pBmp.Palette = pal;
    }
    

    /// <summary>
    /// Rebuilds pMask as the set of coordinates whose 32-bit pixel value is nonzero. The set is
    /// cleared first, so earlier contents are dropped. Only a pixel whose whole ARGB value is zero
    /// (transparent black) is left out, so opaque black counts as set.
    /// </summary>
    public static void UpdateMaskBitmap(System.Drawing.Bitmap bitmap, System.Collections.Generic.HashSet<Point> pMask) {
        BitmapData bitmapData = null;
        int[] values = null;
        Rectangle r_Rectangle = new Rectangle(0, 0, bitmap.Width, bitmap.Height);
        bitmapData = bitmap.LockBits(r_Rectangle, ImageLockMode.ReadOnly, bitmap.PixelFormat);
        // Stride is in bytes, so dividing by four gives ints per row, padding included. Example: a
        // 10-pixel-wide 32-bit row has stride 40, which is 10 ints.
        int stride = (int)(bitmapData.Stride / 4.0f);
        values = new int[stride * bitmapData.Height];
        System.Runtime.InteropServices.Marshal.Copy(bitmapData.Scan0, values, 0, values.Length);
        int w = bitmap.Width;
        int h = bitmap.Height;
        int linePixels = 0;
        pMask.Clear();
        for (int line = 0; line < h; line++) {
            for (int x = 0; x < w; x++) {
                if (values[x + linePixels] != 0) {
                    Point newP = new Point(x, line);
                    pMask.Add(newP);
                }
            }
            // Advancing by the stride rather than the width skips row padding, so values[x +
            // linePixels] stays pixel (x, line).
            linePixels += stride;
        }
        bitmap.UnlockBits(bitmapData);
        values = null;
    }

    /// <summary>
    /// Writes zeros over the whole locked buffer, padding included, so every pixel becomes ARGB 0
    /// (transparent black).
    /// </summary>
    public static void ZeroBitmap(Bitmap bitmap) {
        BitmapData bitmapData = null;
        int[] values = null;
        Rectangle r_Rectangle = new Rectangle(0, 0, bitmap.Width, bitmap.Height);
        bitmapData = bitmap.LockBits(r_Rectangle, ImageLockMode.ReadWrite, bitmap.PixelFormat);
        int stride = (int)(bitmapData.Stride / 4.0f);
        values = new int[stride * bitmapData.Height];
        System.Array.Clear(values, 0, values.Length);
        System.IntPtr scan = bitmapData.Scan0;
        System.Runtime.InteropServices.Marshal.Copy(values, 0, scan, values.Length);
        bitmap.UnlockBits(bitmapData);
        values = null;
    }

    /// <summary>
    /// Kopiert die Bits von bitmapSrc nach bitmapDest. Beide Bitmaps müssen gleich groß sein.
    /// </summary>
    public static void CopyBitmapBits(System.Drawing.Bitmap bitmapSrc, System.Drawing.Bitmap bitmapDest) {
        // The asserts below require equal sizes. The copy moves stride * height raw ints, with
        // both counts taken from the destination, and does no pixel-format conversion.
        int[] pixelsVal = null;
        BitmapData bitmapDataSrc = null;
        BitmapData bitmapDataDest = null;
        Rectangle rectBmp;
        Debug.Assert(bitmapDest != null);
        Debug.Assert(bitmapSrc != null);
        Debug.Assert(bitmapDest.Width == bitmapSrc.Width);
        Debug.Assert(bitmapDest.Height == bitmapSrc.Height);
        rectBmp = new Rectangle(0, 0, bitmapDest.Width, bitmapDest.Height);
        bitmapDataDest = bitmapDest.LockBits(rectBmp, ImageLockMode.ReadWrite, bitmapDest.PixelFormat);
        bitmapDataSrc = bitmapSrc.LockBits(rectBmp, ImageLockMode.ReadOnly, bitmapSrc.PixelFormat);
        pixelsVal = new int[(int)(bitmapDataDest.Stride / 4.0f) * bitmapDataDest.Height];
        // The same array is filled from the source and written to the destination, so padding
        // bytes are copied along with the pixels.
        System.Runtime.InteropServices.Marshal.Copy(bitmapDataSrc.Scan0, pixelsVal, 0, pixelsVal.Length);
        System.IntPtr scanPtr = bitmapDataDest.Scan0;
        System.Runtime.InteropServices.Marshal.Copy(pixelsVal, 0, scanPtr, pixelsVal.Length);
        bitmapDest.UnlockBits(bitmapDataDest);
        bitmapSrc.UnlockBits(bitmapDataSrc);
        pixelsVal = null;
    }

    /// <summary>
    /// Mit Flood-Fill-Verfahren die Farbe color innerhalb des Bildes von der Position x,y ausgehend füllen. 
    /// </summary>
    public static void FloodFill(Bitmap bitmap, int x, int y, Color color) {
        // Breadth-first four-neighbor fill. The start pixel's color is the color to replace, and
        // every pixel joined to it by up, down, left or right steps with exactly that ARGB value
        // is set to color. Start coordinates outside the bitmap return before anything is locked.
        System.Drawing.Imaging.BitmapData bitmapData = null;
        Point[] pp_Delta = null;
        Point pAdd = default(Point);
        Point newP = default(Point);
        Point p = default(Point);
        int[] values = null;
        int colorRGBFrom;
        int colorRGBTo;
        int stride = 0;
        int i = 0;
        Point[] pp_Delta2 = null;
        System.Collections.Generic.LinkedList<Point> l_Queue = null;
        if (x < 0 || y < 0 || x >= bitmap.Width || y >= bitmap.Height) {
            return;
        }
        System.Drawing.Rectangle bitmapRect = new Rectangle(0, 0, bitmap.Width, bitmap.Height);
        bitmapData = bitmap.LockBits(bitmapRect, System.Drawing.Imaging.ImageLockMode.ReadWrite, bitmap.PixelFormat);
        stride = (int)(bitmapData.Stride / 4.0f);
        values = new int[stride * bitmapData.Height];
        System.Runtime.InteropServices.Marshal.Copy(bitmapData.Scan0, values, 0, values.Length);
        l_Queue = new System.Collections.Generic.LinkedList<Point>();
        colorRGBTo = color.ToArgb();
        // The match is on the full 32-bit value, alpha included, so a pixel that differs only in
        // alpha is not filled.
        colorRGBFrom = values[x + y * stride];
        // Offsets for the four orthogonal neighbors. Diagonals are not followed, so areas touching
        // only at a corner stay separate.
        pp_Delta = new Point[4];
        pp_Delta[0] = new Point(0, -1);
        pp_Delta[1] = new Point(0, 1);
        pp_Delta[2] = new Point(-1, 0);
        pp_Delta[3] = new Point(1, 0);
        // When the start already has the new color nothing changes. This check also matters
        // because the loop uses the new color as its visited mark, which could not tell visited
        // pixels apart if both colors were equal.
        if (colorRGBFrom != colorRGBTo) {
            // Recoloring at enqueue time marks a pixel as visited, so each pixel enters the queue
            // at most once. Example: on a uniform 5x5 image starting at (2,2), that pixel is
            // painted and queued, then (2,1), (2,3), (1,2) and (3,2) are painted and queued, and
            // so on until all 25 are painted.
            values[x + y * stride] = colorRGBTo;
            Point startPoint = new Point(x, y);
            l_Queue.AddLast(startPoint);
            while (l_Queue.Count > 0) {
                pAdd = l_Queue.First.Value;
                l_Queue.RemoveFirst();
                pp_Delta2 = pp_Delta;
                for (i = 0; i < pp_Delta2.Length; i++) {
                    p = pp_Delta2[i];
                    newP = new Point(pAdd.X + p.X, pAdd.Y + p.Y);
                    // Neighbors outside the image are skipped, so the fill stops at the edges.
                    if (newP.X < 0 || newP.Y < 0 || newP.X >= bitmapData.Width || newP.Y >= bitmapData.Height) {
                        continue;
                    }

                    if (values[newP.X + newP.Y * stride] == colorRGBFrom) {
                        l_Queue.AddLast(newP);
                        values[newP.X + newP.Y * stride] = colorRGBTo;
                    }
                }
            }
            // The painted array is written back only when a fill ran; otherwise the bitmap is
            // unlocked unchanged.
            System.IntPtr scan = bitmapData.Scan0;
            System.Runtime.InteropServices.Marshal.Copy(values, 0, scan, values.Length);
        }
        bitmap.UnlockBits(bitmapData);
        pp_Delta = null;
        values = null;
        l_Queue = null;
    }

    /// <summary>
    /// Returns true when the region of pixels four-connected to (x, y) with the start pixel's exact
    /// ARGB value stays clear of the outermost one-pixel frame. Returns false when the start lies
    /// outside the bitmap, already has color, or the search reaches the frame. The array is marked
    /// with color to track visited pixels but is never copied back, so the bitmap keeps its pixels.
    /// </summary>
    public static bool TestIfHole(System.Drawing.Bitmap bitmap, int x, int y, System.Drawing.Color color) {
        System.Drawing.Imaging.BitmapData bitmapData = null;
        Point[] pp_Delta = null;
        System.Collections.Generic.LinkedList<Point> l_Queue = null;
        Point pAdd = default(Point);
        Point newP = default(Point);
        Point p = default(Point);
        int[] values = null;
        int colorRGBFrom;
        int colorRGBCur;
        bool isHole = true;
        int stride = 0;
        int i = 0;
        Point[] pp_Delta2 = null;
        if (x < 0 || y < 0 || x >= bitmap.Width || y >= bitmap.Height) {
            return false;
        }
        isHole = true;
        Rectangle bitmapRect = new Rectangle(0, 0, bitmap.Width, bitmap.Height);
        bitmapData = bitmap.LockBits(bitmapRect, System.Drawing.Imaging.ImageLockMode.ReadWrite, bitmap.PixelFormat);
        stride = (int)(bitmapData.Stride / 4.0f);
        values = new int[stride * bitmapData.Height];
        System.Runtime.InteropServices.Marshal.Copy(bitmapData.Scan0, values, 0, values.Length);
        l_Queue = new System.Collections.Generic.LinkedList<Point>();
        colorRGBCur = color.ToArgb();
        colorRGBFrom = values[x + y * stride];
        pp_Delta = new Point[4];
        pp_Delta[0] = new Point(0, -1);
        pp_Delta[1] = new Point(0, 1);
        pp_Delta[2] = new Point(-1, 0);
        pp_Delta[3] = new Point(1, 0);
        // A start pixel that already carries color counts as no hole; it could not be told apart
        // from visited pixels anyway.
        if (colorRGBFrom == colorRGBCur) {
            isHole = false;
        }
        else {
            values[x + y * stride] = colorRGBCur;
            Point startPoint = new Point(x, y);
            l_Queue.AddLast(startPoint);
            // The loop stops as soon as isHole turns false, and any entries still queued are
            // dropped.
            while (isHole && l_Queue.Count > 0) {
                pAdd = l_Queue.First.Value;
                l_Queue.RemoveFirst();
                pp_Delta2 = pp_Delta;
                for (i = 0; i < pp_Delta2.Length; i++) {
                    p = pp_Delta2[i];
                    newP = new Point(pAdd.X + p.X, pAdd.Y + p.Y);
                    // The bounds check runs before the color check, so any neighbor in the frame
                    // (x of 0 or width-1, y of 0 or height-1) ends the search as not a hole,
                    // whatever its color. Example: in a 10x10 bitmap, a start at (1,5) has the
                    // left neighbor (0,5), so the result is false at once. A start at (5,5)
                    // enclosed by a ring of another color lying within 1..8 returns true.
                    if (newP.X < 1 || newP.Y < 1 || newP.X >= bitmapData.Width - 1 || newP.Y >= bitmapData.Height - 1) {
                        isHole = false;
                        break;
                    }

                    if (values[newP.X + newP.Y * stride] == colorRGBFrom) {
                        l_Queue.AddLast(newP);
                        values[newP.X + newP.Y * stride] = colorRGBCur;
                    }
                }
            }
        }
        bitmap.UnlockBits(bitmapData);
        pp_Delta = null;
        values = null;
        l_Queue = null;
        return isHole;
    }

    /// <summary>
    /// Paints each point with color, truncating coordinates toward zero through the int cast. For
    /// example, (3.7, 2.2) lands on pixel (3, 2) at index 3 + 2 * stride. Coordinates are relative
    /// to rectBmp's top-left corner, where Scan0 of the locked area points, and each point must
    /// fall inside that rectangle.
    /// </summary>
    public static void SetBitmapPixelsFromArray(Bitmap bitmap, Rectangle rectBmp, System.Drawing.PointF[] pPoints, Color color) {
        BitmapData bitmapData = null;
        int[] values = null;
        int stride;

        bitmapData = bitmap.LockBits(rectBmp, ImageLockMode.ReadWrite, bitmap.PixelFormat);
        stride = (int)(bitmapData.Stride / 4.0f);
        values = new int[stride * bitmapData.Height];
        System.Runtime.InteropServices.Marshal.Copy(bitmapData.Scan0, values, 0, values.Length);
        int i = 0;
        PointF[] pp_Path = pPoints;
        for (i = 0; i < pp_Path.Length; i++) {
            PointF pp = pp_Path[i];
            values[(int)pp.X + stride * (int)pp.Y] = color.ToArgb();
        }
        System.IntPtr scan0 = bitmapData.Scan0;
        System.Runtime.InteropServices.Marshal.Copy(values, 0, scan0, values.Length);
        bitmap.UnlockBits(bitmapData);
        values = null;
    }

    /// <summary>
    /// Locks the whole bitmap, so points are plain bitmap coordinates.
    /// </summary>
    public static void SetBitmapPixelsFromArray(Bitmap bitmap, PointF[] pPoints, Color color) {
        Rectangle rectBmp = new Rectangle(0, 0, bitmap.Width, bitmap.Height);
        SetBitmapPixelsFromArray(bitmap, rectBmp, pPoints, color);
    }

    /// <summary>
    /// Paints integer points from any sequence, such as a set filled by UpdateMaskBitmap, relative
    /// to rectBmp. Duplicate points simply repaint the same pixel.
    /// </summary>
    public static void SetBitmapPixelsFromCollection(Bitmap bitmap, Rectangle rectBmp, System.Collections.Generic.IEnumerable<Point> pPoints, Color color) {
        BitmapData bitmapData = null;
        int[] values = null;
        System.Collections.Generic.IEnumerator<Point> IEnum_Point = null;
        bitmapData = bitmap.LockBits(rectBmp, ImageLockMode.ReadWrite, bitmap.PixelFormat);
        int stride = (int)(bitmapData.Stride / 4.0f);
        values = new int[stride * bitmapData.Height];
        System.Runtime.InteropServices.Marshal.Copy(bitmapData.Scan0, values, 0, values.Length);
        // Enumerating by hand with try/finally mirrors a foreach loop, so the enumerator is
        // disposed even if an out-of-range index throws.
        IEnum_Point = pPoints.GetEnumerator();

        try {
            while (IEnum_Point.MoveNext()) {
                Point pp = IEnum_Point.Current;
                values[pp.X + stride * pp.Y] = color.ToArgb();
            }
        }
        finally {
            if (IEnum_Point != null) {
                IEnum_Point.Dispose();
            }
        }

        System.IntPtr scan = bitmapData.Scan0;
        System.Runtime.InteropServices.Marshal.Copy(values, 0, scan, values.Length);
        bitmap.UnlockBits(bitmapData);
        values = null;
    }

    /// <summary>
    /// Turns dest into a two-tone image of the mask. Mask pixels whose whole ARGB value is zero
    /// become opaque black (held in colorTransparent), and any other value becomes opaque white
    /// (colorOpaque). The two bitmaps keep separate strides, so their row padding may differ.
    /// </summary>
    public static void SetMonoMaskPixelsOpaque(Bitmap bitmapDest, Bitmap bitmapMask) {
        Rectangle rect_Bmp = default(Rectangle);
        BitmapData bitmapDataMask = null;
        BitmapData bitmapDataDest = null;
        int[] pixelsMask = null;
        int[] pixelsDest = null;
        int strideDest;
        int strideMask;
        int width;
        int height;
        int offsetDest;
        int offsetMask;
        int colorOpaque;
        int colorTransparent;
        Debug.Assert(bitmapDest != null);
        Debug.Assert(bitmapMask != null);
        Debug.Assert(bitmapDest.Width == bitmapMask.Width);
        Debug.Assert(bitmapDest.Height == bitmapMask.Height);
        rect_Bmp = new Rectangle(0, 0, bitmapDest.Width, bitmapDest.Height);
        bitmapDataDest = bitmapDest.LockBits(rect_Bmp, ImageLockMode.ReadWrite, bitmapDest.PixelFormat);
        bitmapDataMask = bitmapMask.LockBits(rect_Bmp, ImageLockMode.ReadOnly, bitmapMask.PixelFormat);
        strideDest = (int)(bitmapDataDest.Stride / 4.0f);
        strideMask = (int)(bitmapDataMask.Stride / 4.0f);
        pixelsDest = new int[strideDest * bitmapDataDest.Height];
        pixelsMask = new int[strideMask * bitmapDataMask.Height];
        System.Runtime.InteropServices.Marshal.Copy(bitmapDataDest.Scan0, pixelsDest, 0, pixelsDest.Length);
        System.Runtime.InteropServices.Marshal.Copy(bitmapDataMask.Scan0, pixelsMask, 0, pixelsMask.Length);
        colorOpaque = Color.FromArgb(255, 255, 255, 255).ToArgb();
        colorTransparent = Color.FromArgb(255, 0, 0, 0).ToArgb();
        width = bitmapDest.Width;
        height = bitmapDest.Height;
        offsetDest = 0;
        offsetMask = 0;
        for (int y = 0; y < height; y++) {
            for (int x = 0; x < width; x++) {
                // The test compares with 0, so opaque black in the mask (nonzero because its alpha
                // is 255) gives white output; only fully transparent black gives black.
                if (pixelsMask[x + offsetMask] == 0) {
                    pixelsDest[x + offsetDest] = colorTransparent;
                }
                else {
                    pixelsDest[x + offsetDest] = colorOpaque;
                }
            }
            offsetDest += strideDest;
            offsetMask += strideMask;
        }
        System.IntPtr scanDest = bitmapDataDest.Scan0;
        System.Runtime.InteropServices.Marshal.Copy(pixelsDest, 0, scanDest, pixelsDest.Length);
        bitmapDest.UnlockBits(bitmapDataDest);
        bitmapMask.UnlockBits(bitmapDataMask);
        pixelsDest = null;
        pixelsMask = null;
    }

    /// <summary>
    /// Writes colorUnmask where the mask pixel is exactly opaque black and colorMask everywhere
    /// else, overwriting every pixel of dest. Unlike SetMonoMaskPixelsOpaque, a mask pixel of value
    /// zero is not opaque black here, so it gets colorMask.
    /// </summary>
    public static void SetColorMaskPixels(Bitmap bitmapDest, Bitmap bitmapMask, Color colorMask, Color colorUnmask) {
        System.Drawing.Imaging.BitmapData bitmapDataMask = null;
        System.Drawing.Imaging.BitmapData bitmapDataDest = null;
        int[] pixelsMask = null;
        int[] pixelsDest = null;
        int strideDest;
        int strideMask;
        int width;
        int height;
        int offsetDest;
        int offsetMask;
        Debug.Assert(bitmapDest != null);
        Debug.Assert(bitmapMask != null);
        Debug.Assert(bitmapDest.Width == bitmapMask.Width);
        Debug.Assert(bitmapDest.Height == bitmapMask.Height);
        var rect_Bmp = new Rectangle(0, 0, bitmapDest.Width, bitmapDest.Height);
        bitmapDataDest = bitmapDest.LockBits(rect_Bmp, ImageLockMode.ReadWrite, bitmapDest.PixelFormat);
        bitmapDataMask = bitmapMask.LockBits(rect_Bmp, ImageLockMode.ReadOnly, bitmapMask.PixelFormat);
        strideDest = (int)(bitmapDataDest.Stride / 4.0f);
        strideMask = (int)(bitmapDataMask.Stride / 4.0f);
        pixelsDest = new int[strideDest * bitmapDataDest.Height];
        pixelsMask = new int[strideMask * bitmapDataMask.Height];
        System.Runtime.InteropServices.Marshal.Copy(bitmapDataDest.Scan0, pixelsDest, 0, pixelsDest.Length);
        System.Runtime.InteropServices.Marshal.Copy(bitmapDataMask.Scan0, pixelsMask, 0, pixelsMask.Length);
        int colorArgbBlack = Color.FromArgb(255, 0, 0, 0).ToArgb();
        int colorArgbMask = colorMask.ToArgb();
        int colorArgbUnmask = colorUnmask.ToArgb();
        width = bitmapDest.Width;
        height = bitmapDest.Height;
        offsetDest = 0;
        offsetMask = 0;
        for (int y = 0; y < height; y++) {
            for (int x = 0; x < width; x++) {
                if (pixelsMask[x + offsetMask] == colorArgbBlack) {
                    pixelsDest[x + offsetDest] = colorArgbUnmask;
                }
                else {
                    pixelsDest[x + offsetDest] = colorArgbMask;
                }
            }
            // Each row offset advances by its own bitmap's stride, keeping x + offset on the same
            // pixel (x, y) in both arrays.
            offsetDest += strideDest;
            offsetMask += strideMask;
        }

        System.IntPtr scanDest = bitmapDataDest.Scan0;
        System.Runtime.InteropServices.Marshal.Copy(pixelsDest, 0, scanDest, pixelsDest.Length);
        bitmapDest.UnlockBits(bitmapDataDest);
        bitmapMask.UnlockBits(bitmapDataMask);
        pixelsDest = null;
        pixelsMask = null;
    }
}
	
}
