/*
 * Carries the amounts returned for one package in a refund as settable properties that default to
 * an empty string or zero. Three public names differ from their backing fields.
 */
namespace GarroZo.Model.Professional
{
    /// <summary>
    /// 退款时返回的金额
    /// </summary>
    public class RePackageInfo
    {
          private string _fGoodsNum = string.Empty;
         public string fGoodsNum
         {
             get { return _fGoodsNum; }
             set { _fGoodsNum = value; }
         }


        private string _fPackageCode=string.Empty;
        /// <summary>
        /// Exposed as fCusPackageCode, although the field is _fPackageCode, so renaming the field
        /// leaves the public name unchanged.
        /// </summary>
        public string fCusPackageCode
        {
            get { return _fPackageCode; }
            set { _fPackageCode = value; }
        }


        private string _fPackageType=string.Empty;
        public string fPackageType
        {
            get { return _fPackageType; }
            set { _fPackageType = value; }
        }


        private int _fIntergel =0;
        /// <summary>
        /// Backed by _fIntergel, and fReturnMoney below is backed by _fPrice. Both are int and
        /// default to 0.
        /// </summary>
        public int fReturnInteger
        {
            get { return _fIntergel; }
            set { _fIntergel = value; }
        }


        private int _fPrice =0;
        public int fReturnMoney
        {
            get { return _fPrice; }
            set { _fPrice = value; }
        }


        private int _fReturnNum =0;
        public int fReturnNum
        {
            get { return _fReturnNum; }
            set { _fReturnNum = value; }
        }
    }
}
