/*
 * Settings for the corner mark that TabHeaderBar draws when a tab has a MarkTip. These are its
 * triangle size, text offsets, colours and font. One instance is owned by each TabHeaderControl
 * and shared by all of its bars.
 */
using System.Drawing;

namespace Microsoft.WinControls.Default.TabHeader
{
    public class TabHeaderMarkData
    {
        #region 初始化
        public TabHeaderMarkData() {
        }
        #endregion
        #region 变量
        /// <summary>
        /// By default the triangle is 30 × 30 px and sits in the bar's top-right corner.
        /// </summary>
        private int m_indentX = 30;
        private int m_indentY = 30;
        /// <summary>
        /// Text offsets are measured from the mark's top-left corner. For example, a mark starting
        /// at x 100 puts its text at x 112 and y 3 below the top.
        /// </summary>
        private int m_textOffsetX = 12;
        private int m_textOffsetY = 3;
        private Color m_foreColor = Color.White;
        private Color m_backColor = Color.Green;
        /// <summary>
        /// Each instance creates its own 9-point Arial font, and the Font setter replaces it
        /// without disposing the old one.
        /// </summary>
        private Font m_font = new Font("Arial", 9);

        #endregion
        #region 系统属性
        public TabHeaderBar LinkCtrl { get; set; }

        /// <summary>
        /// 自所有的控件的XOffset
        /// </summary>
        public int IndentX {
            get { return this.m_indentX; }
            set { this.m_indentX = value; }
        }
        /// <summary>
        /// 自所有的控件的YOffset
        /// </summary>
        public int IndentY {
            get { return this.m_indentY; }
            set { this.m_indentY = value; }
        }

        /// <summary>
        /// Text At this Control XOffset
        /// </summary>
        public int TextOffsetX {
            get { return this.m_textOffsetX; }
            set { this.m_textOffsetX = value; }
        }

        /// <summary>
        /// Text At this Control YOffset
        /// </summary>
        public int TextOffsetY {
            get { return this.m_textOffsetY; }
            set { this.m_textOffsetY = value; }
        }
        public Color ForeColor {
            get { return this.m_foreColor; }
            set { this.m_foreColor = value; }
        }
        public Color BackColor {
            get { return this.m_backColor; }
            set { this.m_backColor = value; }
        }
        public Font Font {
            get { return this.m_font; }
            set { this.m_font = value; }
        }
        #endregion
    }
}
