/*
 * Shows a borderless dialog that lists goods in a read-only grid. On load it registers shortcut
 * keys, queries unfinished POS orders through Business, and only when that query returns result
 * code "200" fills one row per item of the list given to the constructor. Key presses pass through
 * ProcessCmdKey to ProcessKey, which closes the form when the key matches the configured Esc
 * shortcut.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using GarroZo.Model.Pay;
using GarroZo.Command;
using GarroZo.Global;
namespace GarroZo.KzFunctions
{
	public partial class GoodsInfoForm : Form
	{
		private const int WM_KEYDOWN = 256;
		private const int WM_SYSKEYDOWN = 260;
		public int flag = 3;
		public string chooseret = "0";
		private Business _bus = new Business();
		private IContainer components = null;
		public List<string> chooseList = new List<string>();
		private string _retFlag = string.Empty;
		private Dictionary<string, Keys> readBTNCut = new Dictionary<string, Keys>();
		/// <summary>
		/// Replaced by the constructor argument; if that is null or empty, Load leaves the grid
		/// empty.
		/// </summary>
		private List<GoodsInfo> _vipGoodInfos = new List<GoodsInfo>();
		private GarroZo.Model.Order _order = new GarroZo.Model.Order();
		private string _UnPay = "0";
		public GarroZo.Model.PayResultInfo queryRet = new GarroZo.Model.PayResultInfo();
		public GarroZo.Model.PayResultInfo _ret = new GarroZo.Model.PayResultInfo();
		public int index = 0;
		private DataGridView dataGridGoods;
		private Panel panel2;
		private Label lbClose;
		private Label label6;
		private DataGridViewTextBoxColumn IsChecked;
		private DataGridViewTextBoxColumn GoodId;
		private DataGridViewTextBoxColumn GoodName;
		private DataGridViewTextBoxColumn Price;
		private DataGridViewTextBoxColumn TotalCount;
		private DataGridViewTextBoxColumn Column1;
		private DataGridViewTextBoxColumn Column2;
		private DataGridViewTextBoxColumn Column3;
		private DateTime dt1;
		public GarroZo.Model.PayResultInfo Ret
		{
			get
			{
				return this._ret;
			}
			set
			{
				this._ret = value;
			}
		}
		public GoodsInfoForm(List<GoodsInfo> vipGoodInfos)
		{
			this._vipGoodInfos = vipGoodInfos;
			this.InitializeComponent();
		}
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			bool result = false;
			// Only key-down messages reach ProcessKey; every other message returns false without
			// calling the base handler.
			if (msg.Msg == WM_KEYDOWN || msg.Msg == WM_SYSKEYDOWN)
			{
				result = this.ProcessKey(keyData);
				if (!result)
				{
					return base.ProcessCmdKey(ref msg, keyData);
				}
				return true;
			}
			return false;
		}
		private bool ProcessKey(Keys keyData)
		{
			string shortcutName = "";
			// Looks up the shortcut name bound to the pressed key. Only "escfirmDic" acts, so a
			// match on the "F3" entry still returns false and falls through to the base handler.
			foreach (KeyValuePair<string, Keys> current in this.readBTNCut)
			{
				if (keyData == current.Value)
				{
					shortcutName = current.Key;
					break;
				}
			}
			if (shortcutName == "escfirmDic")
			{
				this.lbClose_Click(null, null);
				return true;
			}
			return false;
		}
		private void ChooseOperator_Load(object sender, EventArgs e)
		{
			this.dataGridGoods.Rows.Clear();
			KeysConverter keysConverter = new KeysConverter();
			Keys value = (Keys)keysConverter.ConvertFrom("F3");
			this.readBTNCut.Add("F3", value);
			// Only the first EscItem shortcut is kept, under the "escfirmDic" name that ProcessKey
			// checks.
			Dictionary<string, Keys> shortCutKey = CommonMethod.GetShortCutKey("EscItem");
			if (shortCutKey.Count > 0)
			{
				foreach (KeyValuePair<string, Keys> current in shortCutKey)
				{
					this.readBTNCut.Add("escfirmDic", current.Value);
					break;
				}
			}
			// Runs against a new, empty Order. The result is kept in queryRet for callers, and any
			// code other than "200" shows its message instead of the goods.
			this.queryRet = this._bus.queryUnfinishPosOrder(this._order);
			if (this.queryRet.resultCode != "200")
			{
				MessageBox.Show(this.queryRet.basePlatformResponseData.resultMsg);
			}
			else
			{
				if (this._vipGoodInfos != null && this._vipGoodInfos.Count > 0)
				{
					foreach (GoodsInfo goodsInfo in this._vipGoodInfos)
					{
						int row = this.dataGridGoods.Rows.Add();
						// Cells are filled by index, so the order must match the column order set
						// in InitializeComponent. The first cell shows a 1-based row number.
						this.dataGridGoods.Rows[row].Cells[0].Value = row + 1;
						this.dataGridGoods.Rows[row].Cells[1].Value = goodsInfo.fGoodsName;
						this.dataGridGoods.Rows[row].Cells[2].Value = goodsInfo.fGoodsNum;
						// Prices are divided by 100 and shown with two decimals, e.g. 1250 becomes
						// "12.50".
						this.dataGridGoods.Rows[row].Cells[3].Value = (Convert.ToDouble(goodsInfo.fGoodsPrice) / 100.0).ToString("0.00");
						this.dataGridGoods.Rows[row].Cells[4].Value = (Convert.ToDouble(goodsInfo.fVipPrice) / 100.0).ToString("0.00");
						this.dataGridGoods.Rows[row].Cells[5].Value = goodsInfo.fGoodsCount;
						this.dataGridGoods.Rows[row].Cells[6].Value = goodsInfo.fSizeName;
						this.dataGridGoods.Rows[row].Cells[7].Value = goodsInfo.fPriceSignName;
					}
				}
			}
		}
		private void lbClose_Click(object sender, EventArgs e)
		{
			// Also reached from ProcessKey with null arguments when the Esc shortcut is pressed.
			this.Close();
		}
	}
}
