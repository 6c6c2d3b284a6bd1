/*
 * Builds a numeric keypad on KeyBoardBase: a four-by-four table of equal cells, each a panel
 * holding a label that acts as a key. Each label is wired to handlers inherited from the base
 * class and styled through its ResetKey.
 */
using System.Drawing;
using System.Windows.Forms;
using Microsoft.WinControls.Default.KeyBoard;

namespace WinControlsExample
{
    /// <summary>A 4 x 4 number pad laid out on KeyBoardBase: digits, ".", delete, clear and enter.</summary>
    public class NumPad : KeyBoardBase
    {
        public NumPad()
        {
            Size = new Size(240, 160);
            var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 4, RowCount = 4 };
            for (int i = 0; i < 4; i++)
            {
                table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25));
                table.RowStyles.Add(new RowStyle(SizeType.Percent, 25));
            }
            Controls.Add(table);
            string[] keys = { "7", "8", "9", "delete", "4", "5", "6", "clear", "1", "2", "3", "enter", "0", ".", "", "" };
            // Only the first 14 of the 16 entries are used, so the last two cells of the bottom
            // row stay empty; i % 4 and i / 4 give column and row, e.g. i = 7 ("clear") lands in
            // column 3, row 1.
            for (int i = 0; i < 14; i++)
            {
                var cell = new Panel { Dock = DockStyle.Fill, Margin = new Padding(KeySpace), Name = "key" + i };
                var key = new Label { Dock = DockStyle.Fill, Name = keys[i] == "delete" ? "kdelete" : keys[i] == "enter" ? "kenter" : "k" + i, Font = new Font(Font.FontFamily, 12) };
                key.Click += KeyClick;
                key.Paint += KeyPaint;
                key.MouseDown += keyMouseDown;
                key.MouseUp += keyMouseUp;
                cell.Controls.Add(key);
                table.Controls.Add(cell, i % 4, i / 4);
                string text = keys[i] == "delete" ? "删除" : keys[i] == "clear" ? "清空" : keys[i] == "enter" ? "确定" : keys[i];
                // Enter is green, and delete and clear are silver, all three with white text;
                // single characters get black text on near-white.
                Color back = keys[i] == "enter" ? Color.SeaGreen : keys[i].Length > 1 ? Color.Silver : Color.WhiteSmoke;
                ResetKey(key, text, keys[i], back, keys[i].Length > 1 ? Color.White : Color.Black, keys[i] == "enter" ? 2 : 1);
            }
        }
    }
}
