namespace EVMETOR.XSK.Setup
{
    partial class FrmInstall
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

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.panlThree = new System.Windows.Forms.Panel();
            this.btnFinish = new System.Windows.Forms.Button();
            this.txtInfo = new System.Windows.Forms.TextBox();
            this.lblInfo = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.panlTwo = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.btnReturnTwo = new System.Windows.Forms.Button();
            this.btnPath = new System.Windows.Forms.Button();
            this.lblSetupPath = new System.Windows.Forms.Label();
            this.txtPath = new System.Windows.Forms.TextBox();
            this.btnNextTwo = new System.Windows.Forms.Button();
            this.panelOne = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rdbBack = new System.Windows.Forms.RadioButton();
            this.rdbMain = new System.Windows.Forms.RadioButton();
            this.chkCP = new System.Windows.Forms.CheckBox();
            this.btnNextOne = new System.Windows.Forms.Button();
            this.bgwInstall = new System.ComponentModel.BackgroundWorker();
            this.bgwRollback = new System.ComponentModel.BackgroundWorker();
            this.panlMain = new System.Windows.Forms.Panel();
            this.rdbAuto = new System.Windows.Forms.RadioButton();
            ((System.ComponentModel.ISupportInitialize)(this.picCloser)).BeginInit();
            this.panlThree.SuspendLayout();
            this.panlTwo.SuspendLayout();
            this.panelOne.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panlMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // picCloser
            // 
            this.picCloser.Click += new System.EventHandler(this.picCloser_Click);
            // 
            // panlThree
            // 
            this.panlThree.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panlThree.Controls.Add(this.btnFinish);
            this.panlThree.Controls.Add(this.txtInfo);
            this.panlThree.Controls.Add(this.lblInfo);
            this.panlThree.Controls.Add(this.progressBar1);
            this.panlThree.Location = new System.Drawing.Point(436, 213);
            this.panlThree.Name = "panlThree";
            this.panlThree.Size = new System.Drawing.Size(744, 350);
            this.panlThree.TabIndex = 1;
            // 
            // btnFinish
            // 
            this.btnFinish.BackColor = System.Drawing.Color.White;
            this.btnFinish.Enabled = false;
            this.btnFinish.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnFinish.Font = new System.Drawing.Font("微软雅黑", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnFinish.ForeColor = System.Drawing.Color.DeepSkyBlue;
            this.btnFinish.Location = new System.Drawing.Point(577, 288);
            this.btnFinish.Name = "btnFinish";
            this.btnFinish.Size = new System.Drawing.Size(143, 38);
            this.btnFinish.TabIndex = 8;
            this.btnFinish.Text = "安装完成";
            this.btnFinish.UseVisualStyleBackColor = false;
            this.btnFinish.Click += new System.EventHandler(this.btnFinish_Click);
            // 
            // txtInfo
            // 
            this.txtInfo.BackColor = System.Drawing.Color.DarkGray;
            this.txtInfo.ForeColor = System.Drawing.Color.White;
            this.txtInfo.Location = new System.Drawing.Point(21, 9);
            this.txtInfo.Multiline = true;
            this.txtInfo.Name = "txtInfo";
            this.txtInfo.ReadOnly = true;
            this.txtInfo.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtInfo.Size = new System.Drawing.Size(700, 253);
            this.txtInfo.TabIndex = 9;
            this.txtInfo.Text = "\r\n";
            // 
            // lblInfo
            // 
            this.lblInfo.AutoSize = true;
            this.lblInfo.BackColor = System.Drawing.Color.Transparent;
            this.lblInfo.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblInfo.ForeColor = System.Drawing.Color.Black;
            this.lblInfo.Location = new System.Drawing.Point(20, 286);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(119, 12);
            this.lblInfo.TabIndex = 1;
            this.lblInfo.Text = "正在加载相关文件...";
            this.lblInfo.Visible = false;
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(21, 269);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(700, 12);
            this.progressBar1.TabIndex = 0;
            // 
            // panlTwo
            // 
            this.panlTwo.Controls.Add(this.label2);
            this.panlTwo.Controls.Add(this.btnReturnTwo);
            this.panlTwo.Controls.Add(this.btnPath);
            this.panlTwo.Controls.Add(this.lblSetupPath);
            this.panlTwo.Controls.Add(this.txtPath);
            this.panlTwo.Controls.Add(this.btnNextTwo);
            this.panlTwo.Location = new System.Drawing.Point(575, 28);
            this.panlTwo.Name = "panlTwo";
            this.panlTwo.Size = new System.Drawing.Size(720, 325);
            this.panlTwo.TabIndex = 16;
            this.panlTwo.Visible = false;
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label2.ForeColor = System.Drawing.Color.Red;
            this.label2.Location = new System.Drawing.Point(48, 158);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(292, 34);
            this.label2.TabIndex = 17;
            this.label2.Text = "提醒：请选择英文目录";
            // 
            // btnReturnTwo
            // 
            this.btnReturnTwo.BackColor = System.Drawing.Color.WhiteSmoke;
            this.btnReturnTwo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnReturnTwo.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnReturnTwo.ForeColor = System.Drawing.Color.Gray;
            this.btnReturnTwo.Location = new System.Drawing.Point(51, 233);
            this.btnReturnTwo.Name = "btnReturnTwo";
            this.btnReturnTwo.Size = new System.Drawing.Size(110, 37);
            this.btnReturnTwo.TabIndex = 10;
            this.btnReturnTwo.Text = "返回";
            this.btnReturnTwo.UseVisualStyleBackColor = false;
            this.btnReturnTwo.Click += new System.EventHandler(this.btnReturnTwo_Click);
            // 
            // btnPath
            // 
            this.btnPath.Font = new System.Drawing.Font("微软雅黑", 11F);
            this.btnPath.Location = new System.Drawing.Point(586, 84);
            this.btnPath.Name = "btnPath";
            this.btnPath.Size = new System.Drawing.Size(88, 31);
            this.btnPath.TabIndex = 1;
            this.btnPath.Text = "浏 览";
            this.btnPath.UseVisualStyleBackColor = true;
            this.btnPath.Click += new System.EventHandler(this.btnPath_Click);
            // 
            // lblSetupPath
            // 
            this.lblSetupPath.AutoSize = true;
            this.lblSetupPath.Font = new System.Drawing.Font("微软雅黑", 11F, System.Drawing.FontStyle.Bold);
            this.lblSetupPath.ForeColor = System.Drawing.Color.FromArgb(48, 48, 48);
            this.lblSetupPath.Location = new System.Drawing.Point(48, 52);
            this.lblSetupPath.Name = "lblSetupPath";
            this.lblSetupPath.Size = new System.Drawing.Size(84, 19);
            this.lblSetupPath.TabIndex = 0;
            this.lblSetupPath.Text = "安装位置：";
            // 
            // txtPath
            // 
            this.txtPath.Font = new System.Drawing.Font("微软雅黑", 11F);
            this.txtPath.Location = new System.Drawing.Point(51, 86);
            this.txtPath.Name = "txtPath";
            this.txtPath.Size = new System.Drawing.Size(524, 27);
            this.txtPath.TabIndex = 0;
            this.txtPath.Text = "D:\\evmetor\\";
            // 
            // btnNextTwo
            // 
            this.btnNextTwo.BackColor = System.Drawing.Color.White;
            this.btnNextTwo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnNextTwo.Font = new System.Drawing.Font("微软雅黑", 21.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnNextTwo.ForeColor = System.Drawing.Color.DeepSkyBlue;
            this.btnNextTwo.Location = new System.Drawing.Point(484, 217);
            this.btnNextTwo.Name = "btnNextTwo";
            this.btnNextTwo.Size = new System.Drawing.Size(207, 56);
            this.btnNextTwo.TabIndex = 9;
            this.btnNextTwo.Text = "下一步";
            this.btnNextTwo.UseVisualStyleBackColor = false;
            this.btnNextTwo.Click += new System.EventHandler(this.btnNextTwo_Click);
            // 
            // panelOne
            // 
            this.panelOne.Controls.Add(this.label1);
            this.panelOne.Controls.Add(this.groupBox1);
            this.panelOne.Controls.Add(this.chkCP);
            this.panelOne.Controls.Add(this.btnNextOne);
            this.panelOne.Location = new System.Drawing.Point(0, 0);
            this.panelOne.Name = "panelOne";
            this.panelOne.Size = new System.Drawing.Size(744, 343);
            this.panelOne.TabIndex = 10;
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.ForeColor = System.Drawing.Color.Red;
            this.label1.Location = new System.Drawing.Point(55, 253);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(291, 43);
            this.label1.TabIndex = 16;
            this.label1.Text = "提醒：使用副收银、自助点餐与出品程序前，必须要先安装主收银并且要完成注册.";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rdbAuto);
            this.groupBox1.Controls.Add(this.panlTwo);
            this.groupBox1.Controls.Add(this.rdbBack);
            this.groupBox1.Controls.Add(this.rdbMain);
            this.groupBox1.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.groupBox1.Location = new System.Drawing.Point(43, 33);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(637, 94);
            this.groupBox1.TabIndex = 15;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "安装类型";
            // 
            // rdbBack
            // 
            this.rdbBack.AutoSize = true;
            this.rdbBack.Location = new System.Drawing.Point(193, 41);
            this.rdbBack.Name = "rdbBack";
            this.rdbBack.Size = new System.Drawing.Size(76, 25);
            this.rdbBack.TabIndex = 9;
            this.rdbBack.Text = "副收银";
            this.rdbBack.UseVisualStyleBackColor = true;
            // 
            // rdbMain
            // 
            this.rdbMain.AutoSize = true;
            this.rdbMain.Checked = true;
            this.rdbMain.Location = new System.Drawing.Point(48, 41);
            this.rdbMain.Name = "rdbMain";
            this.rdbMain.Size = new System.Drawing.Size(76, 25);
            this.rdbMain.TabIndex = 8;
            this.rdbMain.TabStop = true;
            this.rdbMain.Text = "主收银";
            this.rdbMain.UseVisualStyleBackColor = true;
            // 
            // chkCP
            // 
            this.chkCP.AutoSize = true;
            this.chkCP.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.chkCP.Location = new System.Drawing.Point(43, 155);
            this.chkCP.Name = "chkCP";
            this.chkCP.Size = new System.Drawing.Size(93, 25);
            this.chkCP.TabIndex = 11;
            this.chkCP.Text = "出品程序";
            this.chkCP.UseVisualStyleBackColor = true;
            // 
            // btnNextOne
            // 
            this.btnNextOne.BackColor = System.Drawing.Color.White;
            this.btnNextOne.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnNextOne.Font = new System.Drawing.Font("微软雅黑", 21.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnNextOne.ForeColor = System.Drawing.Color.DeepSkyBlue;
            this.btnNextOne.Location = new System.Drawing.Point(473, 240);
            this.btnNextOne.Name = "btnNextOne";
            this.btnNextOne.Size = new System.Drawing.Size(207, 56);
            this.btnNextOne.TabIndex = 10;
            this.btnNextOne.Text = "下一步";
            this.btnNextOne.UseVisualStyleBackColor = false;
            this.btnNextOne.Click += new System.EventHandler(this.btnNextOne_Click);
            // 
            // bgwInstall
            // 
            this.bgwInstall.WorkerReportsProgress = true;
            this.bgwInstall.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwInstall_DoWork);
            this.bgwInstall.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgwInstall_ProgressChanged);
            this.bgwInstall.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwInstall_RunWorkerCompleted);
            // 
            // bgwRollback
            // 
            this.bgwRollback.WorkerReportsProgress = true;
            this.bgwRollback.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwRollback_DoWork);
            this.bgwRollback.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgwRollback_ProgressChanged);
            this.bgwRollback.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwRollback_RunWorkerCompleted);
            // 
            // panlMain
            // 
            this.panlMain.Controls.Add(this.panelOne);
            this.panlMain.Controls.Add(this.panlThree);
            this.panlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panlMain.Location = new System.Drawing.Point(0, 118);
            this.panlMain.Name = "panlMain";
            this.panlMain.Size = new System.Drawing.Size(744, 343);
            this.panlMain.TabIndex = 12;
            // 
            // rdbAuto
            // 
            this.rdbAuto.AutoSize = true;
            this.rdbAuto.Location = new System.Drawing.Point(327, 41);
            this.rdbAuto.Name = "rdbAuto";
            this.rdbAuto.Size = new System.Drawing.Size(92, 25);
            this.rdbAuto.TabIndex = 17;
            this.rdbAuto.Text = "自助点餐";
            this.rdbAuto.UseVisualStyleBackColor = true;
            // 
            // FrmInstall
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(744, 461);
            this.Controls.Add(this.panlMain);
            this.Name = "FrmInstall";
            this.Load += new System.EventHandler(this.FrmInstall_Load);
            this.Controls.SetChildIndex(this.panlMain, 0);
            ((System.ComponentModel.ISupportInitialize)(this.picCloser)).EndInit();
            this.panlThree.ResumeLayout(false);
            this.panlThree.PerformLayout();
            this.panlTwo.ResumeLayout(false);
            this.panlTwo.PerformLayout();
            this.panelOne.ResumeLayout(false);
            this.panelOne.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panlMain.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panlThree;
        private System.Windows.Forms.Label lblInfo;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Button btnFinish;
        private System.ComponentModel.BackgroundWorker bgwInstall;
        private System.ComponentModel.BackgroundWorker bgwRollback;
        private System.Windows.Forms.TextBox txtInfo;
        private System.Windows.Forms.Panel panlMain;
        private System.Windows.Forms.Panel panelOne;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton rdbBack;
        private System.Windows.Forms.RadioButton rdbMain;
        private System.Windows.Forms.CheckBox chkCP;
        private System.Windows.Forms.Button btnNextOne;
        private System.Windows.Forms.Panel panlTwo;
        private System.Windows.Forms.Button btnReturnTwo;
        private System.Windows.Forms.Button btnPath;
        private System.Windows.Forms.Label lblSetupPath;
        private System.Windows.Forms.TextBox txtPath;
        private System.Windows.Forms.Button btnNextTwo;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.RadioButton rdbAuto;
    }
}
