/*
 * Names two data-bit widths; their implicit values are 0 for DataBits_7 and 1 for DataBits_8.
 */
namespace GALDELIO.Core.Client.IContracts.Enumerations
{
    public enum DataBits
    {
        DataBits_7,

        DataBits_8
    }

}
