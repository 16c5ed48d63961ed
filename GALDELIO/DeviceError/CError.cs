using System;

namespace DeviceError
{
    /// <summary>
    /// One error entry; an entry below EL_ERROR is information only (IsErr false).
    /// </summary>
    public class CError : IError
    {
        public CError(string descr, IError.ELevel level, CErrCode code, DateTime time, int line, string file)
        {
            Descr = descr;
            Level = level;
            Code = code ?? new CErrCode(0, "");
            Time = time;
            Line = line;
            File = file;
        }

        public CError(string descr, IError.ELevel level, CErrCode code, DateTime time)
            : this(descr, level, code, time, -1, "")
        {
        }

        public CError(string descr, IError.ELevel level, int code, string source, DateTime time, int line, string file)
            : this(descr, level, new CErrCode(code, source), time, line, file)
        {
        }

        public CError(string descr, IError.ELevel level, int code, string source, DateTime time)
            : this(descr, level, new CErrCode(code, source), time, -1, "")
        {
        }

        public CError(Exception e)
            : this(e.Message, IError.ELevel.EL_FATAL, new CErrCode(0, e.Source), DateTime.Now, -1, "")
        {
        }

        public string Descr { get; }
        public IError.ELevel Level { get; }
        public CErrCode Code { get; }
        public DateTime Time { get; }
        public int Line { get; }
        public string File { get; }

        public bool IsErr()
        {
            return Level >= IError.ELevel.EL_ERROR;
        }

        public override string ToString()
        {
            return Descr;
        }
    }
}
