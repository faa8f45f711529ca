using System;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Drawing;
using System.Net.NetworkInformation;
using System.Windows.Forms;

namespace Jalridor_GlobalCom
{
    /// <summary>
    /// Funções comuns aos serviços e às janelas de configuração.
    /// </summary>
    public static class MainMod
    {
        /// <summary>
        /// Nome do ficheiro que, na pasta de configuração, fecha a janela de configuração aberta.
        /// </summary>
        public const string SCMExitFileName = "Jalridor_SCMExit.flg";

        public static void WriteEventLog(Exception exc, string source, string title, string operation, EventLogEntryType entryType)
        {
            if (!EventLog.SourceExists(source))
                EventLog.CreateEventSource(source, "Application");
            EventLog.WriteEntry(source, String.Format("{0} ({1})\r\n{2}", title, operation, exc), entryType);
        }

        public static bool IsConnectionAvailable()
        {
            return NetworkInterface.GetIsNetworkAvailable();
        }

        /// <summary>
        /// Centra o formulário no formulário pai, ou no ecrã quando não há pai.
        /// </summary>
        public static void centerForm(Form parent, Form form)
        {
            Rectangle area = parent != null ? parent.Bounds : Screen.PrimaryScreen.WorkingArea;
            form.StartPosition = FormStartPosition.Manual;
            form.Location = new Point(area.Left + (area.Width - form.Width) / 2, area.Top + (area.Height - form.Height) / 2);
        }

        /// <summary>
        /// Connection string com autenticação do SQL Server.
        /// </summary>
        public static string ConnStrManual(string server, string database, string login, string password)
        {
            SqlConnectionStringBuilder csb = new SqlConnectionStringBuilder();
            csb.DataSource = server;
            csb.InitialCatalog = database;
            csb.UserID = login;
            csb.Password = password;
            return csb.ConnectionString;
        }

        /// <summary>
        /// O inteiro contido no valor, 0 quando está vazio ou não é um número.
        /// </summary>
        public static int drint(object value)
        {
            int iRet;
            return int.TryParse(Convert.ToString(value), out iRet) ? iRet : 0;
        }

        public static wsActualizacoes.ActualizacoesSoapClient BuildWsJalridorActualizacoesClient()
        {
            return new wsActualizacoes.ActualizacoesSoapClient(new ServiceConfig_Base().JalridorURL + "Actualizacoes.asmx");
        }
    }
}
