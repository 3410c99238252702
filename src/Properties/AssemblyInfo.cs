using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[assembly: AssemblyTitle("NameThisTool")]
[assembly: AssemblyDescription("Reads and sets a flue-gas analyser's settings over USB")]
[assembly: AssemblyProduct("NameThisTool")]
[assembly: AssemblyCopyright("Copyright © 2026")]
[assembly: ComVisible(false)]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]
[assembly: InternalsVisibleTo("NameThisTool.Tests")]
