using System.Drawing;
using System.Windows.Forms;
using Microsoft.WinControls.Default.KeyBoard;

namespace QuariRel
{
    /// <summary>
    /// The cashier's on-screen numeric pad on FrmMain: digits, '.', delete and enter. The keys
    /// type into the focused box through KeyBoardBase.ProcessKey; enter reaches the form's KeyDown
    /// as a Return key.
    /// </summary>
    public class NumKeyBoard : KeyBoardBase
    {
        private readonly TableLayoutPanel tblKeys = new TableLayoutPanel();

        public NumKeyBoard()
        {
            tblKeys.Name = "tblKeys";
            tblKeys.Dock = DockStyle.Fill;
            tblKeys.BackColor = Color.Transparent;
            tblKeys.ColumnCount = 4;
            tblKeys.RowCount = 4;
            for (int i = 0; i < 4; i++)
            {
                tblKeys.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
                tblKeys.RowStyles.Add(new RowStyle(SizeType.Percent, 25F));
            }
            this.Controls.Add(tblKeys);

            // 1 2 3 del / 4 5 6 - / 7 8 9 - / 0 . enter -: FrmMain's close picture lies over the
            // free cells, so no key is under it.
            string[] digits = { "1", "2", "3", "4", "5", "6", "7", "8", "9" };
            for (int i = 0; i < digits.Length; i++)
            {
                AddKey("k" + digits[i], digits[i], digits[i], i % 3, i / 3, 1, 1, Color.White, Color.Black);
            }
            AddKey("k0", "0", "0", 0, 3, 1, 1, Color.White, Color.Black);
            AddKey("kdot", ".", ".", 1, 3, 1, 1, Color.White, Color.Black);
            AddKey("kdelete", "删除", "delete", 3, 0, 1, 1, Color.Silver, Color.White);
            AddKey("kenter", "确定", "enter", 2, 3, 1, 1, Color.Green, Color.White);
        }

        private void AddKey(string name, string text, string code, int col, int row, int colSpan, int rowSpan, Color back, Color fore)
        {
            var cc = new Panel { Name = "key" + name.Substring(1), Dock = DockStyle.Fill, Margin = new Padding(this.KeySpace) };
            var key = new Label { Name = name, Dock = DockStyle.Fill, BackColor = Color.Transparent, TextAlign = ContentAlignment.MiddleCenter };
            key.Click += this.KeyClick;
            key.Paint += this.KeyPaint;
            key.MouseDown += this.keyMouseDown;
            key.MouseUp += this.keyMouseUp;
            cc.Controls.Add(key);
            tblKeys.Controls.Add(cc, col, row);
            tblKeys.SetColumnSpan(cc, colSpan);
            this.ResetKey(key, text, code, back, fore, rowSpan);
        }
    }
}
