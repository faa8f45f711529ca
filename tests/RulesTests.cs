/*
 * Checks the rules of the shared library that the windows depend on. It covers numbering and
 * in-place saving of server records in the Comunica settings file, keeping unrelated settings when
 * fields are saved, drint's number parsing, and eListView and eCombo lookups by key. Each test
 * starts with the Comunica and base settings files deleted.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Jalridor_GlobalCom;
using Xunit;

namespace ZaltaTo.Tests
{
    /// <summary>The rules of Jalridor_GlobalCom that the windows rest on.</summary>
    public class RulesTests : IDisposable
    {
        static readonly string ComunicaConfig = new ServiceConfig_Comunica().ConfigPath;
        static readonly string BaseConfig = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ServiceConfig_Base.xml");

        public RulesTests()
        {
            Dispose();
        }

        public void Dispose()
        {
            File.Delete(ComunicaConfig);
            File.Delete(BaseConfig);
        }

        static RegServer Save(string db)
        {
            // The padding, backslash and capitals let the Key check show trimming and
            // lower-casing.
            var srv = new RegServer(ComunicaConfig) { Server = " Servidor\\SQL ", DB = db, Login = "sa" };
            srv.SaveConfig();
            return srv;
        }

        [Fact]
        public void Records_take_the_next_free_number_and_changes_are_saved_in_place()
        {
            RegServer first = Save("A");
            Save("B");
            Assert.Equal(3, Save("C").NumRegisto);
            new ServiceConfig_Comunica().DeleteServer(2);
            // Freed numbers are not reused: after 1, 2 and 3, with 2 deleted, the next record gets
            // 4.
            Assert.Equal(4, Save("D").NumRegisto);

            first.DB = "A2";
            first.SaveConfig();
            Assert.Equal(new[] { "1:A2", "3:C", "4:D" }, new ServiceConfig_Comunica().Servers.Select(s => s.NumRegisto + ":" + s.DB));
            // Key joins the trimmed, lower-cased server and database: " Servidor\SQL " and "A2"
            // give "servidor\sqla2".
            Assert.Equal("servidor\\sqla2", first.Key);
        }

        [Fact]
        public void Saving_the_fields_keeps_the_rest_of_the_settings()
        {
            Save("A");
            // A fresh object with only Closum_Sender set must not wipe the record saved above or
            // other fields, which read back as "".
            new ServiceConfig_Comunica { Closum_Sender = "JALRIDOR" }.SaveWcFConfig();
            var cfg = new ServiceConfig_Comunica();
            Assert.Equal("JALRIDOR", cfg.Closum_Sender);
            Assert.Equal("", cfg.Closum_ApiKey);
            Assert.Single(cfg.Servers);

            File.WriteAllText(BaseConfig, "<Configuracao><Service Name=\"Jalridor_InspecaoMaq_Srv\" Version=\"3.1\" /></Configuracao>");
            new ServiceConfig_Base { JalridorURL = "http://127.0.0.1:1/" }.SaveWcFConfig();
            var baseCfg = new ServiceConfig_Base();
            Assert.Equal("http://127.0.0.1:1/", baseCfg.JalridorURL);
            Assert.Equal("3.1", baseCfg.srvVersions["Jalridor_InspecaoMaq_Srv"]);
        }

        [Fact]
        public void Drint_reads_a_number_and_gives_zero_otherwise()
        {
            Assert.Equal(12, MainMod.drint("12"));
            Assert.Equal(7, MainMod.drint(7));
            Assert.Equal(0, MainMod.drint(""));
            Assert.Equal(0, MainMod.drint(null));
            Assert.Equal(0, MainMod.drint("abc"));
        }

        [Fact]
        public void EListView_finds_rows_and_columns_by_key_and_keeps_one_row_a_key()
        {
            UI.Run(() =>
            {
                var list = new eListView();
                // Reading Handle creates the native control before any columns are added.
                Assert.NotEqual(IntPtr.Zero, list.Handle);
                list.AppendColumn("Nome", "Nome", 100, HorizontalAlignment.Left, ColumnType.Text, 0, "");
                // The final true is expected to hide the column, which shows as width 0.
                list.AppendColumn("Num", "Num", 100, HorizontalAlignment.Left, ColumnType.Text, 0, "", true);
                list.AddNewItem("5");
                list.AddNewItem("9");
                list.setColumnValue("9", "Nome", "antigo");
                // A key that already exists adds no second row, so the later value replaces
                // "antigo" on the same row.
                list.AddNewItem("9");
                list.setColumnValue("9", "Nome", "novo");
                list.setColumnValue("9", "Num", 9);

                Assert.Equal(2, list.Items.Count);
                Assert.Equal(0, list.Columns["Num"].Width);
                Assert.Equal("novo", list.getColumnValue(1, "Nome"));
                list.setSelectedItem(1);
                Assert.Equal(9, list.getColumnValue("Num"));
                // Without the flag the stored value comes back as the int 9; with true it comes
                // back as the text "9".
                Assert.Equal("9", list.getColumnValue("Num", true));
                // There are only two rows, so index 2 is out of range.
                Assert.ThrowsAny<ArgumentException>(() => list.setSelectedItem(2));
            });
        }

        [Fact]
        public void ECombo_reads_back_its_list_and_selects_by_key()
        {
            UI.Run(() =>
            {
                // Lista holds key:text pairs separated by semicolons; the leading ":" gives an
                // empty first entry.
                var combo = new eCombo { Lista = ":;DB1:Empresa 1 (2024);DB2:Empresa 2;" };
                Assert.Equal(new[] { "", "Empresa 1 (2024)", "Empresa 2" }, combo.Items.Cast<object>().Select(o => o.ToString()));
                Assert.Equal("", combo.Chave);
                combo.Chave = "DB2";
                Assert.Equal("DB2", combo.Chave);
                Assert.Equal("Empresa 2", combo.Text);
                combo.Chave = "DB9";
                // An unknown key leaves nothing selected, so Chave reads "".
                Assert.Equal("", combo.Chave);
            });
        }
    }
}
