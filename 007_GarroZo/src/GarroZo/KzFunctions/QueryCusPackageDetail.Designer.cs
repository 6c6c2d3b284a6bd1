namespace GarroZo.KzFunctions
{
    partial class QueryCusPackageDetail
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.dataInvincibleCardPlanDetail = new System.Windows.Forms.DataGridView();
            this.choose = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.fangan = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.type = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dataInvincibleCardPlanDetail)).BeginInit();
            this.SuspendLayout();
            // 
            // dataInvincibleCardPlanDetail
            // 
            this.dataInvincibleCardPlanDetail.AllowUserToAddRows = false;
            this.dataInvincibleCardPlanDetail.AllowUserToDeleteRows = false;
            this.dataInvincibleCardPlanDetail.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(244)))), ((int)(((byte)(244)))));
            this.dataInvincibleCardPlanDetail.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataInvincibleCardPlanDetail.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.choose,
            this.fangan,
            this.type});
            this.dataInvincibleCardPlanDetail.Location = new System.Drawing.Point(26, 12);
            this.dataInvincibleCardPlanDetail.MultiSelect = false;
            this.dataInvincibleCardPlanDetail.Name = "dataInvincibleCardPlanDetail";
            this.dataInvincibleCardPlanDetail.RowHeadersVisible = false;
            this.dataInvincibleCardPlanDetail.RowTemplate.Height = 23;
            this.dataInvincibleCardPlanDetail.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataInvincibleCardPlanDetail.Size = new System.Drawing.Size(410, 308);
            this.dataInvincibleCardPlanDetail.TabIndex = 166;
            // 
            // choose
            // 
            this.choose.HeaderText = "套餐名称";
            this.choose.Name = "choose";
            this.choose.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // fangan
            // 
            this.fangan.HeaderText = "剩余金额";
            this.fangan.Name = "fangan";
            this.fangan.Width = 150;
            // 
            // type
            // 
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.type.DefaultCellStyle = dataGridViewCellStyle1;
            this.type.HeaderText = "有效期";
            this.type.Name = "type";
            this.type.Width = 150;
            // 
            // QueryCusPackageDetail
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(244)))), ((int)(((byte)(244)))));
            this.ClientSize = new System.Drawing.Size(448, 333);
            this.Controls.Add(this.dataInvincibleCardPlanDetail);
            this.Name = "QueryCusPackageDetail";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "业务套餐查询详情";
            this.Load += new System.EventHandler(this.QueryCusPackageDetail_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataInvincibleCardPlanDetail)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.DataGridView dataInvincibleCardPlanDetail;
        private System.Windows.Forms.DataGridViewTextBoxColumn choose;
        private System.Windows.Forms.DataGridViewTextBoxColumn fangan;
        private System.Windows.Forms.DataGridViewTextBoxColumn type;
    }
}
