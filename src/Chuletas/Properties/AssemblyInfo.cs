using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[assembly: AssemblyTitle("Cydaro")]
[assembly: AssemblyDescription("Editor de chuletas")]
[assembly: AssemblyCompany("Cydaro")]
[assembly: AssemblyProduct("Cydaro")]
[assembly: AssemblyCopyright("Cydaro")]
[assembly: ComVisible(false)]
[assembly: AssemblyVersion("6.0.2.0")]
[assembly: AssemblyFileVersion("6.0.2.0")]
[assembly: InternalsVisibleTo("Chuletas.Tests")]
