using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace BrareBex
{
   
    public delegate void Error (IErrorContainer error);
    // called by a plugin when an error has occured

    public delegate void StateChangedDelegate([MarshalAs(UnmanagedType.U1)] bool NewState);
    // called by a plugin when its state changes
        
    public delegate object GetInterfaceDelegate (string Role, Type Interface); 
    // called by a plugin when it needs access to another one

    public delegate void ValueChangedDelegate<ValueType>(ValueType NewValue);
    // called by a plugin when one of its properties changes

    public delegate String[] SectionNamesRequestDelegate(Int32 nMaxChars, String strFileName, ref UInt32 nFound);

    public delegate void SimpleEventDelegate();

  
}
