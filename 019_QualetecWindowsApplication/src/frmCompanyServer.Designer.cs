namespace Qualetec.Windows.Application
{
    partial class frmCompanyServer
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.txtUrlServer = new Qualetec.Windows.Controls.Editor.InputTextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rbtnTCP = new System.Windows.Forms.RadioButton();
            this.rbtnHttps = new System.Windows.Forms.RadioButton();
            this.rbtnHttp = new System.Windows.Forms.RadioButton();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.txtPort = new Qualetec.Windows.Controls.Editor.QualetecTextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtPreview = new Qualetec.Windows.Controls.Editor.QualetecTextBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtUrlServer
            // 
            this.txtUrlServer.AcceptReturn = false;
            this.txtUrlServer.Caption = "Name or URL of Company Server";
            this.txtUrlServer.CausesValidation = false;
            this.txtUrlServer.DisplayToolTip = false;
            this.txtUrlServer.Location = new System.Drawing.Point(12, 12);
            this.txtUrlServer.MaxLength = 32767;
            this.txtUrlServer.MaxValue = 2147483647;
            this.txtUrlServer.MinValue = 0;
            this.txtUrlServer.Name = "txtUrlServer";
            this.txtUrlServer.PasswordChar = '\0';
            this.txtUrlServer.PreFillText = null;
            this.txtUrlServer.ReadOnly = false;
            this.txtUrlServer.RequiredField = false;
            this.txtUrlServer.Size = new System.Drawing.Size(399, 37);
            this.txtUrlServer.TabIndex = 0;
            this.txtUrlServer.TextAlignment = System.Windows.Forms.HorizontalAlignment.Left;
            this.txtUrlServer.TextBoxType = global::TextBoxType.Alphanumeric;
            this.txtUrlServer.TileCase = false;
            this.txtUrlServer.ToolTipText = null;
            this.txtUrlServer.ToolTipTitle = "";
            this.txtUrlServer.ValidationMessage = null;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rbtnTCP);
            this.groupBox1.Controls.Add(this.rbtnHttps);
            this.groupBox1.Controls.Add(this.rbtnHttp);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.txtPort);
            this.groupBox1.Location = new System.Drawing.Point(12, 55);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(399, 95);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Connection Details";
            // 
            // rbtnTCP
            // 
            this.rbtnTCP.AutoSize = true;
            this.rbtnTCP.Location = new System.Drawing.Point(242, 63);
            this.rbtnTCP.Name = "rbtnTCP";
            this.rbtnTCP.Size = new System.Drawing.Size(46, 17);
            this.rbtnTCP.TabIndex = 5;
            this.rbtnTCP.Text = "TCP";
            this.rbtnTCP.UseVisualStyleBackColor = true;
            // 
            // rbtnHttps
            // 
            this.rbtnHttps.AutoSize = true;
            this.rbtnHttps.Location = new System.Drawing.Point(172, 63);
            this.rbtnHttps.Name = "rbtnHttps";
            this.rbtnHttps.Size = new System.Drawing.Size(61, 17);
            this.rbtnHttps.TabIndex = 4;
            this.rbtnHttps.Text = "HTTPS";
            this.rbtnHttps.UseVisualStyleBackColor = true;
            // 
            // rbtnHttp
            // 
            this.rbtnHttp.AutoSize = true;
            this.rbtnHttp.Checked = true;
            this.rbtnHttp.Location = new System.Drawing.Point(110, 63);
            this.rbtnHttp.Name = "rbtnHttp";
            this.rbtnHttp.Size = new System.Drawing.Size(54, 17);
            this.rbtnHttp.TabIndex = 3;
            this.rbtnHttp.TabStop = true;
            this.rbtnHttp.Text = "HTTP";
            this.rbtnHttp.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(19, 67);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(49, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Protocol:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(19, 30);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(67, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Port number:";
            // 
            // txtPort
            // 
            this.txtPort.AcceptReturn = false;
            this.txtPort.DisplayToolTip = false;
            this.txtPort.Location = new System.Drawing.Point(110, 27);
            this.txtPort.MaxValue = 2147483647;
            this.txtPort.MinValue = 0;
            this.txtPort.Name = "txtPort";
            this.txtPort.PreFillText = null;
            this.txtPort.RequiredField = false;
            this.txtPort.Size = new System.Drawing.Size(63, 20);
            this.txtPort.TabIndex = 0;
            this.txtPort.Text = "0";
            this.txtPort.TextBoxType = global::TextBoxType.Numeric;
            this.txtPort.TileCase = false;
            this.txtPort.ToolTipText = null;
            this.txtPort.ToolTipTitle = "";
            this.txtPort.ValidationMessage = null;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 164);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(48, 13);
            this.label3.TabIndex = 3;
            this.label3.Text = "Preview:";
            // 
            // txtPreview
            // 
            this.txtPreview.AcceptReturn = false;
            this.txtPreview.DisplayToolTip = false;
            this.txtPreview.Location = new System.Drawing.Point(66, 161);
            this.txtPreview.MaxValue = 2147483647;
            this.txtPreview.MinValue = 0;
            this.txtPreview.Name = "txtPreview";
            this.txtPreview.PreFillText = null;
            this.txtPreview.ReadOnly = true;
            this.txtPreview.RequiredField = false;
            this.txtPreview.Size = new System.Drawing.Size(345, 20);
            this.txtPreview.TabIndex = 4;
            this.txtPreview.Tag = "Server URL cannot be empty.";
            this.txtPreview.Text = "Server URL cannot be empty.";
            this.txtPreview.TextBoxType = global::TextBoxType.Alphanumeric;
            this.txtPreview.TileCase = false;
            this.txtPreview.ToolTipText = null;
            this.txtPreview.ToolTipTitle = "";
            this.txtPreview.ValidationMessage = null;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(336, 192);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOk
            // 
            this.btnOk.Enabled = false;
            this.btnOk.Location = new System.Drawing.Point(255, 192);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 6;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            // 
            // frmCompanyServer
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(423, 227);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.txtPreview);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.txtUrlServer);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCompanyServer";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Add Company Server";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Windows.Controls.Editor.InputTextBox txtUrlServer;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton rbtnHttps;
        private System.Windows.Forms.RadioButton rbtnHttp;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private Qualetec.Windows.Controls.Editor.QualetecTextBox txtPort;
        private System.Windows.Forms.Label label3;
        private Qualetec.Windows.Controls.Editor.QualetecTextBox txtPreview;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.RadioButton rbtnTCP;
    }
}
