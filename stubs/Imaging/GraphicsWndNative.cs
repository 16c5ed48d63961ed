// Stand-in for the native display window of the imaging library (042 LPKFIPGDI holds it by raw
// pointer): a WinForms child control of the parent window that shows the last image handed to
// it, scaled by the zoom and moved by the display offset, with the plug-in's overlays on top.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ValmeVan
{
    public struct CIPGraphicsWndIF
    {
        internal IntPtr hWnd;

        public class Wnd : Control
        {
            internal Bitmap m_Image;
            internal double m_fZoom = 1.0;
            internal Point m_Offs;
            internal Action<Graphics> m_Overlay;

            public Wnd() { DoubleBuffered = true; BackColor = Color.Black; }

            protected override void OnPaint(PaintEventArgs e)
            {
                lock (this)
                    if (m_Image != null)
                        e.Graphics.DrawImage(m_Image, m_Offs.X, m_Offs.Y, (float)(m_Image.Width * m_fZoom), (float)(m_Image.Height * m_fZoom));
                if (m_Overlay != null)
                    m_Overlay(e.Graphics);
            }
        }

        /// <summary>The window as a child of the parent window; null when the parent is no window of this program.</summary>
        public static unsafe CIPGraphicsWndIF* Create(IntPtr hParent, int x, int y, int w, int h, string strName, Action<Graphics> overlay)
        {
            Control parent = Control.FromHandle(hParent);
            if (parent == null)
                return null;
            Wnd wnd = new Wnd { Name = strName, Bounds = new Rectangle(x, y, w, h), m_Overlay = overlay };
            parent.Controls.Add(wnd);
            CIPGraphicsWndIF* p = (CIPGraphicsWndIF*)Marshal.AllocHGlobal(sizeof(CIPGraphicsWndIF));
            p->hWnd = GCHandle.ToIntPtr(GCHandle.Alloc(wnd));
            return p;
        }

        public static unsafe void Destroy(CIPGraphicsWndIF* p)
        {
            Wnd wnd = Window(p);
            if (wnd.Parent != null)
                wnd.Parent.Controls.Remove(wnd);
            wnd.Dispose();
            GCHandle.FromIntPtr(p->hWnd).Free();
            Marshal.FreeHGlobal((IntPtr)p);
        }

        public static unsafe Wnd Window(CIPGraphicsWndIF* p) { return (Wnd)GCHandle.FromIntPtr(p->hWnd).Target; }

        /// <summary>Shows the image (grey, or blue-green-red with or without a fourth byte) at the zoom and offset.</summary>
        public static unsafe void SetImage(CIPGraphicsWndIF* p, EvreBex.SyriZa img, double fZoom, Point offs)
        {
            int w = (int)img.Width, h = (int)img.Height, bpp = img.BytesPerPixel;
            Bitmap bmp = new Bitmap(w, h, PixelFormat.Format32bppRgb);
            BitmapData d = bmp.LockBits(new Rectangle(0, 0, w, h), ImageLockMode.WriteOnly, PixelFormat.Format32bppRgb);
            byte* src = (byte*)img.ImgBuffer.ToPointer();
            for (int y = 0; y < h; y++)
                for (int x = 0; x < w; x++)
                {
                    byte* s = src + (y * w + x) * bpp;
                    ((int*)((byte*)d.Scan0 + y * d.Stride))[x] = bpp >= 3 ? s[2] << 16 | s[1] << 8 | s[0] : s[0] * 0x10101;
                }
            bmp.UnlockBits(d);
            Wnd wnd = Window(p);
            lock (wnd)
            {
                if (wnd.m_Image != null)
                    wnd.m_Image.Dispose();
                wnd.m_Image = bmp;
                wnd.m_fZoom = fZoom;
                wnd.m_Offs = offs;
            }
            Redraw(p);
        }

        public static unsafe void Redraw(CIPGraphicsWndIF* p)
        {
            Wnd wnd = Window(p);
            if (wnd.IsHandleCreated)
                wnd.BeginInvoke((Action)wnd.Invalidate);
        }
    }
}
