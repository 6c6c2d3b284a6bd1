/*
 * Carries the payload of an order response: sequence numbers, points and member fields, a
 * red-money amount as a double, and lists of CardInfoBean, GoodOrderRetTicket and
 * GoodOrderRetSubPayInfo entries. Every list starts empty rather than null, so callers can iterate
 * or Add without checking first. The setters replace a list reference outright, which lets a
 * caller put null back.
 */
using System.Collections.Generic;

namespace GarroZo.Model {
    public class GoodOrderRetInfo {
        private string _paySeq = string.Empty;

        public string paySeq {
            get { return _paySeq; }
            set { _paySeq = value; }
        }

        private string _kzPaySeq = string.Empty;

        public string kzPaySeq {
            get { return _kzPaySeq; }
            set { _kzPaySeq = value; }
        }

        /// <summary>
        /// Stored as text, unlike returnCusRedMoney, so the two amounts need different handling
        /// before they can be combined.
        /// </summary>
        private string _returnIntegral = string.Empty;

        public string returnIntegral {
            get { return _returnIntegral; }
            set { _returnIntegral = value; }
        }

        public double returnCusRedMoney {
            get { return _returnCusRedMoney; }
            set { _returnCusRedMoney = value; }
        }

        public string memberId {
            get { return _memberId; }
            set { _memberId = value; }
        }

        public string myPhone {
            get { return _myPhone; }
            set { _myPhone = value; }
        }


        private List<CardInfoBean> _superCardInfos = new List<CardInfoBean>();

        public List<CardInfoBean> superCardInfos {
            get { return _superCardInfos; }
            set { _superCardInfos = value; }
        }

        private List<GoodOrderRetTicket> _ticketInfos = new List<GoodOrderRetTicket>();

        public List<GoodOrderRetTicket> ticketInfos {
            get { return _ticketInfos; }
            set { _ticketInfos = value; }
        }

        private List<GoodOrderRetSubPayInfo> _paySubInfos = new List<GoodOrderRetSubPayInfo>();

        public List<GoodOrderRetSubPayInfo> paySubInfos {
            get { return _paySubInfos; }
            set { _paySubInfos = value; }
        }

        /// <summary>
        /// Defaults to 0 rather than to an empty value, so an unset amount cannot be told apart
        /// from a real zero.
        /// </summary>
        private double _returnCusRedMoney = 0d;

        private string _memberId = string.Empty;

        private string _myPhone = string.Empty;
    }
}
