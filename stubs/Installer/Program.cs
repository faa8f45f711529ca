// Stand-in for the silent installer, a host program that these machines lack. It installs nothing:
// it only records that it ran, with its arguments, in <its name>.ran beside itself.
using System;
using System.IO;

static class Program
{
    static void Main(string[] args)
    {
        string exe = System.Reflection.Assembly.GetExecutingAssembly().Location;
        File.AppendAllText(Path.ChangeExtension(exe, ".ran"), String.Format("{0:s} {1}\n", DateTime.Now, String.Join(" ", args)));
    }
}
