/*
 * Reads the update URL and the versions of each service from ServiceConfig_Base.xml in the program
 * folder, and writes back only the URL. A missing file reads as empty values.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Jalridor_GlobalCom
{
    /// <summary>
    /// Configuração comum: o URL das atualizações e as versões que os serviços registam (elementos Service, com Name e Version).
    /// </summary>
    public class ServiceConfig_Base
    {
        private readonly string mConfigPath = Path.Combine(ConfigFile.Dir, "ServiceConfig_Base.xml");

        public string JalridorURL { get; set; } = "";
        public Dictionary<string, string> srvVersions { get; private set; } = new Dictionary<string, string>();

        public ServiceConfig_Base()
        {
            RefreshConfig();
        }

        public void RefreshConfig()
        {
            XElement root = ConfigFile.Load(mConfigPath);
            JalridorURL = (string)root.Element("JalridorURL") ?? "";
            // Each Service element becomes one entry keyed by its Name attribute. Two elements
            // with the same Name make ToDictionary throw, and so does a missing Name, because it
            // gives a null key.
            srvVersions = root.Elements("Service").ToDictionary(s => (string)s.Attribute("Name"), s => (string)s.Attribute("Version"));
        }

        public void SaveWcFConfig()
        {
            XElement root = ConfigFile.Load(mConfigPath);
            // Only JalridorURL is replaced, and the Service elements already in the file stay as
            // they are.
            root.SetElementValue("JalridorURL", JalridorURL);
            root.Save(mConfigPath);
        }
    }
}
