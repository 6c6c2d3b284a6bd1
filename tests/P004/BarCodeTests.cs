/*
 * Checks BarCodeTool by drawing real images and reading them back. Draw paints content onto a
 * white 200×80 bitmap with Code 128 requested. DarkPixels counts how much ink landed. The QR test
 * decodes its own output with a ZXing reader.
 */
using System;
using System.Drawing;
using Microsoft.WinControls.Common;
using Xunit;
using ZXing;
using ZXing.Common;
using ZXing.QrCode;

namespace Till.Tests.P004
{
    public class BarCodeTests
    {
        /// <summary>
        /// Walks every pixel with GetPixel and counts those whose red channel is below 100. On a
        /// white background this serves as a rough measure of how many bars were painted.
        /// </summary>
        static int DarkPixels(Bitmap bmp)
        {
            int n = 0;
            for (int x = 0; x < bmp.Width; x++)
                for (int y = 0; y < bmp.Height; y++)
                    if (bmp.GetPixel(x, y).R < 100) n++;
            return n;
        }

        static Bitmap Draw(string content)
        {
            var bmp = new Bitmap(200, 80);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                // A new Bitmap starts as transparent black, whose red is 0, so without this clear
                // every pixel would count as dark and the > 500 checks could never fail.
                g.Clear(Color.White);
                BarCodeTool.CreateBarCode(g, new Rectangle(0, 0, 200, 80), content, SystemFonts.DefaultFont,
                    new EncodingOptions { Width = 200, Height = 80 }, BarcodeFormat.CODE_128, new Rectangle(0, 0, 200, 80));
            }
            return bmp;
        }

        // Thirteen digits switch the requested Code 128 to EAN-13, whose writer checks the check
        // digit; other long content keeps Code 128, and four characters or fewer go through the
        // BarcodeLib stand-in (Code 128 as well).
        [Fact]
        public void ThirteenDigitsAreDrawnAsEan13AndShortContentAsCode128()
        {
            Assert.True(DarkPixels(Draw("6901234567892")) > 500);
            // This differs from the first value only in its last digit, so the ArgumentException
            // comes from check-digit validation rather than from the length.
            Assert.Throws<ArgumentException>(() => Draw("6901234567890"));
            Assert.True(DarkPixels(Draw("690123456789")) > 500);
            Assert.True(DarkPixels(Draw("A12")) > 500);
        }

        [Fact]
        public void QrCodeIsWrittenAsUtf8()
        {
            var options = new QrCodeEncodingOptions { Width = 120, Height = 120 };
            var img = (Bitmap)BarCodeTool.CreateQRCode(options, BarcodeFormat.QR_CODE, "订单 0001");
            // The helper writes CharacterSet into the caller's options object, which is why the
            // assertion reads it from options after the call.
            Assert.Equal("UTF-8", options.CharacterSet);
            // Decoding the bitmap must give back the exact non-ASCII text, which only works if its
            // bytes were written in the character set checked above.
            var result = new BarcodeReader().Decode(img);
            Assert.Equal("订单 0001", result.Text);
        }
    }
}
