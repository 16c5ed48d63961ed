/*
 * Loads an image operator's initialization parameters from XML, with the element name taken from
 * the abstract Role and an optional instance index. A subclass defines Role, and a caller sets
 * InstanceIndex before Read. An index below zero reads Role. Otherwise Role_index is read, and
 * only for index 0 does a failed read retry with Role alone.
 */
using System;

using Infrastructure;

using ValmeVan;
using JallaNex;

public abstract class ImgOpInitXml : PluginConfigurationXML<IPComp>, IImagingInitDataReader
{
    /// <summary>
    /// Defaults to -1, meaning no numbered instance.
    /// </summary>
    private int m_nInstanceIndex;

    public abstract String Role { get; }

    public ImgOpInitXml()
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
            // Index 0 with Role "Op" gives "Op_0", and it falls back to "Op" if that element is
            // missing.
            strElName = String.Format("{0}_{1}", Role, nInstIdx);
        }

        ret = null;

        try
        {
            ret = GetElement<GALDELIOImagingPluginInitParamBase>(strElName);
        }
        catch (Exception ex)
        {
            // Any index other than 0 rethrows, keeping the original exception as the inner cause.
            if (nInstIdx == 0)
            {
                ret = GetElement<GALDELIOImagingPluginInitParamBase>(Role);
            }
            else
            {
                throw new Exception("ImgOpInitXml: Could not read Xml element!", ex);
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
