using System;
using System.Drawing;
using System.IO;
using GALDELIOPureIPIF;
using JallaNex;
using ValmeVan;

public unsafe partial class DortaLia
{
    public DortaLia()
    {
        m_lock = IntPtr.Zero;
        m_strSettingsFile = "";
        m_pNativeGraphics = CIPCommonGraphicsIF.Create();
        m_pDrawGDIBase = new LPKFIPDrawingGDIBase((CIPGraphicsGDIIF*)m_pNativeGraphics);
    }

    private OverlaySettings Overlays { get { return CIPCommonGraphicsIF.Settings(m_pNativeGraphics); } }

    // The ROI is changed through the region of interest of the image chain; here it is only marked as being set.
    public virtual int StartChangeROI() { Overlays.bSettingROI = true; return 0; }
    public virtual int EndChangeROI() { Overlays.bSettingROI = false; return 0; }
    public virtual bool IsSettingROI() { return Overlays.bSettingROI; }

    public virtual bool DrawROI { get { return Overlays.bDrawROI; } set { Overlays.bDrawROI = value; Redraw(); } }
    public virtual bool DrawCrosshair { get { return Overlays.bCrosshair; } set { Overlays.bCrosshair = value; Redraw(); } }

    // A diameter past the last circle adds a circle around the image centre.
    [System.Runtime.CompilerServices.IndexerName("DrawCircleDiam")]
    public virtual double this[int nIndex]
    {
        get { return Overlays.aCircles[nIndex][0]; }
        set
        {
            if (nIndex < Overlays.aCircles.Count)
                Overlays.aCircles[nIndex][0] = value;
            else
                AddDrawCircle(value);
            Redraw();
        }
    }

    public virtual void AddDrawCircle(double fDiam, double fXpos, double fYpos) { Overlays.aCircles.Add(new[] { fDiam, fXpos, fYpos }); Redraw(); }
    public virtual void AddDrawCircle(double fDiam) { AddDrawCircle(fDiam, 0.0, 0.0); }
    public virtual void ClearDrawCircles() { Overlays.aCircles.Clear(); Redraw(); }
    public virtual void AddAddPoint(IPDblPoint pt) { Overlays.aAddPoints.Add(pt); Redraw(); }
    public virtual void ClearAddPoints() { Overlays.aAddPoints.Clear(); Redraw(); }

    public virtual Color ROIColor { get { return Overlays.clrROI; } set { Overlays.clrROI = value; Redraw(); } }
    public virtual Color CircleColor { get { return Overlays.clrCircle; } set { Overlays.clrCircle = value; Redraw(); } }
    public virtual Color DrawColor { set { ROIColor = value; } }

    /// <summary>
    /// The settings file holds one line each: crosshair, ROI frame, ROI colour, circle colour and
    /// the circles (diameter, x and y, separated by semicolons).
    /// </summary>
    public virtual void SaveSettings()
    {
        OverlaySettings s = Overlays;
        File.WriteAllLines(SettingsFile, new[] { s.bCrosshair.ToString(), s.bDrawROI.ToString(), s.clrROI.ToArgb().ToString(), s.clrCircle.ToArgb().ToString(),
            string.Join(";", s.aCircles.ConvertAll(c => string.Join(" ", Array.ConvertAll(c, f => f.ToString(System.Globalization.CultureInfo.InvariantCulture))))) });
    }

    public virtual void LoadSettings()
    {
        if (!File.Exists(SettingsFile))
            return;
        string[] lines = File.ReadAllLines(SettingsFile);
        OverlaySettings s = Overlays;
        s.bCrosshair = bool.Parse(lines[0]);
        s.bDrawROI = bool.Parse(lines[1]);
        s.clrROI = Color.FromArgb(int.Parse(lines[2]));
        s.clrCircle = Color.FromArgb(int.Parse(lines[3]));
        s.aCircles.Clear();
        foreach (string c in lines[4].Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            s.aCircles.Add(Array.ConvertAll(c.Split(' '), f => double.Parse(f, System.Globalization.CultureInfo.InvariantCulture)));
        Redraw();
    }

    // The display window draws the overlays again.
    private void Redraw()
    {
        IIPDrawWindow pWin = DrawWin;
        if (pWin != null)
            pWin.SignalNewResults();
    }
}

public unsafe partial class LPKFIPManualMeasureGDI
{
    public LPKFIPManualMeasureGDI()
    {
        m_lock = IntPtr.Zero;
        m_pNativeMM = CIPManualMeasureIF.Create();
        m_pDrawGDIBase = new LPKFIPDrawingGDIBase(null);
    }

    public virtual IIPManualMeasure.EManualMeasureMode Mode
    {
        get { Lock(); IIPManualMeasure.EManualMeasureMode eMode = m_pNativeMM->eMode; Unlock(); return eMode; }
        set { Lock(); m_pNativeMM->eMode = value; Unlock(); Clear(); }
    }

    public virtual void Clear() { ResetMousePos(); }

    // The measurement draws nothing of its own colour.
    public virtual Color DrawColor { set { } }

    public virtual void GetMousePos(ref double fXMachineUnit, ref double fYMachineUnit, ref double fXPixel, ref double fYPixel)
    {
        Lock();
        fXMachineUnit = m_pNativeMM->ptMachineUnit.fX;
        fYMachineUnit = m_pNativeMM->ptMachineUnit.fY;
        fXPixel = m_pNativeMM->ptPixel.fX;
        fYPixel = m_pNativeMM->ptPixel.fY;
        Unlock();
    }

    public virtual void ResetMousePos()
    {
        Lock();
        m_pNativeMM->ptMachineUnit = new IP_DBLPOINT();
        m_pNativeMM->ptPixel = new IP_DBLPOINT();
        Unlock();
        raise_EvMousePosChanged(0, 0, 0, 0);
    }
}
