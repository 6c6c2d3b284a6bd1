/*
 * Hosts a keyboard control in a borderless, topmost popup that stays out of the taskbar, and docks
 * the keyboard into its content panel once. Activation and every key processed by KeyBoardBase set
 * KeyIcon.IsFocused. Deactivation schedules a check 200 ms later that hides the popup only if the
 * icon is not focused, then raises AfterDeactivate. Showing the form sets the linked control's
 * IsIn property.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.WinControls.Base;
using Microsoft.WinControls.Common;
using Microsoft.Common;


namespace Microsoft.WinControls.Default.KeyBoard
{
    public class KeyBoardForm : FlatPopupBase
    {
        KeyBoarType m_keyBoardType;
        bool m_isInitedKeyboard = false;
        /// <summary>
        /// With this constructor, KeyBoard must be set before the form loads, since OnLoad docks
        /// it.
        /// </summary>
        public KeyBoardForm()
        {
            InitializeComponent();

            this.TopMost = true;
            this.ShowInTaskbar = false;

            this.FormBorderStyle = FormBorderStyle.None;
            this.StartPosition = FormStartPosition.Manual;
            this.IsShowShadow = true;
            this.IsHideWhenDeactivate = false;

            this.Padding = new Padding(0);
            this.BackColor = Color.White;

            this.ResumeLayout(false);
        }

        /// <summary>
        /// Docks the given keyboard right away; the later OnLoad call finds it already added and
        /// returns.
        /// </summary>
        public KeyBoardForm(KeyBoardBase _keyboard)
        {
            InitializeComponent();

            this.TopMost = true;
            this.ShowInTaskbar = false;

            this.FormBorderStyle = FormBorderStyle.None;
            this.StartPosition = FormStartPosition.Manual;
            this.IsShowShadow = true;
            this.IsHideWhenDeactivate = false;

            this.Padding = new Padding(0);
            this.BackColor = Color.White;
            this.KeyBoard = _keyboard;

            this.ResumeLayout(false);
            InitFace();
        }

        public KeyBoarType KeyBoardType
        {
            get
            {
                return this.m_keyBoardType;
            }
            set
            {
                this.m_keyBoardType = value;
            }
        }

        public Control KeyBoard { get; set; }

        /// <summary>
        /// Applied to the keyboard once, in InitFace; later changes do not reach it.
        /// </summary>
        public Color KeyBoardBackColor { get; set; }

        public KeyBoardIcon KeyIcon { get; set; }

        public Control LinkControl { get; set; }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            InitFace();
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (this.Visible && this.LinkControl != null)
            {
                LinkControl.SetProperty("IsIn", true);
            }
        }

        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            // KeyIcon must be set before the form is activated.
            this.KeyIcon.IsFocused = true;
        }

        protected override void OnDeactivate(EventArgs e)
        {
            // DelayHide is called by name 200 ms later, which gives a key press time to mark the
            // icon focused so the popup stays open.
            UIAssistor.AsyncCall(this, "DelayHide", null, 200);
        }

        private void InitFace()
        {
            // The guard keeps the keyboard from being added twice when both the constructor and
            // OnLoad call this.
            if (this.m_isInitedKeyboard)
            {
                return;
            }
            this.KeyBoard.Dock = DockStyle.Fill;
            this.contentPanel.Controls.Add(this.KeyBoard);
            this.KeyBoard.BackColor = KeyBoardBackColor;
            this.m_isInitedKeyboard = true;
        }

        private void DelayHide()
        {
            if (!this.KeyIcon.IsFocused)
            {
                this.Visible = false;
            }
            // AfterDeactivate is raised whether or not the popup was hidden.
            if (this.AfterDeactivate != null)
            {
                this.AfterDeactivate.Invoke(this, null);
            }
        }
        #region Windows 窗体设计器生成的代码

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
            this.SuspendLayout();
            this.contentPanel.Padding = new System.Windows.Forms.Padding(4);
            this.contentPanel.Radius = 8;
            this.contentPanel.ShadowColor = System.Drawing.Color.White;
            this.contentPanel.Size = new System.Drawing.Size(891, 249);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(891, 250);
            this.IsShowShadow = true;
            this.Name = "KeyBoardForm";
            this.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.Text = "KeyBoardForm";
            this.TopMost = true;
            this.ResumeLayout(false);
        }

        #endregion


    }
}
