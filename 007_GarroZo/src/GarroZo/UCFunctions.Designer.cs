namespace GarroZo
{
    partial class UCFunctions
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UCFunctions));
            this.panel3 = new System.Windows.Forms.Panel();
            this.btCheckMoney = new System.Windows.Forms.Button();
            this.btnRePackage = new System.Windows.Forms.Button();
            this.btnPackageQuery = new System.Windows.Forms.Button();
            this.btnPackageSale = new System.Windows.Forms.Button();
            this.btnRecharge = new System.Windows.Forms.Button();
            this.tipShopName = new System.Windows.Forms.ToolTip(this.components);
            this.tipShopId = new System.Windows.Forms.ToolTip(this.components);
            this.tipTerminalNo = new System.Windows.Forms.ToolTip(this.components);
            this.tipOperId = new System.Windows.Forms.ToolTip(this.components);
            this.tipName = new System.Windows.Forms.ToolTip(this.components);
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel3.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.btCheckMoney);
            this.panel3.Controls.Add(this.btnRePackage);
            this.panel3.Controls.Add(this.btnPackageQuery);
            this.panel3.Controls.Add(this.btnPackageSale);
            this.panel3.Controls.Add(this.btnRecharge);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(931, 645);
            this.panel3.TabIndex = 4;
            // 
            // btCheckMoney
            // 
            this.btCheckMoney.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btCheckMoney.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btCheckMoney.BackgroundImage")));
            this.btCheckMoney.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btCheckMoney.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btCheckMoney.FlatAppearance.BorderSize = 0;
            this.btCheckMoney.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btCheckMoney.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btCheckMoney.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btCheckMoney.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btCheckMoney.Location = new System.Drawing.Point(112, 318);
            this.btCheckMoney.Name = "btCheckMoney";
            this.btCheckMoney.Size = new System.Drawing.Size(120, 120);
            this.btCheckMoney.TabIndex = 5;
            this.btCheckMoney.UseVisualStyleBackColor = true;
            this.btCheckMoney.Click += new System.EventHandler(this.btCheckMoney_Click);
            // 
            // btnRePackage
            // 
            this.btnRePackage.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnRePackage.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnRePackage.BackgroundImage")));
            this.btnRePackage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnRePackage.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnRePackage.FlatAppearance.BorderSize = 0;
            this.btnRePackage.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnRePackage.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnRePackage.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRePackage.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnRePackage.Location = new System.Drawing.Point(620, 158);
            this.btnRePackage.Name = "btnRePackage";
            this.btnRePackage.Size = new System.Drawing.Size(120, 120);
            this.btnRePackage.TabIndex = 4;
            this.btnRePackage.UseVisualStyleBackColor = true;
            this.btnRePackage.Click += new System.EventHandler(this.btnRePackage_Click);
            // 
            // btnPackageQuery
            // 
            this.btnPackageQuery.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnPackageQuery.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnPackageQuery.BackgroundImage")));
            this.btnPackageQuery.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnPackageQuery.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnPackageQuery.FlatAppearance.BorderSize = 0;
            this.btnPackageQuery.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnPackageQuery.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnPackageQuery.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPackageQuery.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnPackageQuery.Location = new System.Drawing.Point(449, 158);
            this.btnPackageQuery.Name = "btnPackageQuery";
            this.btnPackageQuery.Size = new System.Drawing.Size(120, 120);
            this.btnPackageQuery.TabIndex = 3;
            this.btnPackageQuery.UseVisualStyleBackColor = true;
            this.btnPackageQuery.Click += new System.EventHandler(this.btnPackageQuery_Click);
            // 
            // btnPackageSale
            // 
            this.btnPackageSale.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnPackageSale.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnPackageSale.BackgroundImage")));
            this.btnPackageSale.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnPackageSale.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnPackageSale.FlatAppearance.BorderSize = 0;
            this.btnPackageSale.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnPackageSale.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnPackageSale.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPackageSale.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnPackageSale.Location = new System.Drawing.Point(285, 158);
            this.btnPackageSale.Name = "btnPackageSale";
            this.btnPackageSale.Size = new System.Drawing.Size(120, 120);
            this.btnPackageSale.TabIndex = 2;
            this.btnPackageSale.UseVisualStyleBackColor = true;
            this.btnPackageSale.Click += new System.EventHandler(this.btnPackageSale_Click);
            // 
            // btnRecharge
            // 
            this.btnRecharge.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnRecharge.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnRecharge.BackgroundImage")));
            this.btnRecharge.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnRecharge.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnRecharge.FlatAppearance.BorderSize = 0;
            this.btnRecharge.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnRecharge.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnRecharge.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRecharge.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnRecharge.Location = new System.Drawing.Point(112, 156);
            this.btnRecharge.Name = "btnRecharge";
            this.btnRecharge.Size = new System.Drawing.Size(120, 120);
            this.btnRecharge.TabIndex = 1;
            this.btnRecharge.UseVisualStyleBackColor = true;
            this.btnRecharge.Click += new System.EventHandler(this.btnRecharge_Click);
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(931, 645);
            this.panel1.TabIndex = 5;
            // 
            // UCFunctions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Name = "UCFunctions";
            this.Size = new System.Drawing.Size(931, 645);
            this.Load += new System.EventHandler(this.UCFunctions_Load);
            this.panel3.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Button btnRecharge;
        private System.Windows.Forms.ToolTip tipShopName;
        private System.Windows.Forms.ToolTip tipShopId;
        private System.Windows.Forms.ToolTip tipTerminalNo;
        private System.Windows.Forms.ToolTip tipOperId;
        private System.Windows.Forms.ToolTip tipName;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnRePackage;
        private System.Windows.Forms.Button btnPackageQuery;
        private System.Windows.Forms.Button btnPackageSale;
        private System.Windows.Forms.Button btCheckMoney;
    }
}
