using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace GarroZo.KzFunctions
{
	public partial class GoodsInfoForm : Form
	{
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
		private void InitializeComponent()
		{
			DataGridViewCellStyle dataGridViewCellStyle = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
			this.dataGridGoods = new DataGridView();
			this.panel2 = new Panel();
			this.lbClose = new Label();
			this.label6 = new Label();
			this.IsChecked = new DataGridViewTextBoxColumn();
			this.GoodId = new DataGridViewTextBoxColumn();
			this.GoodName = new DataGridViewTextBoxColumn();
			this.Price = new DataGridViewTextBoxColumn();
			this.TotalCount = new DataGridViewTextBoxColumn();
			this.Column1 = new DataGridViewTextBoxColumn();
			this.Column2 = new DataGridViewTextBoxColumn();
			this.Column3 = new DataGridViewTextBoxColumn();
			((ISupportInitialize)this.dataGridGoods).BeginInit();
			this.panel2.SuspendLayout();
			base.SuspendLayout();
			this.dataGridGoods.AllowUserToAddRows = false;
			this.dataGridGoods.AllowUserToDeleteRows = false;
			this.dataGridGoods.Anchor = AnchorStyles.None;
			this.dataGridGoods.BackgroundColor = Color.FromArgb(244, 244, 244);
			this.dataGridGoods.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridGoods.Columns.AddRange(new DataGridViewColumn[]
			{
				this.IsChecked,
				this.GoodId,
				this.GoodName,
				this.Price,
				this.TotalCount,
				this.Column1,
				this.Column2,
				this.Column3
			});
			this.dataGridGoods.Location = new Point(3, 60);
			this.dataGridGoods.MultiSelect = false;
			this.dataGridGoods.Name = "dataGridGoods";
			this.dataGridGoods.ReadOnly = true;
			dataGridViewCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle.BackColor = SystemColors.Control;
			dataGridViewCellStyle.Font = new Font("宋体", 9f, FontStyle.Regular, GraphicsUnit.Point, 134);
			dataGridViewCellStyle.ForeColor = SystemColors.WindowText;
			dataGridViewCellStyle.SelectionBackColor = SystemColors.ControlLightLight;
			dataGridViewCellStyle.SelectionForeColor = SystemColors.HighlightText;
			dataGridViewCellStyle.WrapMode = DataGridViewTriState.True;
			this.dataGridGoods.RowHeadersDefaultCellStyle = dataGridViewCellStyle;
			this.dataGridGoods.RowHeadersVisible = false;
			this.dataGridGoods.RowTemplate.Height = 23;
			this.dataGridGoods.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			this.dataGridGoods.Size = new Size(614, 327);
			this.dataGridGoods.TabIndex = 2;
			this.panel2.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			this.panel2.BackColor = Color.DarkGray;
			this.panel2.Controls.Add(this.lbClose);
			this.panel2.Controls.Add(this.label6);
			this.panel2.Location = new Point(4, 5);
			this.panel2.Name = "panel2";
			this.panel2.Size = new Size(614, 45);
			this.panel2.TabIndex = 36;
			this.lbClose.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			this.lbClose.AutoSize = true;
			this.lbClose.Cursor = Cursors.Hand;
			this.lbClose.FlatStyle = FlatStyle.Flat;
			this.lbClose.Font = new Font("宋体", 20f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.lbClose.ForeColor = SystemColors.Desktop;
			this.lbClose.Location = new Point(560, 10);
			this.lbClose.Margin = new Padding(2, 0, 2, 0);
			this.lbClose.Name = "lbClose";
			this.lbClose.Size = new Size(39, 27);
			this.lbClose.TabIndex = 4;
			this.lbClose.Text = "×";
			this.lbClose.Click += new EventHandler(this.lbClose_Click);
			this.label6.AutoSize = true;
			this.label6.Font = new Font("微软雅黑", 12f, FontStyle.Bold, GraphicsUnit.Point, 134);
			this.label6.Location = new Point(274, 13);
			this.label6.Name = "label6";
			this.label6.Size = new Size(74, 22);
			this.label6.TabIndex = 0;
			this.label6.Text = "商品详情";
			this.IsChecked.HeaderText = "序号";
			this.IsChecked.Name = "IsChecked";
			this.IsChecked.ReadOnly = true;
			this.IsChecked.Resizable = DataGridViewTriState.True;
			this.IsChecked.SortMode = DataGridViewColumnSortMode.NotSortable;
			this.IsChecked.Width = 40;
			this.GoodId.HeaderText = "商品名称";
			this.GoodId.Name = "GoodId";
			this.GoodId.ReadOnly = true;
			this.GoodId.Width = 110;
			this.GoodName.HeaderText = "商品编码";
			this.GoodName.Name = "GoodName";
			this.GoodName.ReadOnly = true;
			this.GoodName.Width = 130;
			dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleCenter;
			this.Price.DefaultCellStyle = dataGridViewCellStyle2;
			this.Price.HeaderText = "原价";
			this.Price.Name = "Price";
			this.Price.ReadOnly = true;
			this.Price.Width = 80;
			dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleCenter;
			this.TotalCount.DefaultCellStyle = dataGridViewCellStyle3;
			this.TotalCount.HeaderText = "实收";
			this.TotalCount.Name = "TotalCount";
			this.TotalCount.ReadOnly = true;
			this.TotalCount.Width = 90;
			this.Column1.HeaderText = "数量";
			this.Column1.Name = "Column1";
			this.Column1.ReadOnly = true;
			this.Column1.Width = 80;
			this.Column2.HeaderText = "规格";
			this.Column2.Name = "Column2";
			this.Column2.ReadOnly = true;
			this.Column2.Width = 80;
			this.Column3.HeaderText = "改价方式";
			this.Column3.Name = "Column3";
			this.Column3.ReadOnly = true;
			base.AutoScaleDimensions = new SizeF(6f, 12f);
			base.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = Color.FromArgb(238, 238, 238);
			base.ClientSize = new Size(619, 399);
			base.Controls.Add(this.panel2);
			base.Controls.Add(this.dataGridGoods);
			base.FormBorderStyle = FormBorderStyle.None;
			base.Name = "GoodsInfoForm";
			base.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "项目耗材选择";
			base.Load += new EventHandler(this.ChooseOperator_Load);
			((ISupportInitialize)this.dataGridGoods).EndInit();
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			base.ResumeLayout(false);
		}
	}
}
