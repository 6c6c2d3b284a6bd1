/*
 * COM interface for payment, member, order, coupon and configuration calls. COM knows the
 * interface by its Guid, and late-bound callers reach each method by its DispId. Six methods
 * (PayLogin, GetMemberInfo, PrintDeskNo, StartPay, CancelCuopon, CancelKZPay) return their result
 * through an out string ret. The other five return nothing to the caller.
 */
using System;
using System.Net.Sockets;
using System.Web;
using System.Windows.Forms;
using PayServer.Alipay20;
using System.Timers;
using System.Security.Cryptography.X509Certificates;
using PayServer.Alipay20.Util;
using Newtonsoft.Json;
using System.Dynamic;
using System.Runtime.InteropServices;


namespace GarroZo.Command
{
	/// <summary>
	/// Changing this Guid makes the interface a different one to COM clients bound to the current
	/// value.
	/// </summary>
	[Guid("2B1A5251-E0A7-4576-88CC-1919F5895BA5")]
    public interface IPaymentMethod
    {
        [DispId(1)]
        void PayLogin(string fShopCode, string fOptFlag, out string ret);
        [DispId(2)]
        void GetMemberInfo(string fShopCode, string fCusPhone, string fOptFlag, out string ret);
        [DispId(3)]
        void PrintDeskNo(string fShopCode, string cusCode, string cusType, string deskName, string fOptFlag, out string ret);
        [DispId(4)]
        void CreatePaymentMethod();
        [DispId(5)]
        void StartPay(out string ret);
        /// <summary>
        /// fFee and fFeeAll are Int64, so amounts cross the COM boundary as whole numbers, not
        /// decimals.
        /// </summary>
        [DispId(6)]
        void AddOrder(string fOperName, string fOperCode, string fCusCode, string fCusName, string fCusPhone, Int64 fFee, Int64 fFeeAll, string fOrderNum, string fThirdOrderNum, string fShopCode, string fDeskNo, string fOptFlag, string fTaskNum, string fBusinessModel);
        /// <summary>
        /// DispId 11 is out of numeric order, but dispatch goes by number, not position, so
        /// renumbering any member breaks late-bound callers.
        /// </summary>
        [DispId(11)]
        void CancelCuopon(string fOperName, string fOperCode, string fCusCode, string fCusName, string fCusPhone, string fShopCode, string fOptFlag, out string ret); 
		[DispId(7)]
        void CancelKZPay(string shopUniqueId, string fOrderNum, string fExtOrderNumber, string fCusCode, string fTableCode, string fOptFlag, out string ret);
		[DispId(8)]
		void ShopCheckMoney(string shopUniqueId, string fOptFlag);
		[DispId(9)]
		void initKZConfig(string printName, string fOptFlag);
		[DispId(10)]
		void ChangeConfig(string fOperName, string fOperCode, string shopUniqueId, string fOptFlag1, string fOptFlag2);
    }
}
