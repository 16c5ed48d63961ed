// Stand-in for the native two-level map of the laser power map (045 GALDELIOPowermapNET): for each
// frequency, a sorted map from power control input to power. It keeps the nodes in managed sorted
// dictionaries behind the raw pointers that the managed code holds.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

public unsafe struct CDblMap
{
    internal IntPtr hValues;

    internal SortedDictionary<double, double> Values
    {
        get { return (SortedDictionary<double, double>)GCHandle.FromIntPtr(hValues).Target; }
    }
}

public unsafe struct CTwoDimDblMap
{
    internal IntPtr hRows;

    internal SortedDictionary<double, IntPtr> Rows
    {
        get { return (SortedDictionary<double, IntPtr>)GCHandle.FromIntPtr(hRows).Target; }
    }

    public static CTwoDimDblMap* Create()
    {
        CTwoDimDblMap* p = (CTwoDimDblMap*)Marshal.AllocHGlobal(sizeof(CTwoDimDblMap));
        p->hRows = GCHandle.ToIntPtr(GCHandle.Alloc(new SortedDictionary<double, IntPtr>()));
        return p;
    }

    /// <summary>
    /// All nodes, ordered by frequency, then by power control input: (frequency, input, power).
    /// </summary>
    public static List<double[]> GetNodes(CTwoDimDblMap* p)
    {
        List<double[]> nodes = new List<double[]>();
        foreach (KeyValuePair<double, IntPtr> row in p->Rows)
            foreach (KeyValuePair<double, double> entry in ((CDblMap*)row.Value)->Values)
                nodes.Add(new double[] { row.Key, entry.Key, entry.Value });
        return nodes;
    }
}

unsafe partial class Module1
{
    // Inner map of a frequency, or null.
    public static CDblMap* GetFrequencyMap(CTwoDimDblMap* p, double fFreq)
    {
        IntPtr pRow;
        return p->Rows.TryGetValue(fFreq, out pRow) ? (CDblMap*)pRow : null;
    }

    // Whether the inner map holds the key.
    public static bool DblMapContainsKey(CDblMap* pMap, double fKey)
    {
        return pMap->Values.ContainsKey(fKey);
    }

    // Sets the value of a key in the inner map.
    public static void DblMapSetValue(CDblMap* pMap, double fKey, double fValue)
    {
        pMap->Values[fKey] = fValue;
    }

    // Adds a node; false if the frequency already holds that key.
    public static bool AddPowerNode(CTwoDimDblMap* p, double fFreq, double fKey, double fValue)
    {
        CDblMap* pMap = GetFrequencyMap(p, fFreq);
        if (pMap == null)
        {
            pMap = (CDblMap*)Marshal.AllocHGlobal(sizeof(CDblMap));
            pMap->hValues = GCHandle.ToIntPtr(GCHandle.Alloc(new SortedDictionary<double, double>()));
            p->Rows.Add(fFreq, (IntPtr)pMap);
        }
        if (pMap->Values.ContainsKey(fKey))
            return false;
        pMap->Values.Add(fKey, fValue);
        return true;
    }

    // Removes all nodes.
    public static void RemoveAllPowerNodes(CTwoDimDblMap* p)
    {
        foreach (IntPtr pRow in p->Rows.Values)
        {
            GCHandle.FromIntPtr(((CDblMap*)pRow)->hValues).Free();
            Marshal.FreeHGlobal(pRow);
        }
        p->Rows.Clear();
    }

    // Number of nodes over all frequencies.
    public static int PowerNodeCount(CTwoDimDblMap* p)
    {
        int n = 0;
        foreach (IntPtr pRow in p->Rows.Values)
            n += ((CDblMap*)pRow)->Values.Count;
        return n;
    }

    // Deletes the map.
    public static void DeletePowerMap(CTwoDimDblMap* p, uint nFlags)
    {
        RemoveAllPowerNodes(p);
        GCHandle.FromIntPtr(p->hRows).Free();
        Marshal.FreeHGlobal((IntPtr)p);
    }
}
