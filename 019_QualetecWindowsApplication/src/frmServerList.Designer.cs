namespace Qualetec.Windows.Application
{
	partial class frmServerList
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

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			this.qualetecGrid1 = new Qualetec.Windows.Controls.Grid.QualetecGrid();
			this.qualetecDataGridView1 = new Qualetec.Windows.Controls.Grid.QualetecDataGridView();
			this.ServerName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ServerUrl = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.lblCompanyServer = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.qualetecDataGridView1)).BeginInit();
			this.SuspendLayout();
			// 
			// qualetecGrid1
			// 
			this.qualetecGrid1.AllowEdit = false;
			this.qualetecGrid1.AllowSelect = true;
			this.qualetecGrid1.AllowView = false;
			this.qualetecGrid1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.qualetecGrid1.DisplayCloseButton = true;
			this.qualetecGrid1.DisplayEditButton = false;
			this.qualetecGrid1.DisplaySelectButton = true;
			this.qualetecGrid1.DisplayViewButton = false;
			this.qualetecGrid1.Location = new System.Drawing.Point(12, 34);
			this.qualetecGrid1.Name = "qualetecGrid1";
			this.qualetecGrid1.Size = new System.Drawing.Size(436, 228);
			this.qualetecGrid1.TabIndex = 0;
			// 
			// qualetecDataGridView1
			// 
			this.qualetecDataGridView1.AllowUserToAddRows = false;
			this.qualetecDataGridView1.AllowUserToDeleteRows = false;
			this.qualetecDataGridView1.AllowUserToResizeColumns = false;
			this.qualetecDataGridView1.AllowUserToResizeRows = false;
			this.qualetecDataGridView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.qualetecDataGridView1.AutoGenerateColumn = false;
			this.qualetecDataGridView1.BackgroundColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.qualetecDataGridView1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
			this.qualetecDataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.qualetecDataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
				this.ServerName,
				this.ServerUrl});
			this.qualetecDataGridView1.EnabledSort = false;
			this.qualetecDataGridView1.Location = new System.Drawing.Point(12, 34);
			this.qualetecDataGridView1.Name = "qualetecDataGridView1";
			this.qualetecDataGridView1.RowHeadersVisible = false;
			this.qualetecDataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.qualetecDataGridView1.Size = new System.Drawing.Size(436, 193);
			this.qualetecDataGridView1.TabIndex = 1;
			// 
			// ServerName
			// 
			this.ServerName.DataPropertyName = "Name";
			this.ServerName.HeaderText = "Name";
			this.ServerName.Name = "ServerName";
			this.ServerName.ReadOnly = true;
			// 
			// ServerUrl
			// 
			this.ServerUrl.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.ServerUrl.DataPropertyName = "Url";
			this.ServerUrl.HeaderText = "URL";
			this.ServerUrl.Name = "ServerUrl";
			this.ServerUrl.ReadOnly = true;
			// 
			// lblCompanyServer
			// 
			this.lblCompanyServer.AutoSize = true;
			this.lblCompanyServer.Location = new System.Drawing.Point(12, 11);
			this.lblCompanyServer.Name = "lblCompanyServer";
			this.lblCompanyServer.Size = new System.Drawing.Size(103, 13);
			this.lblCompanyServer.TabIndex = 2;
			this.lblCompanyServer.Text = "Company Server list:";
			// 
			// frmServerList
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.ClientSize = new System.Drawing.Size(460, 274);
			this.Controls.Add(this.lblCompanyServer);
			this.Controls.Add(this.qualetecDataGridView1);
			this.Controls.Add(this.qualetecGrid1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(466, 300);
			this.Name = "frmServerList";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Add / Remove Server";
			((System.ComponentModel.ISupportInitialize)(this.qualetecDataGridView1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private Qualetec.Windows.Controls.Grid.QualetecGrid qualetecGrid1;
		private Qualetec.Windows.Controls.Grid.QualetecDataGridView qualetecDataGridView1;
		private System.Windows.Forms.Label lblCompanyServer;
		private System.Windows.Forms.DataGridViewTextBoxColumn ServerName;
		private System.Windows.Forms.DataGridViewTextBoxColumn ServerUrl;
	}
}
