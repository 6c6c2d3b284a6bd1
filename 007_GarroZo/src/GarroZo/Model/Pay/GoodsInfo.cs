/*
 * Data holder for one ordered dish in a payment: its name, code, size, quantity, order price and
 * card price.
 */
namespace GarroZo.Model.Pay
{
    public class GoodsInfo
    {
        /// <summary>
        /// Only this field starts as an empty string; the others stay null or 0 until set.
        /// </summary>
        private string _fPriceSignName="";
        public string fPriceSignName
        {
            get { return _fPriceSignName; }
            set { _fPriceSignName = value; }
        }

        //菜品名
        private string _fGoodsName;
        public string fGoodsName
        {
            get { return _fGoodsName; }
            set { _fGoodsName = value; }
        }

        //点菜数
        private double _fGoodsCount;
        public double fGoodsCount
        {
            get { return _fGoodsCount; }
            set { _fGoodsCount = value; }
        }

        //菜品价格:点菜金额
        private int _fGoodsPrice;
        public int fGoodsPrice
        {
            get { return _fGoodsPrice; }
            set { _fGoodsPrice = value; }
        }

        //卡优惠价格
        private int _fVipPrice;
        public int fVipPrice
        {
            get { return _fVipPrice; }
            set { _fVipPrice = value; }
        }

        //规格名称

        private string _fSizeName;
        public string fSizeName
        {
            get { return _fSizeName; }
            set { _fSizeName = value; }
        }

        //菜品代码

        private string _fGoodsNum;
        public string fGoodsNum
        {
            get { return _fGoodsNum; }
            set { _fGoodsNum = value; }
        }
    }
}
