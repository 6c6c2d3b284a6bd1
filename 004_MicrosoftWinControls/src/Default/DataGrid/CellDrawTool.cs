/*
 * Paints the column header cells, row header cells and data cells of a DataGridViewEx from its
 * cell painting event. Column headers take one of two paths. The plain path draws the cell on its
 * own. The cross column path draws multi-layer headers, where grouping cross columns span their
 * leaf columns across stacked layers. A data cell is painted in a fixed order: background and
 * border, spinner buttons, tree expand icon, mark sign, cell icon, text and footer, all placed
 * from one ContentParameters that GetContentPosition computes. Rich label columns are painted by
 * RichItemTool instead and may change their row's height. Some steps store results on columns,
 * cells and rows, such as a cross cell's start X, hot areas and row heights.
 */
namespace Microsoft.WinControls.Default.DataGrid
{
    using Microsoft.Common;
    using Microsoft.Common.Extensoin;
    using Microsoft.WinControls;
    using Microsoft.WinControls.Common;
    using Microsoft.WinControls.Default.DataGrid;
    using Microsoft.WinControls.Properties;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Text;
    using System.Windows.Forms;

    /// <summary>
    /// All members are static and the class has no fields, so every piece of state it reads or
    /// writes lives on the grid, columns, cells and rows passed in.
    /// </summary>
    public class CellDrawTool
    {
        /// <summary>
        /// Routes a header cell to a painter. Column index -1 is the row-header corner cell. That
        /// cell, and any header in a grid with no cross columns, goes to the default painter.
        /// Otherwise GetParentColumn finds the top-level CrossColumns entry that holds this column.
        /// A cross column sends the whole group through the recursive cross painter, starting at
        /// layer 0. A plain entry, or a null result (which is not a DataGridViewCrossColumn), falls
        /// back to the default painter.
        /// </summary>
        public static void DrawColumnHeaderCell(DataGridViewEx _dg, DataGridViewCellPaintingEventArgs e)
        {
            // The grid's TextQuality is set before either path runs. The cross painters then
            // switch the hint to AntiAliasGridFit for their own text.
            e.Graphics.TextRenderingHint = _dg.TextQuality;
            if ((e.ColumnIndex == -1) || (_dg.CrossColumns.Count == 0))
            {
                DrawColumnHeader_DefaultCell(_dg, e);
            }
            else
            {
                DataGridViewColumn parentColumn = GetParentColumn(_dg, e.ColumnIndex);
                if (parentColumn is DataGridViewCrossColumn)
                {
                    DrawColumnHeader_CrossCell(_dg, parentColumn as DataGridViewCrossColumn, 0, e);
                }
                else
                {
                    DrawColumnHeader_DefaultCell(_dg, e);
                }
            }
        }

        /// <summary>
        /// Walks one cross column depth first. A nested cross column has its own subtree painted
        /// one layer down, then its span cell. Only the leaf that is the column now being painted
        /// has its header drawn. This cross column's span cell comes last, so it lies over its own
        /// layer. Because the walk covers the whole group, every leaf's paint event redraws all the
        /// span cells of that group.
        /// </summary>
        private static void DrawColumnHeader_CrossCell(DataGridViewEx _dg, DataGridViewCrossColumn _crossColumn, int _layerIndex, DataGridViewCellPaintingEventArgs e)
        {
            foreach (DataGridViewColumn column in _crossColumn.Columns)
            {
                if (column is DataGridViewCrossColumn)
                {
                    DataGridViewCrossColumn innerCrossColumn = column as DataGridViewCrossColumn;
                    DrawColumnHeader_CrossCell(_dg, innerCrossColumn, _layerIndex + 1, e);
                    DrawColumnHeader_CrossSpanCell(_dg, innerCrossColumn, _layerIndex + 1, e);
                }
                else if (column == _dg.Columns[e.ColumnIndex])
                {
                    // A leaf covers every layer below its parent. For example, with
                    // ColumnHeaderRowCount 3, a leaf directly under the top cross column (layer 0)
                    // gets 3-0-1 = 2 layers. A leaf under a nested cross column at layer 1 gets
                    // only the bottom layer.
                    DrawColumnHeader_CrossLeafCell(_dg, e, _dg.ColumnHeaderRowCount - _layerIndex - 1);
                    // Records the leaf's left X on the column. DrawColumnHeader_CrossSpanCell
                    // reads this value from the group's first leaf to find where a spanning cell
                    // starts. So the span can only be placed after the first leaf has been painted
                    // at least once.
                    column.SetCorssCellInitX(e.CellBounds.X);
                }
            }
            DrawColumnHeader_CrossSpanCell(_dg, _crossColumn, _layerIndex, e);
        }

        /// <summary>
        /// Draws one cross column's label as a single cell at its layer. The cell is as wide as all
        /// its leaf descendants together and starts at the recorded X of the first leaf. For
        /// example, ColumnHeadersHeight 60 with 3 rows gives layerHeight 20. Layer 1 then starts at
        /// y 20, and leaves 80 and 100 wide give a 180-wide cell.
        /// </summary>
        private static void DrawColumnHeader_CrossSpanCell(DataGridViewEx _dg, DataGridViewCrossColumn _crossColumn, int _layerIndex, DataGridViewCellPaintingEventArgs e)
        {
            // The flattened leaf list must not be empty. An empty cross column has no element 0,
            // and indexing it throws ArgumentOutOfRangeException.
            List<DataGridViewColumn> childColumns = GetChildColumns(_dg, _crossColumn, null);
            // The span cell is drawn only when the first leaf's header style Tag is non-null.
            // Otherwise nothing at all is painted for this cross column on this pass.
            if (childColumns[0].HeaderCell.Style.Tag != null)
            {
                Graphics graphics = e.Graphics;
                graphics.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
                // Integer division splits the header height into equal layers and drops the
                // remainder. For example, 61 / 3 gives 20 per layer and leaves one pixel
                // unassigned.
                int layerHeight = _dg.ColumnHeadersHeight / _dg.ColumnHeaderRowCount;
                int initX = childColumns[0].GetCorssCellInitX();
                int initY = _layerIndex * layerHeight;
                int crossCellWidth = GetCrossCellWidth(_dg, childColumns);
                int cellHeight = layerHeight;
                SolidBrush brush = new SolidBrush(_dg.ColumnHeadersDefaultCellStyle.BackColor);
                Rectangle rect = new Rectangle(initX, initY, crossCellWidth, cellHeight);
                if (_dg.HeaderBackgroundImage == null)
                {
                    graphics.FillRectangle(brush, rect);
                }
                else
                {
                    graphics.DrawImage(_dg.HeaderBackgroundImage, rect);
                }
                int left = initX;
                // Top sits one pixel above the filled rectangle, so the top line lands on the
                // bottom line of the layer above. Right is the last pixel column inside the cell.
                int top = initY - 1;
                int right = (left + crossCellWidth) - 1;
                int bottom = top + cellHeight;
                // Grid lines default to GridColor. Header-specific colours replace it only when
                // they are not Color.Empty. The horizontal and vertical edges use separate pens so
                // each can be recoloured on its own.
                Pen horizontalPen = new Pen(_dg.GridColor);
                Pen verticalPen = new Pen(_dg.GridColor);
                if (_dg.HeaderHorizontalBorderColor != System.Drawing.Color.Empty)
                {
                    horizontalPen = new Pen(_dg.HeaderHorizontalBorderColor);
                }
                if (_dg.HeaderVerticalBorderColor != System.Drawing.Color.Empty)
                {
                    verticalPen = new Pen(_dg.HeaderVerticalBorderColor);
                }
                if (_dg.ColumnHeadersBorderStyle != DataGridViewHeaderBorderStyle.None)
                {
                    graphics.DrawLine(horizontalPen, left, top, right, top);
                    graphics.DrawLine(verticalPen, right, top, right, bottom);
                    graphics.DrawLine(horizontalPen, left, bottom, right, bottom);
                    // The outer-border case applies when the control itself draws no border. The
                    // left edge is added only for the leftmost cell, because GetFirstVisibleColumn
                    // returns -99 for every other column.
                    if ((_dg.BorderStyle == BorderStyle.None) && _dg.IsDrawCellOutBorder)
                    {
                        if (GetFirstVisibleColumn(_dg, e) == e.ColumnIndex)
                        {
                            graphics.DrawLine(verticalPen, left, top, left, bottom);
                        }
                        // Repeats the top line one pixel lower, at initY. That row is inside the
                        // rectangle filled above, so the line shows even where the line at top is
                        // covered.
                        graphics.DrawLine(horizontalPen, left, top + 1, right, top + 1);
                    }
                }
                string headerText = _crossColumn.HeaderText;
                SizeF textSize = graphics.MeasureString(headerText, _dg.ColumnHeadersDefaultCellStyle.Font);
                // The text box is the measured width plus 5 pixels of padding, capped at the cell
                // width. For example, in a 180-wide cell, text 60.4 wide gives 65, and text 178
                // wide (more than 175) gives 180. The height is then measured with wrapping at
                // that width, so long labels take several lines.
                int textWidth = textSize.Width > (crossCellWidth - 5) ? crossCellWidth : (((int) textSize.Width) + 5);
                int textHeight = (int) graphics.MeasureString(headerText, _dg.ColumnHeadersDefaultCellStyle.Font, textWidth).Height;
                // Centres the box horizontally and nudges it 2 pixels below vertical centre. For
                // example, a 65-wide box in a 180-wide cell starts at left + 57.
                int textX = left + ((crossCellWidth - textWidth) / 2);
                int textY = (top + ((cellHeight - textHeight) / 2)) + 2;
                SolidBrush textBrush = new SolidBrush(_dg.ColumnHeadersDefaultCellStyle.ForeColor);
                Rectangle rectangle = new Rectangle(textX, textY, textWidth, textHeight);
                StringFormat format = new StringFormat();
                format.Alignment = StringAlignment.Center;
                graphics.DrawString(headerText, _dg.ColumnHeadersDefaultCellStyle.Font, textBrush, rectangle, format);
            }
        }

        /// <summary>
        /// Draws a leaf header stretched over the bottom _hcount layers and anchored to the cell's
        /// bottom edge. For example, with a cell bottom of 60, _hcount 2 and layerHeight 20, y = 60
        /// - 40 - 1 = 19 and the height is 41. The extra pixel reaches the line shared with the
        /// layer above.
        /// </summary>
        private static void DrawColumnHeader_CrossLeafCell(DataGridViewEx _dg, DataGridViewCellPaintingEventArgs e, int _hcount)
        {
            Graphics graphics = e.Graphics;
            graphics.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
            string headerText = (e.Value == null) ? "" : e.Value.ToString();
            int layerHeight = _dg.ColumnHeadersHeight / _dg.ColumnHeaderRowCount;
            int x = e.CellBounds.X;
            int y = e.CellBounds.Bottom - (_hcount * layerHeight) - 1;
            int width = e.CellBounds.Width;
            int height = (_hcount * layerHeight) + 1;
            DataGridViewColumn column = _dg.Columns[e.ColumnIndex];
            SolidBrush brush = new SolidBrush(_dg.ColumnHeadersDefaultCellStyle.BackColor);
            Rectangle rect = new Rectangle(x, y, width, height);
            if (_dg.HeaderBackgroundImage == null)
            {
                graphics.FillRectangle(brush, rect);
            }
            else
            {
                // With a background image, the image rectangle is made 20 pixels wider than the
                // cell. The filled-colour branch keeps the exact cell width.
                rect = new Rectangle(x, y, width + 20, height);
                graphics.DrawImage(_dg.HeaderBackgroundImage, rect);
            }
            int left = x;
            int top = y - 1;
            int right = (left + width) - 1;
            int bottom = top + height;
            Pen horizontalPen = new Pen(_dg.GridColor);
            Pen verticalPen = new Pen(_dg.GridColor);
            if (_dg.HeaderHorizontalBorderColor != System.Drawing.Color.Empty)
            {
                horizontalPen = new Pen(_dg.HeaderHorizontalBorderColor);
            }
            if (_dg.HeaderVerticalBorderColor != System.Drawing.Color.Empty)
            {
                verticalPen = new Pen(_dg.HeaderVerticalBorderColor);
            }
            if (_dg.ColumnHeadersBorderStyle != DataGridViewHeaderBorderStyle.None)
            {
                graphics.DrawLine(horizontalPen, left, top, right, top);
                graphics.DrawLine(verticalPen, right, top, right, bottom);
                graphics.DrawLine(horizontalPen, left, bottom, right, bottom);
            }
            // A NotSet header alignment falls back to the column's DefaultCellStyle alignment.
            // GetAlignmentFormat uses only the horizontal part of it.
            DataGridViewContentAlignment contentAlignment = (column.HeaderCell.Style.Alignment == DataGridViewContentAlignment.NotSet) ? column.DefaultCellStyle.Alignment : column.HeaderCell.Style.Alignment;
            StringFormat alignmentFormat = GetAlignmentFormat(contentAlignment);
            int textWidth = width;
            // The text gets the full cell width with no padding. Its height is measured with
            // wrapping at that width and centred in the leaf's stretched height, plus 2 pixels.
            int textHeight = (int) graphics.MeasureString(headerText, _dg.ColumnHeadersDefaultCellStyle.Font, textWidth).Height;
            int textY = (top + ((height - textHeight) / 2)) + 2;
            SolidBrush textBrush = new SolidBrush(_dg.ColumnHeadersDefaultCellStyle.ForeColor);
            Rectangle layoutRectangle = new Rectangle(left, textY, textWidth, textHeight);
            graphics.DrawString(headerText, _dg.ColumnHeadersDefaultCellStyle.Font, textBrush, layoutRectangle, alignmentFormat);
        }

        /// <summary>
        /// Paints a header cell without cross columns, or the corner cell. Unlike the cross
        /// painters, its pens start from CellBorderColor rather than GridColor before the header
        /// colour overrides apply.
        /// </summary>
        private static void DrawColumnHeader_DefaultCell(DataGridViewEx _dg, DataGridViewCellPaintingEventArgs e)
        {
            Pen horizontalPen = new Pen(_dg.CellBorderColor);
            Pen verticalPen = new Pen(_dg.CellBorderColor);
            if (_dg.HeaderHorizontalBorderColor != System.Drawing.Color.Empty)
            {
                horizontalPen = new Pen(_dg.HeaderHorizontalBorderColor);
            }
            if (_dg.HeaderVerticalBorderColor != System.Drawing.Color.Empty)
            {
                verticalPen = new Pen(_dg.HeaderVerticalBorderColor);
            }
            Graphics graphics = e.Graphics;
            Rectangle rect = e.ClipBounds;
            // The corner cell fills its clip bounds with the row header back colour. Its right and
            // bottom edges are drawn at the clip width and height measured from the origin. With
            // an outer border, its top and left edges are added too.
            if (e.ColumnIndex == -1)
            {
                SolidBrush brush = new SolidBrush(_dg.RowHeadersDefaultCellStyle.BackColor);
                graphics.FillRectangle(brush, e.ClipBounds);
                graphics.DrawLine(horizontalPen, 0, rect.Height, rect.Width, rect.Height);
                graphics.DrawLine(verticalPen, rect.Width, 0, rect.Width, rect.Height - 1);
                if ((_dg.BorderStyle == BorderStyle.None) && _dg.IsDrawCellOutBorder)
                {
                    graphics.DrawLine(horizontalPen, 0, 0, rect.Width, 0);
                    graphics.DrawLine(verticalPen, 0, 0, 0, rect.Height - 1);
                }
            }
            else
            {
                DataGridViewColumn column = _dg.Columns[e.ColumnIndex];
                int x = e.CellBounds.X;
                int y = e.CellBounds.Y;
                int width = e.CellBounds.Width;
                int height = e.CellBounds.Height;
                string headerText = (e.Value == null) ? "" : e.Value.ToString();
                // A column's own header back colour is used when set. Color.Empty falls back to
                // the grid's default header style.
                Color backColor = (column.HeaderCell.Style.BackColor == Color.Empty) ? _dg.ColumnHeadersDefaultCellStyle.BackColor : column.HeaderCell.Style.BackColor;
                SolidBrush backBrush = new SolidBrush(backColor);
                if (_dg.HeaderBackgroundImage == null)
                {
                    rect = new Rectangle(x, y, width, height);
                    graphics.FillRectangle(backBrush, rect);
                }
                else
                {
                    // The image path widens the rectangle by 5 pixels and tiles the image with
                    // DrawBackgroundImage rather than stretching one copy.
                    rect = new Rectangle(x, y, width + 5, height);
                    DrawBackgroundImage(graphics, rect, _dg.HeaderBackgroundImage);
                }
                int left = x;
                int top = y - 1;
                int right = (left + width) - 1;
                int bottom = top + height;
                if (_dg.ColumnHeadersBorderStyle != DataGridViewHeaderBorderStyle.None)
                {
                    graphics.DrawLine(horizontalPen, left, top, right, top);
                    // The right edge is left out only for the last visible column, when there is
                    // neither an outer border nor room before the control's edge. The outer-border
                    // block below then draws it again for that same column.
                    if (IsDrawRightLine(_dg, e, rect, left, top, right, bottom))
                    {
                        graphics.DrawLine(verticalPen, right, top, right, bottom);
                    }
                    graphics.DrawLine(horizontalPen, left, bottom, right, bottom);
                    if ((_dg.BorderStyle == BorderStyle.None) && _dg.IsDrawCellOutBorder)
                    {
                        if (GetFirstVisibleColumn(_dg, e) == e.ColumnIndex)
                        {
                            graphics.DrawLine(verticalPen, left, top, left, bottom);
                        }
                        graphics.DrawLine(horizontalPen, left, top + 1, right, top + 1);
                        if (GetLastVisibleColumnIndex(_dg) == e.ColumnIndex)
                        {
                            graphics.DrawLine(verticalPen, right, top, right, bottom);
                        }
                    }
                }
                // The fore colour follows the same rule as the back colour: the column header
                // style wins unless it is Color.Empty.
                Color foreColor = (column.HeaderCell.Style.ForeColor == Color.Empty) ? _dg.ColumnHeadersDefaultCellStyle.ForeColor : column.HeaderCell.Style.ForeColor;
                SolidBrush textBrush = new SolidBrush(foreColor);
                StringFormat alignmentFormat = null;
                if (e.ColumnIndex >= 0)
                {
                    DataGridViewContentAlignment contentAlignment = (column.HeaderCell.Style.Alignment == DataGridViewContentAlignment.NotSet) ? column.DefaultCellStyle.Alignment : column.HeaderCell.Style.Alignment;
                    alignmentFormat = GetAlignmentFormat(contentAlignment);
                }
                else
                {
                    alignmentFormat = new StringFormat();
                    alignmentFormat.Alignment = StringAlignment.Center;
                }
                int textHeight = (int)graphics.MeasureString(headerText, _dg.ColumnHeadersDefaultCellStyle.Font, width).Height;
                int textY = (top + ((height - textHeight) / 2)) + 1;
                // With right-aligned text and a filter on the column, the text moves left by the
                // selected filter arrow's width. This leaves room for the arrow drawn at the right
                // edge below. GetOffsetX shifts the text further by the column's own offset.
                int filterShiftX = (alignmentFormat.Alignment == StringAlignment.Far) && (column.GetFilter() != null) ? (Resources.arrow_filterSelected.Size.Width) : 0;
                int offsetX = column.GetOffsetX();
                rect = new Rectangle((left - filterShiftX) + offsetX, textY, width, textHeight);
                graphics.DrawString(headerText, _dg.ColumnHeadersDefaultCellStyle.Font, textBrush, rect, alignmentFormat);
                // The filter arrow is placed by alignment. Near puts it 2 pixels after the text's
                // measured width. Center puts it just after the centred text; for example, a
                // 100-wide cell with 40-wide text gives left + 30 + 40 = left + 70. Far puts it
                // flush against the right edge.
                if (column.GetFilter() != null)
                {
                    Bitmap filterArrow = Resources.arrow_filter;
                    filterArrow = GraphicsTool.GetTransparentBackgroundImage(filterArrow);
                    SizeF textSize = graphics.MeasureString(headerText, _dg.ColumnHeadersDefaultCellStyle.Font);
                    int arrowX = left + ((int)textSize.Width) + 2;
                    if (alignmentFormat.Alignment == StringAlignment.Center)
                    {
                        arrowX = (left + ((rect.Width - ((int) textSize.Width)) / 2)) + ((int) textSize.Width);
                    }
                    else if (alignmentFormat.Alignment == StringAlignment.Far)
                    {
                        arrowX = (left + rect.Width) - filterArrow.Width;
                    }
                    // The arrow is centred vertically against the unwrapped text height, then
                    // raised 2 pixels.
                    float arrowOffsetY = (textSize.Height - filterArrow.Height) / 2f;
                    graphics.DrawImage(filterArrow, (float) arrowX, (textY + arrowOffsetY) - 2f);
                }
            }
        }

        /// <summary>
        /// Returns the first top-level CrossColumns entry that is, or contains, the column at
        /// _columnIndex. That is either a cross column whose subtree holds it or the plain column
        /// itself. It returns null when the column is in none of them. Matching compares column
        /// references, not names.
        /// </summary>
        private static DataGridViewColumn GetParentColumn(DataGridViewEx _dg, int _columnIndex)
        {
            foreach (DataGridViewColumn column in _dg.CrossColumns)
            {
                if (column is DataGridViewCrossColumn)
                {
                    if (!IsInCrossHeader(_dg, column as DataGridViewCrossColumn, _columnIndex))
                    {
                        continue;
                    }
                    return column;
                }
                if (column == _dg.Columns[_columnIndex])
                {
                    return _dg.Columns[_columnIndex];
                }
            }
            return null;
        }

        /// <summary>
        /// Searches the cross column's subtree depth first. It returns true as soon as a leaf is
        /// the same object as the grid column at _columnIndex.
        /// </summary>
        private static bool IsInCrossHeader(DataGridViewEx _dg, DataGridViewCrossColumn _corssColumn, int _columnIndex)
        {
            foreach (DataGridViewColumn column in _corssColumn.Columns)
            {
                if (column is DataGridViewCrossColumn)
                {
                    if (!IsInCrossHeader(_dg, column as DataGridViewCrossColumn, _columnIndex))
                    {
                        continue;
                    }
                    return true;
                }
                if (column == _dg.Columns[_columnIndex])
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Flattens a cross column into its leaf columns in declaration order. One list is passed
        /// down the recursion as an accumulator, so nested leaves are appended in place. The nested
        /// cross columns themselves are not added. A column listed twice appears twice.
        /// </summary>
        private static List<DataGridViewColumn> GetChildColumns(DataGridViewEx _dg, DataGridViewCrossColumn _crossColumn, List<DataGridViewColumn> _columns)
        {
            if (_columns == null)
            {
                _columns = new List<DataGridViewColumn>();
            }
            foreach (DataGridViewColumn column in _crossColumn.Columns)
            {
                if (column is DataGridViewCrossColumn)
                {
                    GetChildColumns(_dg, column as DataGridViewCrossColumn, _columns);
                }
                else
                {
                    _columns.Add(column);
                }
            }
            return _columns;
        }

        /// <summary>
        /// Adds up the header cell widths of the leaves, so a span cell covers exactly its leaves.
        /// An empty list gives 0.
        /// </summary>
        private static int GetCrossCellWidth(DataGridViewEx _dg, List<DataGridViewColumn> _columns)
        {
            int totalWidth = 0;
            foreach (DataGridViewColumn column in _columns)
            {
                totalWidth += column.HeaderCell.Size.Width;
            }
            return totalWidth;
        }

        /// <summary>
        /// Handles only the row header cells of data rows, so column index -1 with a row index of 0
        /// or more. The header row's corner cell is left to DrawColumnHeaderCell. The text hint is
        /// saved and restored so the rest of the paint keeps its previous setting.
        /// </summary>
        public static void DrawRowHeaderCell(DataGridViewEx _dg, DataGridViewCellPaintingEventArgs e)
        {
            if ((e.RowIndex >= 0) && (e.ColumnIndex == -1))
            {
                Graphics graphics = e.Graphics;
                TextRenderingHint textRenderingHint = graphics.TextRenderingHint;
                graphics.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
                // The cell's background and border are drawn straight onto e.Graphics at the real
                // bounds, because _isEnable is true. The state icon is drawn over them afterwards.
                DrawDataCellBorder(_dg, e, 1, null, true, true);
                DrawRowHeaderIcon(_dg, e);
                graphics.TextRenderingHint = textRenderingHint;
            }
        }

        private static void DrawRowHeaderIcon(DataGridViewEx _dg, DataGridViewCellPaintingEventArgs e)
        {
            Graphics graphics = e.Graphics;

            // A state icon needs all three: a field name, an image list and a data source. Without
            // any of them the row header stays plain.
            bool ok = (!string.IsNullOrEmpty(_dg.RowStateIconFieldName))
                && (_dg.RowStateIconList != null)
                && (_dg.DataSource != null);
            if (!ok) return;

            object data = _dg.Rows[e.RowIndex].DataBoundItem;
            string state = "";
            // The source is chosen by the exact runtime type name. A subclass of DataTable or
            // DataView has a different name and takes the default branch.
            string type = _dg.DataSource.GetType().Name;
            switch (type)
            {
                case "DataTable":
                    DataTable dt = _dg.DataSource as DataTable;
                    if (dt.Columns.Contains(_dg.RowStateIconFieldName))
                    {
                        // Rows are read through the grid row's bound item, so grid-side sorting
                        // keeps the state matched to its row.
                        state = ((DataRowView) data)[_dg.RowStateIconFieldName].ToString();
                    }
                    break;
                case "DataView":
                    DataView dv = _dg.DataSource as DataView;
                    if (dv.Table.Columns.Contains(_dg.RowStateIconFieldName))
                    {
                        // A DataView source is read by position, using the grid row index. The
                        // state therefore belongs to the view row at the same position as the grid
                        // row.
                        state = dv[e.RowIndex][_dg.RowStateIconFieldName].ToString();
                    }
                    break;
                default:
                    // Any other source reads the named member from the row's bound item through
                    // Entity.GetValue<string>.
                    state = Entity.GetValue<string>(data, _dg.RowStateIconFieldName);
                    break;
            }
            // Nothing is drawn for an empty state or for a state with no matching key in
            // RowStateIconList. Keys are matched through the image list's key lookup.
            if (!string.IsNullOrEmpty(state) && _dg.RowStateIconList.Images.ContainsKey(state))
            {
                int rowTop = e.CellBounds.Top;
                // The X offset is used as given and not added to the cell's left edge. Y is
                // relative to the row's top. When the grid is disabled, a greyed copy replaces the
                // image.
                Point point = new Point(_dg.RowStateIconOffsetX, rowTop + _dg.RowStateIconOffsetY);
                Image image = _dg.RowStateIconList.Images[state];
                if (!_dg.Enabled)
                {
                    image = GraphicsTool.GetDisableImage(image as Bitmap);
                }
                graphics.DrawImage(image, point);
            }
        }

        /// <summary>
        /// Entry point for data cells. Cells for which IsHide returns true are left unpainted here.
        /// The method returns true whether painting succeeded or not.
        /// </summary>
        public static bool DrawDataCell(DataGridViewEx _dg, DataGridViewCellPaintingEventArgs e)
        {
            try
            {
                if (!_dg.IsHide(e))
                {
                    DataGridViewColumn column = _dg.Columns[e.ColumnIndex];
                    string typeName = column.GetType().Name;
                    // Rich label columns are matched by exact type name. A subclass with another
                    // name takes the default path.
                    if (typeName == "DataGridViewRichLabelColumnEx")
                    {
                        DrawDataCell_Rich(_dg, e);
                        // After rich painting, two optional passes redraw over the content. The
                        // extra bottom line runs only when both its colour and its non-zero Y
                        // offset are set. The rounded border runs when IsRepairBorder is on.
                        if ((_dg.RepairBottomLineColor != Color.Empty) && (_dg.RepairBottomLineOffsetY != 0))
                        {
                            RepairDataCellBottomLine(_dg, e, 0);
                        }
                        if (_dg.IsRepairBorder)
                        {
                            RepairDataCellBorder(_dg, e, 0);
                        }
                    }
                    else
                    {
                        // Non-rich cells get the disabled mask here. Rich cells apply their own
                        // mask inside DrawDataCell_Rich.
                        DrawDataCell_Default(_dg, e);
                        DrawDataCell_DisableMask(_dg, e, null);
                    }
                }
            }
            catch (Exception exception)
            {
                // An exception is shown in an error message box with its message and stack trace
                // instead of leaving the paint handler.
                MessageBox.Show("组件出错：" + exception.Message + "\r\n：详细信息:" + exception.StackTrace, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            return true;
        }

        /// <summary>
        /// The order matters. Layout is computed once, before drawing, and shared by every step.
        /// The background goes first so everything else lies on it. DrawDataCellEcIcon must come
        /// before DrawMarkSign, because it writes the EcIonSize that DrawMarkSign uses to sit to
        /// the right of the icon. Text and footer come last so they are on top.
        /// </summary>
        private static bool DrawDataCell_Default(DataGridViewEx _dg, DataGridViewCellPaintingEventArgs e)
        {
            Graphics graphics = e.Graphics;
            graphics.TextRenderingHint = _dg.TextQuality;
            ContentParameters contentPosition = GetContentPosition(_dg, e, "content", null);
            DrawDataCellBorder(_dg, e, 0, null, true, true);
            DrawDataCellNumericSpinner(_dg, e, contentPosition);
            DrawDataCellEcIcon(_dg, e, contentPosition);
            DrawMarkSign(_dg, e, contentPosition);
            DrawDataCellIcon(_dg, e, contentPosition);
            DrawDataCellText(_dg, e, contentPosition);
            DrawDataCellFooter(_dg, e);
            return true;
        }

        /// <summary>
        /// Fills the whole cell with the grid's BackgroundColor. It then fills and borders an inner
        /// rectangle inset by ListViewItemParameters.Space, using the cell's back colour. Grid
        /// mode, or ListView mode with radius 0, gives square edges. ListView mode with a radius
        /// gives a rounded item.
        /// </summary>
        internal static void DrawDataCellBorder(DataGridViewEx _dg, DataGridViewCellPaintingEventArgs e, int _ox = 0, Graphics _g = null, bool _isEnable = true, bool _isDrawBackground = true)
        {
            Rectangle cellBounds = GetCellBounds(e, _isEnable);
            // With _isEnable false, drawing goes to the supplied _g at origin-based bounds, such
            // as a cell-sized bitmap. In that case _g must not be null.
            _g = _isEnable ? e.Graphics : _g;
            int left = cellBounds.Left;
            int top = cellBounds.Top;
            int width = cellBounds.Width;
            int height = cellBounds.Height;
            Color color = GetCellBackColor(_dg, e.RowIndex, e.ColumnIndex, e.CellStyle);
            int space = _dg.ListViewItemParameters.Space;
            DataGridViewCell cell = (e.ColumnIndex < 0) ? null : _dg.Rows[e.RowIndex].Cells[e.ColumnIndex];
            Rectangle rect = new Rectangle(left, top, width, height);
            if (_isDrawBackground)
            {
                _g.FillRectangle(new SolidBrush(_dg.BackgroundColor), rect);
            }
            // In ListView mode a cell whose value is null keeps only the grid background. An
            // unused slot therefore shows no item box.
            if (((_dg.ViewMode == GridViewMode.ListView) && (e.RowIndex >= 0)) && ((e.ColumnIndex >= 0) && (_dg.Rows[e.RowIndex].Cells[e.ColumnIndex].Value == null)))
            {
                return;
            }
            // For example, a 100x40 cell with Space 4 gives a 92x32 inner rectangle at (+4, +4).
            rect = new Rectangle(left + space, top + space, width - (2 * space), height - (2 * space));
            if ((_dg.ViewMode != GridViewMode.ListView) || (_dg.ListViewItemParameters.Radius == 0))
            {
                DrawBoder_ListMode_CustomBorder(_g, _dg, e, rect, color);
            }
            else
            {
                int radius = _dg.ListViewItemParameters.Radius;
                // The fill is one pixel smaller than the border rectangle in each direction, so
                // the arc border drawn next covers its edge.
                Rectangle fillRect = new Rectangle(rect.Left, rect.Top, rect.Width - 1, rect.Height - 1);
                if (_isDrawBackground)
                {
                    BorderTool.FillArcArea(_g, fillRect, color, _dg.BackgroundColor, radius);
                }
                // The current cell uses the selected border width and colour. Other cells use the
                // normal ones.
                int borderWidth = (cell == _dg.CurrentCell) ? _dg.SelectedCellBorderWidth : _dg.CellBorderWidth;
                Color borderColor = (cell == _dg.CurrentCell) ? _dg.SelectedCellBorderColor : _dg.CellBorderColor;
                // When IsRepairBorder is set, the colour handler is not called here. For rich
                // label cells, RepairDataCellBorder calls it when it redraws the border after the
                // content.
                if ((_dg.GetCellBorderColorHandler != null) && !_dg.IsRepairBorder)
                {
                    borderColor = _dg.GetCellBorderColorHandler(cell, (cell == null) ? null : cell.Value, borderColor);
                }
                BorderTool.DrawArcBorder(_g, rect, borderColor, radius, borderWidth);
            }
        }

        /// <summary>
        /// Fills the inner rectangle with the cell colour. When CustomCellBorderVisible is on, it
        /// adds grid lines chosen by CellBorderStyle. SingleHorizontal draws only the bottom line
        /// and SingleVertical only the right line. Every other style draws both. The first and last
        /// columns, by collection index, are indented by CellBorderIndent on their outer side.
        /// </summary>
        private static void DrawBoder_ListMode_CustomBorder(Graphics _g, DataGridViewEx _dg, DataGridViewCellPaintingEventArgs e, Rectangle _rect, Color _bgColor)
        {
            _g.FillRectangle(new SolidBrush(_bgColor), _rect);
            if (_dg.CustomCellBorderVisible)
            {
                int x = _rect.X;
                int y = _rect.Y;
                int right = (x + _rect.Width) - 1;
                int bottom = (y + _rect.Height) - 1;
                int leftIndent = 0;
                int rightIndent = 0;
                if (e.ColumnIndex == 0)
                {
                    leftIndent = _dg.CellBorderIndent;
                }
                if (e.ColumnIndex == (_dg.ColumnCount - 1))
                {
                    rightIndent = _dg.CellBorderIndent;
                }
                System.Drawing.Pen pen = new System.Drawing.Pen(_dg.CellBorderColor);
                // A non-null CellBorderPattern turns the lines into a dashed pattern taken from
                // the grid.
                if (_dg.CellBorderPattern != null)
                {
                    pen.DashStyle = DashStyle.Solid;
                    pen.DashPattern = _dg.CellBorderPattern;
                }
                if (_dg.CellBorderStyle == DataGridViewCellBorderStyle.SingleHorizontal)
                {
                    // In tree mode IsDrawBottomLine can suppress the bottom line, so a
                    // row-spanning column looks merged down a parent's block.
                    if (IsDrawBottomLine(_dg, e))
                    {
                        _g.DrawLine(pen, x + leftIndent, bottom, right - rightIndent, bottom);
                    }
                }
                else if (_dg.CellBorderStyle == DataGridViewCellBorderStyle.SingleVertical)
                {
                    if (IsDrawRightLine(_dg, e, _rect, right - rightIndent, y, right - rightIndent, bottom))
                    {
                        _g.DrawLine(pen, right - rightIndent, y, right - rightIndent, bottom);
                    }
                }
                else
                {
                    if (IsDrawBottomLine(_dg, e))
                    {
                        _g.DrawLine(pen, x + leftIndent, bottom, right - rightIndent, bottom);
                    }
                    if (IsDrawRightLine(_dg, e, _rect, x + leftIndent, y, right - rightIndent, bottom))
                    {
                        _g.DrawLine(pen, right - rightIndent, y, right - rightIndent, bottom);
                    }
                }
                // When the control draws no border, this cell draws the outer frame itself. That
                // means a left line on the leftmost cell, and a top line on row 0 when column
                // headers are hidden. The last visible row gets a bottom line at the inner
                // rectangle's bottom.
                if ((_dg.BorderStyle == BorderStyle.None) && _dg.IsDrawCellOutBorder)
                {
                    if (e.ColumnIndex == GetFirstVisibleColumn(_dg, e))
                    {
                        _g.DrawLine(pen, x, y, x, bottom);
                    }
                    if (!_dg.ColumnHeadersVisible && (e.RowIndex == 0))
                    {
                        _g.DrawLine(pen, x, y, right, y);
                    }
                    if (GetLastVisibleRowIndex(_dg) == e.RowIndex)
                    {
                        _g.DrawLine(pen, x, bottom, right, bottom);
                    }
                }
            }
        }

        /// <summary>
        /// Enabled cells use their real bounds. Disabled cells use a rectangle of the same size at
        /// (0, 0), to match a bitmap that is later drawn at the cell's location.
        /// </summary>
        private static Rectangle GetCellBounds(DataGridViewCellPaintingEventArgs e, bool _isEnable = true)
        {
            Rectangle cellBounds;
            if (_isEnable)
            {
                cellBounds = e.CellBounds;
            }
            else
            {
                cellBounds = new Rectangle(0, 0, e.CellBounds.Width, e.CellBounds.Height);
            }
            return cellBounds;
        }

        /// <summary>
        /// Redraws only the rounded border after rich content has been painted over the item. It
        /// applies only in ListView mode with a non-zero radius. Null-value ListView cells are
        /// skipped by the same rule DrawDataCellBorder uses to leave them blank.
        /// </summary>
        private static void RepairDataCellBorder(DataGridViewEx _dg, DataGridViewCellPaintingEventArgs e, int _ox = 0)
        {
            Graphics graphics = e.Graphics;
            int left = e.CellBounds.Left;
            int top = e.CellBounds.Top;
            int width = e.CellBounds.Width;
            int height = e.CellBounds.Height;
            int space = _dg.ListViewItemParameters.Space;
            DataGridViewCell cell = (e.ColumnIndex < 0) ? null : _dg.Rows[e.RowIndex].Cells[e.ColumnIndex];
            if (((_dg.ViewMode != GridViewMode.ListView) || (e.RowIndex < 0)) || ((e.ColumnIndex < 0) || (_dg.Rows[e.RowIndex].Cells[e.ColumnIndex].Value != null)))
            {
                Rectangle rect = new Rectangle(left + space, top + space, width - (2 * space), height - (2 * space));
                if ((_dg.ViewMode == GridViewMode.ListView) && (_dg.ListViewItemParameters.Radius != 0))
                {
                    int radius = _dg.ListViewItemParameters.Radius;
                    int borderWidth = (cell == _dg.CurrentCell) ? _dg.SelectedCellBorderWidth : _dg.CellBorderWidth;
                    Color borderColor = (cell == _dg.CurrentCell) ? _dg.SelectedCellBorderColor : _dg.CellBorderColor;
                    if (_dg.GetCellBorderColorHandler != null)
                    {
                        borderColor = _dg.GetCellBorderColorHandler(cell, cell.Value, borderColor);
                    }
                    BorderTool.DrawArcBorder(graphics, rect, borderColor, radius, borderWidth);
                }
            }
        }

        private static void RepairDataCellBottomLine(DataGridViewEx _dg, DataGridViewCellPaintingEventArgs e, int _ox = 0)
        {
            Graphics graphics = e.Graphics;
            int x = e.CellBounds.X;
            int y = e.CellBounds.Y;
            int right = (x + e.CellBounds.Width) - _ox - 1;
            // The line sits RepairBottomLineOffsetY pixels from the cell's last row and is inset
            // by Space at both ends. For example, Y 40, height 30 and offset -2 give lineY 67.
            int lineY = ((y + e.CellBounds.Height) + _dg.RepairBottomLineOffsetY) - 1;
            int space = _dg.ListViewItemParameters.Space;
            if (((_dg.ViewMode != GridViewMode.ListView) || (e.RowIndex < 0)) || ((e.ColumnIndex < 0) || (_dg.Rows[e.RowIndex].Cells[e.ColumnIndex].Value != null)))
            {
                // The extra bottom line is drawn only for rounded ListView items.
                if ((_dg.ViewMode == GridViewMode.ListView) && (_dg.ListViewItemParameters.Radius != 0))
                {
                    Pen pen = new Pen(_dg.RepairBottomLineColor, 1f);
                    graphics.DrawLine(pen, x + space, lineY, right - space, lineY);
                }
            }
        }

        private static void DrawDataCellEcIcon(DataGridViewEx _dg, DataGridViewCellPaintingEventArgs e, ContentParameters _para)
        {
            DataGridViewColumn column = _dg.Columns[e.ColumnIndex];
            ListTreeViewConfig treeConfig = _dg.TreeConfig;
            // The expand/collapse icon appears only in the column named by EcIconPropertyName,
            // when the tree config names both that column and a status property. It also requires
            // the row's child list to have at least one item, so leaf rows have no icon.
            if ((((treeConfig != null) && !string.IsNullOrEmpty(treeConfig.EcIconPropertyName)) && !string.IsNullOrEmpty(treeConfig.StatusPropertyName)) && (column.Name == treeConfig.EcIconPropertyName))
            {
                object childList = Entity.GetProperty(_dg.Rows[e.RowIndex].DataBoundItem, treeConfig.ChildListName);
                if ((childList != null) && (ObjectExtension.GetCount(childList) != 0))
                {
                    Graphics graphics = e.Graphics;
                    Image ecIcon = GetEcIcon(_dg, e);
                    // Stores the icon's size on the shared layout so DrawMarkSign can place the
                    // mark to its right.
                    _para.EcIonSize = ecIcon.Size;
                    if (ecIcon != null)
                    {
                        graphics.DrawImage(ecIcon, _para.EcIconPostion);
                    }
                }
            }
        }

        private static void DrawMarkSign(DataGridViewEx _dg, DataGridViewCellPaintingEventArgs e, ContentParameters _para)
        {
            Graphics graphics = e.Graphics;
            DataGridViewColumn column = _dg.Columns[e.ColumnIndex];
            ListTreeViewConfig treeConfig = _dg.TreeConfig;
            // The mark sign is drawn only on child rows, meaning rows whose parent property is
            // non-null, in the tree column. Its X starts after the expand icon's recorded width
            // and adds the mark's own offsets.
            if (_dg.ValidateTreeConfig() && ((column.Name == treeConfig.EcIconPropertyName) && (treeConfig.MarkSign.Type != MarkSignType.None)))
            {
                object dataBoundItem = _dg.Rows[e.RowIndex].DataBoundItem;
                object parent = Entity.GetProperty(dataBoundItem, treeConfig.ParentPropertyName);
                if (parent != null)
                {
                    Image markIcon = IconProvider.GetMarkIcon(treeConfig.MarkSign);
                    Point point = new Point((_para.EcIconPostion.X + ((int) _para.EcIonSize.Width)) + treeConfig.MarkSign.OffstX, _para.EcIconPostion.Y + treeConfig.MarkSign.OffstY);
                    if (markIcon != null)
                    {
                        graphics.DrawImage(markIcon, point);
                    }
                }
            }
        }

        /// <summary>
        /// Draws the cell's own icon, if the cell has one, at the position GetContentPosition
        /// reserved for it, before the text is drawn.
        /// </summary>
        private static void DrawDataCellIcon(DataGridViewEx _dg, DataGridViewCellPaintingEventArgs e, ContentParameters _para)
        {
            Graphics graphics = e.Graphics;
            Image icon = GetIcon(_dg, e);
            if (icon != null)
            {
                graphics.DrawImage(icon, _para.IconPosition);
            }
        }

        /// <summary>
        /// Draws "-" at the cell's left and "+" at its right, both vertically centred. Each gets a
        /// hot area stored on the cell for its click action. Hot area coordinates are relative to
        /// the cell's top-left and grow outward by the click margin. When
        /// BeforeDrawDefaultNumericSpinner returns false, nothing is drawn and an empty hot area
        /// list is stored.
        /// </summary>
        private static void DrawDataCellNumericSpinner(DataGridViewEx _dg, DataGridViewCellPaintingEventArgs e, ContentParameters _para)
        {
            Graphics graphics = e.Graphics;
            DataGridViewColumn column = _dg.Columns[e.ColumnIndex];
            NumericSpinnerData numericSpinner = column.GetNumericSpinner();
            if (numericSpinner != null)
            {
                DataGridViewCell cell = _dg.Rows[e.RowIndex].Cells[e.ColumnIndex];
                if (cell.GetNumericSpinnerVisible())
                {
                    // The click margin is ClickRadius minus Radius, but at least 1. For example,
                    // Radius 8 and ClickRadius 12 give a margin of 4. A 16x16 button then gets a
                    // 24x24 hot area.
                    int clickMargin = numericSpinner.ClickRadius - numericSpinner.Radius;
                    if (clickMargin < 1)
                    {
                        clickMargin = 1;
                    }
                    List<HotArea> list = new List<HotArea>();
                    bool drawDefault = true;
                    if (_dg.BeforeDrawDefaultNumericSpinner != null)
                    {
                        drawDefault = _dg.BeforeDrawDefaultNumericSpinner(cell, cell.OwningRow.DataBoundItem);
                    }
                    int x = e.CellBounds.X + numericSpinner.OffsetX;
                    // Vertical centring: with cell height 30 and Radius 8, y = Y + OffsetY + (30 -
                    // 16) / 2 = Y + OffsetY + 7.
                    int y = e.CellBounds.Y + numericSpinner.OffsetY + ((e.CellBounds.Height - (numericSpinner.Radius * 2)) / 2);
                    Rectangle rect = new Rectangle(x, y, numericSpinner.Radius * 2, numericSpinner.Radius * 2);
                    System.Drawing.Color foreColor = numericSpinner.ForeColor;
                    if (drawDefault)
                    {
                        IconProvider.DrawSpinnerChar(graphics, rect, numericSpinner, "-", foreColor);
                        Rectangle bounds = new Rectangle((rect.X - e.CellBounds.X) - clickMargin, (rect.Y - e.CellBounds.Y) - clickMargin, rect.Width + (2 * clickMargin), rect.Height + (2 * clickMargin));
                        HotArea item = new HotArea {
                            Action = "sub",
                            Bounds = bounds
                        };
                        list.Add(item);
                    }
                    // The plus button mirrors the minus button. It sits OffsetX pixels plus one
                    // from the right edge, at the same y.
                    x = (e.CellBounds.Right - (numericSpinner.Radius * 2)) - numericSpinner.OffsetX - 1;
                    Rectangle plusRect = new Rectangle(x, y, numericSpinner.Radius * 2, numericSpinner.Radius * 2);
                    if (drawDefault)
                    {
                        IconProvider.DrawSpinnerChar(graphics, plusRect, numericSpinner, "+", foreColor);
                        Rectangle plusBounds = new Rectangle((plusRect.X - e.CellBounds.X) - clickMargin, (plusRect.Y - e.CellBounds.Y) - clickMargin, plusRect.Width + (2 * clickMargin), plusRect.Height + (2 * clickMargin));
                        HotArea plusArea = new HotArea {
                            Action = "add",
                            Bounds = plusBounds
                        };
                        list.Add(plusArea);
                    }
                    cell.SetHotAreas(list);
                }
            }
        }

        private static void DrawDataCellText(DataGridViewEx _dg, DataGridViewCellPaintingEventArgs e, ContentParameters _para)
        {
            Graphics graphics = e.Graphics;
            DataGridViewColumn column = _dg.Columns[e.ColumnIndex];
            // The text starts as the formatted value. A column named "RecNo" with an int value
            // type shows the 1-based row number instead. A content handler, when set, replaces the
            // text, and its null result becomes an empty string.
            string text = (e.FormattedValue == null) ? "" : e.FormattedValue.ToString();
            if ((column.Name == "RecNo") && (column.ValueType.Name == typeof(int).Name))
            {
                text = (e.RowIndex + 1).ToString();
            }
            if (_dg.GetDefaultCellContentHandler != null)
            {
                object content = _dg.GetDefaultCellContentHandler(_dg.Rows[e.RowIndex].DataBoundItem, e, text);
                text = (content == null) ? "" : content.ToString();
            }
            Color color = GetCellForeColor(_dg, e.RowIndex, e.ColumnIndex, e.CellStyle);
            SolidBrush brush = new SolidBrush(color);
            // The font falls back from the column's style to the grid's default. Any non-null
            // e.CellStyle then replaces it with its own font.
            System.Drawing.Font font = (column.DefaultCellStyle.Font == null) ? _dg.DefaultCellStyle.Font : column.DefaultCellStyle.Font;
            if (e.CellStyle != null)
            {
                font = e.CellStyle.Font;
            }
            StringFormat alignmentFormat = GetAlignmentFormat((e.CellStyle.Alignment == DataGridViewContentAlignment.NotSet) ? column.DefaultCellStyle.Alignment : e.CellStyle.Alignment);
            Rectangle layoutRectangle = e.CellBounds;
            // The layout rectangle starts at the computed text position and is as tall as the
            // measured text. Right-aligned text also loses the icon's width from its box.
            if (alignmentFormat.Alignment == StringAlignment.Far)
            {
                layoutRectangle = new Rectangle(_para.TextPosition.X, _para.TextPosition.Y, layoutRectangle.Width - ((int) _para.IconSize.Width), (int) _para.TextSize.Height);
            }
            else
            {
                layoutRectangle = new Rectangle(_para.TextPosition.X, _para.TextPosition.Y, layoutRectangle.Width, (int) _para.TextSize.Height);
            }
            if (_dg.Columns[e.ColumnIndex] is DataGridViewCheckBoxColumn)
            {
                DataGridViewCheckBoxColumn checkColumn = column as DataGridViewCheckBoxColumn;
                // Check box columns with the system check style draw an image at the text X,
                // centred vertically. Other styles fall back to the tick character, which
                // GetContentPosition also used for measuring.
                Image checkCellIcon = GetCheckCellIcon(_dg, e);
                if (checkCellIcon != null)
                {
                    int y = e.CellBounds.Y + ((e.CellBounds.Height - checkCellIcon.Size.Height) / 2);
                    graphics.DrawImage(checkCellIcon, layoutRectangle.X, y);
                }
                else
                {
                    // A check box column without an image style draws a tick mark. The comparison
                    // uses value equality against TrueValue.
                    text = IsCheckedValue(e.Value, checkColumn.TrueValue) ? "√" : "";
                    graphics.DrawString(text, font, brush, layoutRectangle);
                }
            }
            else
            {
                graphics.DrawString(text, font, brush, layoutRectangle);
            }
        }

        /// <summary>
        /// Draws a second text, the footer, taken from the member footer.DisplayMember on the row's
        /// bound item. It is rounded to DecimalPlaces when that is positive and may be rewritten by
        /// the footer's content handler. Nothing is drawn when the final value is empty or null.
        /// </summary>
        private static void DrawDataCellFooter(DataGridViewEx _dg, DataGridViewCellPaintingEventArgs e)
        {
            Graphics graphics = e.Graphics;
            DataGridViewColumn column = _dg.Columns[e.ColumnIndex];
            CellFooterData footer = column.GetFooter();
            if (footer != null)
            {
                string value = Entity.GetValue<string>(_dg.Rows[e.RowIndex].DataBoundItem, footer.DisplayMember, null);
                if (footer.DecimalPlaces > 0)
                {
                    value = Microsoft.Common.NumericTool.Format(value, footer.DecimalPlaces, false, false);
                }
                if (footer.GetContentHandler != null)
                {
                    value = footer.GetContentHandler(_dg.Rows[e.RowIndex].DataBoundItem, value, footer, e) as string;
                }
                if (!string.IsNullOrEmpty(value))
                {
                    ContentParameters contentPosition = GetContentPosition(_dg, e, "footer", value);
                    SolidBrush brush = new SolidBrush(footer.ForeColor);
                    // The footer font falls back from the footer to the column style to the grid
                    // default. The colour always comes from footer.ForeColor.
                    System.Drawing.Font font = (footer.Font == null) ? ((column.DefaultCellStyle.Font == null) ? _dg.DefaultCellStyle.Font : column.DefaultCellStyle.Font) : footer.Font;
                    Rectangle layoutRectangle = e.CellBounds;
                    layoutRectangle = new Rectangle(contentPosition.TextPosition.X, contentPosition.TextPosition.Y, layoutRectangle.Width, (int) contentPosition.TextSize.Height);
                    graphics.DrawString(value, font, brush, layoutRectangle);
                }
            }
        }

        /// <summary>
        /// Computes the expand icon, cell icon and text positions in one pass. Horizontally, left
        /// alignment puts the icon at the cell's left with the text after it. Center puts the text
        /// at X + (W - iconW - textW) / 2 with the icon just before it; for example, W 100, icon 16
        /// and text 40 give text at X+22 and icon at X+6. Right puts the text 2 pixels from the
        /// right edge and the icon 2 pixels before it. NotSet is handled like MiddleLeft.
        /// </summary>
        private static ContentParameters GetContentPosition(DataGridViewEx _dg, DataGridViewCellPaintingEventArgs e, string _type = "content", string _srcText = null)
        {
            Graphics graphics = e.Graphics;
            DataGridViewColumn column = _dg.Columns[e.ColumnIndex];
            CellFooterData footer = column.GetFooter();
            string valueText = "";
            System.Drawing.Font font;
            DataGridViewContentAlignment align;
            if (_type == "footer")
            {
                // For the footer, a null _srcText means the value is read again from the bound
                // item. The decimal formatting and content handler are then applied before
                // measuring.
                valueText = (_srcText == null) ? Entity.GetValue<string>(_dg.Rows[e.RowIndex].DataBoundItem, footer.DisplayMember, null) : _srcText;
                if (footer.DecimalPlaces > 0)
                {
                    valueText = Microsoft.Common.NumericTool.Format(valueText, footer.DecimalPlaces, false, false);
                }
                if (footer.GetContentHandler != null)
                {
                    valueText = footer.GetContentHandler(_dg.Rows[e.RowIndex].DataBoundItem, valueText, footer, e) as string;
                }
                font = (footer.Font == null) ? e.CellStyle.Font : footer.Font;
                align = footer.Align;
            }
            else
            {
                valueText = (e.FormattedValue == null) ? "" : e.FormattedValue.ToString();
                // Check box cells are measured as the tick character, matching what
                // DrawDataCellText draws when no check image is used.
                if (column is DataGridViewCheckBoxColumn)
                {
                    valueText = "√";
                }
                font = e.CellStyle.Font;
                align = (e.CellStyle.Alignment == DataGridViewContentAlignment.NotSet) ? column.DefaultCellStyle.Alignment : e.CellStyle.Alignment;
                // For normal content, a null handler result keeps the formatted text for
                // measuring.
                if (_dg.GetDefaultCellContentHandler != null)
                {
                    object content = _dg.GetDefaultCellContentHandler(_dg.Rows[e.RowIndex].DataBoundItem, e, valueText);
                    if (content != null)
                    {
                        valueText = content.ToString();
                    }
                }
            }
            SizeF iconSize = GetIconSize(_dg, e);
            SizeF textSize = graphics.MeasureString(valueText, font);
            int ecIconX = 0;
            int iconX = 0;
            int textX = 0;
            int textY = 0;
            int ecIconY = 0;
            int iconY = 0;
            switch (align)
            {
                case DataGridViewContentAlignment.NotSet:
                case DataGridViewContentAlignment.TopLeft:
                case DataGridViewContentAlignment.MiddleLeft:
                case DataGridViewContentAlignment.BottomLeft:
                    ecIconX = iconX = e.CellBounds.X;
                    textX = iconX + ((int) iconSize.Width);
                    break;

                case DataGridViewContentAlignment.TopCenter:
                case DataGridViewContentAlignment.MiddleCenter:
                case DataGridViewContentAlignment.BottomCenter:
                    ecIconX = textX = e.CellBounds.X + ((((e.CellBounds.Width - ((int) iconSize.Width)) - ((int) textSize.Width)) / 2));
                    iconX = textX - ((int) iconSize.Width);
                    break;

                case DataGridViewContentAlignment.TopRight:
                case DataGridViewContentAlignment.MiddleRight:
                case DataGridViewContentAlignment.BottomRight:
                    ecIconX = e.CellBounds.X;
                    textX = ((e.CellBounds.X + e.CellBounds.Width) - ((int) textSize.Width)) - 2;
                    iconX = (textX - ((int) iconSize.Width)) - 2;
                    break;
            }
            // Text and icon X are clamped to the cell's left edge. Wide content then overflows to
            // the right instead of starting outside the cell.
            if (textX < e.CellBounds.X)
            {
                textX = e.CellBounds.X;
            }
            if (iconX < e.CellBounds.X)
            {
                iconX = e.CellBounds.X;
            }
            // Vertically, top rows align to the cell top and bottom rows to the cell bottom minus
            // the text height. Middle rows centre the text and centre the icon one pixel higher.
            // Each result is then clamped to the cell top.
            switch (align)
            {
                case DataGridViewContentAlignment.TopLeft:
                case DataGridViewContentAlignment.TopCenter:
                case DataGridViewContentAlignment.TopRight:
                {
                    int cellTop = e.CellBounds.Top;
                    iconY = cellTop;
                    textY = cellTop;
                    ecIconY = cellTop;
                    break;
                }
                case DataGridViewContentAlignment.NotSet:
                case DataGridViewContentAlignment.MiddleLeft:
                case DataGridViewContentAlignment.MiddleCenter:
                case DataGridViewContentAlignment.MiddleRight:
                    ecIconY = textY = e.CellBounds.Top + ((e.CellBounds.Height - ((int) textSize.Height)) / 2);
                    iconY = e.CellBounds.Top + ((e.CellBounds.Height - ((int) iconSize.Height)) / 2) - 1;
                    break;

                case DataGridViewContentAlignment.BottomLeft:
                case DataGridViewContentAlignment.BottomCenter:
                case DataGridViewContentAlignment.BottomRight:
                {
                    int bottomY = e.CellBounds.Top + e.CellBounds.Height - ((int) textSize.Height);
                    iconY = bottomY;
                    textY = bottomY;
                    ecIconY = bottomY;
                    break;
                }
            }
            if (ecIconY < e.CellBounds.Y)
            {
                ecIconY = e.CellBounds.Y;
            }
            if (textY < e.CellBounds.Y)
            {
                textY = e.CellBounds.Y;
            }
            if (iconY < e.CellBounds.Y)
            {
                iconY = e.CellBounds.Y;
            }
            ContentParameters parameters = new ContentParameters();
            int ecIconOffsetX = column.GetEcIconOffsetX();
            int ecIconOffsetY = column.GetEcIconOffsetY();
            // The expand icon adds the column's expand-icon offsets plus one pixel. It gets no
            // tree indent.
            parameters.EcIconPostion = new Point((ecIconX + ecIconOffsetX) + 1, (ecIconY + ecIconOffsetY) + 1);
            int indent = GetIndent(_dg, e);
            int offsetX = column.GetIconOffsetX();
            int offsetY = column.GetIconOffsetY();
            // The cell icon adds the tree indent, the column's icon offsets and one pixel.
            // Indenting the icon and text, but not the expand icon, shows the depth of child rows.
            parameters.IconPosition = new Point((indent + iconX) + offsetX + 1, (iconY + offsetY) + 1);
            parameters.IconSize = iconSize;
            // The text offset is the icon offset plus either the footer offset or the column's
            // text offset, so moving a column's icon also moves its text.
            if (_type == "footer")
            {
                offsetX += footer.OffsetX;
                offsetY += footer.OffsetY;
            }
            else
            {
                offsetX += column.GetOffsetX();
                offsetY += column.GetOffsetY();
            }
            parameters.TextPosition = new Point((indent + textX) + offsetX, textY + offsetY);
            parameters.TextSize = textSize;
            return parameters;
        }

        /// <summary>
        /// Indent is the number of ancestors reached by following ParentPropertyName, times
        /// treeConfig.Indent. For example, a grandchild has depth 2, so with Indent 16 it gets 32.
        /// Only the tree column is indented, and the parent chain must end in null for the loop to
        /// stop.
        /// </summary>
        private static int GetIndent(DataGridViewEx _dg, DataGridViewCellPaintingEventArgs e)
        {
            if (!_dg.ValidateTreeConfig())
            {
                return 0;
            }
            if (_dg.Columns[e.ColumnIndex].Name != _dg.TreeConfig.EcIconPropertyName)
            {
                return 0;
            }
            ListTreeViewConfig treeConfig = _dg.TreeConfig;
            object dataBoundItem = _dg.Rows[e.RowIndex].DataBoundItem;
            int depth = 0;
            for (object ancestor = Entity.GetProperty(dataBoundItem, treeConfig.ParentPropertyName); ancestor != null; ancestor = Entity.GetProperty(ancestor, treeConfig.ParentPropertyName))
            {
                depth++;
            }
            return (depth * treeConfig.Indent);
        }

        /// <summary>
        /// Header cells get a zero size. Data cells use the pixel size of the cell's icon, or zero
        /// when it has none.
        /// </summary>
        private static SizeF GetIconSize(DataGridViewEx _dg, DataGridViewCellPaintingEventArgs e)
        {
            SizeF iconSize;
            if ((e.RowIndex < 0) || (e.ColumnIndex < 0))
            {
                return new SizeF(0f, 0f);
            }
            Image icon = _dg.Rows[e.RowIndex].Cells[e.ColumnIndex].GetIcon();
            if (icon != null)
            {
                iconSize = new SizeF((float) icon.Width, (float) icon.Height);
            }
            else
            {
                iconSize = new SizeF(0f, 0f);
            }
            return iconSize;
        }

        /// <summary>
        /// A row counts as collapsed when its status, as a string, equals CollapsedValue as a
        /// string. A null value on either side counts as "", so a null status matches a null
        /// CollapsedValue.
        /// </summary>
        private static Image GetEcIcon(DataGridViewEx _dg, DataGridViewCellPaintingEventArgs e)
        {
            object dataBoundItem = _dg.Rows[e.RowIndex].DataBoundItem;
            ListTreeViewConfig treeConfig = _dg.TreeConfig;
            object status = Entity.GetProperty(dataBoundItem, treeConfig.StatusPropertyName);
            if (status != null)
            {
                status = status.ToString();
            }
            string collapsedText = (treeConfig.CollapsedValue == null) ? "" : treeConfig.CollapsedValue.ToString();
            bool collapsed = ((status == null) ? "" : status.ToString()) == collapsedText;
            return IconProvider.GetEcIcon(collapsed);
        }

        private static Image GetIcon(DataGridViewEx _dg, DataGridViewCellPaintingEventArgs e)
        {
            return _dg.Rows[e.RowIndex].Cells[e.ColumnIndex].GetIcon();
        }

        /// <summary>
        /// Maps only the horizontal part by the enum name: any name containing "center" gives
        /// Center, "right" gives Far, and everything else, including Left and NotSet, gives Near.
        /// For example, BottomRight gives Far. Vertical placement is handled by the computed
        /// positions, not by the format.
        /// </summary>
        private static StringFormat GetAlignmentFormat(DataGridViewContentAlignment _align)
        {
            StringFormat format = new StringFormat();
            StringAlignment alignment;
            string alignName = _align.ToString().ToLower();
            if (alignName.IndexOf("center") >= 0)
            {
                alignment = StringAlignment.Center;
            }
            else if (alignName.IndexOf("right") >= 0)
            {
                alignment = StringAlignment.Far;
            }
            else
            {
                alignment = StringAlignment.Near;
            }
            format.Alignment = alignment;
            return format;
        }

        /// <summary>
        /// Decides whether a cell in the row-span column draws its bottom line. The row header
        /// counts as that column only when the name is "RowHeader". Every other cell, or a grid
        /// without a valid tree config or span name, draws it. A child row draws it only when it is
        /// its parent's last child, compared by reference. A top-level row draws it when
        /// GetRowEcStatus is true or the row has no children.
        /// </summary>
        private static bool IsDrawBottomLine(DataGridViewEx _dg, DataGridViewCellPaintingEventArgs e)
        {
            ListTreeViewConfig treeConfig = _dg.TreeConfig;
            if (!_dg.ValidateTreeConfig() || string.IsNullOrEmpty(treeConfig.RowSpanPropertyName))
            {
                return true;
            }
            if (((e.ColumnIndex != -1) && (_dg.Columns[e.ColumnIndex].Name != treeConfig.RowSpanPropertyName)) || ((e.ColumnIndex == -1) && (treeConfig.RowSpanPropertyName != "RowHeader")))
            {
                return true;
            }
            object dataBoundItem = _dg.Rows[e.RowIndex].DataBoundItem;
            bool rowEcStatus = _dg.GetRowEcStatus(e.RowIndex);
            bool hasParent = Entity.GetProperty(dataBoundItem, treeConfig.ParentPropertyName) != null;
            object childList = Entity.GetProperty(dataBoundItem, treeConfig.ChildListName);
            bool hasNoChildren = (childList == null) || (ObjectExtension.GetCount(childList) == 0);
            bool drawLine = false;
            if (hasParent)
            {
                object parent = Entity.GetProperty(dataBoundItem, treeConfig.ParentPropertyName);
                if (Entity.GetLastItem(parent, treeConfig.ChildListName) == dataBoundItem)
                {
                    drawLine = true;
                }
            }
            else
            {
                drawLine = rowEcStatus || hasNoChildren;
            }
            return drawLine;
        }

        /// <summary>
        /// Every column except the last visible one gets a right line. The last visible one gets it
        /// when the cell draws the outer border, or when the control has a border and the
        /// rectangle's right edge plus 2 is still inside the control's width.
        /// </summary>
        private static bool IsDrawRightLine(DataGridViewEx _dg, DataGridViewCellPaintingEventArgs e, Rectangle _rect, int _x1, int _y1, int _x2, int _y2)
        {
            bool drawsOuterBorder = (_dg.BorderStyle == BorderStyle.None) && _dg.IsDrawCellOutBorder;
            bool hasSpaceOnRight = (_dg.BorderStyle != BorderStyle.None) && ((_rect.Right + 2) < _dg.Width);
            if (e.ColumnIndex != GetLastVisibleColumnIndex(_dg))
            {
                return true;
            }
            if (e.ColumnIndex == GetLastVisibleColumnIndex(_dg))
            {
                if (drawsOuterBorder)
                {
                    return true;
                }
                if (hasSpaceOnRight)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the index of the first row whose Visible is true, or -1 for no rows or no
        /// visible rows.
        /// </summary>
        public static int GetFirstVisibleRowIndex(DataGridView _dg)
        {
            for (int i = 0; i < _dg.Rows.Count; i++)
            {
                if (_dg.Rows[i].Visible)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Scans from the end. For example, with 5 rows and the last two hidden, it checks 4, then
        /// 3, then 2, and returns 2. It returns -1 when no row is visible.
        /// </summary>
        public static int GetLastVisibleRowIndex(DataGridView _dg)
        {
            for (int i = 0; i < _dg.Rows.Count; i++)
            {
                if (_dg.Rows[_dg.Rows.Count - i - 1].Visible)
                {
                    return (_dg.Rows.Count - i) - 1;
                }
            }
            return -1;
        }

        /// <summary>
        /// Does not check visibility. The leftmost cell is the row header (-1) when row headers are
        /// shown, otherwise column 0. It returns -99 for any other column, a value no column index
        /// can equal, so the comparisons with this result fail.
        /// </summary>
        private static int GetFirstVisibleColumn(DataGridView _dg, DataGridViewCellPaintingEventArgs e)
        {
            bool isLeftmostCell = (_dg.RowHeadersVisible && (e.ColumnIndex == -1)) || (!_dg.RowHeadersVisible && (e.ColumnIndex == 0));
            if (!isLeftmostCell)
            {
                return -99;
            }
            return e.ColumnIndex;
        }

        /// <summary>
        /// Finds the highest collection index whose column is visible, scanning by index rather
        /// than display order. It returns -1 when no column is visible.
        /// </summary>
        private static int GetLastVisibleColumnIndex(DataGridView _dg)
        {
            for (int i = 0; i < _dg.Columns.Count; i++)
            {
                if (_dg.Columns[_dg.Columns.Count - i - 1].Visible)
                {
                    return (_dg.Columns.Count - i) - 1;
                }
            }
            return -1;
        }

        /// <summary>
        /// Paints a rich label cell. An enabled cell is drawn directly onto e.Graphics. A disabled
        /// cell is drawn into a cell-sized bitmap, covered by the disabled mask and then copied to
        /// the cell's location. Afterwards the row height is set from how tall the rich content
        /// turned out. An exception is swallowed and still reported as handled. The finally block
        /// disposes the bitmap and its graphics on every path.
        /// </summary>
        private static bool DrawDataCell_Rich(DataGridViewEx _dg, DataGridViewCellPaintingEventArgs e)
        {
            bool handled;
            Bitmap image = null;
            Graphics imageGraphics = null;
            try
            {
                DataGridViewRichLabelColumnEx richColumn = _dg.Columns[e.ColumnIndex] as DataGridViewRichLabelColumnEx;
                DataGridViewRow row = _dg.Rows[e.RowIndex];
                DataGridViewCell cell = row.Cells[e.ColumnIndex];
                Padding cellPadding = richColumn.CellPadding;
                GridListViewItemParameters listViewItemParameters = _dg.ListViewItemParameters;
                bool enable = cell.GetEnable();
                Rectangle cellBounds = e.CellBounds;
                // When the cell is enabled no bitmap is used. Painting goes straight
                // to e.Graphics at the real cell bounds.
                Graphics graphics = e.Graphics;
                if (!enable)
                {
                    cellBounds = new Rectangle(0, 0, e.CellBounds.Width, e.CellBounds.Height);
                    image = new Bitmap(cellBounds.Width, cellBounds.Height);
                    imageGraphics = Graphics.FromImage(image);
                    graphics = imageGraphics;
                }
                int width = cellBounds.Width;
                int height = cellBounds.Height;
                DrawDataCellBorder(_dg, e, 0, graphics, enable, true);
                // In ListView mode a null value stops after the background, matching the blank
                // slot rule in DrawDataCellBorder.
                if ((_dg.ViewMode == GridViewMode.ListView) && (e.Value == null))
                {
                    return true;
                }
                Rectangle rect;
                // The content area is inset by Space and loses one pixel on the right and bottom,
                // then shrinks by the column's CellPadding. For example, 100x40 with Space 4 and
                // padding 2 on every side gives 87x27.
                if ((_dg.ViewMode == GridViewMode.ListView) || (listViewItemParameters.Space > 0))
                {
                    rect = new Rectangle(cellBounds.Left + listViewItemParameters.Space, cellBounds.Top + listViewItemParameters.Space, (width - (2 * listViewItemParameters.Space)) - 1, (height - (2 * listViewItemParameters.Space)) - 1);
                }
                else
                {
                    rect = new Rectangle(cellBounds.Left, cellBounds.Top, width - 1, height - 1);
                }
                rect = new Rectangle(rect.Left + cellPadding.Left, rect.Top + cellPadding.Top, (rect.Width - cellPadding.Left) - cellPadding.Right, (rect.Height - cellPadding.Top) - cellPadding.Bottom);
                bool isCurrentCell = _dg.Rows[e.RowIndex].Cells[e.ColumnIndex] == _dg.CurrentCell;
                // With full-row selection, every cell of the current row is drawn as current, not
                // only the current cell.
                if (((_dg.SelectionMode == DataGridViewSelectionMode.FullRowSelect) && (_dg.CurrentRow != null)) && (e.RowIndex == _dg.CurrentRow.Index))
                {
                    isCurrentCell = true;
                }
                foreach (RichLabelItem item in richColumn.Items)
                {
                    // The items belong to the column and are shared by its rows. ParentColor is
                    // therefore reset to this cell's back colour on every paint before drawing.
                    item.ParentColor = GetCellBackColor(_dg, e.RowIndex, e.ColumnIndex, e.CellStyle);
                }
                RichItemGetContentHandlerConfig config = new RichItemGetContentHandlerConfig();
                config.Caller = _dg;
                config.Data = row.DataBoundItem;
                config.Value = cell.Value;
                config.Parameters = new object[] { richColumn, cell };
                // The hot area offsets are the distance from the cell's top-left to the content
                // area. Hot areas found by RichItemTool then end up relative to the cell, like the
                // spinner's.
                config.HotAreaOffsetX = listViewItemParameters.Space + cellPadding.Left;
                config.HotAreaOffsetY = listViewItemParameters.Space + cellPadding.Top;
                RichItemsDrawResult result = RichItemTool.DrawRichLabel(graphics, rect, richColumn.Items, row.DataBoundItem, config, isCurrentCell);
                int offsetY = result.OffsetY;
                cell.SetHotAreas(result.HotAreas);
                int rowOffsetHeight = ((_dg.CurrentRow != null) && (e.RowIndex == _dg.CurrentRow.Index)) && _dg.CurrentRowOffsetHeightVisible ? _dg.CurrentRowOffsetHeight : 0;
                int extraHeight = rowOffsetHeight + cell.GetOffsetHeight();
                // Grid mode sizes the row to fit its content: the content's OffsetY plus top and
                // bottom padding, but at least MinRowHeight, plus any current-row extra and
                // per-cell offset. For example, offset 40 with padding 4+4 gives 48. Offset 20
                // gives 28, which is raised to the minimum of 30. ListView mode uses the fixed
                // item height plus the same extras.
                if (_dg.ViewMode == GridViewMode.Grid)
                {
                    int contentHeight = (offsetY + cellPadding.Top) + cellPadding.Bottom;
                    if (contentHeight > _dg.MinRowHeight)
                    {
                        row.Height = contentHeight + extraHeight;
                    }
                    else
                    {
                        row.Height = _dg.MinRowHeight + extraHeight;
                    }
                }
                else
                {
                    row.Height = listViewItemParameters.Height + extraHeight;
                }
                // The height stored with SetHeight leaves out the current-row extra, so it is the
                // row's height without that extra. It is rewritten only when it differs.
                int storedHeight = row.GetHeight();
                if (storedHeight != (row.Height - rowOffsetHeight))
                {
                    row.SetHeight(row.Height - rowOffsetHeight);
                }
                // The mask goes onto the bitmap, using origin-based coordinates, before the bitmap
                // is copied to the screen at the cell's location.
                if (!enable)
                {
                    DrawDataCell_DisableMask(_dg, e, graphics);
                    e.Graphics.DrawImage(image, e.CellBounds.Location);
                }
                return true;
            }
            catch
            {
                handled = true;
            }
            finally
            {
                if (imageGraphics != null)
                {
                    imageGraphics.Dispose();
                }
                if (image != null)
                {
                    image.Dispose();
                }
            }
            return handled;
        }

        /// <summary>
        /// Covers a cell whose GetEnable is false with a translucent layer and, when the cell has
        /// tooltip text, a circle and that text. Without _g it draws on e.Graphics at the real
        /// bounds. With _g it draws at (0, 0) to match a cell-sized bitmap. The smoothing mode is
        /// restored at the end.
        /// </summary>
        private static void DrawDataCell_DisableMask(DataGridViewEx _dg, DataGridViewCellPaintingEventArgs e, Graphics _g = null)
        {
            if (e.ColumnIndex >= 0)
            {
                DataGridViewCell cell = _dg.Rows[e.RowIndex].Cells[e.ColumnIndex];
                if (!cell.GetEnable())
                {
                    Rectangle cellBounds = e.CellBounds;
                    if (_g == null)
                    {
                        _g = e.Graphics;
                    }
                    else
                    {
                        cellBounds = new Rectangle(0, 0, cellBounds.Width, cellBounds.Height);
                    }
                    SmoothingMode smoothingMode = _g.SmoothingMode;
                    _g.SmoothingMode = SmoothingMode.HighQuality;
                    string toolTipText = cell.ToolTipText;
                    Color disableBackColor = _dg.DisableBackColor;
                    // A fully opaque DisableBackColor gets alpha 200 so the content below still
                    // shows. A colour that already has transparency is used as it is.
                    if ((disableBackColor != System.Drawing.Color.Empty) && (disableBackColor.A == 0xff))
                    {
                        disableBackColor = Color.FromArgb(200, disableBackColor.R, disableBackColor.G, disableBackColor.B);
                    }
                    SolidBrush brush = new SolidBrush(disableBackColor);
                    Rectangle rect = cellBounds;
                    // A ListView cell with spacing gets a rounded mask inset like the item box.
                    // Other cells get a plain rectangle over the whole cell.
                    if ((_dg.ViewMode == GridViewMode.ListView) && (_dg.ListViewItemParameters.Space > 0))
                    {
                        int space = _dg.ListViewItemParameters.Space;
                        rect = new Rectangle(rect.Left + space, rect.Top + space, rect.Width - (2 * space), (rect.Height - (2 * space)) + 1);
                        BorderTool.FillArcArea(_g, rect, disableBackColor, Color.Transparent, _dg.ListViewItemParameters.Radius);
                        BorderTool.DrawArcBorder(_g, rect, disableBackColor, _dg.ListViewItemParameters.Radius, 1);
                    }
                    else
                    {
                        _g.FillRectangle(brush, rect);
                    }
                    System.Drawing.Font disableFont = _dg.DisableFont;
                    if (!string.IsNullOrEmpty(toolTipText))
                    {
                        Pen pen = new Pen(_dg.DisableForeColor, (float) _dg.DisableBorderWidth);
                        // The circle's diameter is the cell's shorter side times (scale - 2) /
                        // scale, where scale is DisableCircleScale when it is 1 to 8 and 8
                        // otherwise. For example, a 100x40 cell at scale 8 gives 40 * 6 / 8 = 30,
                        // placed at left + 35 and top + 5.
                        int circleScale = ((_dg.DisableCircleScale >= 1) && (_dg.DisableCircleScale <= 8)) ? _dg.DisableCircleScale : 8;
                        int diameter = (cellBounds.Width > cellBounds.Height) ? cellBounds.Height : cellBounds.Width;
                        diameter = (diameter * (circleScale - 2)) / circleScale;
                        int circleX = cellBounds.Left + ((cellBounds.Width - diameter) / 2);
                        int circleY = cellBounds.Top + ((cellBounds.Height - diameter) / 2);
                        Rectangle circleRect = new Rectangle(circleX, circleY, diameter, diameter);
                        _g.DrawEllipse(pen, circleRect);
                    }
                    // The text is measured wrapped to the cell width and centred, with offsets
                    // clamped to 0. Text larger than the cell therefore starts at the top-left
                    // corner.
                    SizeF textSize = _g.MeasureString(toolTipText, disableFont, cellBounds.Width);
                    float x = (cellBounds.Width - textSize.Width) / 2f;
                    float y = (cellBounds.Height - textSize.Height) / 2f;
                    if (x < 0f)
                    {
                        x = 0f;
                    }
                    if (y < 0f)
                    {
                        y = 0f;
                    }
                    _g.DrawString(toolTipText, disableFont, new SolidBrush(_dg.DisableForeColor), cellBounds.Left + x, cellBounds.Top + y);
                    _g.SmoothingMode = smoothingMode;
                }
            }
        }

        /// <summary>
        /// The current cell uses SelectionForeColor, or with full-row selection any cell in the
        /// current row does, unless HideSelection is on. A disabled grid or disabled row replaces
        /// the result with DisableForeColor.
        /// </summary>
        public static Color GetCellForeColor(DataGridViewEx _dg, int _rix, int _cix, DataGridViewCellStyle _cellStyle)
        {
            DataGridViewCell currentCell = _dg.CurrentCell;
            bool isCurrent = (currentCell != null) && ((_rix == currentCell.RowIndex) && ((_cix == currentCell.ColumnIndex) || (_dg.SelectionMode == DataGridViewSelectionMode.FullRowSelect)));
            Color foreColor = (isCurrent && !_dg.HideSelection) ? _cellStyle.SelectionForeColor : _cellStyle.ForeColor;
            if (!_dg.Enabled || !_dg.GetRowEnable(_rix))
            {
                foreColor = _dg.DisableForeColor;
            }
            return foreColor;
        }

        /// <summary>
        /// Chooses a cell's back colour. IsIgnoreCurrentCellBackground returns the plain style
        /// colour at once, skipping even the disabled colour. With full-row selection, selected
        /// rows in MultiSelect mode use SelectionBackColor, and so does the current row unless its
        /// current cell is in edit mode. Other modes highlight only the current cell when it is not
        /// in edit mode.
        /// </summary>
        public static Color GetCellBackColor(DataGridViewEx _dg, int _rix, int _cix, DataGridViewCellStyle _cellStyle)
        {
            DataGridViewCell currentCell = _dg.CurrentCell;
            Color backColor = _cellStyle.BackColor;
            if (_dg.IsIgnoreCurrentCellBackground)
            {
                return backColor;
            }
            if (!_dg.HideSelection)
            {
                switch (_dg.SelectionMode)
                {
                    case DataGridViewSelectionMode.FullRowSelect:
                        if ((_dg.MultiSelect && (_rix >= 0)) && _dg.Rows[_rix].Selected)
                        {
                            backColor = _cellStyle.SelectionBackColor;
                        }
                        else if (((_dg.CurrentRow != null) && (_rix == _dg.CurrentRow.Index)) && !currentCell.IsInEditMode)
                        {
                            backColor = _cellStyle.SelectionBackColor;
                        }
                        break;

                    default:
                        if (((currentCell != null) && (_rix == currentCell.RowIndex)) && ((_cix == currentCell.ColumnIndex) && !currentCell.IsInEditMode))
                        {
                            backColor = _cellStyle.SelectionBackColor;
                        }
                        break;
                }
            }
            // A disabled grid always uses DisableBackColor. A disabled row uses it only outside
            // rounded ListView mode, where the disabled mask paints the rounded item instead.
            if (!_dg.Enabled || (!_dg.GetRowEnable(_rix) && ((_dg.ViewMode != GridViewMode.ListView) || (_dg.ListViewItemParameters.Radius <= 0))))
            {
                backColor = _dg.DisableBackColor;
            }
            return backColor;
        }

        /// <summary>
        /// Only the system check style returns an image: a true or false image, in disabled
        /// variants when the grid or row is disabled. Other styles return null, so DrawDataCellText
        /// draws a tick character instead.
        /// </summary>
        private static Image GetCheckCellIcon(DataGridViewEx _dg, DataGridViewCellPaintingEventArgs e)
        {
            Image checkIcon = null;
            DataGridViewCheckBoxColumn column = _dg.Columns[e.ColumnIndex] as DataGridViewCheckBoxColumn;
            int rowIx = e.RowIndex;
            if (column.GetCheckStyle() == CheckCellStyle.System)
            {
                if (!_dg.Enabled || !_dg.GetRowEnable(rowIx))
                {
                    // The check state compares by value to TrueValue, and a null TrueValue stands
                    // for true.
                    checkIcon = IsCheckedValue(e.Value, column.TrueValue) ? ((Image) Resources.check_system_true_disable) : ((Image) Resources.check_system_false_disable);
                }
                else
                {
                    checkIcon = IsCheckedValue(e.Value, column.TrueValue) ? ((Image) Resources.check_system_true) : ((Image) Resources.check_system_false);
                }
            }
            return checkIcon;
        }

        /// <summary>
        /// Compares by value with object.Equals, and a null TrueValue stands for boxed true. For
        /// example, a value of "Y" with TrueValue "Y" is checked. A value of true with TrueValue
        /// null is checked. A boxed 1 against true is not.
        /// </summary>
        private static bool IsCheckedValue(object _value, object _trueValue)
        {
            return object.Equals(_value, _trueValue ?? true);
        }

        private static void DrawBackgroundImage(Graphics _g, Rectangle _rect, Image _img)
        {
            int width = _img.Width;
            _g.FillRectangle(new SolidBrush(System.Drawing.Color.Red), _rect);
            // Tiles the image from the left in steps of its width, stretching each tile to the
            // rectangle's height plus one. For example, a 105-wide rectangle with a 40-wide image
            // gets tiles at 0, 40 and 80, and the last one runs past the right edge. The image
            // width must be above zero for the loop to end.
            for (int i = 0; i < _rect.Width; i += width)
            {
                _g.DrawImage(_img, _rect.X + i, 0, _img.Width, _rect.Height + 1);
            }
        }
    }
}
