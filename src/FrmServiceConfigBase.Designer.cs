namespace ZaltaTo
{
    partial class frmServiceConfigBase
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmServiceConfigBase));
            this.txtJalridorURL = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.butGravar = new System.Windows.Forms.Button();
            this.butFechar = new System.Windows.Forms.Button();
            this.gpbJalridor_InspecaoMaq_Srv = new System.Windows.Forms.GroupBox();
            this.butConfigura_Comunica = new System.Windows.Forms.Button();
            this.butStart_Comunica = new System.Windows.Forms.Button();
            this.butStop_Comunica = new System.Windows.Forms.Button();
            this.srvComunica = new System.ServiceProcess.ServiceController();
            this.tmrComunicaServiceRefresh = new System.Windows.Forms.Timer(this.components);
            this.gpbJalridor_InspecaoMaq_Srv.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtJalridorURL
            // 
            this.txtJalridorURL.Location = new System.Drawing.Point(12, 24);
            this.txtJalridorURL.Name = "txtJalridorURL";
            this.txtJalridorURL.Size = new System.Drawing.Size(424, 20);
            this.txtJalridorURL.TabIndex = 1;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(9, 8);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(175, 13);
            this.label4.TabIndex = 0;
            this.label4.Text = "URL para atualizações automáticas";
            // 
            // butGravar
            // 
            this.butGravar.Image = ((System.Drawing.Image)(resources.GetObject("butGravar.Image")));
            this.butGravar.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.butGravar.Location = new System.Drawing.Point(218, 149);
            this.butGravar.Name = "butGravar";
            this.butGravar.Size = new System.Drawing.Size(106, 53);
            this.butGravar.TabIndex = 3;
            this.butGravar.Text = "Gravar";
            this.butGravar.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.butGravar.UseVisualStyleBackColor = true;
            this.butGravar.Click += new System.EventHandler(this.butGravar_Click);
            // 
            // butFechar
            // 
            this.butFechar.Image = ((System.Drawing.Image)(resources.GetObject("butFechar.Image")));
            this.butFechar.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.butFechar.Location = new System.Drawing.Point(330, 149);
            this.butFechar.Name = "butFechar";
            this.butFechar.Size = new System.Drawing.Size(106, 53);
            this.butFechar.TabIndex = 4;
            this.butFechar.Text = "Fechar";
            this.butFechar.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.butFechar.UseVisualStyleBackColor = true;
            this.butFechar.Click += new System.EventHandler(this.butFechar_Click);
            // 
            // gpbJalridor_InspecaoMaq_Srv
            // 
            this.gpbJalridor_InspecaoMaq_Srv.Controls.Add(this.butConfigura_Comunica);
            this.gpbJalridor_InspecaoMaq_Srv.Controls.Add(this.butStart_Comunica);
            this.gpbJalridor_InspecaoMaq_Srv.Controls.Add(this.butStop_Comunica);
            this.gpbJalridor_InspecaoMaq_Srv.Location = new System.Drawing.Point(14, 51);
            this.gpbJalridor_InspecaoMaq_Srv.Name = "gpbJalridor_InspecaoMaq_Srv";
            this.gpbJalridor_InspecaoMaq_Srv.Size = new System.Drawing.Size(422, 85);
            this.gpbJalridor_InspecaoMaq_Srv.TabIndex = 2;
            this.gpbJalridor_InspecaoMaq_Srv.TabStop = false;
            this.gpbJalridor_InspecaoMaq_Srv.Text = "Inspeção de máquinas";
            // 
            // butConfigura_Comunica
            // 
            this.butConfigura_Comunica.Image = global::ZaltaTo.Properties.Resources.preferences_edit1;
            this.butConfigura_Comunica.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.butConfigura_Comunica.Location = new System.Drawing.Point(282, 19);
            this.butConfigura_Comunica.Name = "butConfigura_Comunica";
            this.butConfigura_Comunica.Size = new System.Drawing.Size(129, 53);
            this.butConfigura_Comunica.TabIndex = 2;
            this.butConfigura_Comunica.Text = "Configurar";
            this.butConfigura_Comunica.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.butConfigura_Comunica.UseVisualStyleBackColor = true;
            this.butConfigura_Comunica.Click += new System.EventHandler(this.butConfigura_Comunica_Click);
            // 
            // butStart_Comunica
            // 
            this.butStart_Comunica.Enabled = false;
            this.butStart_Comunica.Image = ((System.Drawing.Image)(resources.GetObject("butStart_Comunica.Image")));
            this.butStart_Comunica.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.butStart_Comunica.Location = new System.Drawing.Point(147, 19);
            this.butStart_Comunica.Name = "butStart_Comunica";
            this.butStart_Comunica.Size = new System.Drawing.Size(129, 53);
            this.butStart_Comunica.TabIndex = 1;
            this.butStart_Comunica.Text = "Arrancar Serviço";
            this.butStart_Comunica.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.butStart_Comunica.UseVisualStyleBackColor = true;
            this.butStart_Comunica.Click += new System.EventHandler(this.butStart_Comunica_Click);
            // 
            // butStop_Comunica
            // 
            this.butStop_Comunica.Enabled = false;
            this.butStop_Comunica.Image = ((System.Drawing.Image)(resources.GetObject("butStop_Comunica.Image")));
            this.butStop_Comunica.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.butStop_Comunica.Location = new System.Drawing.Point(12, 19);
            this.butStop_Comunica.Name = "butStop_Comunica";
            this.butStop_Comunica.Size = new System.Drawing.Size(129, 53);
            this.butStop_Comunica.TabIndex = 0;
            this.butStop_Comunica.Text = "Parar Serviço";
            this.butStop_Comunica.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.butStop_Comunica.UseVisualStyleBackColor = true;
            this.butStop_Comunica.Click += new System.EventHandler(this.butStop_Comunica_Click);
            // 
            // srvComunica
            // 
            this.srvComunica.ServiceName = "Jalridor_InspecaoMaq_Srv";
            // 
            // tmrComunicaServiceRefresh
            // 
            this.tmrComunicaServiceRefresh.Enabled = true;
            this.tmrComunicaServiceRefresh.Interval = 1000;
            this.tmrComunicaServiceRefresh.Tick += new System.EventHandler(this.tmrComunicaServiceRefresh_Tick);
            // 
            // frmServiceConfigBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(450, 212);
            this.ControlBox = false;
            this.Controls.Add(this.gpbJalridor_InspecaoMaq_Srv);
            this.Controls.Add(this.butGravar);
            this.Controls.Add(this.butFechar);
            this.Controls.Add(this.txtJalridorURL);
            this.Controls.Add(this.label4);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmServiceConfigBase";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Jalridor Global Services";
            this.Shown += new System.EventHandler(this.frmServiceConfigBase_Shown);
            this.gpbJalridor_InspecaoMaq_Srv.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TextBox txtJalridorURL;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button butGravar;
        private System.Windows.Forms.Button butFechar;
        private System.Windows.Forms.GroupBox gpbJalridor_InspecaoMaq_Srv;
        private System.Windows.Forms.Button butConfigura_Comunica;
        private System.Windows.Forms.Button butStart_Comunica;
        private System.Windows.Forms.Button butStop_Comunica;
        private System.ServiceProcess.ServiceController srvComunica;
        private System.Windows.Forms.Timer tmrComunicaServiceRefresh;
    }
}
