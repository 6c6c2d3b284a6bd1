/*
 * Renders barcodes and QR codes through ZXing and BarcodeLib. CreateBarCode picks a renderer by
 * content length: content longer than four characters goes through ZXing in CreateStandardBarCode,
 * and shorter content goes through BarcodeLib Code128 in CreateCustomBarCode. Both drawing paths
 * stretch the trimmed image into the target rectangle, then paint a white strip along its bottom
 * and write the content centered over it. CreateQRCode and CreateBarCode_Image return images
 * instead of drawing them.
 */
using System;
using ZXing.Common;
using System.Drawing;
using ZXing.QrCode;
using ZXing.Rendering;
using ZXing;
using System.Windows.Forms;
using Microsoft.Common;

namespace Microsoft.WinControls.Common {
    public class BarCodeTool {
        /// <summary>
        /// 条形码
        /// </summary>
        /// <param name="_g"></param>
        /// <param name="_rect"></param>
        /// <param name="_content"></param>
        /// <param name="_font"></param>
        /// <param name="_barFormat"></param>
        public static void CreateBarCode(Graphics _g, Rectangle _rect, string _content,Font _font, EncodingOptions _optionData, BarcodeFormat _barFormat, Rectangle _pixelRect) {
            Exception error = null;
            bool creSucceed = true;

            try {
                // For example, "12345" (5 characters) uses ZXing with the requested format, and
                // "1234" uses BarcodeLib Code128 sized to _pixelRect.
                if (_content.Length > 4) {
                    CreateStandardBarCode(_g, _rect, _content, _font, _optionData, _barFormat);
                }
                else {
                    CreateCustomBarCode(_g, _rect, _content, _font, _optionData, _barFormat, _pixelRect);
                }

            }
            catch (Exception ex) {
                // A null _content fails at the Length check, and it is caught and rethrown here
                // like any drawing failure, so the caller always sees the exception.
                error = ex;
                creSucceed = false;
            }

            if (creSucceed) {
                return;
            }

            if (!creSucceed) {
                throw error;
            }
        }

        public static void CreateStandardBarCode(Graphics _g, Rectangle _rect, string _content, Font _font, EncodingOptions _optionData, BarcodeFormat _barFormat) {
            // 当为13位数字时，将格式转为条形码
            if (!string.IsNullOrEmpty(_content) && _content.Trim().Length == 13 && NumericTool.IsNumeric(_content, false)) {
                _barFormat = BarcodeFormat.EAN_13;
            }

            Image img = CreateBarCode_Image(_optionData, _barFormat, _content, _font);
            img = GraphicsTool.TrimSpace(img as Bitmap);
            _g.DrawImage(img, _rect);

            SolidBrush brush = new SolidBrush(Color.Black); // 字符颜色
            SizeF size = _g.MeasureString(_content, _font);
            int strHeight = (int)size.Height;

            // Example: for _rect (0, 0, 200, 80) and a text height of 14, the strip covers y 65 to
            // 78, one pixel above the bottom edge, and hides whatever text the renderer drew
            // there.
            Rectangle rect = new Rectangle(_rect.X, _rect.Y + _rect.Height - strHeight - 1 , _rect.Width , strHeight);

            _g.FillRectangle(new SolidBrush(Color.White), rect);
            StringFormat format = new StringFormat() { Alignment = StringAlignment.Center };
            _g.DrawString(_content, _font, brush, rect, format);
        }

        public static void CreateCustomBarCode(Graphics _g, Rectangle _rect, string _content, Font _font, EncodingOptions _optionData, BarcodeFormat _barFormat, Rectangle _pixelRect) {
            Image img = CreateCustomBarCode(_content, _pixelRect.Width, _pixelRect.Height);
            img = GraphicsTool.TrimSpace(img as Bitmap);
            _g.DrawImage(img, _rect);

            SolidBrush brush = new SolidBrush(Color.Black); // 字符颜色
            SizeF size = _g.MeasureString(_content, _font);
            int strHeight = (int)size.Height;

            // This strip is one pixel taller than the one in CreateStandardBarCode, so it reaches
            // the bottom row of _rect.
            Rectangle rect = new Rectangle(_rect.X, _rect.Y + _rect.Height - strHeight - 1, _rect.Width, strHeight+1);

            _g.FillRectangle(new SolidBrush(Color.White), rect);
            StringFormat format = new StringFormat() { Alignment = StringAlignment.Center };
            _g.DrawString(_content, _font, brush, rect, format);
        }

        /// <summary>
        /// 二维码
        /// </summary>
        /// <param name="_optionData"></param>
        /// <param name="_format"></param>
        /// <param name="_value"></param>
        /// <returns></returns>
        public static Image CreateQRCode(QrCodeEncodingOptions _optionData, BarcodeFormat _format, string _value) {
            // 必须要有这段代码，否则数据量大时，会产生乱码
            _optionData.CharacterSet = "UTF-8";

            // The writer always produces a QR code. The character set above is written into the
            // caller's options object, so that change stays with the object.
            BarcodeWriter writer = new BarcodeWriter();
            writer.Format = BarcodeFormat.QR_CODE; //以二维码为例，条码格式，zxing支持很多条码格式，都集中在ZXing.BarCodeFormat中
            writer.Options = _optionData; //编码选项

            Bitmap bitmap = writer.Write(_value);

            return bitmap;
        }

        /// <summary>
        /// 条形码
        /// </summary>
        /// <param name="_optionData"></param>
        /// <param name="_format"></param>
        /// <param name="_value"></param>
        /// <param name="_font"></param>
        /// <returns></returns>
        public static Image CreateBarCode_Image(ZXing.Common.EncodingOptions _optionData, BarcodeFormat _format, string _value,Font _font) {
            // zxing.net
            BarcodeWriter writer = new BarcodeWriter();
            writer.Options = _optionData;
            // Sets the margin on the caller's options object, so the zero margin carries over to
            // later uses of the same options.
            writer.Options.Margin = 0;
            writer.Format = _format;
            // This relies on the writer's default renderer being a BitmapRenderer, so that the
            // font passed in applies to the human-readable text.
            BitmapRenderer renderer = writer.Renderer as BitmapRenderer;
            renderer.TextFont = _font;

            Bitmap bitmap = writer.Write(_value);
            return bitmap;
        }

        /// <summary>
        /// 自定义条形码生成
        /// </summary>
        /// <param name="_content"></param>
        /// <param name="_width"></param>
        /// <param name="_height"></param>
        /// <returns></returns>
        public static Image CreateCustomBarCode(string _content, int _width, int _height) {
            // Encodes as Code128 at the given pixel width and height, in black on white, with the
            // label enabled and centered.
            using(BarcodeLib.Barcode b = new BarcodeLib.Barcode() {
                IncludeLabel = true, //如果想在图片上面输出“SN号”文本,必须设置为true，默认文本输出在图片下方，如果想向上偏移，请将文本设置为多行：  [\r\n\r\n\r\n\r\n\r\n123456789]
                Alignment = BarcodeLib.AlignmentPositions.CENTER,//条码在图片的位置：居中
                Width = _width,//条码图片的宽度
                Height = _height,//条码图片的高度
                RotateFlipType = System.Drawing.RotateFlipType.RotateNoneFlipNone,
                BackColor = Color.White,//条码的背景色
                ForeColor = Color.Black,//条码的前景色，即â€œæ•°å­—â€颜色
                
            }) {
                //参数二对应的是条码类型
                Image img = b.Encode(BarcodeLib.TYPE.CODE128, _content);
                return img;
            }
        }
    }
}
