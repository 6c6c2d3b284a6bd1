/*
 * Describes one payment entry on a POS order: pay type, status, fee, ticket code and name, total
 * fee, pay name and three flags. All values are strings. fee and fFeeAll default to "0", fIsOther
 * to "2", and both fIsUseWith flags to "1", so an untouched entry carries those values rather than
 * empty strings.
 */
namespace GarroZo.Model.Professional
{
    public class PosPayInfoVosInfo
    {
        private string _payType = string.Empty;
        public string payType
        {
            get { return _payType; }
            set { _payType = value; }
        }

        private string _status = string.Empty;
        public string status
        {
            get { return _status; }
            set { _status = value; }
        }

        /// <summary>
        /// Fees are text, so sums or comparisons need parsing. A default of "0" parses as a number,
        /// where "" would fail.
        /// </summary>
        private string _fee = "0";
        public string fee
        {
            get { return _fee; }
            set { _fee = value; }
        }

        private string _fTicketCode = string.Empty;
        public string fTicketCode
        {
            get { return _fTicketCode; }
            set { _fTicketCode = value; }
        }

        private string _fTicketName = string.Empty;
        public string fTicketName
        {
            get { return _fTicketName; }
            set { _fTicketName = value; }
        }

        private string _fFeeAll = "0";
        public string fFeeAll
        {
            get { return _fFeeAll; }
            set { _fFeeAll = value; }
        }

        /// <summary>
        /// The class assigns no meaning to these flag codes; only their defaults are fixed here.
        /// </summary>
        private string _fIsOther = "2";
        public string fIsOther
        {
            get { return _fIsOther; }
            set { _fIsOther = value; }
        }

        private string _fPayName = string.Empty;
        public string fPayName
        {
            get { return _fPayName; }
            set { _fPayName = value; }
        }

        private string _fIsUseWithAccount = "1";
        public string fIsUseWithAccount
        {
            get { return _fIsUseWithAccount; }
            set { _fIsUseWithAccount = value; }
        }

        private string _fIsUseWithPackage = "1";
        public string fIsUseWithPackage
        {
            get { return _fIsUseWithPackage; }
            set { _fIsUseWithPackage = value; }
        }
    }
}
