/*
 * Drives the main window through its named controls and checks what it does at start, on saving,
 * with the service status and with updates. State passes through files: a status file in the temp
 * folder holds the service status text, ServiceConfig_Base.xml holds the saved settings and
 * service versions, and versions.txt in the ZALTATO_UPDATES_DIR folder lists the online versions.
 * Each test first deletes these files, then builds a window on its own UI thread through UI.Run
 * and asserts on controls read by field name.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ZaltaTo.Tests
{
    public class MainWindowTests : IDisposable
    {
        const string Service = "Jalridor_InspecaoMaq_Srv";
        const string UpdatesUrl = "http://127.0.0.1:18085/";
        const string Installer = "SetupJalridor_GlobalServicesConfig-Silent";
        /// <summary>
        /// The tests write status words such as Running, Stopped or StartPending here and expect
        /// the window's buttons to follow them.
        /// </summary>
        static readonly string StatusFile = Path.Combine(Path.GetTempPath(), Service + ".service");
        static readonly string BaseConfig = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ServiceConfig_Base.xml");

        public MainWindowTests()
        {
            // Clears files left by an earlier or failed test, since xUnit builds a new instance
            // for each test; File.Delete does not throw when a file is absent.
            Dispose();
        }

        public void Dispose()
        {
            File.Delete(BaseConfig);
            File.Delete(StatusFile);
            File.Delete(Path.Combine(Path.GetTempPath(), Installer + ".exe"));
            File.Delete(Path.Combine(Path.GetTempPath(), Installer + ".ran"));
        }

        static frmServiceConfigBase Open()
        {
            var form = new frmServiceConfigBase();
            form.Show();
            // The condition never holds, so this pumps messages for the full 300 ms, giving the
            // form's load work and timers a chance to run before the assertions.
            UI.Wait(() => false, 300);
            return form;
        }

        static void SaveUrl(string onlineVersion)
        {
            // The Other entry carries a far later date, so tests where no update happens also show
            // that only the ZaltaTo line is compared.
            File.WriteAllText(Path.Combine(Environment.GetEnvironmentVariable("ZALTATO_UPDATES_DIR"), "versions.txt"), "Other;20991231;\nZaltaTo;" + onlineVersion + ";\n");
            new Jalridor_GlobalCom.ServiceConfig_Base { JalridorURL = UpdatesUrl }.SaveWcFConfig();
        }

        static int EventCount(string message)
        {
            // Returns 0 when the Application log is absent, so a before-and-after comparison still
            // balances.
            if (!EventLog.Exists("Application"))
                return 0;
            return new EventLog("Application").Entries.Cast<EventLogEntry>().Count(e => e.Source == "Jalridor_ComunicaSrv" && e.Message.Contains(message));
        }

        [Fact]
        public void Start_shows_the_version_in_the_title_and_the_saved_url()
        {
            SaveUrl("20250916");
            UI.Run(() =>
            {
                var form = Open();
                Assert.Equal("Jalridor Global Services (v20250916)", form.Text);
                Assert.Equal(UpdatesUrl, UI.Get<TextBox>(form, "txtJalridorURL").Text);
            });
        }

        [Fact]
        public void Gravar_keeps_the_url_for_the_next_start()
        {
            SaveUrl("20250916");
            // SaveUrl wrote the base settings, so they are deleted again here and butGravar must
            // write them itself.
            File.Delete(BaseConfig);
            UI.Run(() =>
            {
                var form = Open();
                UI.Type(form, "txtJalridorURL", UpdatesUrl);
                UI.Click(form, "butGravar");
                UI.Click(form, "butFechar");
                // A second window opened on the same thread must read back the URL that the first
                // one saved.
                Assert.Equal(UpdatesUrl, UI.Get<TextBox>(Open(), "txtJalridorURL").Text);
            });
        }

        [Fact]
        public void Service_panel_follows_the_status_and_the_saved_version()
        {
            UI.Run(() =>
            {
                var form = Open();
                var start = UI.Get<Button>(form, "butStart_Comunica");
                var stop = UI.Get<Button>(form, "butStop_Comunica");
                var panel = UI.Get<GroupBox>(form, "gpbJalridor_InspecaoMaq_Srv");
                // No status file exists yet, so Start is expected to be on and Stop off; UI.Wait
                // polls because the form updates on a timer.
                Assert.True(UI.Wait(() => start.Enabled && !stop.Enabled));
                Assert.Equal("Inspeção de máquinas - Versão não determinada", panel.Text);

                File.WriteAllText(StatusFile, "Running");
                File.WriteAllText(BaseConfig, "<Configuracao><Service Name=\"" + Service + "\" Version=\"2.4.1\" /></Configuracao>");
                Assert.True(UI.Wait(() => !start.Enabled && stop.Enabled));
                Assert.Equal("Inspeção de máquinas v2.4.1", panel.Text);

                File.WriteAllText(StatusFile, "StartPending");
                Assert.True(UI.Wait(() => !start.Enabled && !stop.Enabled));
            });
        }

        [Theory]
        [InlineData("butStart_Comunica", "Stopped", "Running", "Service Start")]
        [InlineData("butStop_Comunica", "Running", "Stopped", "Service Stop")]
        public void Arrancar_and_Parar_change_the_status_and_log_a_failure(string button, string from, string to, string logged)
        {
            File.WriteAllText(StatusFile, from);
            UI.Run(() =>
            {
                var form = Open();
                Assert.True(UI.Wait(() => UI.Get<Button>(form, button).Enabled));
                UI.Click(form, button);
                // After the click the status file is expected to hold the opposite status.
                Assert.Equal(to, File.ReadAllText(StatusFile));

                File.WriteAllText(StatusFile, from);
                Assert.True(UI.Wait(() => UI.Get<Button>(form, button).Enabled));
                // The file already holds the target status when the button is clicked, before the
                // form's polling catches up, so the action has nothing to change and exactly one
                // new Application log entry is expected.
                File.WriteAllText(StatusFile, to);
                int before = EventCount(logged);
                UI.Click(form, button);
                Assert.Equal(before + 1, EventCount(logged));
            });
        }

        [Fact]
        public void Configurar_is_refused_while_the_service_runs()
        {
            // Removing the Comunica settings lets the configuration dialog open without records
            // from earlier runs.
            File.Delete(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ServiceConfig_Comunica.xml"));
            File.WriteAllText(StatusFile, "Running");
            UI.Run(() =>
            {
                var form = Open();
                Assert.Equal(new[] { "Tem que parar o serviço antes de entrar na configuração do mesmo!" }, UI.Modal(() => UI.Click(form, "butConfigura_Comunica")));
                File.WriteAllText(StatusFile, "Stopped");
                // There is no wait after writing Stopped, so the status is expected to be read
                // when the button is clicked.
                Assert.Equal(new[] { "Configuração - Inspeção de máquinas" }, UI.Modal(() => UI.Click(form, "butConfigura_Comunica")));
            });
        }

        [Fact]
        public void A_newer_version_is_downloaded_and_started_and_the_program_exits()
        {
            SaveUrl("20991231");
            UI.Run(() =>
            {
                frmServiceConfigBase form = null;
                // form is assigned inside the lambda because Modal returns only the texts of the
                // windows it answered; the one message box is answered with OK.
                var shown = UI.Modal(() => form = Open(), UI.Answer(DialogResult.OK));
                Assert.StartsWith("Esta aplicação vai atualizar-se.", shown.Single());
                // Allows up to 20 s for the installer to be fetched and run, which is marked by
                // the .ran file.
                Assert.True(UI.Wait(() => File.Exists(Path.Combine(Path.GetTempPath(), Installer + ".ran")), 20000));
                Assert.False(form.Visible);
            });
        }

        [Fact]
        public void The_same_or_an_older_version_or_a_failed_check_leaves_the_window_open()
        {
            foreach (string online in new[] { "20250916", "20240101" })
            {
                SaveUrl(online);
                UI.Run(() =>
                {
                    var form = Open();
                    Assert.True(form.Visible);
                    Assert.False(File.Exists(Path.Combine(Path.GetTempPath(), Installer + ".exe")));
                });
            }

            // A port other than UpdatesUrl's, where the update check is expected to fail and
            // report it in a message box.
            new Jalridor_GlobalCom.ServiceConfig_Base { JalridorURL = "http://127.0.0.1:18099/" }.SaveWcFConfig();
            UI.Run(() =>
            {
                frmServiceConfigBase form = null;
                Assert.StartsWith("Ocorreu uma falha ao verificar a existência de atualizações!", UI.Modal(() => form = Open()).Single());
                Assert.True(form.Visible);
            });
        }

        [Fact]
        public void Fechar_closes_the_program()
        {
            UI.Run(() =>
            {
                var form = Open();
                UI.Click(form, "butFechar");
                Assert.True(form.IsDisposed);
            });
        }
    }
}
