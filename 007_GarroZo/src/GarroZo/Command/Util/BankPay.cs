/*
 * Declares two stdcall entry points in native payment libraries. Each takes an ANSI request string
 * and a caller-supplied StringBuilder as the response buffer, and returns an int.
 */
namespace GarroZo.Command.Util
{
    using System.Runtime.InteropServices;
    using System.Text;

    public class BankPay
    {
        [DllImport("sPosDll.dll", EntryPoint = "CARDPAY", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern int CARDPAY(string strin, StringBuilder strout);
        [DllImport("posinf.dll", EntryPoint = "bankall", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern int bankall(string request, StringBuilder response);
    }
}
