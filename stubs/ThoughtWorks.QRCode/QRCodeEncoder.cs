// Stand-in for ThoughtWorks.QRCode.Codec.QRCodeEncoder (library not served). Only the members
// QuariRel calls; the symbol itself is made by ZXing.Net's QR encoder and drawn at QRCodeScale
// pixels per module, without a quiet zone.
using System.Collections.Generic;
using System.Drawing;
using ZXing;
using ZXing.QrCode.Internal;

namespace ThoughtWorks.QRCode.Codec
{
    public class QRCodeEncoder
    {
        public enum ENCODE_MODE { ALPHA_NUMERIC, NUMERIC, BYTE }

        public enum ERROR_CORRECTION { L, M, Q, H }

        /// <summary>
        /// ZXing picks the mode from the text itself; the value is kept for the caller.
        /// </summary>
        public ENCODE_MODE QRCodeEncodeMode { get; set; } = ENCODE_MODE.BYTE;

        public int QRCodeScale { get; set; } = 4;

        /// <summary>
        /// 0 lets the encoder choose the smallest version that holds the text.
        /// </summary>
        public int QRCodeVersion { get; set; }

        public ERROR_CORRECTION QRCodeErrorCorrect { get; set; } = ERROR_CORRECTION.M;

        public Bitmap Encode(string content)
        {
            var hints = new Dictionary<EncodeHintType, object> { { EncodeHintType.CHARACTER_SET, "UTF-8" } };
            if (QRCodeVersion > 0)
            {
                hints[EncodeHintType.QR_VERSION] = QRCodeVersion;
            }
            var level = new[] { ErrorCorrectionLevel.L, ErrorCorrectionLevel.M, ErrorCorrectionLevel.Q, ErrorCorrectionLevel.H }[(int)QRCodeErrorCorrect];
            var matrix = Encoder.encode(content, level, hints).Matrix;
            int scale = QRCodeScale < 1 ? 1 : QRCodeScale;
            var bmp = new Bitmap(matrix.Width * scale, matrix.Height * scale);
            using (var g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.White);
                for (int y = 0; y < matrix.Height; y++)
                {
                    for (int x = 0; x < matrix.Width; x++)
                    {
                        if (matrix[x, y] == 1)
                        {
                            g.FillRectangle(Brushes.Black, x * scale, y * scale, scale, scale);
                        }
                    }
                }
            }
            return bmp;
        }
    }
}
