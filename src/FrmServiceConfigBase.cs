/*
 * Main window for the service settings: it holds the automatic-update URL, polls the Windows
 * service once a second to enable its start/stop buttons, and opens the communication
 * configuration only while the service is not running. When the window is first shown and a URL is
 * set, it asks a web service for the latest version. If that is newer than the running one, it
 * downloads a silent installer to the temp folder, starts it and exits.
 */
using System;
using System.Windows.Forms;
using System.ServiceProcess;
using System.Data;


namespace ZaltaTo
{
    public partial class frmServiceConfigBase : Form
    {
        /// <summary>
        /// Passed as the first argument to GetServiceVersions.
        /// </summary>
        private const int UpdatesServiceAccessCode = 0;

        Jalridor_GlobalCom.ServiceConfig_Base cfg_base;
        DateTime mLastListRefresh = DateTime.Now;

        public frmServiceConfigBase()
        {
            InitializeComponent();

            // Loaded once here; the timer calls RefreshConfig on it every tick to pick up version
            // changes.
            cfg_base = new Jalridor_GlobalCom.ServiceConfig_Base();
           
            ServerVersion sVersion = new ServerVersion();

            this.Text = String.Format("Jalridor Global Services (v{0})", sVersion.ServiceVersion());

            txtJalridorURL.Text = cfg_base.JalridorURL;
           
        }

        /// <summary>
        /// Runs each second (the timer is enabled with a 1000 ms interval). Start is enabled only
        /// when Stopped and Stop only when Running; pending states disable both. Any exception is
        /// ignored, so the buttons keep their last state until a later tick succeeds.
        /// </summary>
        private void tmrComunicaServiceRefresh_Tick(object sender, EventArgs e)
        {
            try
            {
                srvComunica.Refresh();
                cfg_base.RefreshConfig();

                // With no version entry for the service, the group box reports the version as
                // undetermined.
                if (cfg_base.srvVersions.ContainsKey("Jalridor_InspecaoMaq_Srv"))
                {
                    gpbJalridor_InspecaoMaq_Srv.Text = String.Format("Inspeção de máquinas v{0}", cfg_base.srvVersions["Jalridor_InspecaoMaq_Srv"]);
                }
                else
                {
                    gpbJalridor_InspecaoMaq_Srv.Text = "Inspeção de máquinas - Versão não determinada";
                }

                if (srvComunica.Status == ServiceControllerStatus.Running)
                {
                    butStart_Comunica.Enabled = false;
                    butStop_Comunica.Enabled = true;
                }
                else
                {
                    if (srvComunica.Status == ServiceControllerStatus.Stopped)
                    {
                        butStart_Comunica.Enabled = true;
                        butStop_Comunica.Enabled = false;
                    }
                    else
                    {
                        butStart_Comunica.Enabled = false;
                        butStop_Comunica.Enabled = false;
                    }
                }
            }
            catch(Exception)
            {
            }
       }

        private void butFechar_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void butStart_Comunica_Click(object sender, EventArgs e)
        {
            // The timer is paused around the start request and restarted afterwards.
            // ServiceController.Start returns without waiting for the service to run, so the
            // buttons change on a later tick. Failures are written to the event log, not shown.
            tmrComunicaServiceRefresh.Stop();
            srvComunica.Refresh();
            try
            {
                srvComunica.Start();
            }
            catch (Exception myexc)
            {
                Jalridor_GlobalCom.MainMod.WriteEventLog(myexc, "Jalridor_ComunicaSrv", "Service Start", "Start", System.Diagnostics.EventLogEntryType.Error);
            }
            tmrComunicaServiceRefresh.Start();
            
        }
              

        private void butStop_Comunica_Click(object sender, EventArgs e)
        {
            // Same pattern as starting: pause the timer, request the stop, log any failure, resume
            // polling.
            tmrComunicaServiceRefresh.Stop();
            srvComunica.Refresh();
            try
            {
                srvComunica.Stop();
            }
            catch (Exception myexc)
            {
                Jalridor_GlobalCom.MainMod.WriteEventLog(myexc, "Jalridor_ComunicaSrv", "Service Stop", "Stop", System.Diagnostics.EventLogEntryType.Error);
            }
            tmrComunicaServiceRefresh.Start();
              

        }

        private void butConfigura_Comunica_Click(object sender, EventArgs e)
        {
            srvComunica.Refresh();
            try
            {
                // The service must not be running while it is being configured. If its status
                // can't be read, the catch lets the dialog open anyway.
                if (srvComunica.Status == ServiceControllerStatus.Running)
                {
                    MessageBox.Show("Tem que parar o serviço antes de entrar na configuração do mesmo!", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
            }
            catch
            {

            }

            frmConfig_Comunica frmComunicaCfg = new frmConfig_Comunica(this);
            frmComunicaCfg.ShowDialog();
              
        }

        private void butGravar_Click(object sender, EventArgs e)
        {
            // Only the URL is saved here; the service settings are saved from the configuration
            // dialog.
            cfg_base.JalridorURL = txtJalridorURL.Text;
            cfg_base.SaveWcFConfig();
        }

        private void frmServiceConfigBase_Shown(object sender, EventArgs e)
        {
            // Lets the window paint before the blocking network calls below.
            Application.DoEvents();

            if (cfg_base.JalridorURL.Trim().Length == 0)
                return;

            if (!Jalridor_GlobalCom.MainMod.IsConnectionAvailable())
            {
                MessageBox.Show("Não existe ligação à internet.\r\nNão será possível verificar a existência de actualizações!", "Atenção:", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            string setupFileName = "SetupJalridor_GlobalServicesConfig-Silent.exe";

            string path;
            path = System.IO.Path.GetTempPath();

            string setupFilePath = String.Format("{0}{1}", path, setupFileName);

            // A leftover installer that can't be deleted stops the whole application, so a locked
            // file is never overwritten.
            if (System.IO.File.Exists(setupFilePath))
            {
                try
                {
                    System.IO.File.Delete(setupFilePath);
                }
                catch(Exception exc)
                {
                    MessageBox.Show(String.Format("Ocorreu uma falha ao eliminar o ficheiro de atualização anterior!\r\nVerifique se existem processos a utilizar o ficheiro {0}.\r\nExceção:{1}",setupFileName,exc.Message), "Falha na atualização", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    Application.Exit();
                    return;

                }
            }
            
            string parentMinVersion = "";
            string serviceOnlineVersion = "";

            Jalridor_GlobalCom.wsActualizacoes.ActualizacoesSoapClient wsActualizacoes = Jalridor_GlobalCom.MainMod.BuildWsJalridorActualizacoesClient();
            DataTable dtVersion;
            try
            {
                dtVersion = wsActualizacoes.GetServiceVersions(UpdatesServiceAccessCode, "ZaltaTo");
            }
            catch (Exception exc)
            {
                MessageBox.Show(String.Format("Ocorreu uma falha ao verificar a existência de atualizações!\r\nExceção:{0}", exc.Message), "Falha na atualização", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            // With no rows, serviceOnlineVersion stays empty, and any non-empty current version
            // compares greater, so no update follows.
            if (dtVersion.Rows.Count > 0)
            {
                serviceOnlineVersion = dtVersion.Rows[0]["ServiceVersion"].ToString();
                parentMinVersion = dtVersion.Rows[0]["ParentMinVersion"].ToString();
            }
            

            ServerVersion svrVer = new ServerVersion();

            string svrCurVersion = svrVer.ServiceVersion();

            bool updateIt = false;




            // A plain string comparison, not a numeric one: "1.2.0" against "1.3.0" gives a
            // negative result and triggers the update.
            if (svrCurVersion.CompareTo(serviceOnlineVersion) < 0)
                updateIt = true;
           
            if (updateIt)
            {
                // The file name is appended directly, so the configured URL must end with its path
                // separator.
                string dwUrl = String.Format("{0}{1}", cfg_base.JalridorURL, setupFileName);

                try
                {
                    System.Net.WebClient wC = new System.Net.WebClient();
                    wC.DownloadFile(dwUrl, setupFilePath);
                }
                catch (Exception exc)
                {
                    MessageBox.Show(String.Format("Ocorreu uma falha ao descarregar o ficheiro de atualização!\r\nExceção:{1}", setupFileName, exc.Message), "Falha na atualização", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    Application.Exit();
                    return;
                }

                MessageBox.Show("Esta aplicação vai atualizar-se.\r\nApós o processo de atualização, abra-a novamente por favor.", "Processo de atualização:", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                // Starts the downloaded installer, then exits the application so the installer can
                // replace its files.
                System.Diagnostics.Process.Start(setupFilePath);

                Application.DoEvents();

                Application.Exit();
            }

        }

        
    }
}
