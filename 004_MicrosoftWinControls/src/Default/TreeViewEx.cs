/*
 * Extends the WinForms TreeView with data-bound tree building, a cached flat list of nodes, its
 * own check box and radio handling, and owner-drawn rows. Create turns DataSource into nodes
 * through TreeTool and then fills the m_nodeList cache, which NodeList, GetNodeIndex,
 * ClearChecked, GetCheckedList and the resize methods read. Mouse clicks toggle check state
 * directly and clear radio siblings, while the IsChecking flag marks bulk check changes. When
 * DrawMode is OwnerDrawText, OnDrawNode and the click, leave and select handlers go through
 * DrawItem. DrawItem paints the background, check box, icon, text and grid line in that order, and
 * the parts share the m_drawOX offset so each one starts after the previous one.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;
using Microsoft.Common;
using Microsoft.Common.Delegates;
using Microsoft.WinControls.Common;
using Microsoft.WinControls.Default.DataGrid;
using Message = System.Windows.Forms.Message;
using Point = System.Drawing.Point;

#endregion

namespace Microsoft.WinControls.Default
{
    /// <summary>
    /// Declares its own CheckBoxes and ImageList properties, which hide the TreeView members of the
    /// same names. Setting them changes only what this class draws, not the native control's check
    /// boxes or image list.
    /// </summary>
    public class TreeViewEx : TreeView
    {
        /// <summary>
        /// These are public delegate fields rather than events, so outside code can assign or
        /// invoke them directly. AfterMouseDown is invoked at the end of OnMouseDown.
        /// </summary>
        public DataChangedHandler DataChanged;
        public MouseEventHandler AfterMouseDown;
        public EventHandler AfterResetEvent;
        public EventHandler AfterActivate;
        public EventHandler MsgHandler;

        /// <summary>
        /// When true, DrawItem ends each owner-drawn row with a full-width line in m_GridLineColor
        /// along its bottom pixel.
        /// </summary>
        bool m_isGridMode;
        Color m_GridLineColor = Color.Silver;

        /// <summary>
        /// Flat cache of the tree's nodes, built by RefreshNodeList. Only Create, ClearNodes and
        /// the NodeList getter's null-or-empty check renew it, so other changes to Nodes are not
        /// reflected until RefreshNodeList is called.
        /// </summary>
        List<TreeNode> m_nodeList;
        /// <summary>
        /// Extra horizontal gap that DrawText adds after the check box and icon widths.
        /// </summary>
        int m_textOffsetX;

        /// <summary>
        /// Highlight for the selected row. GetCurrentNodeBackColor uses the opacity below as the
        /// alpha when it is under 255, so the defaults paint 200,200,200 at alpha 150.
        /// </summary>
        Color m_currentNodeBackColor = Color.FromArgb(200, 200, 200);
        int m_currentNodeBackOpacity = 150;

        /// <summary>
        /// Running x offset inside one owner-drawn row. DrawItem resets it to 0, DrawCheckBox and
        /// DrawIcon add their image widths, and DrawText starts after the total.
        /// </summary>
        int m_drawOX;
        /// <summary>
        /// True while check states are changed in bulk: during ClearChecked and while radio
        /// siblings are cleared in OnMouseDown.
        /// </summary>
        bool m_isChecking;

        /// <summary>
        /// The node last highlighted by OnAfterSelect and the back color it had before, kept so the
        /// color can be restored when the selection moves.
        /// </summary>
        TreeNode m_lastNode;
        Color m_lastBackColor = Color.Empty;

        public TreeViewEx()
        {
            InitializeComponent();
            // Double buffering with all painting in WM_PAINT reduces flicker when owner-drawn rows
            // are repainted.
            this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            // This style is needed for OnNotifyMessage to be called at all, and that override is
            // where erase-background messages are dropped.
            this.SetStyle(ControlStyles.EnableNotifyMessage, true);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // TreeViewEx
            // 
            this.ResumeLayout(false);

        }
        /// <summary>
        /// 与显示相关的呈现
        /// </summary>
        [Browsable(false)]
        protected DataGridViewEx Grid { get; set; }

        #region Property


        /// <summary>
        /// 树的节点列表
        /// </summary>
        [Browsable(false)]
        public List<TreeNode> NodeList
        {
            get
            {
                // An empty list counts as missing, so for an empty tree every read of NodeList
                // rebuilds the list.
                if (m_nodeList == null || m_nodeList.Count == 0)
                {
                    RefreshNodeList();
                }
                return m_nodeList;
            }
            set
            {
                // The given list replaces the cache as it is; nothing checks it against Nodes.
                m_nodeList = value;
            }
        }
        [Browsable(false)]
        public bool IsChecking
        {
            // Only set and read by this class's bulk operations; code outside the class can read
            // it to tell bulk changes from single user toggles.
            get { return m_isChecking; }
            set { m_isChecking = value; }
        }

        public bool IsGridMode
        {
            get { return m_isGridMode; }
            set { m_isGridMode = value; }
        }
        /// <summary>
        /// 线条颜色
        /// </summary>
        public Color GridLineColor
        {
            get { return m_GridLineColor; }
            set { m_GridLineColor = value; }
        }

        /// <summary>
        /// 文本写入区的偏移位置
        /// </summary>
        public int TextOffsetX
        {
            get { return m_textOffsetX; }
            set { m_textOffsetX = value; }
        }

        /// <summary>
        /// 图标的纵向偏移位置
        /// </summary>
        public int IconOffsetY { get; set; }
        public Color CurrentNodeBackColor
        {
            get { return m_currentNodeBackColor; }
            set { m_currentNodeBackColor = value; }
        }
        public int CurrentNodeBackOpacity
        {
            get { return m_currentNodeBackOpacity; }
            set { m_currentNodeBackOpacity = value; }
        }
        public bool CheckBoxes { get; set; }

        public ImageList ImageList { get; set; }

        public string PrimaryMember { get; set; }
        public string DisplayMember { get; set; }
        public string ValueMember { get; set; }
        /// <summary>
        /// 父节点的成员字段名，结合primaryMember即可定义父子关系
        /// </summary>
        public string ParentMember { get; set; }
        /// <summary>
        /// 状态字段的成员名，可以是true/false或0、1，也可以是其他值，配合StatusTrueValue和StatusFalseValue
        /// </summary>
        public string StatusMember { get; set; }

        /// <summary>
        /// 状态字段为True时的字段值
        /// </summary>
        public string StatusTrueValue { get; set; }

        /// <summary>
        /// 状态字段为False时的字段值
        /// </summary>
        public string StatusFalseValue { get; set; }

        /// <summary>
        /// 可用性字段的成员名
        /// </summary>
        public string DisabledMember { get; set; }

        /// <summary>
        /// 可用性字段为不可用时的字段值
        /// </summary>
        public string DisabledValue { get; set; }

        /// <summary>
        /// 顶级节点的主键值，一般为0或空字符串等
        /// </summary>
        public Object RootValue { get; set; }
        /// <summary>
        /// 如同报表的数据块DataClass
        /// </summary>
        [Browsable(false)]
        public Object DataSource { get; set; }
        #endregion
        #region 公共接口
        /// <summary>
        /// 产生数据展示
        /// </summary>
        public void Create(Object _dataSource = null)
        {
            // A null argument keeps the stored DataSource, so Create() rebuilds from the source
            // set earlier; the local is then pointed at DataSource so both paths read the same
            // object.
            if (_dataSource != null)
            {
                DataSource = _dataSource;
            }

            _dataSource = DataSource;
            //必须提供数据源及字段信息
            if (DataSource == null
                || string.IsNullOrEmpty(PrimaryMember)
                || string.IsNullOrEmpty(DisplayMember)
                || string.IsNullOrEmpty(ParentMember)
                )
            {
                // Shows a warning and leaves the tree unchanged when the source or any of
                // PrimaryMember, DisplayMember or ParentMember is missing.
                System.Windows.Forms.MessageBox.Show("必须提供DataSource、DiplayName、ParentMember", "使用提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            //一般在进入查询之前已有准备好的对象
            List<object> items = Microsoft.Common.Entity.ConvertObjectToList<Object>(_dataSource);
            //传入的数据类型和节点
            TreeNode parentNode = Microsoft.WinControls.Common.TreeTool.CreateTreeNode(items, PrimaryMember, ParentMember, DisplayMember, "", RootValue);
            // The returned node only holds the tree; its children become the top-level nodes, and
            // the holder itself is never added.
            TreeNodeCollection nodes = parentNode.Nodes;
            // Nodes already in the tree stay, and the new top-level nodes are appended after them.
            foreach (TreeNode node in nodes)
            {
                // Only top-level nodes are given DefaultCheckBox style here, and DrawCheckBox
                // later reads that style.
                if (CheckBoxes)
                {
                    node.SetOptionStyle(OptionStyle.DefaultCheckBox);
                }
                Nodes.Add(node);
            }
            // Rebuilds the cache so NodeList and GetNodeIndex include the nodes just added.
            RefreshNodeList();
        }
        /// <summary>
        /// 刷新节点列表
        /// </summary>
        public void RefreshNodeList()
        {
            // The order of this list comes from TreeTool.BrowserNodesToList; GetNodeIndex reports
            // positions in that order.
            m_nodeList = Microsoft.WinControls.Common.TreeTool.BrowserNodesToList(this);
        }

        /// <summary>
        /// 调整宽和高
        /// </summary>
        public System.Drawing.Size ResetToFitSize()
        {
            // An empty tree returns 0,0 and leaves Width and Height unchanged.
            if (Nodes.Count == 0)
            {
                return new System.Drawing.Size(0, 0);
            }
            var list = this.NodeList;
            int maxWidth = 0;
            int indent = Indent;
            int count = 0;
            foreach (TreeNode node in list)
            {
                // Width is measured over all cached nodes, whether visible or not. For example,
                // with Indent 19 a level-2 node 80 px wide needs 19*2+80 = 118.
                int width = indent * node.Level + node.Bounds.Width;
                if (width > maxWidth)
                {
                    maxWidth = width;
                }
                if (GetNodeVisible(node))
                {
                    count++;
                }
            }
            // Adds the first root's left edge and 5 px of slack; with Nodes[0].Bounds.X = 20 and a
            // maximum of 118, the width becomes 143.
            int resizeWidth = Nodes[0].Bounds.X + maxWidth + 5;
            // Height counts only nodes that TreeTool reports as visible, at ItemHeight each; 6
            // visible rows of 18 px give 108.
            int resizeHeight = count * ItemHeight;
            this.Width = resizeWidth;
            this.Height = resizeHeight;


            return new System.Drawing.Size(resizeWidth, resizeHeight);
        }


        /// <summary>
        /// 调整高度以适应可见的行
        /// </summary>
        public int ResetToFitHeight()
        {
            if (Nodes.Count == 0)
            {
                return 0;
            }
            var list = this.NodeList;
            int count = 0;
            foreach (TreeNode node in list)
            {
                if (GetNodeVisible(node))
                {
                    count++;
                }
            }
            // Same height rule as ResetToFitSize, but the width is left unchanged.
            int resizeHeight = count * ItemHeight;
            this.Height = resizeHeight;

            return resizeHeight;
        }


        /// <summary>
        /// 返回Node在树中的排位
        /// </summary>
        /// <param name="_node"></param>
        /// <returns></returns>
        public int GetNodeIndex(TreeNode _node = null)
        {
            // Without an argument the selected node is used, and if nothing is selected the result
            // is -1.
            if (_node == null)
            {
                if (SelectedNode == null)
                {
                    return -1;
                }
                _node = SelectedNode;
            }
            if (NodeList == null)
            {
                RefreshNodeList();
            }
            // Matches by reference, so a node added after the last cache refresh also returns -1.
            for (int i = 0; i < NodeList.Count; i++)
            {
                if (_node == NodeList[i])
                {
                    return i;
                }
            }
            return -1;
        }
        /// <summary>
        /// 清空节点
        /// </summary>
        public void ClearNodes()
        {
            // Selection is dropped first. The cache becomes an empty list, so the next NodeList
            // read rebuilds it, and any attached grid loses its data.
            SelectedNode = null;
            m_nodeList = new List<TreeNode>();
            Nodes.Clear();
            if (Grid != null)
            {
                Grid.DataSource = null;
            }
        }

        /// <summary>
        /// 清空检查产生check==true时
        /// </summary>
        public void ClearChecked()
        {
            if (m_nodeList == null || m_nodeList.Count == 0)
            {
                RefreshNodeList();
            }
            // Brackets the loop so the resets are marked as a bulk change rather than user
            // toggles.
            IsChecking = true;
            foreach (TreeNode node in m_nodeList)
            {
                node.Checked = false;
            }
            IsChecking = false;
        }



        /// <summary>
        /// 设置树的可用性
        /// </summary>
        /// <param name="_value"></param>
        public void SetEnabled(bool _value)
        {
            // Besides Enabled, the fore and back colors are switched, to black on white when
            // enabled and to silver on 250,250,250 when disabled. Each color is assigned only when
            // it differs from the current one.
            this.Enabled = _value;
            if (_value)
            {
                if (this.ForeColor != Color.Black)
                {
                    this.ForeColor = Color.Black;
                }
                if (this.BackColor != Color.White)
                {
                    this.BackColor = Color.White;
                }
            }
            else
            {
                if (this.ForeColor != Color.Silver)
                {
                    this.ForeColor = Color.Silver;
                }

                Color color = Color.FromArgb(250, 250, 250);
                if (this.BackColor != color)
                {
                    this.BackColor = color;
                }

            }
        }

        /// <summary>
        /// 获取Node.Tag的值
        /// </summary>
        /// <returns></returns>
        public List<Object> GetCheckedList()
        {
            List<Object> list = new List<object>();
            if (CheckBoxes)
            {
                // Reads the list through NodeList, which builds it when it is missing. Only checked
                // nodes that have a non-null Tag are returned.
                foreach (TreeNode node in NodeList)
                {
                    if (node.Checked && node.Tag != null)
                    {
                        list.Add(node.Tag);
                    }
                }
            }
            else if (this.SelectedNode != null && this.SelectedNode.Tag != null)
            {
                // Without check boxes, the selected node's Tag stands in for the checked set, so
                // the list holds at most one item.
                list.Add(this.SelectedNode.Tag);
            }

            return list;
        }

        #endregion
        #region protected method

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Set before the hit test; the radio-sibling resets below run while it is true.
            this.IsChecking = true;

            // Hit-tests at x 0, so the row under the cursor is found no matter how far right the
            // click is.
            TreeNode node = GetNodeAt(0, e.Y);
            // The rightmost 20 px are treated as the vertical scroll bar and ignored, as are
            // clicks below the last row.
            if (e.X > this.Width - 20 || node == null) // 滚动条的区域
            {
                return;
            }
            if (node != null)
            {
                SelectedNode = node;
            }

            // Only clicks at or right of the node bounds toggle the check state. Clicks in the
            // indent area to the left toggle the node's expansion instead; the plus/minus box and
            // the check box left of the bounds are handled by the TreeView itself.
            if (e.X >= node.Bounds.X)
            {
                var type = node.GetOptionStyle();
                //处理有互斥的情况，仍要处理父类的set部分
                if (node.Parent != null && type.ToString().ToLower().IndexOf("radio") >= 0)
                {
                    foreach (TreeNode brother in node.Parent.Nodes)
                    {
                        if (brother != node)
                        {
                            brother.Checked = false;
                        }
                    }
                }
                // The flag is cleared before the clicked node toggles, so this one change happens
                // with IsChecking false, unlike the sibling resets above.
                this.IsChecking = false;
                node.Checked = !node.Checked;
            }
            else if (node.Nodes.Count > 0 && HitTest(e.X, e.Y).Location == TreeViewHitTestLocations.Indent)
            {
                // Clicking the indent area of a node with children flips its expanded state.
                if (node.IsExpanded)
                {
                    node.Collapse();
                }
                else
                {
                    node.Expand();
                }
            }

            this.IsChecking = false;

            // Pending messages, such as repaints caused by the check change, are processed before
            // AfterMouseDown runs.
            Application.DoEvents();
            if (AfterMouseDown != null)
            {
                AfterMouseDown(this, e);
            }
        }


        protected override void OnNodeMouseClick(TreeNodeMouseClickEventArgs e)
        {
            base.OnNodeMouseClick(e);
            // Repaints the selected row right away so its owner-drawn highlight shows after the
            // click.
            RefreshCurrentNode();
        }



        protected override void OnDrawNode(DrawTreeNodeEventArgs e)
        {
            // Child nodes whose bounds start at x 0 are skipped without painting, and DrawItem
            // applies the same rule.
            if (e.Node.Parent != null)
            {
                if (e.Node.Bounds.X == 0)
                {
                    return;
                }
            }
            // The node's bounds are cleared to the control's back color before either drawing
            // path.
            e.Graphics.FillRectangle(new SolidBrush(this.BackColor), e.Bounds);
            Graphics g = e.Graphics;
            // In OwnerDrawText mode all row content comes from DrawItem, and the base drawing is
            // skipped.
            if (DrawMode == TreeViewDrawMode.OwnerDrawText)
            {
                DrawItem(g, e.Node);
                return;
            }
            base.OnDrawNode(e);
        }


        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            // Redraws the selected row when focus leaves, because GetForeColor depends on Focused
            // when a Grid is attached.
            RefreshCurrentNode();
        }

        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            base.OnAfterSelect(e);
            //取消上次选中的颜色
            if (m_lastNode != null)
            {
                // Restores the previous node's recorded color, or the control's back color if none
                // was recorded.
                Color color = (m_lastBackColor != Color.Empty) ? m_lastBackColor : this.BackColor;
                m_lastNode.BackColor = color;
            }
            // Records the new node's own color, or the control's color if it has none, before
            // overwriting it.
            m_lastBackColor = (e.Node.BackColor != Color.Empty) ? e.Node.BackColor : this.BackColor;
            m_lastNode = e.Node;
            // An empty CurrentNodeBackColor falls back to the system highlight color.
            Color currentColor = (CurrentNodeBackColor != Color.Empty) ? CurrentNodeBackColor : SystemColors.Highlight;
            e.Node.BackColor = currentColor;
        }

        /// <summary>
        /// 防止treeView控件闪烁
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // WinForms reads CreateParams whenever it creates the window handle, so the extra
                // style is applied to every handle.
                cp.ExStyle |= 0x02000000;
                return cp;
            }
        }


        /// <summary>
        /// 忽略擦除背景的消息
        /// </summary>
        /// <param name="m"></param>
        protected override void OnNotifyMessage(Message m)
        {
            // Every other notification still goes to the base handler.
            if (m.Msg != 0x14)
            {
                base.OnNotifyMessage(m);
            }
        }
        #endregion
        #region 私有方法

        private bool GetNodeVisible(TreeNode _node)
        {
            return Microsoft.WinControls.Common.TreeTool.GetNodeVisible(_node);
        }

        private void RefreshCurrentNode()
        {
            if (SelectedNode != null)
            {
                // Draws with a Graphics from CreateGraphics, outside the paint cycle. DrawItem
                // does nothing unless DrawMode is OwnerDrawText.
                DrawItem(this.CreateGraphics(), SelectedNode);
            }
        }

        private void DrawItem(Graphics _g, TreeNode _node)
        {
            // Only OwnerDrawText is handled, and child nodes at x 0 are skipped as in OnDrawNode.
            if (DrawMode != TreeViewDrawMode.OwnerDrawText || (_node.Bounds.X == 0 && _node.Parent != null))
            {
                return;
            }
            // The offset is reset per row, because each row's check box and icon widths are added
            // from zero.
            m_drawOX = 0;
            _g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            _g.CompositingQuality = CompositingQuality.HighSpeed;

            // The bounds are taken before drawing so DrawLine places the grid line at this row's
            // bottom edge.
            Rectangle rect = _node.Bounds;
            DrawItemBackground(_g, _node);
            if (CheckBoxes)
            {
                DrawCheckBox(_g, _node);
            }
            DrawIcon(_g, _node);
            DrawText(_g, _node);
            if (IsGridMode)
            {
                DrawLine(_g, _node, rect);
            }

        }
        private void DrawItemBackground(Graphics _g, TreeNode _node)
        {
            // Compared with the opacity-adjusted color, the same color used for the fills below.
            Color currentColor = GetCurrentNodeBackColor();
            //根本不是当前节点时要处理一下
            if (_node != SelectedNode)
            {
                // A row that is no longer selected but still carries the highlight color is given
                // the control's back color, and nothing is painted here.
                if (_node.BackColor == currentColor)
                {
                    _node.BackColor = this.BackColor;
                }
                return;
            }
            Rectangle rect = _node.Bounds;
            SolidBrush brush = new SolidBrush(this.BackColor);
            // The node's bounds, one pixel larger each way, are cleared so the old text does not
            // show through the translucent fill.
            Rectangle drawRect = new Rectangle(rect.X, rect.Y, rect.Width + 1, rect.Height + 1);
            //需要把文本区域清理干净
            _g.FillRectangle(brush, drawRect);
            //绘制颜色背景区
            brush = new SolidBrush(currentColor);
            // The highlight spans the full control width from x 0, not just the text bounds.
            drawRect = new Rectangle(0, rect.Y, this.Width, rect.Height);
            _g.FillRectangle(brush, drawRect);
            //再绘制文本颜色
            SolidBrush textBackBrush = new System.Drawing.SolidBrush(currentColor);
            Rectangle textBackRect = new Rectangle(0, rect.Y, this.Width, rect.Height);
            _g.FillRectangle(textBackBrush, textBackRect);
        }
        private void DrawCheckBox(Graphics _g, TreeNode _node)
        {
            // Nothing is drawn for style None or when CheckBoxes is off, and m_drawOX stays
            // unchanged.
            OptionStyle type = _node.GetOptionStyle();
            if (type == OptionStyle.None || CheckBoxes == false)
            {
                return;
            }

            Image image = GetOptionIcon(_g, _node);
            if (image != null)
            {
                int x, y;
                x = _node.Bounds.X;
                // The image is centered vertically in the row; a 13 px image in an 18 px row
                // starts at Bounds.Y + 2.
                y = _node.Bounds.Y + (_node.Bounds.Height - image.Height) / 2;
                if (x > 0 && y > 0)
                {
                    _g.DrawImage(image, x, y);
                }
            }
            //绘图的位置调整
            if (image != null)
            {
                // The offset grows by the image width even when the image was not drawn because x
                // or y was 0 or less.
                m_drawOX += image.Size.Width;
            }
        }

        private void DrawIcon(Graphics _g, TreeNode _node)
        {

            // Without this class's ImageList no icon is drawn and m_drawOX is not advanced.
            if (ImageList == null)
            {
                return;
            }
            ImageList.ImageCollection icons = this.ImageList.Images;
            Image image = null;

            // The selected node prefers SelectedImageKey, and ImageKey is the fallback when that
            // key is empty or not in the list.
            if (_node == SelectedNode && !string.IsNullOrEmpty(_node.SelectedImageKey))
            {
                if (icons.ContainsKey(_node.SelectedImageKey))
                {
                    image = icons[_node.SelectedImageKey];
                }
            }
            if (image == null && !string.IsNullOrEmpty(_node.ImageKey))
            {
                if (icons.ContainsKey(_node.ImageKey))
                {
                    image = icons[_node.ImageKey];
                }
            }
            if (image == null)
            {
                return;
            }
            int x, y;
            // Sits 2 px after the check box. With a 16 px check box the icon starts at Bounds.X +
            // 18, while m_drawOX grows only by the icon width.
            x = _node.Bounds.X + m_drawOX + 2;
            y = _node.Bounds.Y + (_node.Bounds.Height - image.Height) / 2 + IconOffsetY;
            if (x > 0 && y > 0)
            {
                // A disabled control draws a disabled version made by GraphicsTool.
                if (!Enabled)
                {
                    image = GraphicsTool.GetDisableImage(image as Bitmap);
                }
                _g.DrawImage(image, x, y);
                // Unlike the check box, the icon advances the offset only when it was actually
                // drawn.
                m_drawOX += image.Width;
            }
        }
        private void DrawText(Graphics _g, TreeNode _node)
        {
            Rectangle rect = _node.Bounds;
            Color foreColor = GetForeColor(_node);
            int x, y;
            // With a 16 px check box, a 16 px icon and TextOffsetX 4, the text starts at Bounds.X
            // + 36.
            x = _node.Bounds.X + m_drawOX + m_textOffsetX;
            // Centers the measured text height in ItemHeight; with ItemHeight 20 and a 15 px text
            // height, y is rect.Y + 2 after truncation.
            y = (int)(rect.Y + (ItemHeight - _g.MeasureString(_node.Text, this.Font).Height) / 2);
            // A negative result, for rows scrolled partly above the top, is clamped to 1; the
            // point below then adds one more pixel.
            if (y < 0)
            {
                y = 1;
            }
            Point point = new Point(x, y + 1);
            // A node's own font overrides the control's font.
            Font font = (_node.NodeFont == null) ? this.Font : _node.NodeFont;
            //最后绘制文本到界面，指定背景的区域
            _g.DrawString(_node.Text, font, new System.Drawing.SolidBrush(foreColor), point);
        }

        private void DrawLine(Graphics _g, TreeNode _node, Rectangle _rect)
        {
            Pen pen = new System.Drawing.Pen(new SolidBrush(GridLineColor));
            int startPointX, startPointY;
            startPointX = 0;
            // The line runs along the row's last pixel row, across the full control width.
            startPointY = _rect.Y + _rect.Height - 1;
            int endPointX = this.Width;
            int endPointY = startPointY;
            _g.DrawLine(pen, startPointX, startPointY, endPointX, endPointY);
        }
        /// <summary>
        /// 获取CheckBox的图形
        /// </summary>
        /// <param name="_g"></param>
        /// <param name="_node"></param>
        /// <returns></returns>
        private Image GetOptionIcon(Graphics _g, TreeNode _node)
        {
            OptionStyle type = _node.GetOptionStyle();
            Font font = (_node.NodeFont != null) ? _node.NodeFont : this.Font;
            Color forColor = (_node.ForeColor != Color.Empty) ? _node.ForeColor : this.ForeColor;
            // Keeps the color but sets alpha 180, so the drawn check boxes and radios look lighter
            // than the text.
            forColor = Color.FromArgb(180, forColor.R, forColor.G, forColor.B);

            Image image = null;
            // Any style not listed here, including None, returns null.
            switch (type)
            {
                //w7或xp的风格
                case OptionStyle.SystemCheckBox:
                    image = (_node.Checked) ? Properties.Resources.check_system_true : Properties.Resources.check_system_false;
                    break;
                //自绘CheckBox带文字和图标
                case OptionStyle.DefaultCheckBox:
                    image = IconProvider.GetOptionCheckBox(_g, font, forColor, Color.Empty, _node.Checked);
                    break;
                //w7或xp的风格
                case OptionStyle.SystemRadio:
                    image = (_node.Checked) ? Properties.Resources.radio_system_true : Properties.Resources.radio_system_false;
                    break;
                //自绘Radio带文字和图标
                case OptionStyle.DefaultRadio:
                    image = IconProvider.GetOptionRadio(_g, font, forColor, _node.Checked);
                    break;
            }
            return image;
        }

        /// <summary>
        /// 先按定义的Color值，如果没定义节点的颜色时表头的颜色
        /// </summary>
        /// <param name="_node"></param>
        /// <returns></returns>
        private Color GetForeColor(TreeNode _node)
        {
            Color foreColor = Color.Empty;
            if (this.Grid != null)
            {
                // With a Grid attached, the selected row gets highlight text only while the tree
                // has focus; other rows use the grid's default cell color, and node colors are
                // ignored.
                bool isSelected = (_node == SelectedNode && this.Focused);
                foreColor = isSelected ? SystemColors.HighlightText : this.Grid.DefaultCellStyle.ForeColor;
            }
            else
            {
                // Without a Grid, the node's own color is used, falling back to the control's
                // color.
                foreColor = (_node.ForeColor != Color.Empty) ? _node.ForeColor : this.ForeColor;
            }

            //当用户禁掉表格时
            if (!this.Enabled)
            {
                // A disabled control always draws silver text, whatever was chosen above.
                foreColor = Color.Silver;
            }


            return foreColor;
        }

        private Color GetCurrentNodeBackColor()
        {
            // An opacity of 255 or more returns the color as it is.
            if (CurrentNodeBackOpacity >= 255)
            {
                return CurrentNodeBackColor;
            }
            // Color.FromArgb throws ArgumentException for an alpha below 0, so a negative opacity
            // fails here.
            Color currentColor = Color.FromArgb(CurrentNodeBackOpacity, CurrentNodeBackColor.R, CurrentNodeBackColor.G, CurrentNodeBackColor.B);
            return currentColor;
        }


        #endregion
    }
}
