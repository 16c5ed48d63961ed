using System.Reflection;
using System.Runtime.InteropServices;

// The main program's assembly attributes. Company and product name the program's data folders
// (ApplicationInfo: <company>\<product x.y>).
[assembly: AssemblyTitle("GALDELIO")]
[assembly: AssemblyCompany("GALDELIO")]
[assembly: AssemblyProduct("GALDELIO")]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]
[assembly: ComVisible(false)]
