/*
 * Provides a small caption-button strip with minimize, maximize, restore and close labels that act
 * on the parent form. Clicks are dispatched by control name in buttons_click. After a state
 * change, ResetFace shows either maximize or restore, hides buttons the parent form disallows, and
 * reorders the labels. Because all four are docked Right, that z-order decides where each one
 * appears.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.WinControls.Common;
namespace Microsoft.WinControls.zShare.Base {
    public partial class FormButtonsBox : UserControl {
        public FormButtonsBox() {
            InitializeComponent();
            btnMax.Image = GraphicsTool.GetTransparentBackgroundImage(Microsoft.WinControls.Properties.Resources.maxbox1);
            btnRestore.Image = GraphicsTool.GetTransparentBackgroundImage(Microsoft.WinControls.Properties.Resources.returnbox1);
            btnClose.Image = GraphicsTool.GetTransparentBackgroundImage(Microsoft.WinControls.Properties.Resources.closeBox1);
            btnMin.Image = GraphicsTool.GetTransparentBackgroundImage(Microsoft.WinControls.Properties.Resources.minbox1);
        }

        public bool IsOnlyShowCloseButton { get; set; }

        private void buttons_click(object sender, EventArgs e) {
            // Dispatch relies on the designer Name strings, so renaming a label silently stops its
            // click from doing anything.
            string name = (sender as Control).Name;
            switch (name) {
                case "btnMin":
                    this.ParentForm.WindowState = FormWindowState.Minimized;
                    ResetFace();
                    break;
                case "btnMax":
                    this.ParentForm.WindowState = FormWindowState.Maximized;
                    ResetFace(); 
                    break;
                case "btnRestore":
                    this.ParentForm.WindowState = FormWindowState.Normal;
                    ResetFace(); 
                    break;
                case "btnClose":
                    // Setting DialogResult closes a modal parent; a non-modal parent is closed directly.
                    this.ParentForm.DialogResult = DialogResult.Cancel;
                    if (!this.ParentForm.Modal) {
                        this.ParentForm.Close();
                    }
                    break;
            }
        }

        public void ResetFace() {
            if (this.ParentForm == null || !this.Visible) {
                return;
            }

            // In the Minimized state, neither case matches, so the maximize and restore visibility
            // stays as it was.
            switch (this.ParentForm.WindowState) {
                case FormWindowState.Maximized:
                    this.btnRestore.Visible = true;
                    this.btnMax.Visible = false;
                    break;
                case FormWindowState.Normal:
                    this.btnRestore.Visible = false;
                    this.btnMax.Visible = true;
                    break;
            }

            if (this.IsOnlyShowCloseButton) {

                this.btnMax.Visible = false;
                this.btnMin.Visible = false;
                this.btnRestore.Visible = false;
            } 

            if (!this.ParentForm.MinimizeBox) {
                this.btnMin.Visible = false;
            }

            if (!this.ParentForm.MaximizeBox) {
                this.btnMax.Visible = false;
            }

            // Docked controls are laid out from the back of the z-order to the front. Close
            // therefore takes the rightmost slot, and Min ends up leftmost, giving Min, Max or
            // Restore, Close from left to right.
            this.btnClose.BringToFront();
            this.btnMax.BringToFront();
            this.btnRestore.BringToFront();
            this.btnMin.BringToFront();
        }
    }
}
