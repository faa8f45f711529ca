using System.Linq;
using System.Xml.Linq;

namespace Jalridor_GlobalCom
{
    /// <summary>
    /// Um servidor registado: servidor, base de dados e credenciais, guardado como elemento Server da configuração.
    /// </summary>
    public class RegServer
    {
        private readonly string mConfigPath;

        /// <summary>
        /// 0 num registo novo, até SaveConfig lhe dar o número livre seguinte.
        /// </summary>
        public int NumRegisto { get; private set; }
        public string Server { get; set; } = "";
        public string DB { get; set; } = "";
        public string Login { get; set; } = "";
        public string Password { get; set; } = "";
        public string DBDescription { get; set; } = "";

        public RegServer(string configPath)
        {
            mConfigPath = configPath;
        }

        internal RegServer(string configPath, XElement e) : this(configPath)
        {
            NumRegisto = (int)e.Attribute("NumRegisto");
            Server = (string)e.Attribute("Server") ?? "";
            DB = (string)e.Attribute("DB") ?? "";
            Login = (string)e.Attribute("Login") ?? "";
            Password = (string)e.Attribute("Password") ?? "";
        }

        /// <summary>
        /// Servidor e base de dados, sem espaços e em minúsculas, para encontrar registos repetidos.
        /// </summary>
        public string Key
        {
            get { return Server.Trim().ToLower() + DB.Trim().ToLower(); }
        }

        public void SaveConfig()
        {
            XElement root = ConfigFile.Load(mConfigPath);
            if (NumRegisto == 0)
                NumRegisto = root.Elements("Server").Select(e => (int)e.Attribute("NumRegisto")).DefaultIfEmpty().Max() + 1;

            XElement srv = root.Elements("Server").FirstOrDefault(e => (int)e.Attribute("NumRegisto") == NumRegisto);
            if (srv == null)
                root.Add(srv = new XElement("Server"));
            srv.SetAttributeValue("NumRegisto", NumRegisto);
            srv.SetAttributeValue("Server", Server);
            srv.SetAttributeValue("DB", DB);
            srv.SetAttributeValue("Login", Login);
            srv.SetAttributeValue("Password", Password);
            root.Save(mConfigPath);
        }
    }
}
