/*
 * A panel that paints itself in full whenever CustomBoderStyle is anything other than Default. It
 * can draw rounded corners, an arrow on one side, a fading or solid shadow, a border line and a
 * header strip. Each paint builds a PanelAreasData in GetAreas from the size, indents and shadow
 * width. It then draws shadow, body fill, border and header in that order onto an off-screen
 * bitmap and copies the bitmap to the screen in one call. At runtime, layout, location and size
 * changes call ResetParameters, which widens Padding to at least ShadowWidth and zeroes the arrow
 * size when ArrowDockStyle is None. Corner and arrow paths come from GraphicsTool and BorderTool.
 */
namespace Microsoft.WinControls.Default
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using System.ComponentModel;
    using System.Drawing.Drawing2D;
    using Microsoft.WinControls.Base;
    using Microsoft.WinControls.Common;

	/// <summary>
	/// The Default style leaves painting to the base panel; every other style switches to the
	/// custom drawing in DrawBorder.
	/// </summary>
	public class PanelEx:SysPanel
    {
        
        #region 字段

        /// <summary>
        /// 控件边界圆角锚点
        /// </summary>
        private AnchorStyles m_borderAnchor;
        /// <summary>
        /// 面板自定义边框
        /// </summary>
        private CustomBorderStyle m_customBoderStyle = CustomBorderStyle.Default;
        /// <summary>
        /// 面板边框底部缩进位置
        /// </summary>
        private int m_bottomBorderIndent;
        /// <summary>
        /// 面板边框左侧缩进位置
        /// </summary>
        private int m_leftBorderIndent;
        /// <summary>
        /// 面板边框右侧缩进位置
        /// </summary>
        private int m_rightBorderIndent;
        /// <summary>
        /// 箭头箭头方向
        /// </summary>
        private ArrowDockStyle m_arrowDock;
        /// <summary>
        /// 箭头中心偏移
        /// </summary>
        private int m_arrowOffset = 50;
        /// <summary>
        /// 箭头宽度
        /// </summary>
        private int m_arrowWidth = 20;
        /// <summary>
        /// 箭头高度
        /// </summary>
        private int m_arrowHeight = 13;
        /// <summary>
        /// 箭头颜色
        /// </summary>
        private Color m_arrowColor = Color.White;
        /// <summary>
        /// 面板边框颜色
        /// </summary>
        private Color m_borderColor = Color.Silver;

        #endregion

        public PanelEx()
        {
			InitializeComponent();
            // ResizeRedraw repaints the whole panel on resize, which the drawing needs because
            // every shape is computed from Width and Height. The other two flags do all painting
            // in WM_PAINT through a buffer to reduce flicker.
            SetStyle(ControlStyles.ResizeRedraw |
                     ControlStyles.AllPaintingInWmPaint |
                     ControlStyles.OptimizedDoubleBuffer, true);
		
        }

        #region 属性

        /// <summary>
        /// 获取或设置面板自定义边框样式
        /// </summary>
        public CustomBorderStyle CustomBoderStyle
        {
            // Changing the style takes effect at the next paint, since the setter does not
            // invalidate.
            get { return m_customBoderStyle; }
            set { m_customBoderStyle = value; }
        }

        /// <summary>
        /// 获取或设置面板圆弧锚点
        /// </summary>
        public AnchorStyles ArcAnchor
        {
            get { return m_borderAnchor; }
            set
            {
                m_borderAnchor = value;
                // Only in the designer does the setter repaint at once; at runtime the new corners
                // appear at the next paint.
                if (this.DesignMode)
                {
                    Refresh();
                }
            }
        }

        /// <summary>
        /// 获取或设置面板是否忽略边框
        /// </summary>
        public bool IsIgnoreBorder
        { get; set; }

        /// <summary>
        /// 获取或设置面板边框颜色
        /// </summary>
        public Color BorderColor
        {
            // Color.Empty makes the border line use BackColor instead, which blends it into the
            // fill.
            get { return m_borderColor; }
            set { m_borderColor = value; }
        }

        /// <summary>
        /// 获取或设置圆角半径
        /// </summary>
        public int Radius
        { get; set; }

        /// <summary>
        /// 获取或设置边框底部缩进位置
        /// </summary>
        public int BottomBorderIndent
        {
            get { return m_bottomBorderIndent; }
            set { m_bottomBorderIndent = value; }
        }

        /// <summary>
        /// 获取或设置边框左侧缩进位置
        /// </summary>
        public int LeftBorderIndent
        {
            get { return m_leftBorderIndent; }
            set { m_leftBorderIndent = value; }
        }

        /// <summary>
        /// 获取或设置边框右侧缩进位置
        /// </summary>
        public int RightBorderIndent
        {
            get { return m_rightBorderIndent; }
            set { m_rightBorderIndent = value; }
        }

        /// <summary>
        /// 获取或设置面板是否隐藏左侧边框
        /// </summary>
        public bool IsHideLeftBorder
        { get; set; }

        /// <summary>
        /// 获取或设置面板是否隐藏顶部边框
        /// </summary>
        public bool IsHideTopBorder
        { get; set; }

        /// <summary>
        /// 获取或设置面板是否隐藏右侧边框
        /// </summary>
        public bool IsHideRightBorder
        { get; set; }

        /// <summary>
        /// 获取或设置面板是否隐藏底部边框
        /// </summary>
        public bool IsHideBottomBorder
        { get; set; }

        /// <summary>
        /// 获取或设置页眉宽度
        /// </summary>
        public int HeaderWidth
        { get; set; }

        /// <summary>
        /// 获取或设置页眉高度
        /// </summary>
        public int HeaderHeight
        { get; set; }

        /// <summary>
        /// 获取或设置页眉背景颜色
        /// </summary>
        public Color HeaderBackColor
        { get; set; }

        /// <summary>
        /// 获取或设置是否忽略填充页眉背景颜色
        /// </summary>
        public bool IsIgnoreFillHeaderBackColor
        { get; set; }

        /// <summary>
        /// 获取或设置底部收割线是否显示
        /// </summary>
        public bool HeaderBottomLineVisible
        { get; set; }

        /// <summary>
        /// 获取或设置底部收割线颜色
        /// </summary>
        public Color HeaderBottomLineColor
        { get; set; }

        /// <summary>
        /// 获取或设置底部收割线X坐标偏移
        /// </summary>
        public int HeaderBottomLineOffsetX
        { get; set; }

        /// <summary>
        /// 获取或设置底部收割线Y坐标偏移
        /// </summary>
        public int HeaderBottomLineOffsetY { get; set; }

        /// <summary>
        /// 获取或设置底部收割线宽度偏移
        /// </summary>
        public int HeaderBottomLineOffsetWidth { get; set; }

        /// <summary>
        /// 获取或设置阴影显示方向
        /// </summary>
        public ShadowDirection ShadowDirection
        { get; set; }

        /// <summary>
        /// 获取或设置阴影宽度
        /// </summary>
        public int ShadowWidth
        { get; set; }

        /// <summary>
        /// 获取或设置阴影的颜色
        /// </summary>
        public Color ShadowColor
        { get; set; }

        /// <summary>
        /// 具体箭头在哪个方位
        /// </summary>
        public ArrowDockStyle ArrowDockStyle
        {
            get { return m_arrowDock; }
            set { m_arrowDock = value; }
        }

        /// <summary>
        /// 中心偏移位置
        /// </summary>
        public int ArrowOffset
        {
            // Defaults to 50. RefreshFace also writes it before repainting.
            get { return m_arrowOffset; }
            set { m_arrowOffset = value; }
        }

        /// <summary>
        /// 箭头自身宽度
        /// </summary>
        public int ArrowWidth
        {
            get { return m_arrowWidth; }
            set { m_arrowWidth = value; }
        }
        /// <summary>
        /// 如果箭头在左侧，那么这个值表示箭头的向左裸露的长度
        /// </summary>
        public int ArrowHeight
        {
            // Besides sizing the arrow, this value moves the header's left edge and shortens the
            // divider line when the arrow is on the left or right.
            get { return m_arrowHeight; }
            set { m_arrowHeight = value; }
        }
      
        /// <summary>
        /// 获取或设置面板是否暂停绘制
        /// </summary>
        internal bool IsSupspendDrawing
        { get; set; }

        /// <summary>
        /// 获取或设置面板是否修复圆角四周的瑕疵
        /// </summary>
        internal bool IsRepairArc
        { get; set; }

        #endregion

        #region 公开方法

        /// <summary>
        /// 面板界面刷新
        /// </summary>
        /// <param name="_arrowOffsetValue">箭头偏移值</param>
        public void RefreshFace(int _arrowOffsetValue)
        {
            ArrowOffset = _arrowOffsetValue;
            // Paints immediately on a Graphics from CreateGraphics, without waiting for an
            // invalidate, so the moved arrow shows at once.
            Graphics g = CreateGraphics();
            Rectangle r = new Rectangle(0, 0, Width, Height);
            PaintEventArgs e = new PaintEventArgs(g, r);
            OnPaint(e);
        }

        #endregion

        #region 重载方法

        /// <summary>
        /// 重载布局发生变化事件
        /// </summary>
        /// <param name="levent"></param>
        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            // ResetParameters runs only at runtime, so Padding and arrow sizes set in the designer
            // stay as entered.
            if (!this.DesignMode)
            {
                ResetParameters();
            }
        }

        /// <summary>
        /// 重载位置发生变化事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLocationChanged(EventArgs e)
        {
            base.OnLocationChanged(e);
            if (!this.DesignMode)
            {
                ResetParameters();
            }
        }
        
        /// <summary>
        /// 重载大小发生变化事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            if (!this.DesignMode)
            {
                ResetParameters();
            }
        }

        /// <summary>
        /// 重载绘制背景方法
        /// </summary>
        /// <param name="e">Windows Form事件对象</param>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            //自定义边框时不绘制基类背景，因为背景画刷将会填充我们预定义的圆形控件边框
            if (m_customBoderStyle == CustomBorderStyle.Default
                && !IsSupspendDrawing)
            {
                // The base background is drawn only for the Default style. Custom styles fill
                // their own shape, and ClearBack paints the area outside it with the parent's
                // color.
                base.OnPaintBackground(e);
            }
        }

        /// <summary>
        /// 重载绘制方法
        /// </summary>
        /// <param name="e">Windows Form事件对象</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (m_customBoderStyle != CustomBorderStyle.Default
                && !IsSupspendDrawing)
            {
                DrawBorder(e);
            }

            // Runs even for the Default style and after the border, drawing short gray lines over
            // the two top corner pixels. The left corner gets a vertical and a horizontal
            // two-pixel line, and the right corner gets the columns Width-2 and Width-1 over rows
            // 0 and 1.
            if (IsRepairArc)//修复圆角
            {
                Color cellColor = Color.FromArgb(189, 189, 189);
                Pen cellBrush = new Pen(cellColor);
                e.Graphics.DrawLine(cellBrush, 0, 0, 0, 1);
                e.Graphics.DrawLine(cellBrush, 0, 0, 1, 0);

                cellColor = Color.FromArgb(170, 170, 170);
                cellBrush = new Pen(cellColor);
                e.Graphics.DrawLine(cellBrush, this.Width - 2, 0, this.Width - 2, 1);
                e.Graphics.DrawLine(cellBrush, this.Width - 1, 0, this.Width - 1, 1);
            }
        }

        /// <summary>
        /// 重写参数
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                //开启控件双缓冲，当重绘缓冲区时不会显示按键抬起的抖动画面
                CreateParams param = base.CreateParams;
                // WS_EX_COMPOSITED makes Windows paint this window and its children bottom to top
                // with double buffering.
                param.ExStyle |= 0x02000000;    // WS_EX_COMPOSITED
                return param;
            }
        }

        /// <summary>
        /// 重载系统消息通知
        /// </summary>
        /// <param name="m">WinForm Message</param>
        protected override void OnNotifyMessage(Message m)
        {
            if (m.Msg != 0x14)
            {// 禁止擦除背景.
                base.OnNotifyMessage(m);
            }
        }

        #endregion

        #region 处理方法

        /// <summary>
        /// 绘制 边框
        /// </summary>
        /// <param name="_esrc"></param> 
        private void DrawBorder(PaintEventArgs _esrc)
        {
            // Everything is drawn on a bitmap the size of the panel and then copied in one
            // DrawImage call. Width and Height must be positive here, because a Bitmap cannot be
            // created with a zero size.
            Bitmap bmp = new Bitmap(Width, Height);    //作图区域
            Graphics g = Graphics.FromImage(bmp);
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighSpeed;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SystemDefault;

            // The clear runs with HighSpeed smoothing so the rectangle has hard edges. Smoothing
            // is switched to HighQuality only afterwards, for the curved shapes.
            ClearBack(g);         
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
            // The areas are computed once per paint and shared by shadow, fill and border. The
            // header is derived from BorderArea.
            PanelAreasData areas = GetAreas();

            // The order matters: the shadow goes first so the body fill covers its inner part, the
            // border follows the fill so the outline stays visible, and the header is drawn over
            // the fill.
            DrawShadow(g, areas);  //绘制面板阴影

            FillInner(g, areas);           //填充控件皮肤区域
            DrawBorder(g, areas);          //绘制控件边框
            DrawHeader(g, areas);          //绘制控件头部

            _esrc.Graphics.DrawImage(bmp, 0, 0);
            g.Dispose();
            bmp.Dispose();
        }

        /// <summary>
        /// 清除背景
        /// </summary>
        /// <param name="_g"></param>
        private void ClearBack(Graphics _g)
        {
            Rectangle activeRect =
                new Rectangle(-1, -1, Width + 1, Height + 1);
            // The rectangle runs from -1 to Width, which covers every pixel. The parent's
            // BackColor shows through wherever the rounded shape leaves the corners open, so the
            // panel must have a parent when it paints.
            _g.FillRectangle(new SolidBrush(Parent.BackColor), activeRect);
        }
        
        /// <summary>
        /// 绘制阴影
        /// </summary>
        /// <param name="_g"></param>
        /// <param name="_areas"></param>
        private void DrawShadow(Graphics _g, PanelAreasData _areas)
        {
            // A ShadowWidth of 0 or less draws no shadow.
            if (ShadowWidth > 0)
            {
                Rectangle workerRect =
                    _areas.WorkArea;  //可用区域

                if (ShadowDirection == ShadowDirection.Outer)
                {
                    // Layers go from the innermost (i = ShadowWidth) to the outermost (i = 0),
                    // each inset by i on every side. Because every layer is a filled shape, the
                    // centre collects all the alpha and the edge only the faintest. With
                    // ShadowWidth 3, the alpha is 100, 66, 44, then 29.
                    for (int i = ShadowWidth; i >= 0;i-- )
                    {
                        Rectangle activeRect =new Rectangle(workerRect.X + i, workerRect.Y + i,
                     workerRect.Width - 2 * i, workerRect.Height - 2 * i);

                        ArcArgsData arcArgsData =
                            GraphicsTool.ConvertToArcArguments(ArcAnchor, Radius);

                        ArrowArgsData arrowArgsData = new ArrowArgsData();
                        arrowArgsData.DockStyle = ArrowDockStyle;
                        arrowArgsData.Offset = ArrowOffset;
                        // The arrow widens with each outer layer so the shadow also shows around
                        // it. With ArrowWidth 20 and ShadowWidth 3, it is 20 on the innermost
                        // layer and 26 on the outermost.
                        arrowArgsData.Width = ArrowWidth + 2 * ShadowWidth - 2 * i;
                        arrowArgsData.Height = ArrowHeight;

                        Color shadowColor = ShadowColor;
                        Color cellBgColor = Color.FromArgb(
                                (int)(100 / Math.Pow(1.5, ShadowWidth - i)), shadowColor.R, shadowColor.G, shadowColor.B);
                        SolidBrush cellBrush = new SolidBrush(cellBgColor);

                        GraphicsPath arcPath =
                               BorderTool.GetArcArrowBorderPath(activeRect, arcArgsData, arrowArgsData);

                        _g.FillPath(cellBrush, arcPath);
                    }
                }
                else
                {
                    // Any direction other than Outer draws ShadowWidth layers from the outside in,
                    // each with a fixed alpha of 150. The arrow width goes from ArrowWidth +
                    // 2*ShadowWidth down to ArrowWidth + 2.
                    for (int i = 0; i < ShadowWidth;i++ )
                    {
                        Rectangle activeRect =                     
                        new Rectangle(workerRect.X + i, workerRect.Y + i,
                     workerRect.Width - 2 * i, workerRect.Height - 2 * i);

                        ArcArgsData arcArgsData =
                            GraphicsTool.ConvertToArcArguments(ArcAnchor, Radius);

                        ArrowArgsData arrowArgsData = new ArrowArgsData();
                        arrowArgsData.DockStyle = ArrowDockStyle;
                        arrowArgsData.Offset = ArrowOffset;
                        arrowArgsData.Width = ArrowWidth + 2 * ShadowWidth - 2 * i;
                        arrowArgsData.Height = ArrowHeight;

                        Color shadowColor = ShadowColor;
                        int Alpha = 150;
                        Color cellBgColor = Color.FromArgb(Alpha, shadowColor.R, shadowColor.G, shadowColor.B);
                        SolidBrush cellBrush = new SolidBrush(cellBgColor);

                        GraphicsPath arcPath =
                               BorderTool.GetArcArrowBorderPath(activeRect, arcArgsData, arrowArgsData);

                        _g.FillPath(cellBrush, arcPath);
                    }
                }
            }
        }

        /// <summary>
        /// 绘制标题
        /// </summary>
        /// <param name="_g"></param>
        /// <param name="_areas"></param>
        private void DrawHeader(Graphics _g, PanelAreasData _areas)
        {
            #region 计算页眉绘制区域

             Rectangle borderRect =   _areas.BorderArea;

             bool isIgnoreArrowPath = true;      //标题区域应该忽略箭头区域

             // The header starts as the top HeaderHeight strip of BorderArea.
             Rectangle headerArea = new Rectangle(borderRect.X,
                                                       _areas.BorderArea.Y,
                                                       _areas.BorderArea.Width,
                                                       HeaderHeight);
             // With the arrow on top, the header path keeps the arrow, so the arrow is filled in
             // the header color.
             if (ArrowDockStyle == ArrowDockStyle.Top)
             {
                isIgnoreArrowPath = false;
             }
            else if (HeaderWidth > 0)
            {
                headerArea.X = ArrowHeight;
                headerArea.Width = HeaderWidth;
            }
            else if (ArrowDockStyle == ArrowDockStyle.Left)
            {
                headerArea.X = ArrowHeight;
                headerArea.Width = headerArea.Width - ArrowHeight;
            }

             #endregion

            #region 绘制页眉箭头部分和背景


            // Only the Left and Top flags of ArcAnchor are passed to the header path, so any Right
            // or Bottom corner rounding is dropped. For example, Top|Bottom|Left|Right becomes
            // Top|Left.
            String cellAnchor = ArcAnchor.ToString();
            AnchorStyles cellStyle = AnchorStyles.None;
            if (cellAnchor.IndexOf("Left") >= 0)
                cellStyle |= AnchorStyles.Left;
            if (cellAnchor.IndexOf("Top") >= 0)
                cellStyle |= AnchorStyles.Top;

             GraphicsPath cellPath =
                   GetPath(headerArea,
                                cellStyle,
                                isIgnoreArrowPath);

              if (!IsIgnoreFillHeaderBackColor)
              {
                  SolidBrush headerBrush = new SolidBrush(HeaderBackColor);
                  _g.FillPath(headerBrush, cellPath);
              }
             #endregion

             #region 绘制收割线

             if (HeaderBottomLineVisible && HeaderBottomLineColor != Color.Empty)
             {
                 Pen headerPen = new Pen(HeaderBottomLineColor, 1f);
                 int cellX = headerArea.Left;
                 int cellY = headerArea.Top + HeaderHeight + HeaderBottomLineOffsetY;
                 int cellWidth = ArrowDockStyle == ArrowDockStyle.Left ||
                    ArrowDockStyle == ArrowDockStyle.Right
                    ? Width - ArrowHeight : Width;

                 cellWidth -= HeaderBottomLineOffsetWidth;
                _g.DrawLine(headerPen,cellX,
                                       cellY,
                                       cellX + cellWidth,
                                       cellY);
             }

             #endregion
        }

        /// <summary>
        /// 填充内部区域
        /// </summary>
        /// <param name="_g"></param>
        /// <param name="_areas"></param>
        private void FillInner(Graphics _g, PanelAreasData _areas)
        {
            // With the base background skipped, this is the only fill of the body, including the
            // arrow, in BackColor.
            SolidBrush brush = new SolidBrush(BackColor);
            GraphicsPath path = _areas.BorderPath;

            _g.FillPath(brush, path);
        }

        /// <summary>
        /// 绘制边框
        /// </summary>
        /// <param name="_g"></param>
        /// <param name="_areas"></param>
        private void DrawBorder(Graphics _g,PanelAreasData _areas)
        {
            // IsIgnoreBorder leaves the filled shape without an outline.
            if (IsIgnoreBorder)
            {
                return;
            }

            Pen pen = new Pen(m_borderColor!=Color.Empty 
                ? m_borderColor : BackColor);
            GraphicsPath path =
                _areas.BorderPath;

            _g.DrawPath(pen, path);
        }

        /// <summary>
        /// 获取边界区域
        /// </summary>
        /// <returns></returns>
        private PanelAreasData GetAreas()
        {
            //绘图区域
            PanelAreasData areas = new PanelAreasData();
            // There is no top indent; the work area always starts at Y 0.
            int cellWidth = LeftBorderIndent + RightBorderIndent;

            // The -1 on width and height keeps a one-pixel outline at the right and bottom inside
            // the bitmap.
            Rectangle cellRect =
                new Rectangle(LeftBorderIndent,
                                    0,
                                    Width - cellWidth - 1,
                                    Height - BottomBorderIndent - 1);
            areas.WorkArea = cellRect;

            // The border shape is inset by ShadowWidth on every side of the work area. For
            // example, Width 200, Height 100, zero indents and ShadowWidth 4 give WorkArea
            // (0,0,199,99) and BorderArea (4,4,191,91).
            Rectangle borderRect =
                new Rectangle(ShadowWidth + LeftBorderIndent, ShadowWidth,
                                   cellRect.Width - 2 * ShadowWidth,
                                   cellRect.Height - 2 * ShadowWidth);
            areas.BorderArea = borderRect;
            areas.BorderPath = GetPath(borderRect, ArcAnchor);

            return areas;
        }

        /// <summary>
        /// 返回圆角路径
        /// </summary>
        /// <param name="_rect"></param>
        /// <param name="_rectArcAnchor"></param>
        /// <param name="_isIgnoreArrowPath"></param>
        /// <returns></returns>
        private GraphicsPath GetPath(Rectangle _rect, 
            AnchorStyles _rectArcAnchor, 
            bool _isIgnoreArrowPath = false)
        {
            ArcArgsData arcArgsData =
                GraphicsTool.ConvertToArcArguments(_rectArcAnchor, Radius);

            GraphicsPath path;

            // By default the path includes the arrow. The header asks for the plain rounded
            // outline unless the arrow is on top.
            if (!_isIgnoreArrowPath)
            {
                ArrowArgsData arrowArgsData = new ArrowArgsData();
                arrowArgsData.DockStyle = ArrowDockStyle;
                arrowArgsData.Width = ArrowWidth;
                arrowArgsData.Height = ArrowHeight;
                arrowArgsData.Offset = ArrowOffset;

                path = BorderTool.GetArcArrowBorderPath(_rect,
                    arcArgsData, arrowArgsData);
            }
            else
            {//不包含箭头区域
                path = BorderTool.GetArcBorderPath(_rect,
                                                             arcArgsData);
            }

            return path;
        }
        
        /// <summary>
        /// 重新刷新参数由于是QQ皮肤因此箭头优先，四边边框随影子会隔一定距离
        /// 比如阴影区域过大，箭头区域最小，那么箭头将会显示不全，
        /// </summary>
        private void ResetParameters()
        {
            // Each side of Padding is raised to at least ShadowWidth so docked children do not
            // cover the shadow. For example, Padding (2,10,2,2) with ShadowWidth 5 becomes
            // (5,10,5,5). A repeat call computes the same Padding.
            if (ShadowWidth > 0)
            {
                int cellOffsetTop =
                    Padding.Top < ShadowWidth ? ShadowWidth : Padding.Top;
                int cellOffsetRight =
                    Padding.Right < ShadowWidth ? ShadowWidth : Padding.Right;
                int cellOffsetBottom =
                    Padding.Bottom < ShadowWidth ? ShadowWidth : Padding.Bottom;
                int cellOffsetLeft =
                    Padding.Left < ShadowWidth ? ShadowWidth : Padding.Left;

                Padding = new Padding(cellOffsetLeft, cellOffsetTop,
                    cellOffsetRight, cellOffsetBottom);
            }

            // With no arrow, its width and height become 0 so paths and header offsets ignore it.
            // They stay 0 if ArrowDockStyle is changed later, until they are set again.
            if (ArrowDockStyle == ArrowDockStyle.None)
            {
                ArrowWidth = 0;
                ArrowHeight = 0;
            }
        }

        #endregion

        #region 释放资源

        /// <summary>
        /// 清理当前使用资源
        /// </summary>
        /// <param name="disposing"> 如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Only managed resources held in the designer container are released here, then the
            // base panel disposes.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region MyRegion

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// The designer setup only suspends and resumes layout; all painting settings come from the
        /// constructor and properties.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // PanelEx
            // 

            this.ResumeLayout(false);

        }

        #endregion

    }

    /// <summary>
    /// 面板区域数据对象
    /// </summary>
    public class PanelAreasData
    {
        #region 属性
        /// <summary>
        /// 获取或设置可用的工作区域
        /// </summary>
        public Rectangle WorkArea { get; set; }

        /// <summary>
        /// 获取或设置阴影边界
        /// </summary>
        public Rectangle BorderArea { get; set; }

        /// <summary>
        /// 获取或设置边框路径
        /// </summary>
        public GraphicsPath BorderPath { get; set; }

        #endregion
    }
}
