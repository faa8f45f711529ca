using System;
using System.IO;
using System.Xml.Linq;

namespace Jalridor_GlobalCom
{
    /// <summary>
    /// Os ficheiros XML de configuração, guardados na pasta do programa, ao lado dos serviços que os partilham.
    /// </summary>
    internal static class ConfigFile
    {
        internal static string Dir
        {
            get { return AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar); }
        }

        internal static XElement Load(string path)
        {
            return File.Exists(path) ? XElement.Load(path) : new XElement("Configuracao");
        }
    }
}
