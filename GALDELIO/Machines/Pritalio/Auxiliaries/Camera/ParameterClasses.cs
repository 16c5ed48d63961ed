/*
 * Result holders that each carry a status plus one kind of payload. ReturnIntResult stores an int
 * status, and its subclasses each add one field: a number, a text, two ints or a list of doubles.
 * Every payload starts at zero or empty. GetParameterSetsResult stands apart: it uses the Result
 * enumeration as its status and holds a key list with a separate key count.
 */
using System.Collections.Generic;
using Result = GALDELIO.Core.Client.IContracts.Enumerations.Result;

namespace GALDELIO.Machines.Pritalio.Auxiliaries.Camera
{
    class ReturnIntResult
    {
        private int m_ReturnValue;

        public int ReturnValue
        {
            get { return m_ReturnValue; }
            set { m_ReturnValue = value; }
        }

        public ReturnIntResult()
        {
            // Starts at -1, so an instance whose ReturnValue is never assigned reports -1 rather
            // than 0.
            m_ReturnValue = -1;
        }
    }

    class GetNumberResult : ReturnIntResult
    {
        private int m_Number;

        public int Number
        {
            get { return m_Number; }
            set { m_Number = value; }
        }

        public GetNumberResult()
        {
            m_Number = 0;
        }
    }

    class GetStringResult : ReturnIntResult
    {
        private string m_Text;

        public string Text
        {
            get { return m_Text; }
            set { m_Text = value; }
        }

        public GetStringResult()
        {
            // Starts empty rather than null, so Text can be read without a null check unless a
            // caller assigns null through the setter.
            m_Text = string.Empty;
        }
    }

    class GetIntIntResult : ReturnIntResult
    {
        private int m_Value1;
        private int m_Value2;

        public int Value1
        {
            get { return m_Value1; }
            set { m_Value1 = value; }
        }

        public int Value2
        {
            get { return m_Value2; }
            set { m_Value2 = value; }
        }

        public GetIntIntResult()
        {
            m_Value1 = 0;
            m_Value2 = 0;
        }
    }

    class GetListDoubleResult : ReturnIntResult
    {
        private List<double> m_Doubles;

        public List<double> Doubles
        {
            get { return m_Doubles; }
            set { m_Doubles = value; }
        }

        public GetListDoubleResult()
        {
            // A fresh empty list per instance, so results never share one list unless a caller
            // assigns the same list to several of them.
            m_Doubles = new List<double>();
        }
    }

    /// <summary>
    /// Not derived from ReturnIntResult: its status is a Result value, starting at UNKNOWN, instead
    /// of an int.
    /// </summary>
    class GetParameterSetsResult
    {
        private Result m_ReturnValue;
        private int m_KeyCount;
        private List<string> m_Keys;

        public Result ReturnValue
        {
            get { return m_ReturnValue; }
            set { m_ReturnValue = value; }
        }

        public int KeyCount
        {
            get { return m_KeyCount; }
            set { m_KeyCount = value; }
        }

        public List<string> Keys
        {
            get { return m_Keys; }
            set { m_Keys = value; }
        }

        public GetParameterSetsResult()
        {
            // KeyCount is set on its own and never computed from Keys, so the two agree only if
            // whoever fills the object sets both.
            m_KeyCount = 0;
            m_Keys = new List<string>();
            m_ReturnValue = Result.UNKNOWN;
        }
    }
}
