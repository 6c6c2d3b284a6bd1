/*
 * Builds a borderless, centred, white form with a blue header docked at the top. The header shows
 * the product name and version from SetupConfig and a hand-cursor close box drawn as a white
 * cross. Derived forms inherit picCloser and attach their own Click to it.
 */
using System.Drawing;
using System.Windows.Forms;
using EVMETOR.XSK.Setup;

namespace EVMETOR.Win
{
    /// <summary>
    /// The borderless branded window of the setup: a 118 px header with the product name and
    /// the close box picCloser, whose Click the derived form handles.
    /// </summary>
    public class FrmBase : Form
    {
        protected PictureBox picCloser;
        private readonly Panel panlHeader;

        public FrmBase()
        {
            panlHeader = new Panel { Dock = DockStyle.Top, Height = 118, BackColor = Color.DeepSkyBlue };
            panlHeader.Controls.Add(new Label
            {
                Text = SetupConfig.ProductName + " " + SetupConfig.Version,
                ForeColor = Color.White,
                Font = new Font(Font.FontFamily, 18F),
                AutoSize = true,
                Location = new Point(24, 42)
            });
            // The box has no image; the Paint handler below draws the cross inside its 24 px
            // square.
            picCloser = new PictureBox { Size = new Size(24, 24), Anchor = AnchorStyles.Top | AnchorStyles.Right, Cursor = Cursors.Hand };
            picCloser.Paint += (s, e) =>
            {
                e.Graphics.DrawLine(Pens.White, 6, 6, 18, 18);
                e.Graphics.DrawLine(Pens.White, 18, 6, 6, 18);
            };
            panlHeader.Controls.Add(picCloser);
            // Keeps the box 32 px from the header's right edge and 8 px from its top on every
            // resize. A 600 px wide header, for example, puts it at x = 568.
            panlHeader.Resize += (s, e) => picCloser.Location = new Point(panlHeader.Width - 32, 8);
            Controls.Add(panlHeader);
            // Without a border the system title bar and its close button are gone, and picCloser
            // stands in for them.
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            BackColor = Color.White;
        }
    }
}

namespace EVMETOR.Win.DevControl
{
}
