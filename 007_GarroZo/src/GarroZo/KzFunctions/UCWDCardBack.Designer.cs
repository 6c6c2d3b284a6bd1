#pragma warning disable 1591

namespace GarroZo.KzFunctions
{
    partial class UCWDCardBack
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UCWDCardBack));
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnReadCard = new System.Windows.Forms.Button();
            this.btnConfirm = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.tbOthers = new System.Windows.Forms.TextBox();
            this.tbCash = new System.Windows.Forms.TextBox();
            this.tbNum = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.tbCard = new System.Windows.Forms.TextBox();
            this.btnReset = new System.Windows.Forms.Button();
            this.btnDot = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnNum0 = new System.Windows.Forms.Button();
            this.btnNum3 = new System.Windows.Forms.Button();
            this.btnNum2 = new System.Windows.Forms.Button();
            this.bntNum1 = new System.Windows.Forms.Button();
            this.bntNum6 = new System.Windows.Forms.Button();
            this.btnNum5 = new System.Windows.Forms.Button();
            this.btnNum4 = new System.Windows.Forms.Button();
            this.btnNum9 = new System.Windows.Forms.Button();
            this.btnNum8 = new System.Windows.Forms.Button();
            this.btnNum7 = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.tbjifen = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(244)))), ((int)(((byte)(244)))));
            this.label9.Name = "label9";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(136)))), ((int)(((byte)(21)))));
            this.label7.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label7.Name = "label7";
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(244)))), ((int)(((byte)(244)))));
            this.groupBox1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // btnReadCard
            // 
            resources.ApplyResources(this.btnReadCard, "btnReadCard");
            this.btnReadCard.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(212)))), ((int)(((byte)(212)))));
            this.btnReadCard.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnReadCard.FlatAppearance.BorderSize = 0;
            this.btnReadCard.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnReadCard.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnReadCard.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnReadCard.Name = "btnReadCard";
            this.btnReadCard.UseVisualStyleBackColor = false;
            this.btnReadCard.Click += new System.EventHandler(this.btnReadCard_Click);
            this.btnReadCard.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.btnReadCard_KeyPress);
            // 
            // btnConfirm
            // 
            resources.ApplyResources(this.btnConfirm, "btnConfirm");
            this.btnConfirm.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.btnConfirm.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnConfirm.FlatAppearance.BorderSize = 0;
            this.btnConfirm.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.btnConfirm.Name = "btnConfirm";
            this.btnConfirm.UseVisualStyleBackColor = false;
            this.btnConfirm.Click += new System.EventHandler(this.btnConfirm_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // tbOthers
            // 
            resources.ApplyResources(this.tbOthers, "tbOthers");
            this.tbOthers.Name = "tbOthers";
            // 
            // tbCash
            // 
            resources.ApplyResources(this.tbCash, "tbCash");
            this.tbCash.Name = "tbCash";
            // 
            // tbNum
            // 
            resources.ApplyResources(this.tbNum, "tbNum");
            this.tbNum.ForeColor = System.Drawing.SystemColors.InactiveBorder;
            this.tbNum.Name = "tbNum";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // tbCard
            // 
            resources.ApplyResources(this.tbCard, "tbCard");
            this.tbCard.ForeColor = System.Drawing.SystemColors.GrayText;
            this.tbCard.Name = "tbCard";
            this.tbCard.MouseClick += new System.Windows.Forms.MouseEventHandler(this.tbCard_MouseClick);
            this.tbCard.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbCard_KeyPress);
            // 
            // btnReset
            // 
            resources.ApplyResources(this.btnReset, "btnReset");
            this.btnReset.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(212)))), ((int)(((byte)(212)))));
            this.btnReset.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnReset.FlatAppearance.BorderSize = 0;
            this.btnReset.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnReset.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnReset.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnReset.Name = "btnReset";
            this.btnReset.UseVisualStyleBackColor = false;
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // btnDot
            // 
            resources.ApplyResources(this.btnDot, "btnDot");
            this.btnDot.BackColor = System.Drawing.SystemColors.Control;
            this.btnDot.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnDot.FlatAppearance.BorderSize = 0;
            this.btnDot.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnDot.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnDot.Name = "btnDot";
            this.btnDot.UseVisualStyleBackColor = false;
            this.btnDot.Click += new System.EventHandler(this.btnDot_Click);
            // 
            // btnDelete
            // 
            resources.ApplyResources(this.btnDelete, "btnDelete");
            this.btnDelete.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnDelete.FlatAppearance.BorderSize = 0;
            this.btnDelete.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnDelete.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnOK.FlatAppearance.BorderSize = 0;
            this.btnOK.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnOK.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnNum0
            // 
            resources.ApplyResources(this.btnNum0, "btnNum0");
            this.btnNum0.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnNum0.FlatAppearance.BorderSize = 0;
            this.btnNum0.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnNum0.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnNum0.Name = "btnNum0";
            this.btnNum0.UseVisualStyleBackColor = true;
            this.btnNum0.Click += new System.EventHandler(this.btnNum0_Click);
            // 
            // btnNum3
            // 
            resources.ApplyResources(this.btnNum3, "btnNum3");
            this.btnNum3.BackColor = System.Drawing.SystemColors.Control;
            this.btnNum3.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnNum3.FlatAppearance.BorderSize = 0;
            this.btnNum3.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnNum3.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnNum3.Name = "btnNum3";
            this.btnNum3.UseVisualStyleBackColor = false;
            this.btnNum3.Click += new System.EventHandler(this.btnNum3_Click);
            // 
            // btnNum2
            // 
            resources.ApplyResources(this.btnNum2, "btnNum2");
            this.btnNum2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnNum2.FlatAppearance.BorderSize = 0;
            this.btnNum2.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnNum2.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnNum2.Name = "btnNum2";
            this.btnNum2.UseVisualStyleBackColor = true;
            this.btnNum2.Click += new System.EventHandler(this.btnNum2_Click);
            // 
            // bntNum1
            // 
            resources.ApplyResources(this.bntNum1, "bntNum1");
            this.bntNum1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.bntNum1.FlatAppearance.BorderSize = 0;
            this.bntNum1.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.bntNum1.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.bntNum1.Name = "bntNum1";
            this.bntNum1.UseVisualStyleBackColor = true;
            this.bntNum1.Click += new System.EventHandler(this.bntNum1_Click);
            // 
            // bntNum6
            // 
            resources.ApplyResources(this.bntNum6, "bntNum6");
            this.bntNum6.Cursor = System.Windows.Forms.Cursors.Hand;
            this.bntNum6.FlatAppearance.BorderSize = 0;
            this.bntNum6.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.bntNum6.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.bntNum6.Name = "bntNum6";
            this.bntNum6.UseVisualStyleBackColor = true;
            this.bntNum6.Click += new System.EventHandler(this.bntNum6_Click);
            // 
            // btnNum5
            // 
            resources.ApplyResources(this.btnNum5, "btnNum5");
            this.btnNum5.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnNum5.FlatAppearance.BorderSize = 0;
            this.btnNum5.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnNum5.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnNum5.Name = "btnNum5";
            this.btnNum5.UseVisualStyleBackColor = true;
            this.btnNum5.Click += new System.EventHandler(this.btnNum5_Click);
            // 
            // btnNum4
            // 
            resources.ApplyResources(this.btnNum4, "btnNum4");
            this.btnNum4.BackColor = System.Drawing.SystemColors.Control;
            this.btnNum4.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnNum4.FlatAppearance.BorderSize = 0;
            this.btnNum4.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnNum4.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnNum4.Name = "btnNum4";
            this.btnNum4.UseVisualStyleBackColor = false;
            this.btnNum4.Click += new System.EventHandler(this.btnNum4_Click);
            // 
            // btnNum9
            // 
            resources.ApplyResources(this.btnNum9, "btnNum9");
            this.btnNum9.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnNum9.FlatAppearance.BorderSize = 0;
            this.btnNum9.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnNum9.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnNum9.Name = "btnNum9";
            this.btnNum9.UseVisualStyleBackColor = true;
            this.btnNum9.Click += new System.EventHandler(this.btnNum9_Click);
            // 
            // btnNum8
            // 
            resources.ApplyResources(this.btnNum8, "btnNum8");
            this.btnNum8.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnNum8.FlatAppearance.BorderSize = 0;
            this.btnNum8.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnNum8.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnNum8.Name = "btnNum8";
            this.btnNum8.UseVisualStyleBackColor = true;
            this.btnNum8.Click += new System.EventHandler(this.btnNum8_Click);
            // 
            // btnNum7
            // 
            resources.ApplyResources(this.btnNum7, "btnNum7");
            this.btnNum7.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnNum7.FlatAppearance.BorderSize = 0;
            this.btnNum7.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnNum7.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnNum7.Name = "btnNum7";
            this.btnNum7.UseVisualStyleBackColor = true;
            this.btnNum7.Click += new System.EventHandler(this.btnNum7_Click);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // tbjifen
            // 
            resources.ApplyResources(this.tbjifen, "tbjifen");
            this.tbjifen.Name = "tbjifen";
            // 
            // UCWDCardBack
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(244)))), ((int)(((byte)(244)))));
            this.Controls.Add(this.tbjifen);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.btnDot);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnNum0);
            this.Controls.Add(this.btnNum3);
            this.Controls.Add(this.btnNum2);
            this.Controls.Add(this.bntNum1);
            this.Controls.Add(this.bntNum6);
            this.Controls.Add(this.btnNum5);
            this.Controls.Add(this.btnNum4);
            this.Controls.Add(this.btnNum9);
            this.Controls.Add(this.btnNum8);
            this.Controls.Add(this.btnNum7);
            this.Controls.Add(this.btnReset);
            this.Controls.Add(this.tbCard);
            this.Controls.Add(this.tbOthers);
            this.Controls.Add(this.tbCash);
            this.Controls.Add(this.tbNum);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btnReadCard);
            this.Controls.Add(this.btnConfirm);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label7);
            this.Name = "UCWDCardBack";
            this.Load += new System.EventHandler(this.UCWDCardBack_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnReadCard;
        private System.Windows.Forms.Button btnConfirm;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbOthers;
        private System.Windows.Forms.TextBox tbCash;
        private System.Windows.Forms.TextBox tbNum;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tbCard;
        private System.Windows.Forms.Button btnReset;
        private System.Windows.Forms.Button btnDot;
        private System.Windows.Forms.Button btnDelete;
        internal System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnNum0;
        private System.Windows.Forms.Button btnNum3;
        private System.Windows.Forms.Button btnNum2;
        private System.Windows.Forms.Button bntNum1;
        private System.Windows.Forms.Button bntNum6;
        private System.Windows.Forms.Button btnNum5;
        private System.Windows.Forms.Button btnNum4;
        private System.Windows.Forms.Button btnNum9;
        private System.Windows.Forms.Button btnNum8;
        private System.Windows.Forms.Button btnNum7;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox tbjifen;
    }
}

#pragma warning restore 1591
