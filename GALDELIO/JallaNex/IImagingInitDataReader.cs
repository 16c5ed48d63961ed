namespace JallaNex
{
    /// <summary>
    /// Reads the init data of one imaging plug-in instance.
    /// </summary>
    public interface IImagingInitDataReader
    {
        int InstanceIndex { get; set; }
        object Read();
    }
}
