/*
 * Shows a bordered bar with an icon and a prompt, centered over a container, as a busy indicator.
 * The static Show method either reuses a WaitBar already in the container or adds a new one, and
 * it sets the wait cursor. Hide stores the container in each bar's Tag, clears IsProcessiong and
 * starts a 300 ms timer. When the timer ticks, it removes every WaitBar from that container and
 * restores the default cursor, unless Show has run again in the meantime. ResetSize fits the bar
 * to the measured prompt text and the icon image.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Microsoft.WinControls.Properties;
using Cursors = System.Windows.Forms.Cursors;
using Label = System.Windows.Forms.Label;

namespace Microsoft.WinControls
{
    /// <summary>
    /// 等待界面
    /// </summary>
    public class WaitBar : UserControl
    {
        /// <summary>
        /// Show sets this to true and Hide sets it to false. stopTimer_Tick removes the bar only
        /// while it is false.
        /// </summary>
        private bool m_isProcessiong = false;
        /// <summary>
        /// Setting this value re-runs ResetSize.
        /// </summary>
        private IconStyle m_iconStyle = IconStyle.Default;
        private IContainer components;
        private Label lblIcon;
        /// <summary>
        /// The timer is public because Hide and stopTimer_Tick start and stop it on bars found in a
        /// container.
        /// </summary>
        public System.Windows.Forms.Timer stopTimer;
        private Label lblPrompt;

        public WaitBar()
        {
            InitializeComponent();
            this.ResetSize();
        }

        /// <summary>
        /// Reading and writing Text go to the prompt label. A write also resizes the bar to fit the
        /// new text.
        /// </summary>
        public override string Text
        {
            get
            {
                return this.lblPrompt.Text;
            }
            set
            {
                this.lblPrompt.Text = value;
                this.ResetSize();
            }
        }

        public IconStyle IconStyle
        {
            get
            {
                return m_iconStyle;
            }

            set
            {
                m_iconStyle = value;
                this.ResetSize();
            }
        }

        /// <summary>
        /// 是否正在处理
        /// </summary>
        public bool IsProcessiong
        {
            get
            {
                return m_isProcessiong;
            }
            set
            {
                m_isProcessiong = value;
            }
        }

        protected override void  OnLoad(EventArgs e)
        {
 	        base.OnLoad(e);
            this.ResetSize();
            // The prompt is centered and shifted 18 pixels right, and the icon is placed 22 pixels
            // to its left. For example, with a width of 300 and a prompt width of 200, the prompt
            // is at 68 and the icon at 46.
            this.lblPrompt.Left = (this.Width - this.lblPrompt.Width) / 2 + 18;
            this.lblIcon.Left = this.lblPrompt.Left - 22;            
        }

        protected override void  OnSizeChanged(EventArgs e)
        {
 	        base.OnSizeChanged(e);
            // ResetSize sets Width and Height, which can raise SizeChanged again. The nested call
            // computes the same size, so the recursion stops there.
            this.ResetSize();
        }

        protected override void  OnFontChanged(EventArgs e)
        {
 	        base.OnFontChanged(e);
            this.ResetSize();
        }

        protected override void OnPaddingChanged(EventArgs e)
        {
            base.OnPaddingChanged(e);
            this.ResetSize();
        }


        /// <summary>
        /// 文本改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lblPrompt_textChanged(object sender, EventArgs e)
        {
            this.ResetSize();
        }




        /// <summary>
        /// The container comes from Tag, which Hide sets. The cursor is reset only when no later
        /// Show has claimed the bar again.
        /// </summary>
        private void stopTimer_Tick(object sender, EventArgs e)
        {
            // The timer is stopped first, so each Hide leads to at most one removal attempt.
            this.stopTimer.Stop();

            //获得容器
            Control container = this.Tag as Control;
            if (container == null)
            {
                return;
            }

            //是否正在处理
            if (this.IsProcessiong)
            {
                // Show was called again after Hide, so the bar stays in place.
                return;
            }

            //设置鼠标光标
            container.Cursor = Cursors.Default;

            //移上等待条
            for (int i = 0; i < container.Controls.Count; i++)
            {
                Control c = container.Controls[i];
                WaitBar waitbar = c as WaitBar;
                if (waitbar != null)
                {
                    container.Controls.Remove(waitbar);
                    waitbar.stopTimer.Stop();
                    waitbar.Dispose();
                    // Removing a control shifts the later ones down, so the index is stepped back
                    // to check the same slot again.
                    i--;
                }
             }

        }

        /// <summary>
        /// 显示同步控件
        /// </summary>
        /// <param name="_container">父容器</param>
        public static void Show(string _message, int _width, int _offsetY, Control _container, Color _backColor, bool _isShowBorder = true)
        {
            // The container is brought to the front so the bar is drawn above its sibling
            // controls.
            _container.BringToFront();

            //设置鼠标光标
            _container.Cursor = Cursors.WaitCursor;

            //查看是否已存在
            foreach (Control c in _container.Controls)
            {
                if (c is WaitBar)
                {
                    // When a bar is reused, a null message sets the fixed default prompt, while an
                    // empty string is applied as given. A new bar keeps its default text for both
                    // null and empty.
                    if (_message != null)
                    {
                        (c as WaitBar).Text = _message;   
                    }
                    else
                    {
                        (c as WaitBar).Text = "请稍侯, 系统正在处理..........";  
                    }


                    // DoEvents processes pending messages, so the new text and cursor are painted
                    // before the caller continues working on this thread.
                    Application.DoEvents();

                    _container.Cursor = Cursors.WaitCursor;

                    WaitBar wb = c as WaitBar;
                    // Setting this back to true cancels a removal that a pending timer tick from
                    // an earlier Hide would otherwise perform.
                    wb.IsProcessiong = true;
                    return;
                }
            }

            //移上等待条
            WaitBar waitBar = new WaitBar();
            // The bar is centered, then raised by _offsetY. For example, a container 400 high and
            // a bar 83 high give a top of 158 minus the offset.
            waitBar.Top = (_container.Height - waitBar.Height) / 2 - _offsetY;
            waitBar.Left = (_container.Width - waitBar.Width) / 2;
            if (!string.IsNullOrEmpty(_message))//如果传入参数为null, 不改变"控件"上默认的提示文字
            {
                waitBar.Text = _message;
            }
            _container.Controls.Add(waitBar);
            if (!_isShowBorder)
            {
                waitBar.BorderStyle = System.Windows.Forms.BorderStyle.None;
            }
            waitBar.BackColor = _backColor;
            
            waitBar.Show();
            waitBar.BringToFront();
            
            //设置鼠标光标
            _container.Cursor = Cursors.WaitCursor;

            //是否正在处理
            waitBar.IsProcessiong = true;

            // DoEvents paints the new bar before the caller's work blocks the UI thread.
            Application.DoEvents();
        }

        /// <summary>
        /// 隐藏同步控件
        /// </summary>
        public static void Hide(Control _container)
        {
            // Calls the two-argument overload with no delay.
            Hide(_container, 0);
        }

        /// <summary>
        /// The delay is a Thread.Sleep on the calling thread. Removal happens later, on the timer
        /// tick.
        /// </summary>
        public static void Hide(Control _container, int _delayTime = 100)
        {
            //延时毫秒数
            Thread.Sleep(_delayTime);

            //搜索等待条 
            foreach (Control c in _container.Controls)
            {
                WaitBar waitBar = c as WaitBar;
                if (waitBar != null)
                {
                    // The tick handler gets the container from Tag, so Tag must be set here before
                    // the timer starts.
                    waitBar.Tag = _container;
                    waitBar.IsProcessiong = false;
                    waitBar.stopTimer.Start();
                }
            }
        }

        /// <summary>
        /// 根据图标大小和・・・・・的长度，计算并重新设置宽度和高度
        /// </summary>
        private void ResetSize()
        {
            // The height is the larger of the text height and the icon height. The width is the
            // icon width plus the text width, each plus 2, plus the left and right padding. For
            // example, a 200x12 text with a 16x16 icon gives a width of 220 plus padding and a
            // height of 16 plus padding.
            Graphics g = this.CreateGraphics();
            SizeF sizePrompt = g.MeasureString(this.Text, this.Font);
            Size sizeIcon = this.lblIcon.Image.Size;

            int maxHeight = sizePrompt.Height > sizeIcon.Height ? (int)sizePrompt.Height : sizeIcon.Height;

            //重新设置Width和Height，并重绘图标和文字
            this.lblIcon.Width = sizeIcon.Width + 2;
            this.lblPrompt.Width = (int)sizePrompt.Width+2;
            this.Width = this.Padding.Left + this.lblIcon.Width + this.lblPrompt.Width + this.Padding.Right;
            this.Height = this.Padding.Top + this.Padding.Bottom + maxHeight;
        }

        /// <summary>
        /// Disposing components also disposes stopTimer, which was created inside that container.
        /// </summary>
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
            this.stopTimer = new System.Windows.Forms.Timer(this.components);
            this.lblIcon = new System.Windows.Forms.Label();
            this.lblPrompt = new System.Windows.Forms.Label();
            
            this.SuspendLayout();
            // 
            // stopTimer
            // 
            this.stopTimer.Interval = 300;
            this.stopTimer.Tick += new System.EventHandler(this.stopTimer_Tick);
            // 
            // lblIcon
            // 
            this.lblIcon.BackColor = System.Drawing.Color.Transparent;
            this.lblIcon.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblIcon.Image = Resources.loadingDefault;
            this.lblIcon.Location = new System.Drawing.Point(0, 0);
            this.lblIcon.Name = "lblIcon";
            this.lblIcon.Size = new System.Drawing.Size(59, 83);
            this.lblIcon.TabIndex = 39;
            this.lblIcon.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblPrompt
            // 
            this.lblPrompt.BackColor = System.Drawing.Color.Transparent;
            this.lblPrompt.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblPrompt.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblPrompt.Location = new System.Drawing.Point(59, 0);
            this.lblPrompt.Name = "lblPrompt";
            this.lblPrompt.Size = new System.Drawing.Size(397, 83);
            this.lblPrompt.TabIndex = 38;
            this.lblPrompt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblPrompt.TextChanged += new System.EventHandler(this.lblPrompt_textChanged);


            // 
            // WaitBar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(224)))), ((int)(((byte)(192)))));
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.lblPrompt);
            this.Controls.Add(this.lblIcon);
            this.Name = "WaitBar";
            this.Size = new System.Drawing.Size(456, 83);
            this.ResumeLayout(false);
        }
    }

    /// <summary>
    /// 图标风格
    /// </summary>
    public enum IconStyle
    { 
        /// <summary>
        /// 默认风格
        /// </summary>
        Default,

         /// <summary>
         /// 特制风格
         /// </summary>
        Special
    }
}
