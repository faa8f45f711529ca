/*
 * Windows Forms dialog for editing the endpoint, API key and sender settings and the list of
 * registered database servers. One config object, `cfg`, is loaded in the constructor and shared
 * with the add/edit dialog. Saving the three text fields and deleting a server both go straight
 * through that object. `refreshServers` fills the list, querying each server for a description
 * line. A 10-second timer watches the config directory for an exit file and closes the form when
 * one appears.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.IO;
using System.ServiceProcess;
using Jalridor_GlobalCom;

namespace ZaltaTo
{
    public class frmConfig_Comunica : Form
    {
        private Jalridor_GlobalCom.eListView lvwServers;
        private Button butFechar;
        private Label label1;
        private Button butEliminar;
        private Button butAlterar;
        private Button butAdicionar;
        private Button butGravar;
        private Timer tmrCheckAct;
        private TextBox txtEndpoint;
        private Label label2;
        private TextBox txtSender;
        private Label label4;
        private TextBox txtApiKey;
        private Label label5;
        private Label label3;

        private System.ComponentModel.IContainer components = null;

        DateTime mLastListRefresh = DateTime.Now;
        /// <summary>
        /// Holds the server list and the three settings. The same instance is handed to
        /// `frmConfig_ServersIns`, so changes made there are visible here without reloading.
        /// </summary>
        Jalridor_GlobalCom.ServiceConfig_Comunica cfg;

        /// <summary>
        /// The columns must be defined before `refreshServers` runs, because `setColumnValue` looks
        /// columns up by these keys. The NumRegisto column has width 0, so it never shows but can
        /// still be read back to identify a row.
        /// </summary>
        public frmConfig_Comunica(frmServiceConfigBase parent)
        {
            InitializeComponent();

            lvwServers.AppendColumn("Server", "Nome", 105, HorizontalAlignment.Left, Jalridor_GlobalCom.ColumnType.Text, 0, "");
            lvwServers.AppendColumn("DB", "Código", 50, HorizontalAlignment.Left, Jalridor_GlobalCom.ColumnType.Text, 0, "");
            lvwServers.AppendColumn("Descricao", "Descrição", 441, HorizontalAlignment.Left, Jalridor_GlobalCom.ColumnType.Text, 0, "");
            lvwServers.AppendColumn("NumRegisto", "NumRegisto", 0, HorizontalAlignment.Left, Jalridor_GlobalCom.ColumnType.Text, 0, "", true);
            lvwServers.MultiSelect = false;
            cfg = new Jalridor_GlobalCom.ServiceConfig_Comunica();
            refreshServers(0);
            txtEndpoint.Text = cfg.Closum_Endpoint;
            txtApiKey.Text = cfg.Closum_ApiKey;
            txtSender.Text = cfg.Closum_Sender;
            // The tick runs once while the timer is still disabled. An exit file left over from
            // before is therefore deleted without closing the form that is just opening.
            tmrCheckAct_Tick(null, null);
            tmrCheckAct.Enabled = true;

            // Para centrar o formulário no centro do ecrã
            Jalridor_GlobalCom.MainMod.centerForm(null, this);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Runs every 10 seconds (Interval 10000). If the exit file exists it is deleted, and any
        /// delete failure is ignored. The form is then closed, but only while the timer is enabled.
        /// </summary>
        private void tmrCheckAct_Tick(Object sender, EventArgs e)
        {
            Application.DoEvents();
            if (File.Exists(string.Format(@"{0}\{1}", cfg.GetConfigDir(), Jalridor_GlobalCom.MainMod.SCMExitFileName)))
            {
                try
                {
                    File.Delete(string.Format(@"{0}\{1}", cfg.GetConfigDir(), Jalridor_GlobalCom.MainMod.SCMExitFileName));
                }
                catch
                {
                }
                if (tmrCheckAct.Enabled)
                {
                    Close();
                }
            }
        }

        /// <summary>
        /// Opens a connection to the server and reads the first row of ParamGeral. For example, DB
        /// "GEST0001" with company "Alfa" and Ano 2023 gives "0001 - Alfa (2023)". If there is no
        /// row the result is an empty string. Any failure, including a DB name shorter than 4
        /// characters, returns the failure message instead of throwing.
        /// </summary>
        private string getServerDescription(Jalridor_GlobalCom.RegServer srv)
        {
            string description = "";
            SqlConnection conn = null;
            try
            {
                conn = new SqlConnection(Jalridor_GlobalCom.MainMod.ConnStrManual(srv.Server, srv.DB, srv.Login, srv.Password));
                conn.Open();
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = conn;
                cmd.CommandText = "Select ParamGeral.NomeEmpresa, ParamGeral.Ano from ParamGeral";

                SqlDataReader rd = cmd.ExecuteReader();
                if (rd.Read())
                {
                    description = string.Format("{0} - {1} ({2})", srv.DB.Substring(srv.DB.Length - 4, 4), rd["NomeEmpresa"].ToString(), rd["Ano"].ToString());
                }
                rd.Close();

                cmd.Dispose();
                conn.Close();
                conn.Dispose();
            }
            catch (Exception ex)
            {
                description = string.Format("Ocorreu uma falha ao ligar ao servidor: {0}", ex.Message);
            }
            finally
            {
                if (conn != null)
                    conn.Dispose();
            }
            return description;
        }

        /// <summary>
        /// Refresca a lista dos servidores
        /// </summary>
        /// <param name="SelectedNumRegisto">O código do registo a seleccionar</param>
        public void refreshServers(int SelectedNumRegisto)
        {
            if (SelectedNumRegisto == 0)
            {
                cfg.RefreshConfig();
                foreach (Jalridor_GlobalCom.RegServer srv in cfg.Servers)
                    srv.DBDescription = getServerDescription(srv);

                lvwServers.Items.Clear();
                foreach (Jalridor_GlobalCom.RegServer srv in cfg.Servers)
                {
                    lvwServers.AddNewItem(srv.NumRegisto.ToString());
                    lvwServers.setColumnValue(srv.NumRegisto.ToString(), "Server", srv.Server);
                    // `Substring` here is outside any try, so a DB name under 4 characters throws
                    // out of `refreshServers`.
                    lvwServers.setColumnValue(srv.NumRegisto.ToString(), "DB", srv.DB.Substring(srv.DB.Length - 4, 4));
                    lvwServers.setColumnValue(srv.NumRegisto.ToString(), "Descricao", srv.DBDescription);
                    lvwServers.setColumnValue(srv.NumRegisto.ToString(), "NumRegisto", srv.NumRegisto);
                }
            }
            else
            {
                foreach (Jalridor_GlobalCom.RegServer srv in cfg.Servers)
                {
                    if (srv.NumRegisto == SelectedNumRegisto)
                    {
                        lvwServers.AddNewItem(srv.NumRegisto.ToString());
                        lvwServers.setColumnValue(srv.NumRegisto.ToString(), "Server", srv.Server);
                        lvwServers.setColumnValue(srv.NumRegisto.ToString(), "DB", srv.DB.Substring(srv.DB.Length - 4, 4));
                        lvwServers.setColumnValue(srv.NumRegisto.ToString(), "Descricao", srv.DBDescription);
                        lvwServers.setColumnValue(srv.NumRegisto.ToString(), "NumRegisto", srv.NumRegisto);
                        break;
                    }
                }
            }
            if (SelectedNumRegisto != 0)
            {
                for (int i = 0; i < lvwServers.Items.Count; i++)
                {
                    if (Jalridor_GlobalCom.MainMod.drint(lvwServers.getColumnValue(i, "NumRegisto")) == SelectedNumRegisto)
                    {
                        lvwServers.setSelectedItem(i);
                        break;
                    }
                }
            }
            else
            {
                try
                {
                    // Throws when the list is empty, which is why the exception is swallowed.
                    lvwServers.setSelectedItem(0);
                }
                catch 
                { 
                }
            }
        }


        private void butFechar_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void butAdicionar_Click(object sender, EventArgs e)
        {
            // "N" with 0 opens the dialog for a new record; the edit button passes "A" with the
            // selected NumRegisto instead.
            frmConfig_ServersIns ins = new frmConfig_ServersIns(this, "N", cfg, 0);
            ins.ShowDialog();
        }

        private void butAlterar_Click(object sender, EventArgs e)
        {
            if (lvwServers.SelectedItems.Count == 0)
            {
                lvwServers.Focus();
                MessageBox.Show("Seleccione o item a alterar!", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            else
            {
                frmConfig_ServersIns ins = new frmConfig_ServersIns(this, "A", cfg, Jalridor_GlobalCom.MainMod.drint(lvwServers.getColumnValue("NumRegisto")));
                ins.ShowDialog();
            }
        }

        private void butEliminar_Click(object sender, EventArgs e)
        {
            if (lvwServers.SelectedItems.Count == 0)
            {
                lvwServers.Focus();
                MessageBox.Show("Seleccione o item a eliminar!", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            else
            {
                if (lvwServers.Items.Count > 0)
                {
                    DialogResult res = MessageBox.Show("Confirma a eliminação do registo selecionado?", "Pergunta:", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (res == DialogResult.Yes)
                    {
                        try
                        {
                            // The record is removed from the config first. If `DeleteServer`
                            // throws, the catch skips the list removal, so the row stays visible.
                            cfg.DeleteServer(Jalridor_GlobalCom.MainMod.drint(lvwServers.getColumnValue("NumRegisto", true)));
                            // List items are keyed by the NumRegisto string given to `AddNewItem`,
                            // so removing by that key drops exactly the deleted row.
                            lvwServers.Items.RemoveByKey(lvwServers.getColumnValue("NumRegisto", true).ToString());
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message, "Ocorreu uma excepção", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }
                lvwServers.Focus();
            }
        }

        private void tmrServiceRefresh_Tick(object sender, EventArgs e)
        {

        }

        private void txtEnter(object sender, EventArgs e)
        {
            TextBox txt = (TextBox)sender;
            txt.SelectAll();
        }
        /// <summary>
        /// Lays out the controls and wires the button clicks and the timer tick. `ControlBox` is
        /// false, so the form has no title-bar close button; it closes only through Fechar or the
        /// exit-file check.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmConfig_Comunica));
            this.label1 = new System.Windows.Forms.Label();
            this.butEliminar = new System.Windows.Forms.Button();
            this.butAlterar = new System.Windows.Forms.Button();
            this.butAdicionar = new System.Windows.Forms.Button();
            this.butFechar = new System.Windows.Forms.Button();
            this.butGravar = new System.Windows.Forms.Button();
            this.tmrCheckAct = new System.Windows.Forms.Timer(this.components);
            this.txtEndpoint = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtSender = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtApiKey = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.lvwServers = new Jalridor_GlobalCom.eListView();
            this.label3 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(7, 208);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(97, 13);
            this.label1.TabIndex = 6;
            this.label1.Text = "Lista de Servidores";
            // 
            // butEliminar
            // 
            this.butEliminar.Location = new System.Drawing.Point(530, 383);
            this.butEliminar.Name = "butEliminar";
            this.butEliminar.Size = new System.Drawing.Size(106, 36);
            this.butEliminar.TabIndex = 10;
            this.butEliminar.Text = "&Eliminar";
            this.butEliminar.UseVisualStyleBackColor = true;
            this.butEliminar.Click += new System.EventHandler(this.butEliminar_Click);
            // 
            // butAlterar
            // 
            this.butAlterar.Location = new System.Drawing.Point(418, 383);
            this.butAlterar.Name = "butAlterar";
            this.butAlterar.Size = new System.Drawing.Size(106, 36);
            this.butAlterar.TabIndex = 9;
            this.butAlterar.Text = "A&lterar";
            this.butAlterar.UseVisualStyleBackColor = true;
            this.butAlterar.Click += new System.EventHandler(this.butAlterar_Click);
            // 
            // butAdicionar
            // 
            this.butAdicionar.Location = new System.Drawing.Point(306, 383);
            this.butAdicionar.Name = "butAdicionar";
            this.butAdicionar.Size = new System.Drawing.Size(106, 36);
            this.butAdicionar.TabIndex = 8;
            this.butAdicionar.Text = "&Adicionar";
            this.butAdicionar.UseVisualStyleBackColor = true;
            this.butAdicionar.Click += new System.EventHandler(this.butAdicionar_Click);
            // 
            // butFechar
            // 
            this.butFechar.Image = ((System.Drawing.Image)(resources.GetObject("butFechar.Image")));
            this.butFechar.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.butFechar.Location = new System.Drawing.Point(530, 425);
            this.butFechar.Name = "butFechar";
            this.butFechar.Size = new System.Drawing.Size(106, 53);
            this.butFechar.TabIndex = 12;
            this.butFechar.Text = "Fechar";
            this.butFechar.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.butFechar.UseVisualStyleBackColor = true;
            this.butFechar.Click += new System.EventHandler(this.butFechar_Click);
            // 
            // butGravar
            // 
            this.butGravar.Image = ((System.Drawing.Image)(resources.GetObject("butGravar.Image")));
            this.butGravar.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.butGravar.Location = new System.Drawing.Point(418, 425);
            this.butGravar.Name = "butGravar";
            this.butGravar.Size = new System.Drawing.Size(106, 53);
            this.butGravar.TabIndex = 11;
            this.butGravar.Text = "Gravar";
            this.butGravar.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.butGravar.UseVisualStyleBackColor = true;
            this.butGravar.Click += new System.EventHandler(this.butGravar_Click);
            // 
            // tmrCheckAct
            // 
            this.tmrCheckAct.Interval = 10000;
            this.tmrCheckAct.Tick += new System.EventHandler(this.tmrCheckAct_Tick);
            // 
            // txtEndpoint
            // 
            this.txtEndpoint.Location = new System.Drawing.Point(10, 27);
            this.txtEndpoint.Name = "txtEndpoint";
            this.txtEndpoint.Size = new System.Drawing.Size(624, 20);
            this.txtEndpoint.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 11);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(305, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "Endereço do Endpoint Closum (ex.: https://api.closum.com/v2)";
            // 
            // txtSender
            // 
            this.txtSender.Location = new System.Drawing.Point(12, 111);
            this.txtSender.Name = "txtSender";
            this.txtSender.Size = new System.Drawing.Size(624, 20);
            this.txtSender.TabIndex = 5;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(11, 95);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(154, 13);
            this.label4.TabIndex = 4;
            this.label4.Text = "Remetente Closum (ex.: JALRIDOR)";
            // 
            // txtApiKey
            // 
            this.txtApiKey.Location = new System.Drawing.Point(10, 66);
            this.txtApiKey.Name = "txtApiKey";
            this.txtApiKey.Size = new System.Drawing.Size(624, 20);
            this.txtApiKey.TabIndex = 3;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(11, 50);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(340, 13);
            this.label5.TabIndex = 2;
            this.label5.Text = "Chave da API Closum (ex.: 00000000-0000-0000-0000-000000000000)";
            // 
            // lvwServers
            // 
            this.lvwServers.FullRowSelect = true;
            this.lvwServers.HideSelection = false;
            this.lvwServers.Location = new System.Drawing.Point(10, 225);
            this.lvwServers.Name = "lvwServers";
            this.lvwServers.Size = new System.Drawing.Size(626, 150);
            this.lvwServers.TabIndex = 7;
            this.lvwServers.UseCompatibleStateImageBehavior = false;
            this.lvwServers.View = System.Windows.Forms.View.Details;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 148);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(627, 39);
            this.label3.TabIndex = 13;
            this.label3.Text = resources.GetString("label3.Text");
            // 
            // frmConfig_Comunica
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(644, 487);
            this.ControlBox = false;
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtApiKey);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.txtSender);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.txtEndpoint);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.butGravar);
            this.Controls.Add(this.butAdicionar);
            this.Controls.Add(this.butAlterar);
            this.Controls.Add(this.butEliminar);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.butFechar);
            this.Controls.Add(this.lvwServers);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmConfig_Comunica";
            this.Text = "Configuração - Inspeção de máquinas";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private void txtWcfPortNumber_Leave(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Copies the three text boxes into the shared config and saves it. Server changes are not
        /// saved here, since add, edit and delete go through `cfg` elsewhere. Focus moves to Fechar
        /// only when saving succeeds; any exception is shown and the form stays open.
        /// </summary>
        private void butGravar_Click(object sender, EventArgs e)
        {
            try
            {
                cfg.Closum_ApiKey = txtApiKey.Text;
                cfg.Closum_Endpoint = txtEndpoint.Text;
                cfg.Closum_Sender = txtSender.Text;
                cfg.SaveWcFConfig();
                butFechar.Focus();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Ocorreu uma excepção", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

    }
}
