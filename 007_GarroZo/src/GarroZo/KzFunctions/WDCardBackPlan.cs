/*
 * Shows the projects of the package carried by a card-return reply in a read-only grid. The grid
 * has one row per entry of multipleCardProjectList and the four fixed text columns built below.
 */
using System.Drawing;
using System.Windows.Forms;
using GarroZo.Model.Functions;

namespace GarroZo.KzFunctions
{
    /// <summary>
    /// The package card's plan: each project of the package with its value, time and state.
    /// </summary>
    public class WDCardBackPlan : Form
    {
        public WDCardBackPlan(WDcardBackRet ret)
        {
            ResultInfo card = ret.basePlatformResponseData.baseMapResponse.posPackageBean;
            Text = "套餐方案 " + card.fTicketName;
            ClientSize = new Size(640, 400);
            StartPosition = FormStartPosition.CenterParent;
            DataGridView dgvPlan = new DataGridView
            {
                Name = "dgvPlan",
                Dock = DockStyle.Fill,
                ReadOnly = true,
                AllowUserToAddRows = false,
                RowHeadersVisible = false,
                AutoGenerateColumns = false
            };
            // Each row pairs a property the grid binds to with its header. The loop adds one text
            // column, 150 wide, per row.
            string[,] columns = { { "fGoodName", "项目" }, { "fShowValue", "内容" }, { "fShowTime", "有效期" }, { "fState", "状态" } };
            for (int i = 0; i < columns.GetLength(0); i++)
                dgvPlan.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = columns[i, 0], HeaderText = columns[i, 1], Width = 150 });
            // Binding comes after the columns exist. With AutoGenerateColumns off, other
            // properties of the list items stay hidden.
            dgvPlan.DataSource = card.multipleCardProjectList;
            Controls.Add(dgvPlan);
        }
    }
}
