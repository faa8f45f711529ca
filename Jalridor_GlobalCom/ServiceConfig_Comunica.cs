/*
 * Loads and saves the Closum message settings and the registered servers in
 * ServiceConfig_Comunica.xml. Each save or delete reloads the file from disk first, so the other
 * elements in it survive. RefreshConfig, which the constructor runs, fills the properties.
 * SaveWcFConfig writes only the three Closum values. Servers are written by RegServer.SaveConfig,
 * which leaves Servers unchanged until the next RefreshConfig. DeleteServer removes a server from
 * both the file and the list.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Jalridor_GlobalCom
{
    /// <summary>
    /// Configuração do serviço de inspeção de máquinas: o fornecedor de mensagens (Closum) e os servidores registados.
    /// </summary>
    public class ServiceConfig_Comunica
    {
        public string ConfigPath { get; } = Path.Combine(ConfigFile.Dir, "ServiceConfig_Comunica.xml");

        public string Closum_Endpoint { get; set; } = "";
        public string Closum_ApiKey { get; set; } = "";
        public string Closum_Sender { get; set; } = "";
        public List<RegServer> Servers { get; private set; } = new List<RegServer>();

        public ServiceConfig_Comunica()
        {
            RefreshConfig();
        }

        public string GetConfigDir()
        {
            return ConfigFile.Dir;
        }

        public void RefreshConfig()
        {
            XElement root = ConfigFile.Load(ConfigPath);
            Closum_Endpoint = (string)root.Element("Closum_Endpoint") ?? "";
            Closum_ApiKey = (string)root.Element("Closum_ApiKey") ?? "";
            Closum_Sender = (string)root.Element("Closum_Sender") ?? "";
            // Each RegServer gets this same path, so its SaveConfig writes back into this file.
            Servers = root.Elements("Server").Select(e => new RegServer(ConfigPath, e)).ToList();
        }

        public void SaveWcFConfig()
        {
            XElement root = ConfigFile.Load(ConfigPath);
            root.SetElementValue("Closum_Endpoint", Closum_Endpoint);
            root.SetElementValue("Closum_ApiKey", Closum_ApiKey);
            root.SetElementValue("Closum_Sender", Closum_Sender);
            root.Save(ConfigPath);
        }

        public void DeleteServer(int NumRegisto)
        {
            XElement root = ConfigFile.Load(ConfigPath);
            // Removes every Server element with that number. If none matches, the file is saved
            // unchanged.
            root.Elements("Server").Where(e => (int)e.Attribute("NumRegisto") == NumRegisto).Remove();
            root.Save(ConfigPath);
            Servers.RemoveAll(s => s.NumRegisto == NumRegisto);
        }
    }
}
