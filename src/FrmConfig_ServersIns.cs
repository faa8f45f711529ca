/*
 * Registers a database-server entry or edits an existing one for the shared service configuration.
 * The constructor gets the configuration, the parent form and a record number, and either starts
 * empty (mode "N") or fills the fields from the matching record. Any change to server, login or
 * password clears the database list. The Ligar button rebuilds the list by querying the server.
 * Gravar validates the selection, rejects duplicate server/database pairs, saves the record and
 * asks the parent form to refresh its server list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Data.SqlClient;


namespace ZaltaTo
{
    public partial class frmConfig_ServersIns : Form
    {
        /// <summary>
        /// Mode after trimming and upper-casing; butGravar tests it against "N" to choose between
        /// creating and updating.
        /// </summary>
        string mModo = "";
        int mNumRegisto = 0;

        /// <summary>
        /// Held as object and cast back to ServiceConfig_Comunica in butGravar.
        /// </summary>
        object mConfig = null;
        /// <summary>
        /// Cast to frmConfig_Comunica in butGravar, so the caller must pass that form type or the
        /// cast throws InvalidCastException.
        /// </summary>
        object mParent = null;

       
        public frmConfig_ServersIns(Form fParent, string Modo, Jalridor_GlobalCom.ServiceConfig_Comunica srvConfig, int NumRegisto)
        {
            InitializeComponent();
            mConfig = srvConfig;
            mNumRegisto = NumRegisto;
            mParent = fParent;

            mModo = Modo.Trim().ToUpper();
            // The test uses the raw argument, so only an exact "N" takes this branch; any other
            // value looks for the record whose NumRegisto matches.
            if (Modo.Equals("N"))
                //é novo registo
                clearFields(false);
            else
            {
                foreach (var srv in srvConfig.Servers)
                {
                    if (srv.NumRegisto == mNumRegisto)
                    {
                        // Each of these assignments fires a TextChanged handler that clears the
                        // list, so loadEmpresas must come after all three and Chave after
                        // loadEmpresas, or the selection would be wiped.
                        txtServer.Text = srv.Server;
                        txtLogin.Text = srv.Login;
                        txtPassword.Text = srv.Password;
                        loadEmpresas();
                        eselDB.Chave = srv.DB;
                    }
                }
            }

            Jalridor_GlobalCom.MainMod.centerForm(null, this);
         }

     

        /// <summary>
        /// Passing true also empties the database list; the selected key is cleared in both cases.
        /// </summary>
        private void clearFields(bool clearLista)
        {
            if (clearLista)
                eselDB.Lista = "";
            eselDB.Chave = "";
          
        }

        

        /// <summary>
        /// The database list depends on the connection details, so editing server, login or
        /// password discards it until Ligar is pressed again.
        /// </summary>
        private void txtServer_TextChanged(object sender, EventArgs e)
        {
            clearFields(true);
        }

        private void txtLogin_TextChanged(object sender, EventArgs e)
        {
            clearFields(true);
        }

        private void txtPassword_TextChanged(object sender, EventArgs e)
        {
            clearFields(true);
        }

        private void butLigar_Click(object sender, EventArgs e)
        {
            // Wait cursor covers the synchronous connection and queries.
            this.Cursor = Cursors.WaitCursor;
            loadEmpresas();
            this.Cursor = Cursors.Default;
            eselDB.Focus();
        }

        /// <summary>
        /// Connects to the master database, lists the matching databases and builds a
        /// key:description list for the combo. An empty password is allowed; an empty server or
        /// login returns with the list untouched.
        /// </summary>
        private void loadEmpresas()
        {
            eselDB.onSelClick -= null;

            if (txtServer.Text.Trim().Length == 0)
                return;
            if (txtLogin.Text.Trim().Length == 0)
                return;

            List<listDB> listDBs = new List<listDB>();
            SqlConnection myConn = new SqlConnection(Jalridor_GlobalCom.MainMod.ConnStrManual(txtServer.Text,"master",txtLogin.Text,txtPassword.Text));

            try
            {
                // If opening or the first query fails, the outer catch shows a message and the
                // list is left as it was.
                myConn.Open();

                SqlCommand myCmd = new SqlCommand();

                myCmd.Connection = myConn;
                myCmd.CommandText = "Select name from SysDatabases Where name Like 'EuroGest%' and name not like '%Docs' Order by Name";
                SqlDataReader reader = myCmd.ExecuteReader();

                while (reader.Read())
                {
                    listDB db = new listDB();
                    db.DBName = reader["name"].ToString();
                    listDBs.Add(db);
                }
                reader.Close();

                // Reuses the one connection, switching database for each name. A database that
                // can't be opened or queried is labelled "db_offline", a text butGravar refuses to
                // save. If ParamGeral has no rows, DBDesc stays empty.
                foreach (listDB dbs in listDBs)
                {
                    try
                    {
                        myConn.ChangeDatabase(dbs.DBName);

                        StringBuilder Sql = new StringBuilder();

                        Sql.AppendLine("Select ParamGeral.NomeEmpresa, ParamGeral.Ano ");
                        Sql.AppendLine("from ParamGeral ");

                        myCmd.CommandText = Sql.ToString();
                        SqlDataReader reader_Bas = myCmd.ExecuteReader();

                        if (reader_Bas.Read())
                        {
                            // The last four characters of the name prefix the company name and
                            // year; a name ending in "0012" gives "0012 - <NomeEmpresa> (<Ano>)".
                            // The LIKE pattern keeps names long enough for the Substring.
                            dbs.DBDesc = String.Format("{0} - {1} ({2})",dbs.DBName.Substring(dbs.DBName.Length-4,4),reader_Bas["NomeEmpresa"].ToString(),reader_Bas["Ano"].ToString());
                        }
                        reader_Bas.Close();

                    
                    }
                    catch
                    {
                        dbs.DBDesc = String.Format("{0} db_offline", dbs.DBName.Substring(dbs.DBName.Length - 4, 4));
                    }
                }
                myCmd.Dispose();
                myConn.Close();

                StringBuilder strb = new StringBuilder();
                // Prepends an empty key:description pair before the database entries.
                strb.AppendFormat("{0}:{1};", "", "");
                foreach(listDB dbs in listDBs)
                {
                    strb.AppendFormat("{0}:{1};", dbs.DBName, dbs.DBDesc);
                    
                }
                eselDB.Lista = strb.ToString();
            }
            catch (Exception exc)
            {
                MessageBox.Show(String.Format("Ocorreu uma falha ao ligar ao servidor: {0}", exc.Message), "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            finally
            {
                myConn.Dispose();
            }

                        
            // Reached after both success and failure, but not after the early returns for an empty
            // server or login.
            eselDB.onSelClick += new Jalridor_GlobalCom.eCombo.onSelClickEventHandler(EselDB_onSelClick);
              
            
        }

        private void EselDB_onSelClick(object Sender,string Chave)
        {

        }

        private void txtEnter(object sender, EventArgs e)
        {
            // Selects all text on entry; the cast assumes this handler is attached only to
            // TextBoxes.
            TextBox tSender = (TextBox)sender;

            tSender.SelectAll();
        }
               

        private void butCancelar_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void butGravar_Click(object sender, EventArgs e)
        {
            int newNumRegisto = 0;
            string sServer = "";
            string sDB = "";

            string sServer_DB;
            






            sServer = txtServer.Text;


            // The selected key is the database name; an empty key means nothing is selected.
            sDB = eselDB.Chave;
            if(sDB.Trim().Length==0)
            {
                MessageBox.Show("Tem que seleccionar a base de dados!", "Verifique os parâmetros introduzidos:", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                eselDB.Focus();
                return;
            }

            if (eselDB.Text.ToLower().Contains("db_offline"))
            {
                MessageBox.Show("A base de dados seleccionada não se encontra disponível!", "Verifique os parâmetros introduzidos:", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                eselDB.Focus();
                return;
            }


            // Server and database are trimmed, lowercased and joined without a separator, e.g. "
            // Srv1" + "DB" gives "srv1db". This is compared with each record's Key.
            sServer_DB = String.Format("{0}{1}", sServer.Trim().ToLower(), sDB.Trim().ToLower());

            Jalridor_GlobalCom.ServiceConfig_Comunica srvConfig = (Jalridor_GlobalCom.ServiceConfig_Comunica)mConfig;
            
            foreach (var srv in srvConfig.Servers)
            {
                // The record being edited is skipped via its own NumRegisto, so re-saving it
                // without changes passes.
                if (srv.Key.Equals(sServer_DB) &&
                    srv.NumRegisto != mNumRegisto)
                {
                    MessageBox.Show("Esta combinação de Servidor e Base de Dados já se encontra reguistada", "Atenção",MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    eselDB.Focus();
                    return;
                }
            }









            if (mModo.Equals("N"))
            {
                // NumRegisto is read after SaveConfig and passed to the parent so the new record
                // can be located.
                Jalridor_GlobalCom.RegServer srvN = new Jalridor_GlobalCom.RegServer(srvConfig.ConfigPath);
                srvN.Server = txtServer.Text;
                srvN.Login = txtLogin.Text;
                srvN.Password = txtPassword.Text;
                srvN.DB = eselDB.Chave;
                srvN.DBDescription = eselDB.Text;
                srvN.SaveConfig();
                newNumRegisto = srvN.NumRegisto;

                srvConfig.Servers.Add(srvN);
                clearFields(false);
            }
            else
            {
                // Edit mode updates and saves each record with the matching number; the form stays
                // open afterwards.
                foreach (var srv in srvConfig.Servers)
                {
                   
                    if (srv.NumRegisto == mNumRegisto)
                    {
                        newNumRegisto = srv.NumRegisto;
                        srv.DBDescription = eselDB.Text;
                        srv.Server = txtServer.Text;
                        srv.Login = txtLogin.Text;
                        srv.Password = txtPassword.Text;
                        srv.DB = eselDB.Chave;
                        srv.SaveConfig();
                    }
                }
            }

            // The parent list is refreshed in both modes; only a new record closes the form.
            frmConfig_Comunica fConfigComunica = (frmConfig_Comunica)mParent;
            fConfigComunica.refreshServers(newNumRegisto);
            if (mModo.Equals("N"))
                this.Close();
          }

        private void eselDB_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void lblInfoEmpresa_Click(object sender, EventArgs e)
        {

        }

    }
}
