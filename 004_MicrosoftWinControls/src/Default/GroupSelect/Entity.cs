/*
 * Holds the settings for a grouped selection display in two plain property bags that have field
 * defaults and no behavior. GroupItemConfig holds the item size, radius, margin and padding. It
 * also holds colors for the normal, selected and mouse-over states, the data member names for
 * display, value, status and disabled values, a data source, an arrange mode and the single-select
 * rules. GroupHeaderConfig holds fonts, colors, paddings and widths for a title part and a tail
 * part, plus member names for the header text. Every property only reads or writes its field, so
 * values are stored exactly as set, with no validation and no change notification.
 */
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Microsoft.WinControls.Base;
using Microsoft.WinControls.Default.CheckBoxList;
using Microsoft.Common;

namespace Microsoft.WinControls.Default.GroupSelect
{
    public class GroupItemConfig
    {
        /// <summary>
        /// All four AnchorStyles flags are combined by default, and the setter stores any
        /// combination unchanged.
        /// </summary>
        private AnchorStyles m_arcAnchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        /// <summary>
        /// Width and Height start at 0 and are not checked, so zero or negative sizes are passed on
        /// as given.
        /// </summary>
        private int m_width;
        private int m_height;
        /// <summary>
        /// Defaults to 8, with no range check, so 0 or negative values are kept as assigned.
        /// </summary>
        private int m_radius = 8;

        /// <summary>
        /// Padding is a struct, so changing one side means assigning a whole new Padding through
        /// the property. Margin defaults to 1 on every side and Padding to 0.
        /// </summary>
        private Padding m_margin = new Padding(1);
        private Padding m_padding = new Padding(0);

        /// <summary>
        /// Both the normal and the selected border color start as Color.Empty, while the fore and
        /// back colors start from the system ControlText and Control colors.
        /// </summary>
        private System.Drawing.Color m_BorderColor = Color.Empty;
        private System.Drawing.Color m_ForeColor = SystemColors.ControlText;
        private System.Drawing.Color m_BackColor = SystemColors.Control;

        private System.Drawing.Color m_selectedBorderColor = Color.Empty;
        /// <summary>
        /// The selected colors start equal to the normal ones, so a selected item shows no color
        /// change until these are assigned.
        /// </summary>
        private System.Drawing.Color m_selectedForeColor = SystemColors.ControlText;
        private System.Drawing.Color m_selectedBackColor = SystemColors.Control;

        /// <summary>
        /// The mouse-over colors also start equal to the normal colors, so hovering changes nothing
        /// until they are set.
        /// </summary>
        private System.Drawing.Color m_mouseOverForeColor = SystemColors.ControlText;
        private System.Drawing.Color m_mouseOverBackColor = SystemColors.Control;
                
        public AnchorStyles ArcAnchor
        {
            get { return m_arcAnchor; }
            set { m_arcAnchor = value; }
        }


        public int Radius
        {
            get { return m_radius; }
            set { m_radius = value; }
        }


        public System.Windows.Forms.Padding Margin
        {
            get { return m_margin; }
            set { m_margin = value; }
        }


        public Padding Padding
        {
            get { return m_padding; }
            set { m_padding = value; }
        }

        public int Width
        {
            get { return m_width; }
            set { m_width = value; }
        }

        public int Height
        {
            get { return m_height; }
            set { m_height = value; }
        }
                
        public System.Drawing.Color BorderColor
        {
            get { return m_BorderColor; }
            set { m_BorderColor = value; }
        }

        public System.Drawing.Color ForeColor
        {
            get { return m_ForeColor; }
            set { m_ForeColor = value; }
        }

        public System.Drawing.Color BackColor
        {
            get { return m_BackColor; }
            set { m_BackColor = value; }
        }

        /// <summary>
        /// Starts as null, and this class supplies no fallback font.
        /// </summary>
        public System.Drawing.Font SelectedFont { get; set; }

        public System.Drawing.Color SelectedBorderColor
        {
            get { return m_selectedBorderColor; }
            set { m_selectedBorderColor = value; }
        }

        public System.Drawing.Color SelectedForeColor
        {
            get { return m_selectedForeColor; }
            set { m_selectedForeColor = value; }
        }

        public System.Drawing.Color SelectedBackColor
        {
            get { return m_selectedBackColor; }
            set { m_selectedBackColor = value; }
        }

        public System.Drawing.Color MouseOverForeColor
        {
            get { return m_mouseOverForeColor; }
            set { m_mouseOverForeColor = value; }
        }

        public System.Drawing.Color MouseOverBackColor
        {
            get { return m_mouseOverBackColor; }
            set { m_mouseOverBackColor = value; }
        }


        /// <summary>
        /// 显示字段
        /// </summary>
        public string DisplayMember { get; set; }
        
        /// <summary>
        /// 值字段
        /// </summary>
        public string ValueMember { get; set; }
        /// <summary>
        /// 状态字段
        /// </summary>
        public string StatusMember { get; set; }
        /// <summary>
        /// 选中时状态字段的值
        /// </summary>
        public string StatusTrueValue { get; set; }
        /// <summary>
        /// 未选中时状态字段的值
        /// </summary>
        public string StatusFalseValue { get; set; }
            
        /// <summary>
        /// 是否禁用状态字段
        /// </summary>
        public string DisabledMember { get; set; }
            
        /// <summary>
        /// 禁用状态
        /// </summary>
        public string DisabledValue { get; set; }

        /// <summary>
        /// 数据源
        /// </summary>
        [Browsable(false)]
        public object DataSource { get; set; }

        public ArrangeMode ArrangeMode { get; set; }

        /// <summary>
        /// Backing field for IsOnlySelectOne. It is false by default, like IsAllowEmpty, so
        /// multiple selection is the starting mode.
        /// </summary>
        private bool m_isOnlySelectOne;
        /// <summary>
        /// 是否只能选择一个值
        /// </summary>
        public bool IsOnlySelectOne
        {
            get { return m_isOnlySelectOne; }
            set { m_isOnlySelectOne = value; }
        }

        /// <summary>
        /// 单选时是否可以空置，即允许所有条目为未选中状态
        /// </summary>
        public bool IsAllowEmpty { get; set; }
    }

    /// <summary>
    /// Describes a group header made of a title part and a tail part. Every property is a plain
    /// getter and setter over the defaults given on the fields below.
    /// </summary>
    public class GroupHeaderConfig
    {
        /// <summary>
        /// Starts as null, and this class applies no formatting with it.
        /// </summary>
        private string m_titleFormat;
        private string m_displayMember;
        /// <summary>
        /// Width defaults to 100 and TitleWidth to 50. Neither value adjusts the other.
        /// </summary>
        private int m_width = 100;
       
        #region 标题
        private System.Drawing.Color m_titleBorderColor = Color.Silver;
        /// <summary>
        /// Defaults are 10 for X and 5 for Y, stored without any checks.
        /// </summary>
        private int m_titleZoomX = 10;
        private int m_titleZoomY = 5;
        /// <summary>
        /// Each instance builds its own 9-point Font objects for the title and the tail. The Font
        /// setters replace the stored reference rather than making a copy.
        /// </summary>
        private Font m_titleFont = new Font("宋体",9);
        /// <summary>
        /// Title and tail text default to opaque RGB(70, 70, 70) on a white background.
        /// </summary>
        private System.Drawing.Color m_titleForeColor = System.Drawing.Color.FromArgb(70, 70, 70);
        private System.Drawing.Color m_titleBackColor = System.Drawing.Color.White;
        private Padding m_titlePadding = new Padding(0);
        private int m_titleWidth = 50;
        /// <summary>
        /// Each instance starts with its own new BorderParameters.
        /// </summary>
        private BorderParameters m_titleBorder = new BorderParameters();
        #endregion
        #region 附属条
        private Font m_tailFont = new Font("宋体", 9);
        private System.Drawing.Color m_tailForeColor = System.Drawing.Color.FromArgb(70, 70, 70);
        private System.Drawing.Color m_tailBackColor = System.Drawing.Color.White;
        private Padding m_tailPadding = new Padding(0);
        #endregion
        public string TitleFormat
        {
            get { return m_titleFormat; }
            set { m_titleFormat = value; }
        }

        #region Properties of Title
        public int Width
        {
            get { return m_width; }
            set { m_width = value; }
        }

        public Padding TitlePadding
        {
            get { return m_titlePadding; }
            set { m_titlePadding = value; }
        }

        public Font TitleFont
        {
            get { return m_titleFont; }
            set { m_titleFont = value; }
        }
        

        public System.Drawing.Color TitleForeColor
        {
            get { return m_titleForeColor; }
            set { m_titleForeColor = value; }
        }

        public System.Drawing.Color TitleBackColor
        {
            get { return m_titleBackColor; }
            set { m_titleBackColor = value; }
        }

        public int TitleWidth
        {
            get { return m_titleWidth; }
            set { m_titleWidth = value; }
        }

        public BorderParameters TitleBorder
        {
            get { return m_titleBorder; }
            set { m_titleBorder = value; }
        }

        public int TitleZoomX
        {
            get { return m_titleZoomX; }
            set { m_titleZoomX = value; }
        }

        public int TitleZoomY
        {
            get { return m_titleZoomY; }
            set { m_titleZoomY = value; }
        }
        #endregion
        #region Properties of Tail
        public Font TailFont
        {
            get { return m_tailFont; }
            set { m_tailFont = value; }
        }

        public System.Drawing.Color TailForeColor
        {
            get { return m_tailForeColor; }
            set { m_tailForeColor = value; }
        }

        public System.Drawing.Color TailBackColor
        {
            get { return m_tailBackColor; }
            set { m_tailBackColor = value; }
        }
        public Padding TailPadding
        {
            get { return m_tailPadding; }
            set { m_tailPadding = value; }
        }
        #endregion
        /// <summary>
        /// Both member names are stored as plain strings, and nothing here checks that they exist
        /// on any data object.
        /// </summary>
        public string DisplayMember
        {
            get { return m_displayMember; }
            set { m_displayMember = value; }
        }

        public string OwnerMember { get; set; }
    }
}
