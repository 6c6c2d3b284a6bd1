using System.ComponentModel;
using System.Windows.Forms;

namespace GarroZo.MelnoRo
{
    partial class SuccessOrder
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            this.dgvGiftCard = new DataGridView();
            this.fType = new DataGridViewTextBoxColumn();
            this.CardName = new DataGridViewTextBoxColumn();
            this.ECard = new DataGridViewTextBoxColumn();
            this.Column1 = new DataGridViewTextBoxColumn();
            this.Column2 = new DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dgvGiftCard)).BeginInit();
            this.SuspendLayout();
            // 
            // dgvGiftCard
            // 
            this.dgvGiftCard.AllowUserToAddRows = false;
            this.dgvGiftCard.AllowUserToDeleteRows = false;
            this.dgvGiftCard.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)); 
            this.dgvGiftCard.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(244)))), ((int)(((byte)(244)))));
            dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = DataGridViewTriState.True;
            this.dgvGiftCard.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dgvGiftCard.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvGiftCard.Columns.AddRange(new DataGridViewColumn[] {
            this.fType,
            this.CardName,
            this.ECard,
            this.Column1,
            this.Column2});
            dataGridViewCellStyle4.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = DataGridViewTriState.False;
            this.dgvGiftCard.DefaultCellStyle = dataGridViewCellStyle4;
            this.dgvGiftCard.Location = new System.Drawing.Point(1, 0);
            this.dgvGiftCard.MultiSelect = false;
            this.dgvGiftCard.Name = "dgvGiftCard";
            this.dgvGiftCard.ReadOnly = true;
            this.dgvGiftCard.RowHeadersVisible = false;
            this.dgvGiftCard.RowTemplate.Height = 23;
            this.dgvGiftCard.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvGiftCard.Size = new System.Drawing.Size(476, 294);
            this.dgvGiftCard.TabIndex = 156;
            this.dgvGiftCard.CellDoubleClick += new DataGridViewCellEventHandler(this.dgvGiftCard_CellDoubleClick);
            // 
            // fType
            // 
            this.fType.HeaderText = "序号";
            this.fType.Name = "fType";
            this.fType.ReadOnly = true;
            this.fType.Width = 70;
            // 
            // CardName
            // 
            this.CardName.HeaderText = "交易单号";
            this.CardName.Name = "CardName";
            this.CardName.ReadOnly = true;
            this.CardName.Width = 200;
            // 
            // ECard
            // 
            this.ECard.HeaderText = "支付金额";
            this.ECard.Name = "ECard";
            this.ECard.ReadOnly = true;
            this.ECard.Width = 200;
            // 
            // Column1
            // 
            this.Column1.HeaderText = "Column1";
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            this.Column1.Visible = false;
            // 
            // Column2
            // 
            this.Column2.HeaderText = "Column2";
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            this.Column2.Visible = false;
            // 
            // SuccessOrder
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(244)))), ((int)(((byte)(244)))));
            this.ClientSize = new System.Drawing.Size(473, 288);
            this.Controls.Add(this.dgvGiftCard);
            this.Name = "SuccessOrder";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "扫码成功未完成订单";
            this.FormClosed += new FormClosedEventHandler(this.SuccessOrder_FormClosed);
            this.Load += new System.EventHandler(this.SuccessOrder_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvGiftCard)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DataGridView dgvGiftCard;
        private DataGridViewTextBoxColumn fType;
        private DataGridViewTextBoxColumn CardName;
        private DataGridViewTextBoxColumn ECard;
        private DataGridViewTextBoxColumn Column1;
        private DataGridViewTextBoxColumn Column2;
    }
}
