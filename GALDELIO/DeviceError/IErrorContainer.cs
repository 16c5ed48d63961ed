namespace DeviceError
{
    /// <summary>
    /// A list of errors handed back by the devices and plug-ins.
    /// </summary>
    public interface IErrorContainer
    {
        void AddErr(IErrorContainer O);
        void AddErr(IError Err);
        void ClearAll();
        IError[] Errors { get; }
        IError this[int index] { get; }
        uint Count { get; }
        bool IsError();
        bool IsEmpty();
        bool Dummy { get; }
    }
}
