using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace QuariRel
{
    /// <summary>
    /// Shows the customer the QR code of a new order to scan with WeChat. The image is read into
    /// memory, so its file stays free; an empty or missing path shows the text alone.
    /// </summary>
    public class FrmCusScanBarcode : Form
    {
        private readonly PictureBox picQrCode = new PictureBox();
        private readonly Label lblHint = new Label();

        public FrmCusScanBarcode(string qrImagePath)
        {
            this.Text = "微信扫码支付";
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.BackColor = Color.White;
            this.ClientSize = new Size(260, 290);

            picQrCode.Name = "picQrCode";
            picQrCode.Location = new Point(20, 20);
            picQrCode.Size = new Size(220, 220);
            picQrCode.SizeMode = PictureBoxSizeMode.CenterImage;
            if (!string.IsNullOrEmpty(qrImagePath) && File.Exists(qrImagePath))
            {
                picQrCode.Image = Image.FromStream(new MemoryStream(File.ReadAllBytes(qrImagePath)));
            }

            lblHint.Name = "lblHint";
            lblHint.Location = new Point(10, 250);
            lblHint.Size = new Size(240, 30);
            lblHint.TextAlign = ContentAlignment.MiddleCenter;
            lblHint.Font = new Font("宋体", 12F);
            lblHint.Text = "请使用微信扫一扫付款";

            this.Controls.Add(picQrCode);
            this.Controls.Add(lblHint);
        }
    }
}
