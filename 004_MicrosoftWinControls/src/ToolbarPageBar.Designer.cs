using System.Windows;
using System.Windows.Forms;

namespace Microsoft.WinControls
{
    /// <summary>
    /// ToolbarPageBar 的摘要描述。
    /// </summary>
    public partial class ToolbarPageBar : UserControl
    {
        private ToolStrip toolStrip;
        private ToolStripButton btnTop;
        private ToolStripButton btnPre;
        private ToolStripSeparator sp1;
        private ToolStripTextBox txtCurrentIndex;
        private ToolStripSeparator sp2;
        private ToolStripButton btnNext;
        private ToolStripButton btnBottom;
        private ToolStripLabel lblSp;
        private ToolStripLabel lblPrompt1;
        private ToolStripLabel lblPageCount;
        private ToolStripLabel lblPrompt2;
        private ToolStripLabel lblPrompt3;
        private ToolStripLabel lblRecNum;
        private ToolStripLabel lblPrompt4;

        /// <summary>
        /// ToolbarPageBar 的建構函式。
        /// </summary>
        public ToolbarPageBar()
        {
            graphics = this.CreateGraphics();
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ToolbarPageBar
            // 
            this.Name = "ToolbarPageBar";
            this.Size = new System.Drawing.Size(170, 37);
            this.ResumeLayout(false);

        }
    }
}
