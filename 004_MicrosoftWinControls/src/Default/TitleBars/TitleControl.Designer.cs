namespace Microsoft.WinControls.Default.TitleBars
{
    using Microsoft.WinControls.Common;
    using Microsoft.WinControls.Properties;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    public partial class TitleControl : UserControl
    {
        private System.ComponentModel.IContainer components;
        private PictureBox btnClose;
        private PictureBox btnDownDrop;
        private ContextMenuStrip contextMenuBars;
        private System.Windows.Forms.Panel pnlButtonsContainer;
        private System.Windows.Forms.Panel pnlContainer;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(TitleControl));
            this.pnlContainer = new System.Windows.Forms.Panel();
            this.pnlButtonsContainer = new System.Windows.Forms.Panel();
            this.btnDownDrop = new System.Windows.Forms.PictureBox();
            this.btnClose = new System.Windows.Forms.PictureBox();
            this.contextMenuBars = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.pnlButtonsContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize) this.btnDownDrop).BeginInit();
            ((System.ComponentModel.ISupportInitialize) this.btnClose).BeginInit();
            base.SuspendLayout();
            this.pnlContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlContainer.Location = new System.Drawing.Point(0, 0);
            this.pnlContainer.Name = "pnlContainer";
            this.pnlContainer.Size = new System.Drawing.Size(490, 0x18);
            this.pnlContainer.TabIndex = 0;
            this.pnlContainer.SizeChanged += new EventHandler(this.pnlContainer_SizeChanged);
            this.pnlContainer.Paint += new PaintEventHandler(this.pnlContainer_Paint);
            this.pnlButtonsContainer.Controls.Add(this.btnDownDrop);
            this.pnlButtonsContainer.Controls.Add(this.btnClose);
            this.pnlButtonsContainer.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnlButtonsContainer.Location = new System.Drawing.Point(490, 0);
            this.pnlButtonsContainer.Name = "pnlButtonsContainer";
            this.pnlButtonsContainer.Padding = new Padding(0, 0, 0, 1);
            this.pnlButtonsContainer.Size = new System.Drawing.Size(0x20, 0x18);
            this.pnlButtonsContainer.TabIndex = 1;
            this.pnlButtonsContainer.Paint += new PaintEventHandler(this.pnlButtonsContainer_Paint);
            this.btnDownDrop.BackgroundImage = (Image) GraphicsTool.GetTransparentBackgroundImage(Resources.arrow_s3_down_small);
            this.btnDownDrop.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnDownDrop.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnDownDrop.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnDownDrop.Location = new System.Drawing.Point(0, 0);
            this.btnDownDrop.Name = "btnDownDrop";
            this.btnDownDrop.Size = new System.Drawing.Size(0x10, 0x17);
            this.btnDownDrop.TabIndex = 2;
            this.btnDownDrop.TabStop = false;
            this.btnDownDrop.Click += new EventHandler(this.btnDownDrop_Click);
            this.btnDownDrop.MouseEnter += new EventHandler(this.btnDownDrop_MouseEnter);
            this.btnDownDrop.MouseLeave += new EventHandler(this.btnDownDrop_MouseLeave);
            this.btnDownDrop.MouseMove += new MouseEventHandler(this.btnDownDrop_MouseMove);
            this.btnClose.BackgroundImage = (Image) GraphicsTool.GetTransparentBackgroundImage(Resources.close2);
            this.btnClose.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnClose.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnClose.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnClose.ImageLocation = "";
            this.btnClose.Location = new System.Drawing.Point(0x10, 0);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(0x10, 0x17);
            this.btnClose.TabIndex = 0;
            this.btnClose.TabStop = false;
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            this.btnClose.MouseEnter += new EventHandler(this.btnClose_MouseEnter);
            this.btnClose.MouseLeave += new EventHandler(this.btnClose_MouseLeave);
            this.btnClose.MouseMove += new MouseEventHandler(this.btnClose_MouseMove);
            this.contextMenuBars.Name = "contextMenuBars";
            this.contextMenuBars.Size = new System.Drawing.Size(0x3d, 4);
            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
            base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            base.Controls.Add(this.pnlContainer);
            base.Controls.Add(this.pnlButtonsContainer);
            base.Name = "TitleControl";
            base.Size = new System.Drawing.Size(0x20a, 0x18);
            base.Load += new EventHandler(this.TitleControl_Load);
            base.Paint += new PaintEventHandler(this.TitleControl_Paint);
            this.pnlButtonsContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize) this.btnDownDrop).EndInit();
            ((System.ComponentModel.ISupportInitialize) this.btnClose).EndInit();
            base.ResumeLayout(false);
        }
    }
}
