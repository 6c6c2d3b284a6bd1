/*
 * Draws one checkable list row on top of the DefaultViewItem base. The base is given the whole
 * control as its area. The row adds a blue strip down the left edge while it is checked, and a
 * border drawn from the shared ItemConfig. The border can sit at the control's edges or be inset
 * by the config padding. It turns orange while the pointer is over the row.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using Microsoft.WinControls.Base;
using Microsoft.WinControls.Common;
using Microsoft.WinControls.Default.ListView;

namespace Microsoft.WinControls.Default.CheckedSet
{
    public class CheckedItemDefault : DefaultViewItem
    {
        public CheckedItemDefault()
        {
            InitializeComponent();

            // Painting everything in WM_PAINT skips the separate background erase, so the row is
            // not cleared and redrawn twice on each repaint.
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.UpdateStyles();
        }

        #region 系统属性

        /// <summary>
        /// 是否忽略Border被选中
        /// </summary>
        public bool IsIgnoreOverBorder { get; set; }

        #endregion

        #region 创建相关

        /// <summary>
        /// The item area is the full client rectangle with no inset, e.g. (0, 0, 130, 46) at the
        /// default size.
        /// </summary>
        protected override Rectangle CreateIcc()
        {
            int x = 0;
            int y = 0;
            int width = this.Width;
            int height = this.Height;
            Rectangle rect = new Rectangle(x, y, width, height);
            return rect;
        }

        protected override void DrawBorder(Graphics _g)
        {
            // The checked marker is a filled strip 6 px wide and Height-1 tall at the left edge.
            // It is drawn before the border-style check, so it still shows when the border style
            // is none.
            if (this.Checked)
            {
                Color orange = Color.FromArgb(108, 139, 211);
                SolidBrush orangeSb = new SolidBrush(orange);
                _g.FillRectangle(orangeSb, 0, 0, 6, this.Height - 1);
            }
            DefaultViewItemConfig config = this.ItemConfig;
            if (config.BorderLineStyle == CustomLineStyle.none)
            {
                return;
            }
            // Sides are picked by substring, so any anchor whose lowercase text contains "top",
            // "bottom", "left" or "right" draws that side; several sides can match at once.
            string borderAnchor = config.BorderAnchor.ToString().ToLower();
            // The orange hover pen applies only while IsIn is true and IsIgnoreOverBorder is
            // false; otherwise the configured border colour is used.
            Pen pen = this.IsIn && !this.IsIgnoreOverBorder ? new Pen(Color.Orange, 1f) : new Pen(this.ItemConfig.BorderLineColor);
            pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;

            CustomLineStyle lineStyle = config.BorderLineStyle;
            switch (lineStyle)
            {
                case CustomLineStyle.dot:
                    // A dot style draws 2 units of line and then 2 units of gap.
                    pen.DashPattern = new float[] { 2f, 2f };
                    break;
                default:
                    break;
            }
            if (this.IsBorderVisible)
            {
                // When BorderIsIndent is true, the lines run along the control's own edges. Right
                // and bottom use Width-1 and Height-1 so they stay inside the client area.
                if (config.BorderIsIndent)
                {
                    if (borderAnchor.IndexOf("top") >= 0)
                    {
                        _g.DrawLine(pen, 0, 0, this.Width, 0);
                    }
                    if (borderAnchor.IndexOf("bottom") >= 0)
                    {
                        _g.DrawLine(pen, 0, this.Height - 1, this.Width, this.Height - 1);
                    }
                    if (borderAnchor.IndexOf("left") >= 0)
                    {
                        _g.DrawLine(pen, 0, 0, 0, this.Height);
                    }
                    if (borderAnchor.IndexOf("right") >= 0)
                    {
                        _g.DrawLine(pen, this.Width - 1, 0, this.Width - 1, this.Height);
                    }
                }
                else
                {
                    // Otherwise each line is inset by the config padding. For example, with width
                    // 130 and padding 5 on all sides, the top line runs from x 5 to x 124 at y 5.
                    if (borderAnchor.IndexOf("top") >= 0)
                    {
                        _g.DrawLine(pen, config.Padding.Left, config.Padding.Top, this.Width - config.Padding.Right - 1, config.Padding.Top);
                    }
                    if (borderAnchor.IndexOf("bottom") >= 0)
                    {
                        _g.DrawLine(pen, config.Padding.Left, this.Height - config.Padding.Bottom, this.Width - config.Padding.Right - 1, this.Height - config.Padding.Bottom);
                    }
                    if (borderAnchor.IndexOf("left") >= 0)
                    {
                        _g.DrawLine(pen, config.Padding.Left, config.Padding.Top, config.Padding.Left, this.Height - config.Padding.Bottom);
                    }
                    if (borderAnchor.IndexOf("right") >= 0)
                    {
                        _g.DrawLine(pen, this.Width - config.Padding.Right - 1, config.Padding.Top, this.Width - config.Padding.Right - 1, this.Height - config.Padding.Bottom);
                    }
                }
            }
        }

        #endregion

        #region 释放相关

        /// <summary>
        /// Only the designer container is disposed here; the brush and pen made in DrawBorder are
        /// not held in fields.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region 组件设计器

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            //
            // CheckedItemDefault
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Margin = new Padding(0);
            this.Name = "CheckedItemDefault";
            this.Size = new System.Drawing.Size(130, 46);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
