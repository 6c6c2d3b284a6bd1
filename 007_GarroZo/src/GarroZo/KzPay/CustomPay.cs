using System.Collections.Generic;
using System.Windows.Forms;
using GarroZo.Model;
using GarroZo.Model.Professional;

namespace GarroZo.KzPay
{
    /// <summary>
    /// Another tender type the platform lists (otherPayInfo). An amount that covers what is due
    /// settles the order; a smaller one is kept as a tender (closeFlag, _fPaySubInfoList) and the
    /// window closes for the cashier to pay the rest.
    /// </summary>
    public class CustomPay : SettleForm
    {
        private readonly ComboBox cbPayType = new ComboBox();
        public bool closeFlag = false;
        public List<PaySubInfoList> _fPaySubInfoList;

        public CustomPay(Order order, List<PaySubInfoList> list, string unpaidYuan, List<PosPayInfoVosInfo> otherPayInfo)
            : base("其他支付", order, list, unpaidYuan, "支付金额")
        {
            _fPaySubInfoList = list;
            cbPayType.SetBounds(115, 45, 220, 25);
            cbPayType.Name = "cbPayType";
            cbPayType.DropDownStyle = ComboBoxStyle.DropDownList;
            cbPayType.DisplayMember = "fPayName";
            cbPayType.DataSource = otherPayInfo;
            lbHint.Text = "支付方式";
            lbHint.Width = 90;
            Controls.Add(cbPayType);
            tbAmount.Text = unpaid.ToString("0.00");
        }

        protected override void Confirm()
        {
            PosPayInfoVosInfo type = cbPayType.SelectedItem as PosPayInfoVosInfo;
            decimal yuan;
            if (type == null)
            {
                MessageBox.Show("请选择支付方式");
                return;
            }
            if (!ReadAmount(out yuan))
                return;
            PaySubInfoList tender = new PaySubInfoList { fCardCode = type.payType, fPayType = type.payType, fPayName = type.fPayName, fFee = Cents(yuan > unpaid ? unpaid : yuan), fIsOtherPay = true };
            if (yuan >= unpaid)
            {
                Settle(tender);
                return;
            }
            _fPaySubInfoList.Add(tender);
            closeFlag = true;
            Close();
        }
    }
}
