/*
 * Reads a plugin's initialization parameters from XML, picking the element by a name built from
 * the abstract Role and the InstanceIndex property. A subclass supplies Role, and a caller sets
 * InstanceIndex before calling Read. A negative index reads the element named Role itself. Any
 * other index reads Role_index, and index 0 alone falls back to the plain Role element when that
 * read fails.
 */
using System;

using Infrastructure;

using ValmeVan;
using JallaNex;

public abstract class IPGraphicsInitXml : PluginConfigurationXML<IPComp>, IImagingInitDataReader
{
    /// <summary>
    /// Starts at -1, which selects the unnumbered element.
    /// </summary>
    private int m_nInstanceIndex;

    public abstract String Role { get; }

    public IPGraphicsInitXml()
    {
        m_nInstanceIndex = -1;
    }

    /******************************************************************************\
     * IImagingInitDataReader implementation
    \******************************************************************************/

    public virtual object Read()
    {
        object ret = null;
        int nInstIdx = InstanceIndex;
        String strElName = null;

        if (nInstIdx < 0)
        {
            strElName = String.Copy(Role);
        }
        else
        {
            // For example, Role "Cam" with index 2 reads the element "Cam_2".
            strElName = String.Format("{0}_{1}", Role, nInstIdx);
        }

        ret = null;

        try
        {
            ret = GetElement<GALDELIOImagingPluginInitParamBase>(strElName);
        }
        catch (Exception ex)
        {
            // With the fallback, a file holding one unnumbered element still serves instance 0. If
            // that second read also fails, its exception propagates unwrapped.
            if (nInstIdx == 0)
            {
                ret = GetElement<GALDELIOImagingPluginInitParamBase>(Role);
            }
            else
            {
                throw new Exception("IPGraphicsInitXml: Could not read Xml element!", ex);
            }
        }


        return ret;
    }

    public virtual int InstanceIndex
    {
        get { return m_nInstanceIndex; }
        set { m_nInstanceIndex = value; }
    }
}
