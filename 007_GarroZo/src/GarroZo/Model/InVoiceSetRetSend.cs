/*
 * Holds paging values and three string filters for a query. Unset numbers stay 0 and unset strings
 * stay empty rather than null.
 */
namespace GarroZo.Model
{
    public class InVoiceSetRetSend
    {
        /// <summary>
        /// Both paging values default to 0, so a caller who never sets them sends zero. Nothing
        /// here checks that they are positive.
        /// </summary>
        private int _pageNo = 0;
        private int _pageSize = 0;
        private string _fOrderNum = string.Empty;
        private string _fMer = string.Empty;
        private string _shopUniqueId = string.Empty;

        public string fMer { get { return _fMer; } set { _fMer = value; } }

        public string fOrderNum { get { return _fOrderNum; } set { _fOrderNum = value; } }

        public int pageNo { get { return _pageNo; } set { _pageNo = value; } }

        public int pageSize { get { return _pageSize; } set { _pageSize = value; } }

        public string shopUniqueId { get { return _shopUniqueId; } set { _shopUniqueId = value; } }
    }
}
