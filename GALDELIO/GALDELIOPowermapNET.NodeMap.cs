using System;
using System.Collections.Generic;
using Laser;

internal partial class GALDELIOPowermapNET
{
    public unsafe GALDELIOPowermapNET()
    {
        m_lock = IntPtr.Zero;
        m_NodeMap = CTwoDimDblMap.Create();
        m_PMData = new PowermapData();
        m_strPersistFileName = "";
        m_strBeamRoleName = "";
        m_strLaserRoleName = "";
    }

    /// <summary>
    /// The node at an index of the nodes ordered by frequency, then by power control input;
    /// 2003 for an index outside them.
    /// </summary>
    public virtual unsafe int GetNode(int lIndex, ref PowermapNode node)
    {
        Lock();
        List<double[]> nodes = CTwoDimDblMap.GetNodes(m_NodeMap);
        Unlock();
        if (lIndex < 0 || lIndex >= nodes.Count)
            return 2003;
        node.fFreq = nodes[lIndex][0];
        node.fParam2 = nodes[lIndex][1];
        node.fPower = nodes[lIndex][2];
        return 0;
    }

    /// <summary>
    /// Measured powers are rough: at each frequency the power must not fall while the power
    /// control input rises, so a node below its predecessor takes the predecessor's power.
    /// </summary>
    public virtual unsafe void CorrectPMData()
    {
        Lock();
        double fFreq = double.NaN, fLastPower = 0.0;
        foreach (double[] n in CTwoDimDblMap.GetNodes(m_NodeMap))
        {
            if (n[0] != fFreq)
            {
                fFreq = n[0];
                fLastPower = n[2];
            }
            else if (n[2] < fLastPower)
            {
                Module1.DblMapSetValue(Module1.GetFrequencyMap(m_NodeMap, n[0]), n[1], fLastPower);
            }
            else
            {
                fLastPower = n[2];
            }
        }
        Unlock();
    }

    // Rebuilds the power map data from the nodes, one yz-list per frequency.
    private unsafe void FillPMDataFromNodeMap()
    {
        Lock();
        m_PMData.ClearAll();
        PowermapYZList pYZList = null;
        foreach (double[] n in CTwoDimDblMap.GetNodes(m_NodeMap))
        {
            if (pYZList == null || pYZList.m_fFreq != n[0])
            {
                pYZList = new PowermapYZList(n[0]);
                m_PMData.m_list.Add(pYZList);
            }
            pYZList.m_list.Add(new PowermapYZEntry(n[1], n[2]));
        }
        Unlock();
    }

    // Lowest power at a frequency (0 if the map has none there).
    private unsafe double getMinValueZ(double fFreq)
    {
        CDblMap* pMap = Module1.GetFrequencyMap(m_NodeMap, fFreq);
        double fMin = 0.0;
        bool bFirst = true;
        if (pMap != null)
            foreach (double f in pMap->Values.Values)
                if (bFirst || f < fMin) { fMin = f; bFirst = false; }
        return fMin;
    }

    // Highest power at a frequency (0 if the map has none there).
    private unsafe double getMaxValueZ(double fFreq)
    {
        CDblMap* pMap = Module1.GetFrequencyMap(m_NodeMap, fFreq);
        double fMax = 0.0;
        bool bFirst = true;
        if (pMap != null)
            foreach (double f in pMap->Values.Values)
                if (bFirst || f > fMax) { fMax = f; bFirst = false; }
        return fMax;
    }

    /// <summary>
    /// Power at a power control input, linear between the nodes of the frequency and held at the
    /// end nodes outside them; 2003 if the map has no nodes at that frequency.
    /// </summary>
    public unsafe int GetInterpolatedValueZ(double fFreq, double fPCIVal, ref double fPower)
    {
        Lock();
        CDblMap* pMap = Module1.GetFrequencyMap(m_NodeMap, fFreq);
        bool bFound = pMap != null && Interpolate(new List<double>(pMap->Values.Keys), new List<double>(pMap->Values.Values), fPCIVal, ref fPower);
        Unlock();
        return bFound ? 0 : 2003;
    }

    /// <summary>
    /// The inverse: the power control input that gives a power at the frequency.
    /// </summary>
    public unsafe int GetInterpolatedValueY(double fFreq, double fPower, ref double fPCIVal)
    {
        Lock();
        CDblMap* pMap = Module1.GetFrequencyMap(m_NodeMap, fFreq);
        bool bFound = pMap != null && Interpolate(new List<double>(pMap->Values.Values), new List<double>(pMap->Values.Keys), fPower, ref fPCIVal);
        Unlock();
        return bFound ? 0 : 2003;
    }

    // y at x on the line through the points (xs[i], ys[i]), xs rising.
    private static bool Interpolate(List<double> xs, List<double> ys, double x, ref double y)
    {
        if (xs.Count == 0)
            return false;
        int i = 1;
        while (i < xs.Count - 1 && xs[i] < x)
            i++;
        if (xs.Count == 1 || x <= xs[0])
            y = ys[0];
        else if (x >= xs[xs.Count - 1])
            y = ys[xs.Count - 1];
        else
            y = ys[i - 1] + (ys[i] - ys[i - 1]) * (x - xs[i - 1]) / (xs[i] - xs[i - 1]);
        return true;
    }
}
