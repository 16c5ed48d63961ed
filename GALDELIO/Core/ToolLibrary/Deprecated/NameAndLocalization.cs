namespace GALDELIO.Core.ToolLibrary.Deprecated
{
    /// <summary>
    /// Texts of the deprecated tool task: switch states, move types and argument errors.
    /// </summary>
    internal class NameAndLocalization
    {
        private static readonly NameAndLocalization myInstance = new NameAndLocalization();

        public static NameAndLocalization Instance { get { return myInstance; } }

        public string On { get { return "On"; } }

        public string Off { get { return "Off"; } }

        public string EmcoMove { get { return "EmcoMove"; } }

        public string AbsoluteMove { get { return "AbsoluteMove"; } }

        public string Argument_Null_Message { get { return "Argument_Null_Message"; } }

        public string Object_Null_Message { get { return "Object_Null_Message"; } }
    }
}
