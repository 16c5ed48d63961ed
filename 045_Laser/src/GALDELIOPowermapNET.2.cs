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
                Module1.rp(Module1.ry(m_NodeMap, n[0]), n[1], fLastPower);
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
        CDblMap* pMap = Module1.ry(m_NodeMap, fFreq);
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
        CDblMap* pMap = Module1.ry(m_NodeMap, fFreq);
        double fMax = 0.0;
        bool bFirst = true;
        if (pMap != null)
            foreach (double f in pMap->Values.Values)
                if (bFirst || f > fMax) { fMax = f; bFirst = false; }
        return fMax;
    }
}
