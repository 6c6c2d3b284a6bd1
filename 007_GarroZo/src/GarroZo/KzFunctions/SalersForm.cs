/*
 * Prompts for an employee code, checks it through Business.checkfEmployeeCode, and on a "200"
 * result stores the verified code and name in _saler and the shop name in _fShopName, then closes.
 * Callers read these public fields after the form closes, and an empty _saler means no code was
 * verified.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using GarroZo.Command;
using GarroZo.Model.Functions;

namespace GarroZo.KzFunctions
{
    public class SalersForm : Form
    {
        public SalersForm()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Set only by btnOK_Click; after success it holds "code(name)" built from the response,
        /// and every failure or cancel path resets it to "".
        /// </summary>
        public string _saler = string.Empty;
        public string _fShopName = string.Empty;
        /// <summary>
        /// Becomes 1 once OK is clicked, so SalersForm_FormClosed can tell a close after a
        /// verification attempt from a close that never reached OK.
        /// </summary>
        public int flag = 0;

        private TextBox tbSalers;
        private Label label3;
        private Button btnCancel;
        private Button btnOK;
        /// <summary>
        /// 必须的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        #region 按钮事件

        
        /// 调用验证营业员接口
        
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // Set before the call so that an early close on success is not treated as an
            // unverified close by the FormClosed handler.
            flag = 1;
            Business bs = new Business();
            CheckfEmployeeCodeSend rec = new CheckfEmployeeCodeSend();
            _saler = tbSalers.Text.ToString();
            rec.fEmployeeCode = _saler;
            CheckfEmployeeCodeRet ret = bs.checkfEmployeeCode(rec);

            // Only "200" counts as success; any other code shows resultMsg, empties and refocuses
            // the box for a retry, and keeps the form open.
            if (ret.resultCode == "200")
            {
                _saler = ret.basePlatformResponseData.baseMapResponse.fEmployeeCode + "(" + ret.basePlatformResponseData.baseMapResponse.fEmployeeName + ")";
                _fShopName=ret.basePlatformResponseData.baseMapResponse.fShopName;
                this.Close();
            }
            else
            {
                MessageBox.Show(ret.resultMsg);
                tbSalers.Text = "";
                tbSalers.Select();
                _saler = "";
            }
        }

       
        /// 取消事件
       
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            _saler = "";
            this.Close();
        }
        #endregion

        private void SalersForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Covers closing with the title-bar button without ever pressing OK; after an OK
            // attempt, _saler keeps whatever btnOK_Click left in it.
            if (flag != 1)
            {
                _saler = "";
            }
        }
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
            this.tbSalers = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // tbSalers
            // 
            this.tbSalers.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tbSalers.Location = new System.Drawing.Point(141, 79);
            this.tbSalers.Name = "tbSalers";
            this.tbSalers.Size = new System.Drawing.Size(184, 26);
            this.tbSalers.TabIndex = 1;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label3.Location = new System.Drawing.Point(73, 82);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(40, 16);
            this.label3.TabIndex = 142;
            this.label3.Text = "账号";
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.FromArgb(244, 244, 244);
            this.btnCancel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnCancel.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(68, 119, 202);
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnCancel.ForeColor = System.Drawing.Color.FromArgb(68, 119, 202);
            this.btnCancel.Location = new System.Drawing.Point(248, 166);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(98, 37);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.BackColor = System.Drawing.Color.FromArgb(68, 119, 202);
            this.btnOK.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnOK.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnOK.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.btnOK.Location = new System.Drawing.Point(91, 166);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(98, 37);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "验证";
            this.btnOK.UseVisualStyleBackColor = false;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // SalersForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(244, 244, 244);
            this.ClientSize = new System.Drawing.Size(388, 234);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.tbSalers);
            this.Controls.Add(this.label3);
            this.Name = "SalersForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "营业员";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.SalersForm_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
