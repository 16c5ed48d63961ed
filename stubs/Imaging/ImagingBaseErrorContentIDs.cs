// Stand-in for the error-content ids of the imaging plug-ins' base assembly. 035
// Connection_SMCU4_ProtoWeld names the type in an alias and reads no value of it.
namespace GALDELIOImagingBase.Imaging.CPro2Step
{
    public enum ErrorContentIDs
    {
    }
}
