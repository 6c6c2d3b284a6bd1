using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GarroZo.Model;

namespace GarroZo.KzPay
{
    /// <summary>
    /// The window the tender dialogs share: the amount still to pay, one entry box and OK/Cancel.
    /// Amounts on screen are in yuan.
    /// </summary>
    public abstract class TenderForm : Form
    {
        protected Label lbUnPay = new Label();
        protected Label lbHint = new Label();
        protected Label lbInput = new Label();
        protected TextBox tbAmount = new TextBox();
        protected Button btnOk = new Button();
        protected Button btnCancel = new Button();
        /// <summary>待付金额 (yuan)</summary>
        protected decimal unpaid;

        protected TenderForm(string title, string unpaidYuan, string inputText)
        {
            decimal.TryParse(unpaidYuan, out unpaid);
            Text = title;
            ClientSize = new Size(360, 200);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            lbUnPay.SetBounds(20, 15, 320, 25);
            lbUnPay.Text = "待付金额：" + unpaid.ToString("0.00");
            lbHint.SetBounds(20, 45, 320, 25);
            lbInput.SetBounds(20, 80, 90, 25);
            lbInput.Text = inputText;
            tbAmount.SetBounds(115, 78, 220, 25);
            tbAmount.Name = "tbAmount";
            btnOk.SetBounds(130, 140, 100, 40);
            btnOk.Text = "确定";
            btnOk.Name = "btnOk";
            btnCancel.SetBounds(240, 140, 100, 40);
            btnCancel.Text = "取消";
            btnCancel.Name = "btnCancel";
            btnOk.Click += (s, e) => Confirm();
            btnCancel.Click += (s, e) => Close();
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            Controls.AddRange(new Control[] { lbUnPay, lbHint, lbInput, tbAmount, btnOk, btnCancel });
        }

        /// <summary>OK pressed: check the input and act on it.</summary>
        protected abstract void Confirm();

        /// <summary>The entered amount in yuan (two decimals at most); false after telling the cashier.</summary>
        protected bool ReadAmount(out decimal yuan)
        {
            if (!decimal.TryParse(tbAmount.Text.Trim(), out yuan) || yuan <= 0 || decimal.Round(yuan, 2) != yuan)
            {
                MessageBox.Show("请输入正确的金额");
                return false;
            }
            return true;
        }

        /// <summary>Whether the amount is at most what is still due; false after telling the cashier.</summary>
        protected bool WithinDue(decimal yuan)
        {
            if (yuan <= unpaid)
                return true;
            MessageBox.Show(lbInput.Text + "不能大于待付金额");
            return false;
        }

        protected static long Cents(decimal yuan)
        {
            return (long)decimal.Round(yuan * 100);
        }
    }

    /// <summary>
    /// A tender dialog that settles the order: the tender is added to the order's tenders and the
    /// platform is asked to settle them all (ScanPayPro re-queries while the buyer confirms).
    /// index 1 and Ret tell the caller the order is paid.
    /// </summary>
    public abstract class SettleForm : TenderForm
    {
        protected Order order;
        protected List<PaySubInfoList> paySubInfoList;
        public int index = 0;
        public PayResultInfo Ret = new PayResultInfo();

        protected SettleForm(string title, Order order, List<PaySubInfoList> list, string unpaidYuan, string inputText)
            : base(title, unpaidYuan, inputText)
        {
            this.order = order;
            paySubInfoList = list;
        }

        /// <summary>Settles with the tender added; on failure the tender is taken out again.</summary>
        protected bool Settle(PaySubInfoList tender)
        {
            paySubInfoList.Add(tender);
            order.fPaySubInfoList = paySubInfoList;
            order.fRequery = "0";
            MelnoRo.ScanPayPro pro = new MelnoRo.ScanPayPro(order);
            pro.ShowDialog(this);
            if (pro.index == 1)
            {
                Ret = pro._ret;
                index = 1;
                Close();
                return true;
            }
            paySubInfoList.Remove(tender);
            return false;
        }
    }
}
