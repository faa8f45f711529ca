using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Jalridor_GlobalCom;
using Xunit;

namespace ZaltaTo.Tests
{
    /// <summary>Needs the SQL Server stand-in on 127.0.0.1,14330, as ./run.sh test starts it.</summary>
    public class ConfigWindowTests : IDisposable
    {
        const string Server = "127.0.0.1,14330";
        const string Password = "Senha#2026";
        /// <summary>
        /// Expected list rows, in the form Rows builds: the first three cells of a row joined by
        /// "|".
        /// </summary>
        const string Metal = "127.0.0.1,14330|2024|2024 - Metalúrgica Silva, Lda (2024)";
        const string Texteis = "127.0.0.1,14330|2023|2023 - Têxteis do Norte, S.A. (2023)";
        static readonly string ExitFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, MainMod.SCMExitFileName);

        public ConfigWindowTests()
        {
            // The constructor calls Dispose so each test starts without a leftover configuration
            // file or exit file. File.Delete does nothing when a file is absent.
            Dispose();
        }

        public void Dispose()
        {
            File.Delete(new ServiceConfig_Comunica().ConfigPath);
            File.Delete(ExitFile);
        }

        static void Register(string db, string password = Password)
        {
            // Saves straight to the file with NumRegisto 0, so SaveConfig assigns the next free
            // number. The tests expect the rows in the order of these calls.
            new RegServer(new ServiceConfig_Comunica().ConfigPath) { Server = Server, DB = db, Login = "sa", Password = password }.SaveConfig();
        }

        static frmConfig_Comunica Open()
        {
            var form = new frmConfig_Comunica(null);
            form.Show();
            // The condition never holds, so Wait runs its whole timeout and the form has time to
            // finish loading.
            UI.Wait(() => false, 200);
            return form;
        }

        /// <summary>Each row's cells but the hidden NumRegisto, and a star on the selected one.</summary>
        static string[] Rows(Form form)
        {
            return UI.Get<eListView>(form, "lvwServers").Items.Cast<ListViewItem>()
                .Select(i => String.Join("|", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Take(3).Select(s => s.Text)) + (i.Selected ? "*" : ""))
                .ToArray();
        }

        static string[] SavedDBs()
        {
            return new ServiceConfig_Comunica().Servers.Select(s => s.DB).ToArray();
        }

        [Fact]
        public void Closum_fields_are_shown_and_saved_and_Fechar_closes()
        {
            UI.Run(() =>
            {
                var form = Open();
                UI.Type(form, "txtEndpoint", "https://api.closum.com/v2");
                UI.Type(form, "txtApiKey", "11111111-2222-3333-4444-555555555555");
                UI.Type(form, "txtSender", "JALRIDOR");
                UI.Click(form, "butGravar");
                UI.Click(form, "butFechar");
                // Fechar must dispose the form, not just hide it.
                Assert.True(form.IsDisposed);

                // Reopening reads the file again, which shows that Gravar saved the three fields.
                form = Open();
                Assert.Equal("https://api.closum.com/v2", UI.Get<TextBox>(form, "txtEndpoint").Text);
                Assert.Equal("11111111-2222-3333-4444-555555555555", UI.Get<TextBox>(form, "txtApiKey").Text);
                Assert.Equal("JALRIDOR", UI.Get<TextBox>(form, "txtSender").Text);
            });
        }

        [Fact]
        public void The_list_describes_each_server_or_its_failure()
        {
            Register("EuroGestMetal2024");
            Register("EuroGestTexteis2023", "errada");
            UI.Run(() =>
            {
                string[] rows = Rows(Open());
                Assert.Equal(2, rows.Length);
                // The first row must be selected when the form opens.
                Assert.Equal(Metal + "*", rows[0]);
                Assert.StartsWith("127.0.0.1,14330|2023|Ocorreu uma falha ao ligar ao servidor: Login failed for user 'sa'.", rows[1]);
            });
        }

        [Fact]
        public void Adicionar_lists_the_databases_refuses_bad_choices_and_saves()
        {
            Register("EuroGestMetal2024");
            UI.Run(() =>
            {
                var form = Open();
                string[] offered = null;
                string failure = null;
                var refusals = new System.Collections.Generic.List<string>();
                var shown = UI.Modal(() => UI.Click(form, "butAdicionar"), dialog =>
                {
                    UI.Type(dialog, "txtServer", Server);
                    UI.Type(dialog, "txtLogin", "sa");
                    UI.Type(dialog, "txtPassword", "errada");
                    // A wrong password must show exactly one message, the login failure.
                    failure = UI.Modal(() => UI.Click(dialog, "butLigar")).Single();
                    var databases = UI.Get<eCombo>(dialog, "eselDB");
                    UI.Type(dialog, "txtPassword", Password);
                    UI.Click(dialog, "butLigar");
                    offered = databases.Items.Cast<object>().Select(o => o.ToString()).ToArray();
                    // Three refused choices, in order: no database, a database the server offers
                    // as unavailable, and one already registered. Each must show one message and
                    // leave the dialog open.
                    foreach (string db in new[] { "", "EuroGestArquivo2019", "EuroGestMetal2024" })
                    {
                        databases.Chave = db;
                        refusals.AddRange(UI.Modal(() => UI.Click(dialog, "butGravar")));
                    }
                    // A valid choice saves, closes the dialog, and becomes the selected last row.
                    databases.Chave = "EuroGestTexteis2023";
                    UI.Click(dialog, "butGravar");
                });
                Assert.Equal(new[] { "Registo de Servidor" }, shown);
                Assert.StartsWith("Ocorreu uma falha ao ligar ao servidor: Login failed for user 'sa'.", failure);
                // An empty first item, then one item for each database the server offers, shown by
                // its description.
                Assert.Equal(new[] { "", "2019 db_offline", "2024 - Metalúrgica Silva, Lda (2024)", "2023 - Têxteis do Norte, S.A. (2023)" }, offered);
                Assert.Equal(new[] { "Tem que seleccionar a base de dados!", "A base de dados seleccionada não se encontra disponível!", "Esta combinação de Servidor e Base de Dados já se encontra reguistada" }, refusals);
                Assert.Equal(new[] { Metal, Texteis + "*" }, Rows(form));
                Assert.Equal(new[] { "EuroGestMetal2024", "EuroGestTexteis2023" }, SavedDBs());
            });
        }

        [Fact]
        public void Alterar_changes_the_selected_record_and_Cancelar_closes()
        {
            Register("EuroGestMetal2024");
            UI.Run(() =>
            {
                var form = Open();
                var list = UI.Get<eListView>(form, "lvwServers");
                // With nothing selected, Alterar must only warn.
                list.SelectedItems.Clear();
                Assert.Equal(new[] { "Seleccione o item a alterar!" }, UI.Modal(() => UI.Click(form, "butAlterar")));

                list.Items[0].Selected = true;
                string loaded = null;
                UI.Modal(() => UI.Click(form, "butAlterar"), dialog =>
                {
                    var databases = UI.Get<eCombo>(dialog, "eselDB");
                    // The dialog must open on the server and database of the selected record.
                    loaded = UI.Get<TextBox>(dialog, "txtServer").Text + "|" + databases.Chave;
                    databases.Chave = "EuroGestTexteis2023";
                    UI.Click(dialog, "butGravar");
                    // Cancelar after Gravar must not undo the saved change.
                    UI.Click(dialog, "butCancelar");
                });
                Assert.Equal(Server + "|EuroGestMetal2024", loaded);
                Assert.Equal(new[] { Texteis + "*" }, Rows(form));
                // A single saved record shows that Alterar rewrote the existing record rather than
                // adding a new one.
                Assert.Equal(new[] { "EuroGestTexteis2023" }, SavedDBs());
            });
        }

        [Fact]
        public void Eliminar_removes_the_selected_record_after_confirmation()
        {
            Register("EuroGestMetal2024");
            Register("EuroGestTexteis2023");
            UI.Run(() =>
            {
                var form = Open();
                var list = UI.Get<eListView>(form, "lvwServers");
                list.SelectedItems.Clear();
                Assert.Equal(new[] { "Seleccione o item a eliminar!" }, UI.Modal(() => UI.Click(form, "butEliminar")));

                list.Items[0].Selected = true;
                // UI.Answer answers Yes to the confirmation box.
                Assert.Equal(new[] { "Confirma a eliminação do registo selecionado?" }, UI.Modal(() => UI.Click(form, "butEliminar"), UI.Answer(DialogResult.Yes)));
                Assert.Equal(new[] { Texteis }, Rows(form));
                Assert.Equal(new[] { "EuroGestTexteis2023" }, SavedDBs());
            });
        }

        [Fact]
        public void The_exit_file_closes_the_window_and_a_leftover_one_is_deleted()
        {
            // An exit file left over from before must be deleted when the window opens, without
            // closing it.
            File.WriteAllText(ExitFile, "");
            UI.Run(() =>
            {
                var form = Open();
                Assert.False(File.Exists(ExitFile));
                Assert.True(form.Visible);
                File.WriteAllText(ExitFile, "");
                // A new exit file must close and dispose the window within the 12000 wait, so the
                // window must keep watching for it while open.
                Assert.True(UI.Wait(() => form.IsDisposed, 12000));
            });
        }
    }
}
