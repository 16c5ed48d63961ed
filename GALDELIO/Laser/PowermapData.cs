/*
 * Holds a laser power map as frequency-keyed lists of control-input/power pairs with an info
 * string, plus x/y point lists and an init parameter set for a laser plugin. PowermapData owns
 * PowermapYZList objects, each pairing one frequency with its entries. ClearAll empties the map,
 * Copy rebuilds it from another map, and GetNumEntries counts the pairs across all frequencies.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Infrastructure;

namespace Laser
{
  public class PowermapPoint
  {
    public double fX;

    public double fY;

    public PowermapPoint(double x, double y) 
    {
      fX = x;
      fY = y;
    }

    public PowermapPoint()
    {
      fX = 0.0;
      fY = 0.0;
    }
  }

  [DefaultMember("Item")]
  public class PowermapPoints : List<PowermapPoint>
  {
    public PowermapPoints(IList<PowermapPoint> pList)
      : base(pList)
    {
    }

    /// <summary>
    /// A capacity above int.MaxValue wraps to a negative int in the cast, which List rejects with
    /// ArgumentOutOfRangeException.
    /// </summary>
    public PowermapPoints(uint nCapacity)
      : base((int)nCapacity)
    {
    }

    public PowermapPoints()
    {
    }
  }

  public class PowermapYZEntry
  {
    public double m_fPowCtrlInput;

    public double m_fPower;

    public PowermapYZEntry(double pci, double power)
    {
      m_fPowCtrlInput = pci;
      m_fPower = power;
    }

    public PowermapYZEntry()
    {
      m_fPowCtrlInput = -1.0;
      m_fPower = -1.0;
    }
  }

  public class PowermapYZList
  {
    public double m_fFreq;

    public List<PowermapYZEntry> m_list;

    public PowermapYZList(double fFreq, IList<PowermapYZEntry> pList)
    {
      m_fFreq = fFreq;
      m_list = new List<PowermapYZEntry>(pList);
    }

    public PowermapYZList(double fFreq, uint nCapacity)
    {
      m_fFreq = fFreq;
      m_list = new List<PowermapYZEntry>((int)nCapacity);
    }

    public PowermapYZList(double fFreq)
    {
      m_fFreq = fFreq;
      m_list = new List<PowermapYZEntry>();
    }

    public PowermapYZList()
    {
      m_fFreq = -1.0;
      m_list = new List<PowermapYZEntry>();
    }
  }

  public class PowermapData
  {
    public string m_strInfo;

    public List<PowermapYZList> m_list;

    public PowermapData()
    {
      m_strInfo = "";
      m_list = new List<PowermapYZList>();
    }

    /// <summary>
    /// Each inner entry list is cleared before the outer list, so a caller still holding one of
    /// these PowermapYZList objects sees it emptied too; null slots are skipped.
    /// </summary>
    public void ClearAll()
    {
      int index = 0;
      PowermapYZList powermapYZList = null;
      int count = m_list.Count;
      index = 0;
      while (index < count)
      {
        powermapYZList = m_list[index];
        if (powermapYZList != null)
        {
          powermapYZList.m_list.Clear();
        }
        index++;
      }
      m_list.Clear();
    }

    public void Copy(PowermapData pData)
    {
      var index = 0;
      PowermapYZList powermapYZList = null;
      int count2;
      // The old lists are cleared, not shared with pData, because Copy always builds new
      // PowermapYZList objects.
      ClearAll();
      count2 = pData.m_list.Count;
      index = 0;
      while (index < count2)
      {
        // The frequency and the entry references of pData are copied into a new list.
        powermapYZList = new PowermapYZList(pData.m_list[index].m_fFreq, pData.m_list[index].m_list);
        m_list.Add(powermapYZList);
        index++;
      }
      // Null or empty source info both become "", so m_strInfo is never null after Copy.
      if (!String.IsNullOrEmpty(pData.m_strInfo))
      {
        m_strInfo = string.Copy(pData.m_strInfo);
      }
      else
      {
        m_strInfo = "";
      }
    }

    /// <summary>
    /// Sums the entry counts of every frequency list, e.g. lists of 3 and 5 entries give 8.
    /// </summary>
    public int GetNumEntries()
    {
      int entryCount = 0;
      int index1 = 0;
      while (index1 < m_list.Count)
      {
        entryCount += m_list[index1].m_list.Count;
        index1++;
      }
      return entryCount;
    }
  }

  public class GALDELIOLaserPluginInitParam : GALDELIOPluginInitParamBase
  {
    public PluginDescription m_pLaserPluginDescr;

    public PluginDescription m_pPowerSensorPluginDescr;

    public int m_nBeamNumber;

    public string m_strSplitterName;

    /// <summary>
    /// Both plugin descriptions start non-null, while m_nBeamNumber starts at 0 and
    /// m_strSplitterName at null.
    /// </summary>
    public GALDELIOLaserPluginInitParam()
    {
      this.m_pLaserPluginDescr = new PluginDescription();
      this.m_pPowerSensorPluginDescr = new PluginDescription();
    }
  }
}
