using System;
using System.IO;

/// <summary>
/// The line finder's parameter sets, kept like the blob analysis sets (sections of one XML file)
/// in the line finder's parameter file.
/// </summary>
public class CLFParamSetMap : CBlobParamSetMap
{
    public CLFParamSetMap(String strSectionBaseName, String strRoot)
        : base(strSectionBaseName, strRoot)
    {
    }

    public override String MakeParamFileName()
    {
        return Path.Combine(GetParamFilePath(), GetParamFileName());
    }

    public override String GetParamFileName()
    {
        return JallaNex.IPConst.LF_IPARAM_FILENAME;
    }
}
