namespace ZaltaTo
{
    partial class frmConfig_ServersIns
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.txtServer = new System.Windows.Forms.TextBox();
            this.txtLogin = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.butGravar = new System.Windows.Forms.Button();
            this.butCancelar = new System.Windows.Forms.Button();
            this.butLigar = new System.Windows.Forms.Button();
            this.eselDB = new Jalridor_GlobalCom.eCombo();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(14, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(46, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Servidor";
            // 
            // txtServer
            // 
            this.txtServer.Location = new System.Drawing.Point(17, 28);
            this.txtServer.Name = "txtServer";
            this.txtServer.Size = new System.Drawing.Size(452, 20);
            this.txtServer.TabIndex = 1;
            this.txtServer.TextChanged += new System.EventHandler(this.txtServer_TextChanged);
            this.txtServer.Enter += new System.EventHandler(this.txtEnter);
            // 
            // txtLogin
            // 
            this.txtLogin.Location = new System.Drawing.Point(16, 78);
            this.txtLogin.Name = "txtLogin";
            this.txtLogin.Size = new System.Drawing.Size(452, 20);
            this.txtLogin.TabIndex = 3;
            this.txtLogin.TextChanged += new System.EventHandler(this.txtLogin_TextChanged);
            this.txtLogin.Enter += new System.EventHandler(this.txtEnter);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(13, 62);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(33, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Login";
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(16, 128);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.Size = new System.Drawing.Size(351, 20);
            this.txtPassword.TabIndex = 5;
            this.txtPassword.UseSystemPasswordChar = true;
            this.txtPassword.TextChanged += new System.EventHandler(this.txtPassword_TextChanged);
            this.txtPassword.Enter += new System.EventHandler(this.txtEnter);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(13, 112);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "Password";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(14, 162);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(80, 13);
            this.label4.TabIndex = 7;
            this.label4.Text = "Base de Dados";
            // 
            // butGravar
            // 
            this.butGravar.Image = global::ZaltaTo.Properties.Resources.save_24;
            this.butGravar.Location = new System.Drawing.Point(257, 222);
            this.butGravar.Name = "butGravar";
            this.butGravar.Size = new System.Drawing.Size(102, 55);
            this.butGravar.TabIndex = 9;
            this.butGravar.Text = "&Gravar";
            this.butGravar.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.butGravar.UseVisualStyleBackColor = true;
            this.butGravar.Click += new System.EventHandler(this.butGravar_Click);
            // 
            // butCancelar
            // 
            this.butCancelar.Image = global::ZaltaTo.Properties.Resources.cancel_24;
            this.butCancelar.Location = new System.Drawing.Point(365, 222);
            this.butCancelar.Name = "butCancelar";
            this.butCancelar.Size = new System.Drawing.Size(102, 55);
            this.butCancelar.TabIndex = 10;
            this.butCancelar.Text = "&Cancelar";
            this.butCancelar.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.butCancelar.UseVisualStyleBackColor = true;
            this.butCancelar.Click += new System.EventHandler(this.butCancelar_Click);
            // 
            // butLigar
            // 
            this.butLigar.Location = new System.Drawing.Point(373, 128);
            this.butLigar.Name = "butLigar";
            this.butLigar.Size = new System.Drawing.Size(95, 26);
            this.butLigar.TabIndex = 6;
            this.butLigar.Text = "Ligar";
            this.butLigar.UseVisualStyleBackColor = true;
            this.butLigar.Click += new System.EventHandler(this.butLigar_Click);
            // 
            // eselDB
            // 
            this.eselDB.Chave = "";
            this.eselDB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.eselDB.FormattingEnabled = true;
            this.eselDB.Lista = "";
            this.eselDB.Location = new System.Drawing.Point(17, 178);
            this.eselDB.Name = "eselDB";
            this.eselDB.Size = new System.Drawing.Size(450, 21);
            this.eselDB.TabIndex = 8;
            this.eselDB.SelectedIndexChanged += new System.EventHandler(this.eselDB_SelectedIndexChanged);
            // 
            // frmConfig_ServersIns
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(477, 288);
            this.Controls.Add(this.butLigar);
            this.Controls.Add(this.butGravar);
            this.Controls.Add(this.butCancelar);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.eselDB);
            this.Controls.Add(this.txtPassword);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtLogin);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtServer);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmConfig_ServersIns";
            this.Text = "Registo de Servidor";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtServer;
        private System.Windows.Forms.TextBox txtLogin;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.Label label3;
        private Jalridor_GlobalCom.eCombo eselDB;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button butCancelar;
        private System.Windows.Forms.Button butGravar;
        private System.Windows.Forms.Button butLigar;
    }
}
