namespace DeviceError
{
    /// <summary>
    /// An error code together with the name of the component that defines it.
    /// </summary>
    public class CErrCode
    {
        public CErrCode(int code, string source)
        {
            Code = code;
            Source = source;
        }

        public int Code { get; }
        public string Source { get; }

        public override string ToString()
        {
            return Source + ":" + Code;
        }
    }
}
