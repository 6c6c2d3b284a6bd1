// Stand-in for the BarcodeLib library, which no registry serves. Only the members that
// Microsoft.WinControls' BarCodeTool calls; the Code 128 encoding is handed on to ZXing.Net.
using System;
using System.Drawing;
using ZXing;
using ZXing.Common;
using ZXing.Rendering;

namespace BarcodeLib
{
    public enum AlignmentPositions { CENTER, LEFT, RIGHT }

    public enum TYPE { CODE128 }

    /// <summary>Draws a barcode of the given type onto an image of Width x Height.</summary>
    public class Barcode : IDisposable
    {
        public bool IncludeLabel { get; set; }
        public AlignmentPositions Alignment { get; set; } = AlignmentPositions.CENTER;
        public int Width { get; set; } = 300;
        public int Height { get; set; } = 150;
        public RotateFlipType RotateFlipType { get; set; } = RotateFlipType.RotateNoneFlipNone;
        public Color BackColor { get; set; } = Color.White;
        public Color ForeColor { get; set; } = Color.Black;

        private bool m_disposed;

        public Image Encode(TYPE type, string data)
        {
            if (m_disposed) throw new ObjectDisposedException(nameof(Barcode));
            var writer = new BarcodeWriter
            {
                Format = BarcodeFormat.CODE_128,
                Options = new EncodingOptions { Height = Height, Width = 0, Margin = 0, PureBarcode = !IncludeLabel },
                Renderer = new BitmapRenderer { Foreground = ForeColor, Background = BackColor }
            };
            Bitmap bars = writer.Write(data);
            var img = new Bitmap(Width, Height);
            using (var g = Graphics.FromImage(img))
            {
                g.Clear(BackColor);
                int w = Math.Min(Width, bars.Width);
                int x = Alignment == AlignmentPositions.LEFT ? 0
                    : Alignment == AlignmentPositions.RIGHT ? Width - w : (Width - w) / 2;
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
                g.DrawImage(bars, new Rectangle(x, 0, w, Height));
            }
            bars.Dispose();
            img.RotateFlip(RotateFlipType);
            return img;
        }

        public void Dispose() { m_disposed = true; }
    }
}
