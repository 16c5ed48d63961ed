/*
 * Draws a scaled page preview: a white page with a drop shadow, centred in the control, with a
 * dashed rectangle marking the margins. Page size and margins live in two fields set through
 * write-only properties, and each setter repaints only while the control is visible.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace GALDELIO.Core.UI.Print
{
  internal class PagePreviewControl : Control
  {
    private Rectangle myPageBounds;
    private Margins myMargins;

    public Rectangle PageBounds
    {
      set
      {
        myPageBounds = value;
        if (Visible)
        {
          Invalidate();
        }
      }
    }

    public Margins PageMargins
    {
      set
      {
        myMargins = value;
        if (Visible)
        {
          Invalidate();
        }
      }
    }

    public int PageMarginsTop
    {
      set
      {
        myMargins.Top = value;
        if (Visible)
        {
          Invalidate();
        }
      }
    }

    public int PageMarginsBottom
    {
      set
      {
        myMargins.Bottom = value;
        if (Visible)
        {
          Invalidate();
        }
      }
    }

    public int PageMarginsLeft
    {
      set
      {
        myMargins.Left = value;
        if (Visible)
        {
          Invalidate();
        }
      }
    }

    public int PageMarginsRight
    {
      set
      {
        myMargins.Right = value;
        if (Visible)
        {
          Invalidate();
        }
      }
    }

    /// <summary>
    /// The page and margins start with these values until a caller sets them.
    /// </summary>
    public PagePreviewControl()
    {
      myMargins = new Margins(100, 100, 100, 100);
      myPageBounds = new Rectangle(0, 0, 827, 1169);

      // Together these flags route all drawing through OnPaint and double-buffer it.
      SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
    }

    protected override void OnPaint(PaintEventArgs e)
    {
      base.OnPaint(e);

      // Fits the longer page side into the shorter client side, less 20 pixels of room for the
      // 10-pixel shadow offset. For example, a 400×300 client and an 827×1169 page give 280/1169 ≈
      // 0.2395, so the page is about 198×280, drawn at (101, 10).
      double scalingFactor = (Math.Min(ClientRectangle.Width, ClientRectangle.Height) - 20) / (double)Math.Max(myPageBounds.Width, myPageBounds.Height);

      int width = (int)Math.Floor(myPageBounds.Width * scalingFactor);
      int height = (int)Math.Floor(myPageBounds.Height * scalingFactor);

      int pageX = (ClientRectangle.Width - width) / 2;
      int pageY = (ClientRectangle.Height - height) / 2;

      e.Graphics.FillRectangle(SystemBrushes.ButtonShadow, pageX + 10, pageY + 10, width, height);
      e.Graphics.FillRectangle(Brushes.White, pageX, pageY, width, height);
      e.Graphics.DrawRectangle(Pens.Black, pageX, pageY, width, height);

      int marginsX = (int)Math.Floor(myMargins.Left * scalingFactor);
      int marginsW = (int)Math.Floor(myMargins.Right * scalingFactor);
      int marginsY = (int)Math.Floor(myMargins.Top * scalingFactor);
      int marginsH = (int)Math.Floor(myMargins.Bottom * scalingFactor);

      using (Pen marginsPen = new Pen(Color.DarkGray))
      {
        marginsPen.DashStyle = DashStyle.Dash;
        e.Graphics.DrawRectangle(marginsPen, pageX + marginsX, pageY + marginsY, width - marginsX - marginsW, height - marginsY - marginsH);
      }
    }
  }
}
